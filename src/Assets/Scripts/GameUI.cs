using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameUI : MonoBehaviour {

	public GameObject gameUI;
	public GameObject bossUI;
	public GameObject creditsUI;

	//Shop / Upgrades
	public RectTransform shopPanel;
	public RectTransform upgradesPanel;

	private bool shopOpen;
	private bool upgradesOpen;

	public PlayerBoss pb;
	public List<Image> health = new List<Image>(); //for some reason a regular int list didnt work, so we use an image list to disable and enable each heart.

	public Text alertObject; //text message
	public float alertTime; //how long the alert will appear for
	private float alertTimer = 5; //set this for whatever time you want to buffer for the window to appear

	public List<GameObject> disableOnCredits = new List<GameObject>(); //list of game objects to disable for credits

	public static GameUI ui; // reference to this gui script

	public string alert = "Chop that tree!"; // gets a default message

	private float flashTimer;

	public bool stoppingCredits;
	public bool onCredits;
	public Image bossUItint;

	// Use this for initialization
	void Start () {
		ui = this;
	}
	
	// Update is called once per frame
	void Update () {

		if (!onCredits) {
						foreach (GameObject o in disableOnCredits) {
								o.SetActive (true);
						}
						creditsUI.SetActive (false);
						if (GameEngine.e.onBossBattle) {
								gameUI.SetActive (false);
								bossUI.SetActive (true);
						} else {
								bossUI.SetActive (false);
								gameUI.SetActive (true);
						}
				} else {
						foreach (GameObject o in disableOnCredits) {
								o.SetActive (false);
						}
						bossUI.SetActive (false);
						gameUI.SetActive (false);
						creditsUI.SetActive (true);

						if (stoppingCredits) {
								bossUItint.color = Color.Lerp(bossUItint.color, Color.black, 0.01f);
								if (bossUItint.color.a > 0.9f) {
										GameEngine.e.DefeatBoss ();
										onCredits = false;
								}
						}
				}

		for(int i =0; i < health.Count; i++){
			if(i < pb.health){
				health[i].gameObject.SetActive(true);
			}else{
				health[i].gameObject.SetActive(false);
			}
		}

		//Shop/Upgrades
		if(!shopOpen){
			shopPanel.anchoredPosition = Vector2.Lerp(shopPanel.anchoredPosition, new Vector3(-379.5f, -244, 0), 0.4f);
		}else{
			shopPanel.anchoredPosition = Vector2.Lerp(shopPanel.anchoredPosition, new Vector3(-550.5f, -244, 0), 0.4f);
		}

		if(!upgradesOpen){
			upgradesPanel.anchoredPosition = Vector2.Lerp(upgradesPanel.anchoredPosition, new Vector3(-379.5f, -244, 0), 0.4f);
		}else{
			upgradesPanel.anchoredPosition = Vector2.Lerp(upgradesPanel.anchoredPosition, new Vector3(-550.5f, -244, 0), 0.4f);
		}

		if(Vector2.Distance(shopPanel.anchoredPosition, new Vector3(-379.5f, -244, 0)) < 1){
			shopPanel.gameObject.SetActive(false);
		}else{
			shopPanel.gameObject.SetActive(true);
		}

		if(Vector2.Distance(upgradesPanel.anchoredPosition, new Vector3(-379.5f, -244, 0)) < 1){
			upgradesPanel.gameObject.SetActive(false);
		}else{
			upgradesPanel.gameObject.SetActive(true);
		}

		//Display Alert
		alertObject.text = alert; // displays the alert
		alertTimer -= Time.deltaTime;
		if (alertTimer <= 0) {
			alertObject.rectTransform.anchoredPosition = Vector2.Lerp(alertObject.rectTransform.anchoredPosition, new Vector2(0, -50), 0.15f); // moves the text out of the way, because its an alert bar
		}else{
			alertObject.rectTransform.anchoredPosition = Vector2.Lerp(alertObject.rectTransform.anchoredPosition, new Vector2(0, 40), 0.15f); // moves the text into view while the timer is running
		}

		flashTimer -= Time.deltaTime;
		if (flashTimer < 0.25f) {
			alertObject.color = Color.white;
		}
		if(flashTimer >= 0.25f){
			alertObject.color = Color.black;
		}
		if (flashTimer <= 0) {
			flashTimer = 0.5f;		
		}
	}

	public void RollCredits(){
		onCredits = true;
	}

	public void ContinueFromCredits(){
		stoppingCredits = true;
	}

	public void OpenShop(){
		shopOpen = !shopOpen;
		upgradesOpen = false;
	}

	public void OpenUpgrades(){
		upgradesOpen = !upgradesOpen;
		shopOpen = false;
	}
	
	public void ShowMessage(string message){ // this code is for triggering shit to be shown on the screen.
		alertTimer = alertTime; // sets the buffer for the alert to appear and disappear after a set amount of time
		alert = message; // sets the message as a string, to be displayed by the update function
	}
}
