using UnityEngine;

public class PlayerBoss : MonoBehaviour {

	public float speed;
	private Rigidbody r;
	public AudioClip shoot;

	public GameObject sprite;
	public GameObject gun;
	public GameObject bullet;

	public int health = 10;

	public Coin.Type chopType;

	// Use this for initialization
	void Start () {
		r = GetComponent<Rigidbody>();
	}
	
	private float shootTimer;
	private float flashTimer;
	private float hurtTimer;

	// Update is called once per frame
	void Update () {
		// Aiming, moving and shooting work only in battle. The hurt flash below runs always.
		if (GameEngine.e.onBossBattle) {
		
		//Look at the cursor location
		gun.transform.LookAt (new Vector3 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x, Camera.main.ScreenToWorldPoint (Input.mousePosition).y, 0f));
		//figure out what coin we are spawning
		chopType = GameEngine.e.coinType;

		// The Vector2 becomes a Vector3 with z 0, so movement stays on the XY plane.
		Vector2 c = new Vector2 (Input.GetAxis ("Horizontal"), Input.GetAxis ("Vertical"));
		r.velocity = c * speed;

		// Holding the button fires at most once per 0.1 seconds.
		shootTimer += Time.deltaTime; // advances the timer

		//Hold LMB to shoot

		if (Input.GetMouseButton (0) && shootTimer>0.1f) {
			if(GameEngine.e.soundOn){
			GetComponent<AudioSource>().PlayOneShot(shoot);
			}			
			Shoot(gun.transform.forward); //shoot the bullets lmao
			shootTimer = 0;
		}

		}

		// During the 2 seconds after a hit, flashTimer cycles every 0.1 seconds. The sprite shows
		// only in the lower half of each cycle, which makes it blink.
		hurtTimer -= Time.deltaTime;
		if (hurtTimer > 0) {
			flashTimer -= Time.deltaTime;
			if(flashTimer <= 0){
				flashTimer = 0.1f;	
			}

			if(flashTimer < 0.05f){
				sprite.SetActive(true);
			}else{
				sprite.SetActive(false);
			}
		}else{
			sprite.SetActive(true);
		}
	}

	private void Shoot(Vector3 forward){
		GameObject o = Instantiate (bullet, transform.position, transform.rotation) as GameObject; // instantiates a bullet into the scene
		o.transform.rotation = gun.transform.rotation;
	}

	/// <summary>
	/// OnTriggerStay calls this on every physics step while touching, so hurtTimer limits damage to
	/// one point per 2 seconds.
	/// </summary>
	public void TakeDamage(){
		if (hurtTimer <= 0) {
			flashTimer = 0.1f;
			health--;
			hurtTimer = 2;
			if(health <= 0){
				GameEngine.e.DieOnBoss();
			}
		}
	}

	void OnTriggerStay(Collider c){
		if (c.tag == "Enemy") {
			TakeDamage();	
		}
	}
}
