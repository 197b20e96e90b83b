using UnityEngine;

public class Snail : MonoBehaviour {

	private int direction = 1; // what direction the snail walks 

	public float vSpeed; // individual snail walk speed
	public float speed; // default walk speed
	private Rigidbody2D r;

	public GameObject sprite; // for facing direction n shit
	public AudioClip chop;

	public Coin.Type chopType; // the type of coin you spawn

	private float chewTimer;
	public float chewTime = 5f;
	private bool onTree;

	void Start () {
		r = GetComponent<Rigidbody2D> (); // gets the rigidbody of this gameobject
	}

	void Update () {

		if (!GameEngine.e.onBossBattle) {

				chopType = GameEngine.e.coinType; // sets the newly chopped coin type to the engines current type.
				chewTime = 1f / (GameEngine.e.snailsChewTree + 1) + 0.5f;

				Vector2 moveDirection = new Vector2 (direction, 0); // the direction the snail is walking

				if (moveDirection.x > 0.025f) {
						sprite.transform.eulerAngles = new Vector3 (0, 0, 0);
				}
				if (moveDirection.x < -0.025f) {
						sprite.transform.eulerAngles = new Vector3 (0, 180, 0);
				}

				if (onTree && speed > 1) {
						r.velocity = moveDirection * 1;
				} else {
						r.velocity = moveDirection * (speed + vSpeed); // velocity shit
				}
				
				//Moving when touching bounds
				if (transform.position.x > 7.5f) {
						direction = -1;
				} else if (transform.position.x < -7.5f) {
						direction = 1;
				}

				//Chopping
				if (chewTimer >= chewTime) {
						if (onTree) {
								GameEngine.e.Chop (chopType);
								if (GameEngine.e.soundOn) {
										GetComponent<AudioSource> ().PlayOneShot (chop);
								}
						}
						chewTimer = 0; // resests the timer
				} else {
						chewTimer += Time.deltaTime; // timer waits periodically
				}
		} else {
			r.velocity = Vector2.zero;
		}
	}

	void OnTriggerEnter2D(Collider2D c){
		if (c.tag == "Tree") {
			onTree = true;
		}
	}
	
	void OnTriggerExit2D(Collider2D c){
		if (c.tag == "Tree") {
			onTree = false;
		}
	}
}
