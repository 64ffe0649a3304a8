/*
 * Records the order in which colliders enter the finish trigger and passes it to GameManager. Each
 * entry stops the parallax, plays the win sound if music is on, sets HasWinner and appends the
 * object to the result list. CameraMove reads HasWinner, and GameManager receives the list through
 * ShowResultPane.
 */
using UnityEngine;
using System.Collections.Generic;

public class FinishLineScript : MonoBehaviour {
    private List<GameObject> result;
    public GameManager gameManager;

    public AudioClip audio_win;
    private AudioSource[] audioSources;
    private bool music;

    public List<GameObject> GetResult()
    {
        return result;
    }

    private bool snailsCompleted;
    public bool SnailsCompleted
    {
        get { return snailsCompleted; }
    }

    private bool hasWinner;
    public bool HasWinner
    {
        get { return hasWinner;}
    }

    // Use this for initialization
    void Start() {
        result = new List<GameObject>();

        audioSources = GetComponents<AudioSource>();
        music = PlayerPrefs.GetString("music").Equals("on");
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        gameManager.StopParallax();
        if (music)
        {
            audioSources[0].PlayOneShot(audioSources[0].clip);
        }
        hasWinner = true;
        // Every entry is appended with no duplicate check, so the count is of entries, not of
        // distinct snails.
        result.Add(other.gameObject);
        // The fifth entry marks the race complete and starts the delayed stop of the snails.
        if (result.Count == 5)
        {
            snailsCompleted = true;
            StartCoroutine(gameManager.StopSnailsCoRoutine());
        }
        // From the second entry on, the pause button animates up and the result pane is refreshed.
        // GameManager judges the bet only when the count is exactly 2.
        if (result.Count >= 2)
        {
            GameObject.Find("PauseButton").GetComponent<Animator>().SetBool("pause_up", true);
            gameManager.ShowResultPane(result);
        }
    }
}
