/*
 * Gives each racer row 0 to 3 stars and saves the count as "RowStat" plus the row index, which
 * SnailMover turns into extra speed. Because started is static, stars are rolled only on the first
 * Start in the process; later loads show every star inactive until Next is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarManager : MonoBehaviour {

    public const int STARS = 3;

    public Sprite starActive, starInactive ;

    public GameObject[] rows;
    private Image[,] images;

    public static bool started = false ;

    // Use this for initialization
    void Start () {
        Init();
        if (!started)
        {
            started = true;
            Next();
        }
        else
            Clear();
    }

    void Init()
    {
        images = new Image[rows.Length, STARS];
        for (int i = 0; i < rows.Length; i++)
        {
            for (int j = 0; j < STARS; j++)
            {
                // Takes the first three Image components found under each row, which includes the
                // row's own Image if it has one.
                images[i, j] = 
                    rows[i].GetComponentsInChildren<Image>()[j];
            }
        }
    }

    void Clear()
    {
        for (int i = 0; i < rows.Length; i++)
        {
            for (int j = 0; j < STARS; j++)
            {
                images[i, j].sprite = starInactive;
            }
        }
    }

    public void Next()
    {
        // Skips rerolling when the saved balance is zero or less, which leaves the previous stars
        // and stats in place.
        if (PlayerPrefs.GetInt("money") <= 0)
            return;
        Clear();
        for (int i = 0; i < rows.Length; i++)
        {
            // The integer range excludes its maximum, so this yields 0 to 3 stars.
            int stars = Random.Range(0, STARS + 1);
            for (int j = 0; j < stars; j++)
            {
                images[i, j].sprite = starActive;
            }
            PlayerPrefs.SetInt("RowStat" + i, stars);
        }
    }
}
