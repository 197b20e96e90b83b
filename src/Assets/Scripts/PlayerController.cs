using UnityEngine;

public class PlayerController : MonoBehaviour {

	public float speed; // how fast the player moves horizontally
	private Rigidbody2D r;

	public GameObject sprite; // for facing direction n shit
	public AudioClip chop;
	
	public Coin.Type chopType; // the type of coin you spawn

	// Use this for initialization
	void Start () {
		r = GetComponent<Rigidbody2D>(); // gets the rigidbody 2d for this game object
		//loads it all
		GameEngine.e.Load();
	}

	private float chainsawTimer;

	private bool onTree = false;

	// Update is called once per frame
	void Update () {

		if (!GameEngine.e.onBossBattle) {
		chopType = GameEngine.e.coinType; // sets the newly chopped coin type to the engines current type.

		Vector2 moveDirection = new Vector2(Input.GetAxis("Horizontal"), 0); // gets the direction you are facing
		if(moveDirection.x > 0.025f){
			sprite.transform.eulerAngles = new Vector3(0, 0,0);
		}
		if(moveDirection.x < -0.025f)
		{
			sprite.transform.eulerAngles = new Vector3(0, 180, 0);
		}
		r.velocity = moveDirection * speed;

		chainsawTimer+=Time.deltaTime;
		sprite.GetComponent<Animator>().SetBool("Chainsaw", GameEngine.e.chainsaw); //pretty self explanitory
		//Press LMB to generate coins and spawn them
		if (Input.GetMouseButtonDown (0) && !GameEngine.e.chainsaw || chainsawTimer>0.125f && GameEngine.e.chainsaw) {
			if (onTree) {
				GameEngine.e.Chop(chopType);
				if(!GameEngine.e.chainsaw){
				sprite.GetComponent<Animator>().SetTrigger("Chop");
				}
				if(GameEngine.e.soundOn){
				GetComponent<AudioSource>().PlayOneShot(chop);
				}
				if(chainsawTimer > 0.125f){chainsawTimer = 0;}
			}
		}

		//Keep character in bounds
		if (transform.position.x < -7.5f) {
			transform.position = new Vector3(-7.5f, transform.position.y, transform.position.z);
		}else if(transform.position.x > 7.5f){
			transform.position = new Vector3(7.5f, transform.position.y, transform.position.z);
		}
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
