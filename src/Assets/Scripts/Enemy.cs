/*
 * Runs an enemy that acts only during a boss battle. It drifts up and down and side to side,
 * scales a health bar, and after a start-up delay fires a five-bullet spread at the PlayerBoss
 * object every 0.4 seconds. Each hit removes one point of health; at zero the enemy is destroyed,
 * and a boss also rolls the credits.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour {

	public float health;
	public float bufferTimer;
	public bool isBoss;
	public bool dropsDiamond;
	public Image healthBar;

	public GameObject bullet;
	public GameObject gun;

	private float maxHealth = 1000000;

	private bool leftX = true;
	private bool upY;
	private float shootTimer;

	// Use this for initialization
	void Start () {
		// maxHealth is copied from the health set in the inspector, so the bar width is
		// health/maxHealth of 500 units; for example, 50 of 100 gives 250.
		maxHealth = health;
	}
	
	// Update is called once per frame
	void Update () {

		if (GameEngine.e.onBossBattle) {
			bufferTimer -= Time.deltaTime;

			healthBar.rectTransform.sizeDelta = new Vector2 (health/maxHealth*500f, healthBar.rectTransform.sizeDelta.y);

			// The vertical bob moves toward y 0 until the enemy is below 0.5, then toward y 3
			// until it is above 2, flipping upY at each turn; the horizontal motion does the same
			// between 65 and 75.
			if (upY) {
				if (transform.position.y > 0.5f){
					transform.position = Vector3.MoveTowards (transform.position, new Vector3(transform.position.x, 0, transform.position.z), 0.5f * Time.deltaTime);
				}else{
					upY = false;
				}
			} else {
				if (transform.position.y < 2f){
					transform.position = Vector3.MoveTowards (transform.position, new Vector3(transform.position.x, 3, transform.position.z), 0.5f * Time.deltaTime);
				}else{
					upY = true;
				}
			}
			
			if (leftX) {
				if (transform.position.x > 65f){
					transform.position = Vector3.MoveTowards (transform.position, new Vector3(60, transform.position.y, transform.position.z), 0.5f * Time.deltaTime);
				}else{
					leftX = false;
				}
			} else {
				if (transform.position.x < 75f){
					transform.position = Vector3.MoveTowards (transform.position, new Vector3(80, transform.position.y, transform.position.z), 0.5f * Time.deltaTime);
				}else{
					leftX = true;
				}
			}

			if(bufferTimer <= 0){
				shootTimer -= Time.deltaTime;
				if(shootTimer <= 0){
					Shoot ();
					shootTimer = 0.4f;
				}
			}

		}
	}

	void Shoot(){
		gun.transform.LookAt(GameObject.Find ("PlayerBoss").transform.position);
		for(int i = 0; i < 5; i++){
			GameObject newBullet = Instantiate (bullet, transform.position, transform.rotation) as GameObject;
			newBullet.transform.LookAt (new Vector3(GameObject.Find ("PlayerBoss").transform.position.x, GameObject.Find ("PlayerBoss").transform.position.y, 0));
			// Rotating about the x axis by -20+10i fans the five bullets out at -20, -10, 0, 10
			// and 20 degrees.
			newBullet.transform.Rotate (new Vector3(2, 0,0), -20 + 10*i);
		}
	}

	public void TakeDamage(){
		health -= 1; 
		if (health <= 0) {
			Die ();
		}
	}

	void Die(){
		if(isBoss){
			GameEngine.e.RollCredits ();
		}
		Destroy (gameObject);
	}
}
