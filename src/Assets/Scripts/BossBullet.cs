/*
 * Moves a projectile along its facing at a fixed speed, removes it after five seconds, and removes
 * it on hitting the opposing side. A player shot picks one of eight coin types at random in Start,
 * triggers the matching animation and turns toward the mouse's world position. An enemy shot keeps
 * the facing it was given when spawned.
 */
using UnityEngine;

public class BossBullet : MonoBehaviour {

	Rigidbody r;

	public float speed;

	private float timer = 5f;

	public Coin.Type type;
	public bool enemybullet; 
	public AudioClip hit;

	// Use this for initialization
	void Start () {

		r = GetComponent<Rigidbody>();

		if(!enemybullet){
			// Integer Random.Range excludes its maximum, so roll runs from 0 to 7, one value per
			// case; PinkGem and Diamond are never picked.
			int roll = Random.Range (0, 8);
			switch (roll) {
			case 0:
				type = Coin.Type.Coin;
				break;
			case 1:
				type = Coin.Type.Amber;
				break;
			case 2:
				type = Coin.Type.Topaz;
				break;
			case 3:
				type = Coin.Type.Sapphire;
				break;
			case 4:
				type = Coin.Type.Ruby;
				break;
			case 5:
				type = Coin.Type.Emerald;
				break;
			case 6:
				type = Coin.Type.Jade;
				break;
			case 7:
				type = Coin.Type.Amethyst;
				break;
			}
			GetComponentInChildren<Animator>().SetTrigger(type.ToString ()); 
			transform.LookAt(new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y));
		}
	}
	
	// Update is called once per frame
	void Update () {

		timer -= Time.deltaTime;
		if (timer < 0) {
			Destroy (gameObject);
		}

		r.velocity = transform.forward * speed;

	}

	void OnTriggerEnter(Collider c){

		if (c.tag == "Enemy" && !enemybullet) {
			c.GetComponent<Enemy> ().TakeDamage (); 
			if(GameEngine.e.soundOn){
				c.GetComponent<AudioSource> ().PlayOneShot (hit);
			}
			Destroy (gameObject);
		}
		if (c.tag == "Player" && enemybullet) {
			c.GetComponent<PlayerBoss>().TakeDamage (); 
			if(GameEngine.e.soundOn){
				c.GetComponent<AudioSource> ().PlayOneShot (hit);
			}
			Destroy (gameObject);
		}

	}

}
