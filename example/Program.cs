// The start: does Unity's part for the game's scripts on the stand-in engine. It builds the scene in code, runs
// frames, passes typed commands on as input and prints what the screen would show. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The save file path comes from the first argument, or defaults to PlayerPrefs.txt in the working
// directory; building the Scene already runs one frame.
var scene = new Scene(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
// Reading stops at end of input or at a line that is "quit" once trimmed, so a piped script
// without "quit" still reaches the save below.
for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";) {
	var reply = scene.Do(line);
	if (reply != null) Console.WriteLine(reply);
}
PlayerPrefs.Save(); // as Unity does on quit

/// <summary>
/// Builds every object and wires every field in its constructor, then serves as the command target:
/// Do drives input and frames, Show reports state; all frames advance by Step.
/// </summary>
public class Scene {
	/// <summary>
	/// Seconds per frame; Wait(1) runs 50 frames of 0.02 s each.
	/// </summary>
	public const float Step = 0.02f;
	public GameEngine engine;
	public GameUI ui;
	public PlayerController lumberjack;
	public PlayerBoss fighter;

	public Scene(string prefsPath){
		// Objects, sounds, trigger pairs and input are static, so a second Scene would otherwise
		// inherit the first one's; setting path also drops the cached prefs so they are reread
		// from the new file.
		PlayerLoop.Clear();
		AudioSource.heard.Clear();
		PlayerPrefs.path = prefsPath;
		// Everything parented here is inactive through activeInHierarchy, so the templates never
		// Start, Update, collide or turn up in Find, while Instantiate clears the parent and makes
		// live copies.
		var prefabs = Make("Prefabs");
		prefabs.SetActive(false);

		// The scripts that the lumberjack's Start (which loads the save) needs come first.
		engine = Make("GameEngine").AddComponent<GameEngine>();
		engine.gameObject.AddComponent<AudioSource>();
		engine.coinValue = 1;
		engine.coinSpawns = 1;
		engine.soundOn = true;
		engine.musicOn = false;
		ui = Make("GameUI").AddComponent<GameUI>();
		ui.alertTime = 3;
		var cost = Make("Cost").AddComponent<Cost>();
		// Each list is a geometric price table: Prices(500, 5, 8) gives 500, 2500, 12500 and so on
		// for eight levels.
		cost.coinType.AddRange(Prices(500, 5, 8));
		cost.coinValue.AddRange(Prices(1, 2, 10));
		cost.coinSpawns.AddRange(Prices(2500, 30, 3));
		cost.snailBuy.AddRange(Prices(100, 3, 9));
		cost.snailSpeed.AddRange(Prices(250, 2.5, 9));
		cost.snailChew.AddRange(Prices(400, 3, 9));
		cost.sawmill.AddRange(Prices(1000, 2, 11));
		cost.sawmillSpeed.AddRange(Prices(2500, 4, 5));
		cost.sawmillOutcome.AddRange(Prices(3000, 5, 5));

		var player = Make("Lumberjack", y: -3, tag: "Player");
		// Gravity scale 0 keeps the lumberjack from falling; the frame loop subtracts 9.81 times
		// this scale each second.
		player.AddComponent<Rigidbody2D>().gravityScale = 0;
		player.AddComponent<Collider2D>().size = new Vector2(1, 2);
		player.AddComponent<AudioSource>();
		lumberjack = player.AddComponent<PlayerController>();
		lumberjack.speed = 5;
		lumberjack.sprite = Make("Sprite", player);
		lumberjack.sprite.AddComponent<Animator>();
		lumberjack.chop = Clip("chop");

		Make("Tree", tag: "Tree").AddComponent<Collider2D>().size = new Vector2(2, 10);
		// The collector spans 60 units below the tree at y -5, wide enough to meet coins falling
		// anywhere on the screen.
		Make("Collector", y: -5, tag: "Collector").AddComponent<Collider2D>().size = new Vector2(60, 2);

		engine.coin = Make("Coin", prefabs, tag: "Coin");
		engine.coin.AddComponent<Rigidbody2D>();
		engine.coin.AddComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
		engine.coin.AddComponent<Animator>();
		engine.coin.AddComponent<SpriteRenderer>();
		var coin = engine.coin.AddComponent<Coin>();
		coin.coinClip = Clip("coin");
		coin.gemClip = Clip("gem");
		coin.from = new Color(0.8f, 0.8f, 0.8f);
		coin.to = Color.white;

		engine.snailGO = Make("Snail", prefabs, y: -3.5f);
		engine.snailGO.AddComponent<Rigidbody2D>().gravityScale = 0;
		engine.snailGO.AddComponent<Collider2D>();
		engine.snailGO.AddComponent<AudioSource>();
		var snail = engine.snailGO.AddComponent<Snail>();
		snail.sprite = Make("Sprite", engine.snailGO);
		snail.chop = Clip("chop");

		// Ten mill slots from x -6.75 to 6.75, 1.5 apart; engine.sawmill and engine.sawmillGO stay
		// parallel, so index i names the same mill in both.
		for (int i = 0; i < 10; i++) {
			var mill = Make("Sawmill" + i, x: -6.75f + 1.5f * i, y: -3);
			mill.SetActive(false);
			mill.AddComponent<Sawmill>();
			engine.sawmill.Add(false);
			engine.sawmillGO.Add(mill);
		}
		engine.diamondEmitter = Make("DiamondEmitter", y: 4);
		engine.diamondEmitter.SetActive(false);
		var emitter = engine.diamondEmitter.AddComponent<Sawmill>();
		emitter.type = Coin.Type.Diamond;
		emitter.millSpeed = 1;
		emitter.spawns = 1;

		// Both cameras carry the MainCamera tag; Camera.main takes the first active one, so which
		// is shown follows which one is active.
		engine.mainCamera = Make("Main Camera", tag: "MainCamera");
		engine.mainCamera.AddComponent<Camera>();
		engine.battleCamera = Make("Battle Camera", x: 70, tag: "MainCamera");
		engine.battleCamera.SetActive(false);
		engine.battleCamera.AddComponent<Camera>().orthographicSize = 8;
		engine.battleCamera.AddComponent<BossCam>();

		// The battle, in the arena around x 70.
		var f = Make("PlayerBoss", x: 70, y: -5, tag: "Player");
		f.AddComponent<Rigidbody>();
		f.AddComponent<Collider>().size = new Vector3(0.6f, 0.6f, 0.6f);
		f.AddComponent<AudioSource>();
		fighter = f.AddComponent<PlayerBoss>();
		fighter.speed = 6;
		fighter.shoot = Clip("shoot");
		fighter.sprite = Make("Sprite", f);
		fighter.gun = Make("Gun", f);
		fighter.bullet = Bullet(prefabs, false, 15);
		var boss = Make("Boss", x: 70, y: 1, tag: "Enemy");
		boss.AddComponent<Collider>().size = new Vector3(2, 2, 2);
		boss.AddComponent<AudioSource>();
		engine.boss = boss.AddComponent<Enemy>();
		engine.boss.isBoss = true;
		engine.boss.health = 400;
		engine.boss.gun = Make("Gun", boss);
		engine.boss.bullet = Bullet(prefabs, true, 4);

		// The UI.
		var game = ui.gameUI = Make("Game UI");
		engine.goldText = Label("Gold", game, "");
		engine.diamondText = Label("Diamonds", game, "");
		ui.alertObject = Label("Alert", game, "");
		ui.alertObject.rectTransform.anchoredPosition = new Vector2(0, -50);
		Press("Shop", game, ui.OpenShop);
		Press("Upgrades", game, ui.OpenUpgrades);
		ui.shopPanel = Panel("Shop Panel", game);
		ui.upgradesPanel = Panel("Upgrades Panel", game);
		Item(ui.shopPanel, "Snail", "Snail bought!", ButtonUI.BuyItem.Snail);
		Item(ui.shopPanel, "Sawmill", "Sawmill bought!", ButtonUI.BuyItem.Sawmill);
		Item(ui.shopPanel, "Coin value", "Coins are worth more!", ButtonUI.BuyItem.CoinValue);
		// The chainsaw's gold cost is set here directly rather than through a Cost table.
		Item(ui.shopPanel, "Chainsaw", "Chainsaw bought!", ButtonUI.BuyItem.Chainsaw).goldCost = 50000;
		Item(ui.upgradesPanel, "Snail speed", "Snails are faster!", upgrade: ButtonUI.UpgradeItem.SnailSpeed);
		Item(ui.upgradesPanel, "Snail chew", "Snails chew faster!", upgrade: ButtonUI.UpgradeItem.SnailChew);
		Item(ui.upgradesPanel, "Coin amount", "More coins a chop!", upgrade: ButtonUI.UpgradeItem.CoinAmount);
		Item(ui.upgradesPanel, "Coin type", "New coin type!", upgrade: ButtonUI.UpgradeItem.CoinType);
		Item(ui.upgradesPanel, "Sawmill speed", "Sawmills are faster!", upgrade: ButtonUI.UpgradeItem.SawmillSpeed);
		Item(ui.upgradesPanel, "Sawmill spawns", "Sawmills drop more!", upgrade: ButtonUI.UpgradeItem.SawmillSpawns);
		// The listener drops the new value and calls the engine method with no argument.
		engine.soundToggle = Toggle("Sound", game, engine.ToggleSound);
		engine.musicToggle = Toggle("Music", game, engine.ToggleMusic);
		Press("Save", game, engine.Save);
		Press("Clear", game, engine.Clear);
		engine.climbButton = Press("Climb", game, engine.StartBoss).gameObject;
		engine.climbButton.AddComponent<bossButton>();

		ui.bossUI = Make("Boss UI");
		// Ten hearts; Show counts the active ones as the fighter's remaining health.
		for (int i = 0; i < 10; i++) ui.health.Add(Make("Heart" + i, ui.bossUI).AddComponent<Image>());
		engine.boss.healthBar = Make("Boss Bar", ui.bossUI).AddComponent<Image>();
		// Show prints this width, so the boss bar reads 500 at full size.
		engine.boss.healthBar.rectTransform.sizeDelta = new Vector2(500, 20);
		ui.bossUItint = Make("Tint", ui.bossUI).AddComponent<Image>();
		// Fully transparent black until something changes its colour.
		ui.bossUItint.color = new Color(0, 0, 0, 0);
		ui.pb = fighter;
		ui.disableOnCredits.Add(f);
		ui.creditsUI = Make("Credits UI");
		Label("Credits", ui.creditsUI, "The tree is yours. Thanks for playing!");
		Press("Continue", ui.creditsUI, ui.ContinueFromCredits);

		engine.music = Make("Music Source").AddComponent<AudioSource>();
		engine.bgmusic = Clip("music");
		engine.music.Play();
		engine.bossmusic = Make("Boss Music Source").AddComponent<AudioSource>();
		// This first frame calls Start on every live behaviour, in creation order, then Update
		// once.
		PlayerLoop.Run(Step);
	}

	/// <summary>
	/// The power is cast to int, truncating: Prices(250, 2.5, 9) gives 250, 625, 1562, 3906.
	/// </summary>
	static IEnumerable<int> Prices(int first, double rise, int count) => Enumerable.Range(0, count).Select(i => (int)(first * Math.Pow(rise, i)));
	static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>
	/// Labels made here keep the Untagged default, which is what lets Show find them.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged"){
		var o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y);
		o.transform.parent = parent?.transform;
		return o;
	}

	static Text Label(string name, GameObject parent, string text){
		var label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The child label gets the button's name as its text, and Show prints it under the button's
	/// name rather than "Label".
	/// </summary>
	static Button Press(string name, GameObject parent, Action click){
		var button = Make(name, parent).AddComponent<Button>();
		button.gameObject.AddComponent<Image>();
		button.onClick.AddListener(click);
		Label("Label", button.gameObject, name);
		return button;
	}

	static Toggle Toggle(string name, GameObject parent, Action change){
		var toggle = Make(name, parent).AddComponent<Toggle>();
		// Set before the listener is added, so the starting value never reaches change.
		toggle.isOn = true;
		toggle.onValueChanged.AddListener(on => change());
		Label("Label", toggle.gameObject, name);
		return toggle;
	}

	static RectTransform Panel(string name, GameObject parent){
		var panel = Make(name, parent).AddComponent<RectTransform>();
		panel.anchoredPosition = new Vector2(-379.5f, -244);
		return panel;
	}

	/// <summary>
	/// The button object is named after the enum value, such as SnailSpeed or Coin Value's
	/// CoinValue, which is what "press" looks up; the display name goes on the ButtonUI component's
	/// own name field, not the object's. Buy defaults to 0 for upgrades and upgrade to 0 for buys.
	/// </summary>
	static ButtonUI Item(Component panel, string name, string message, ButtonUI.BuyItem buy = 0, ButtonUI.UpgradeItem? upgrade = null){
		var button = Press(upgrade?.ToString() ?? buy.ToString(), panel.gameObject, null);
		var item = button.gameObject.AddComponent<ButtonUI>();
		button.onClick.AddListener(item.Buy);
		item.name = name;
		item.message = message;
		item.type = upgrade == null ? ButtonUI.Type.Buy : ButtonUI.Type.Upgrade;
		item.buy = buy;
		item.upgrade = upgrade ?? 0;
		return item;
	}

	static GameObject Bullet(GameObject prefabs, bool enemy, float speed){
		// Bullets are templates under the inactive prefabs parent; enemy ones move at 4 and the
		// fighter's at 15.
		var o = Make(enemy ? "Boss Bullet" : "Bullet", prefabs);
		o.AddComponent<Rigidbody>();
		o.AddComponent<Collider>().size = new Vector3(0.3f, 0.3f, 0.3f);
		Make("Sprite", o).AddComponent<Animator>();
		var bullet = o.AddComponent<BossBullet>();
		bullet.enemybullet = enemy;
		bullet.speed = speed;
		bullet.hit = Clip("hit");
		return o;
	}

	public void Wait(float seconds){
		// Rounds to whole frames: 1 second is 50 frames, 0.02 is one; anything under half a frame
		// runs none.
		for (int i = 0; i < Math.Round(seconds / Step); i++) PlayerLoop.Run(Step);
	}

	// One typed command; answers what it prints, or null.
	public string Do(string line){
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			// A blank line has no first word, so it does nothing and prints nothing.
			switch (w.FirstOrDefault()) {
			case null: break;
			// An axis keeps its value until it is set again, e.g. "axis Horizontal 0".
			case "axis": Input.SetAxis(w[1], float.Parse(w[2])); break;
			case "mouse": Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2])); break;
			case "hold": Input.SetMouseButton(true); break;
			case "release": Input.SetMouseButton(false); break;
			// The mouse is down for exactly one frame, the only frame where GetMouseButtonDown is
			// true; the release takes effect on the next frame run.
			case "click": Input.SetMouseButton(true); Wait(Step); Input.SetMouseButton(false); break;
			case "wait": Wait(float.Parse(w[1])); break;
			case "show": return Show();
			case "press":
				var target = GameObject.Find(w[1])?.GetComponent<Selectable>();
				if (target == null || !target.IsInteractable()) return "can't press " + w[1];
				// A toggle flips its state and fires its listener; any other selectable is treated
				// as a Button. One frame then runs so the press takes effect before the next
				// command.
				if (target is Toggle toggle) toggle.isOn = !toggle.isOn; else ((Button)target).onClick.Invoke();
				Wait(Step);
				break;
			default: return "unknown command: " + line;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			return "bad command: " + line;
		}
		return null;
	}

	// What the screen would show, as plain text.
	public string Show(){
		var lines = new List<string> { "camera: " + Camera.main.gameObject.name };
		// Only Untagged objects are scanned, which covers every label since Make tags nothing else
		// by default.
		foreach (var o in GameObject.FindGameObjectsWithTag("Untagged")) {
			var t = o.GetComponent<Text>();
			// The alert starts at y -50, so it stays hidden until GameUI moves it above -40.
			if (t == null || !t.enabled || t == ui.alertObject && t.rectTransform.anchoredPosition.y < -40) continue; // the alert bar slid away
			// A label inside a button or toggle is reported under that control's name, e.g. "Save:
			// Save".
			var s = t.transform.parent?.GetComponent<Selectable>();
			lines.Add((s == null ? o.name : s.gameObject.name) + ": " + t.text.Replace("\n", " ")
				+ (s is Toggle toggle ? toggle.isOn ? " [on]" : " [off]" : "") + (s != null && !s.IsInteractable() ? " (greyed)" : ""));
		}
		// While the boss UI is active, the battle line replaces the lumberjack line; facing is
		// read from the sprite's forward z, negative meaning left.
		if (ui.bossUI.activeInHierarchy)
			lines.Add($"hearts: {ui.health.Count(h => h.gameObject.activeInHierarchy)}, boss bar: {engine.boss.healthBar.rectTransform.sizeDelta.x:0}, fighter at ({fighter.transform.position.x:0.0}, {fighter.transform.position.y:0.0}), boss at ({engine.boss.transform.position.x:0.0}, {engine.boss.transform.position.y:0.0})");
		else
			lines.Add($"lumberjack: x {lumberjack.transform.position.x:0.00}, facing {(lumberjack.sprite.transform.forward.z < 0 ? "left" : "right")}");
		lines.Add($"in play: {GameObject.FindGameObjectsWithTag("Coin").Length} coins, {engine.snails.Count} snails, {engine.GetSawmills()} sawmills");
		lines.Add("heard: " + string.Join(", ", AudioSource.heard));
		// Clearing here makes each Show list only the sounds since the previous one.
		AudioSource.heard.Clear();
		lines.Add($"music: {Playing(engine.music)}, boss music: {Playing(engine.bossmusic)}");
		return string.Join("\n", lines);
	}

	/// <summary>
	/// A stopped source reads stopped even when muted; mute only shows while playing.
	/// </summary>
	static string Playing(AudioSource source) => !source.isPlaying ? "stopped" : source.mute ? "muted" : "playing";
}
