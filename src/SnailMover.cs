/*
 * Runs a race: Start puts the snails on their slots and reads each row's star count and the two
 * saved picks. Race starts a coroutine that rerolls the speeds every few seconds, and Update moves
 * each snail along x while racing.
 */
using UnityEngine;
using System.Collections;

public class SnailMover : MonoBehaviour {

	public Transform[] snails ;
	public Rigidbody2D[] rb ;
	public Transform[] slots ;

	public FreeParallax parallax ;

	public Sprite eyeNormal ;
	public Sprite eyeBoosted ;

	public SnailBooster snailBooster ;

	private bool racing ;
	public bool Racing {
		get { return racing ; }
		set { racing = value ; }
	}

	float [] snailSpeeds ;
	SpriteRenderer [] eyeSprites ;

	int bet1 ;
	int bet2 ;
	float speedBoost ;
	float speedBoost2 ;

	int [] status ;
	void Start () {
		status = new int[snails.Length] ;
		for (int i = 0; i < status.Length; i++) {
			status [i] = PlayerPrefs.GetInt ("RowStat" + i) ;
		}
		for (int i = 0; i < slots.Length; i++) {
			snails [i].position = slots [i].position;	
		}
		// The array is fixed at five entries, so snails must not hold more than five.
		snailSpeeds = new float[5] ;
		eyeSprites = new SpriteRenderer[snails.Length] ;
		for (int i = 0; i < eyeSprites.Length; i++) {
			eyeSprites [i] = snails [i].Find ("Eye").
				GetComponent<SpriteRenderer> () ;
			eyeSprites[i].sprite = eyeNormal ;
		}

		// Saved picks run from 1 to 5, so subtracting one turns them into snail indices.
		bet1 = int.Parse(PlayerPrefs.GetString ("Bet1")) - 1 ;
		bet2 = int.Parse(PlayerPrefs.GetString ("Bet2")) - 1 ;
		// The first pick gains BoostedSpeed × 0.05 and the second half of that, so 10 gives 0.5
		// and 0.25.
		speedBoost = snailBooster.BoostedSpeed * 0.05f ;
		speedBoost2 = speedBoost / 2f ;
	}

	void Update() {
		if (!racing)
			return ;

		for (int i = 0; i < snails.Length; i++) {
			Vector3 movement = snails [i].position;
			movement.x += snailSpeeds [i] * Time.smoothDeltaTime ;
			snails [i].position = movement ;
		}

	}

	void FixedUpdate () {
		
	}


	IEnumerator RerollSpeeds() {
		while(true) {
			for (int i = 0; i < snailSpeeds.Length; i++) {
				snailSpeeds [i] = 
					Mathf.Abs(Random.Range (1.2f, 2.5f));

				int chance = Random.Range (0, 4);
				if (chance >= 1) {	// 75% chance
					// A 3-star row with a base of 2.0 becomes 2.75, and as the first pick with a
					// 0.5 boost it reaches 3.25.
					snailSpeeds [i] += status [i] * 0.25f;
					eyeSprites [i].sprite = eyeBoosted ;
				} else {			// 25% chance
					eyeSprites [i].sprite = eyeNormal ;
				}
				if (i == bet1)
					snailSpeeds [i] += speedBoost ;
				if (i == bet2)
					snailSpeeds [i] += speedBoost2 ;
			}
			// Integer Random.Range excludes its maximum, so the wait is 1, 2 or 3 seconds.
			yield return new WaitForSeconds (Random.Range (1, 4)) ;
		}
	}

	public void Race() {
		StartCoroutine (RerollSpeeds ());
		racing = true ;
	}

}
