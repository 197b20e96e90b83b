using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Central game state; other scripts reach it through the static field e, which is set in Start.
/// </summary>
public class GameEngine : MonoBehaviour {

	//Total amounts of gold and diamonds
	public int gold; // gold count
	public int diamond; // diamond count

	public bool soundOn;
	public bool musicOn;

	public static GameEngine e; // reference to the game engine
	public Text goldText; // reference to the gold text
	public Text diamondText; // reference to the diamond text

	//Gold drops
	public int coinTypeA; // checks how many coins are in the type string, so you dont have to use the string when checking for every time
	public Coin.Type coinType; // what type of coin your currently chopping
	public int coinValue; // default coin value

	//Sawmill data
	public int coinSpawns; // how many coins you drop per chop
	public float millSpeed = 1f; // how fast the sawmill chops
	public int millSpawns = 1; // how many coins the mill drops

	//Snail shit
	public int snailsChewTree;
	public float snailSpeed = 0.25f;

	//BUBBLE MODE
	public bool chainsaw;

	public GameObject coin; // reference coin object so we can make copies
	public GameObject mainCamera;
	public GameObject battleCamera;

	public GameObject climbButton;
	public GameObject diamondEmitter;

	public Toggle soundToggle;
	public Toggle musicToggle;
	public AudioSource music;

	public bool onBossBattle;
	public bool beatenBoss;

	public int millType;

	//Snail related
	public List<Snail> snails = new List<Snail>(); // total amount of snails

	public List<bool> sawmill = new List<bool>(); // list of active and inactive sawmills
	public List<GameObject> sawmillGO = new List<GameObject>(); // list of sawmill gameobjects

	public GameObject snailGO; // reference to the snail object

	public AudioClip bgmusic;
	public AudioSource bossmusic;

	private Vector3 coinSpawn = new Vector3(0f, -1f, 0f);

	/// <summary>
	/// Only the count of owned mills is saved, so Load marks the first N entries as owned, whatever
	/// slots were bought.
	/// </summary>
	public int GetSawmills(){
		int s =0;
		foreach (bool b in sawmill) {
			if(b){s++;}
		}
		return s;
	}

	public Enemy boss;
	// Use this for initialization
	void Start () {
		e = this;
		bossmusic.Stop();
	}

	/// <summary>
	/// Seconds until the next auto-save; it counts down in Update and resets to 60 after each save.
	/// </summary>
	public float autoSaveTimer = 60;
	// Update is called once per frame
	void Update () {

		music.mute = musicOn || onBossBattle;
		autoSaveTimer-=Time.deltaTime;
		if(autoSaveTimer<=0){
			Save();
			autoSaveTimer = 60;
		}

		if(onBossBattle){
			battleCamera.SetActive(true);
			mainCamera.SetActive(false);
		}else{
			mainCamera.SetActive(true);
			battleCamera.SetActive(false);
		}

		// conpensates for a bug i havent been able to figure out yet lmao
		if (millSpeed == 0){
			millSpeed = 1f;
		}

		// sawmillGO needs at least as many entries as sawmill; the two lists share indexes.
		for (int i =0; i< sawmill.Count; i++) {
			sawmillGO[i].SetActive(sawmill[i]); // sets the game object to exist and not exist depending on if you have the mill.
		}

		// Groups thousands, e.g. 1234567 shows as 1,234,567 where the culture uses commas. Zero
		// shows as no text.
		goldText.text = gold.ToString("#,#"); // displays the amount of gold
		diamondText.text = diamond.ToString ("#,#"); // displays the amount of diamonds

		// Converts at most one diamond per frame. 2,100,000,000 gold becomes 1 diamond and
		// 1,100,000,000 gold, then 2 diamonds and 100,000,000 gold on the next frame.
		if (gold >= 1000000000) {
			diamond++;
			gold -= 1000000000;
		}

		foreach (Snail s in snails) {
			s.speed = snailSpeed; // sets the speed of every single snail
		}

		diamondEmitter.SetActive(beatenBoss);

		// Needs only one diamond, while bossButton needs ten.
		if (diamond > 0 && !beatenBoss) {
			climbButton.SetActive(true);
		} 
		else 
		{
			climbButton.SetActive(false);
		}
	}

	//For chopping
	public void Chop(Coin.Type t){

		// No coins drop during a boss battle. A coinSpawns of zero or less drops none.
		if(!onBossBattle){
		for (int i = 1; i <= coinSpawns; i++) { // How many coins you are spawning, depends on the amount of spawns.
			GameObject o = Instantiate (coin , coinSpawn, Quaternion.identity) as GameObject; // instantiates a coin into the scene
			o.GetComponent<Coin>().Spawn(t); // spawns a coin
			}
		}
	}

	//Sawmill Chop (same as above but spawns the coins above the sawmill)
	public void SawmillChop(Coin.Type t, int amt, GameObject which){
		if(!onBossBattle){
			for(int i=1;i<=amt; i++){
				GameObject o = Instantiate(coin, (which.transform.position + Vector3.up), Quaternion.identity) as GameObject;
				o.GetComponent<Coin>().Spawn(t);
			}
		}
	}

	//Upgrading your axe
	public void UpgradeAxe(){
		//2.33x Scaling based on the current power
		if (gold>(100 + (coinSpawns*coinSpawns*2.33))) {
			// The cost is cast to int, dropping the fraction. With coinSpawns 3 the check needs
			// gold above 120.97 (121 or more), and 120 is taken.
			gold -= (int)(100 + (coinSpawns*coinSpawns*2.33));
			coinSpawns ++; //Upgrades your axe if you got the coin to do so.
		}
	}

	//Purchase a snail!
	public void BuySnail(){
		// Costs nothing here; Load calls it to restore saved snails.
		GameObject newSnail = Instantiate(snailGO, snailGO.transform.position, Quaternion.identity) as GameObject;
		snails.Add (newSnail.GetComponent<Snail> ());
		newSnail.GetComponent<Snail> ().vSpeed = Random.Range(0, 1f);

		newSnail.transform.position = new Vector3(Random.Range(-7f, 7f), newSnail.transform.position.y, newSnail.transform.position.z);
	}

	public void ToggleSound(){
		soundOn = !soundOn;
	}

	public void ToggleMusic(){
		musicOn = !musicOn;
	}

	/// <summary>
	/// Saves first, so a lost fight leaves the pre-battle state on disk. Needs a scene object named
	/// "PlayerBoss".
	/// </summary>
	public void StartBoss(){
		Save();
		music.mute = true;
		onBossBattle = true;
		boss.bufferTimer = 2.5f;
		boss.health = 400;
		GameObject.Find("PlayerBoss").GetComponent<PlayerBoss>().health = 10;

		foreach(GameObject o in GameObject.FindGameObjectsWithTag("Coin")){
			Destroy(o);
		}

		bossmusic.Play();
	}

	public void RollCredits(){
		GameUI.ui.RollCredits();
	}

	/// <summary>
	/// beatenBoss is set before Save so the win is stored.
	/// </summary>
	public void DefeatBoss(){
		onBossBattle = false;
		beatenBoss = true;
		Save();
		bossmusic.Stop();
		music.mute = musicOn;
	}

	/// <summary>
	/// Does not save, and beatenBoss stays unchanged.
	/// </summary>
	public void DieOnBoss(){
		onBossBattle = false;
		bossmusic.Stop();
		music.mute = musicOn;
	}

	//clear game data
	public void Clear(){
		chainsaw = false;
		PlayerPrefs.SetInt ("SavedOnce", 1);
		//Gold drops
		PlayerPrefs.SetInt ("coinTypeA", 0);
		coinTypeA = 0;
		//resets the values below
		PlayerPrefs.SetInt("gold", 0);
		PlayerPrefs.SetInt ("diamond", 0);
		PlayerPrefs.SetInt ("sawmills", 0);
		PlayerPrefs.SetFloat("millspeed", 1f);
		PlayerPrefs.SetFloat("snailSpeed", 0.25f);
		PlayerPrefs.SetInt ("millSpawns", 1);
		PlayerPrefs.SetInt ("coinSpawns", 1);
		PlayerPrefs.SetInt ("snails", 0);
		PlayerPrefs.SetInt ("chainsaw", 0);
		PlayerPrefs.SetInt ("coinValue", 1);
		PlayerPrefs.SetInt ("beatenBoss", 0);
		beatenBoss = false;
		coinSpawns = 1;
		PlayerPrefs.SetInt ("snailsChewTree", 0);
		PlayerPrefs.SetString ("coinType", "Coin");

		for (int i =0; i< sawmill.Count; i++) {
			sawmill[i] = false; // sets all sawmills to false
		}

		foreach (Snail s in snails) {
			Destroy(s.gameObject); // destorys all snails
		}

		snails.Clear (); //clears the list

		//deletes all of the coins on the game
		foreach (GameObject o in GameObject.FindGameObjectsWithTag("Coin")) {
			Destroy(o);
		}

		GameUI.ui.ShowMessage("Game has been cleared!");

		//Reloads everything
		Load ();
	}

	public void Save(){

		//Saves balence
		PlayerPrefs.SetInt ("SavedOnce", 1);
		//Gold drops
		PlayerPrefs.SetInt ("coinTypeA", coinTypeA);
		PlayerPrefs.SetInt("gold", gold);
		PlayerPrefs.SetInt ("diamond", diamond);
		//Snails chew the tree
		PlayerPrefs.SetInt ("snailsChewTree", snailsChewTree);
		//Sawmill shit
		PlayerPrefs.SetInt ("sawmills", GetSawmills());//Amount of sawmills bought
		PlayerPrefs.SetFloat("millspeed", millSpeed); // sawmill speed
		PlayerPrefs.SetFloat("snailSpeed", snailSpeed); // snail speed
		PlayerPrefs.SetInt ("millSpawns", millSpawns);//how many spawns sawmill has
		//Axe Shit
		PlayerPrefs.SetInt ("coinSpawns", coinSpawns);
		PlayerPrefs.SetInt ("snails", snails.Count); //snails
		// Written only when true; Clear is where a 0 is written.
		if (chainsaw) { PlayerPrefs.SetInt ("chainsaw", 1);} //chainsaw (checks)
		if (beatenBoss) { PlayerPrefs.SetInt ("beatenBoss", 1);} else { PlayerPrefs.SetInt("beatenBoss", 0);}
		//Sets if you have finished the boss fight
		
		if (musicOn) {PlayerPrefs.SetInt ("musicOn", 1);} else { PlayerPrefs.SetInt ("musicOn", 0);}
		if (soundOn) {PlayerPrefs.SetInt ("soundOn", 1);} else { PlayerPrefs.SetInt ("soundOn", 0);}

		PlayerPrefs.SetInt ("coinValue", coinValue); // saves the coin value
		// Stored as the enum name; Load maps it back by name.
		PlayerPrefs.SetString ("coinType", coinType.ToString()); // sets the coin type to the string

		//save it all
		PlayerPrefs.Save();

		// show the game has saved!!!!!!!
		GameUI.ui.ShowMessage("Saved!");
	}

	public void Load(){

		// On first run nothing is stored yet, so the current field values are written before the
		// reads below.
		if (PlayerPrefs.GetInt ("SavedOnce") != 1) {
			Save ();
		}

		//Loads the game
		millSpeed = PlayerPrefs.GetFloat("millspeed");
		snailSpeed = PlayerPrefs.GetFloat ("snailSpeed");
		millSpawns = PlayerPrefs.GetInt("millSpawns");
		coinValue = PlayerPrefs.GetInt("coinValue");
		coinTypeA = PlayerPrefs.GetInt ("coinTypeA");
		gold = PlayerPrefs.GetInt("gold");
		coinSpawns = PlayerPrefs.GetInt ("coinSpawns");
		diamond = PlayerPrefs.GetInt ("diamond");
		snailsChewTree = PlayerPrefs.GetInt ("snailsChewTree");
		if (PlayerPrefs.GetInt ("chainsaw") == 1) {chainsaw = true;}

		if (PlayerPrefs.GetInt ("soundOn") == 1){soundToggle.isOn = true; } else { soundToggle.isOn = false;}
		// A stored 1 turns the music toggle off, the reverse of sound.
		if (PlayerPrefs.GetInt ("musicOn") == 1) {musicToggle.isOn = false;} else { musicToggle.isOn = true;}

		if (PlayerPrefs.GetInt ("beatenBoss") == 1) { beatenBoss = true;}
		//Loads if you have beat the boss fight

		for (int i =0; i< PlayerPrefs.GetInt("sawmills"); i++) {
			sawmill[i] = true; // sawmills loaded
		}

		// Adds to the existing snails rather than replacing them.
		for(int i =0; i< PlayerPrefs.GetInt("snails"); i++){
			BuySnail(); // snails loaded
		}

		string coinTypeName = PlayerPrefs.GetString ("coinType");

		//bulllllshit string assignment
		switch (coinTypeName) {
		case "Coin":
			coinType = Coin.Type.Coin;
			break;
		case "Topaz":
			coinType = Coin.Type.Topaz;
			break;
		case "Amethyst":
			coinType = Coin.Type.Amethyst;
			break;
		case "Emerald":
			coinType = Coin.Type.Emerald;
			break;
		case "Ruby":
			coinType = Coin.Type.Ruby;
			break;
		case "Amber":
			coinType = Coin.Type.Amber;
			break;
		case "Sapphire":
			coinType = Coin.Type.Sapphire;
			break;
		case "PinkGem":
			coinType = Coin.Type.PinkGem;
			break;
		case "Jade":
			coinType = Coin.Type.Jade;
			break;
		}
	}
}
