/*
 * Drives one shop button that buys an item or upgrades a stat kept on the GameEngine singleton,
 * with prices read from the Cost tables. Every frame it reprices the item. The button is
 * interactable only when gold and diamonds both cover the cost, and it is hidden completely once
 * its item reaches a cap. Clicking Buy takes both costs, applies the change to GameEngine, then
 * reprices so the label shows the next level's price.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonUI : MonoBehaviour {

	public enum Type{Buy, Upgrade}
	public enum BuyItem{Snail, Sawmill, CoinValue, Chainsaw}
	public enum UpgradeItem{SnailSpeed, SnailChew, CoinAmount, CoinType, SawmillSpeed, SawmillType, SawmillSpawns}
	public string name;
	public int goldCost = 100;
	public int diamondCost;
	public string message;

	Text text;
	public Type type;
	public BuyItem buy;
	public UpgradeItem upgrade;

	/// <summary>
	/// available controls interactable (the player can afford it) and canBuy controls visibility
	/// (the item is below its cap); canBuy starts true, so item kinds with no cap check stay shown.
	/// </summary>
	bool available;
	bool canBuy = true;

	// Use this for initialization
	void Start () {
		text = GetComponentInChildren<Text>();
		UpdateName ();
		RefreshCost ();
	}

	// Update is called once per frame
	void Update () {
		RefreshCost ();

		if (GameEngine.e.gold >= goldCost && GameEngine.e.diamond >= diamondCost) {
			available = true;
		} else {
			available = false;
		}

		if (type == Type.Upgrade && upgrade == UpgradeItem.SnailSpeed) {
			// Speed rises in steps of 0.25, so 2.25 is the cap; for example, 2.0 plus one upgrade
			// reaches 2.25 and the button hides.
			if(GameEngine.e.snailSpeed >= 2.25f){
				canBuy = false;
			}else{
				canBuy = true;
			}
		}

		if (type == Type.Buy && buy == BuyItem.Snail) {
			if(GameEngine.e.snails.Count >= 8){
				canBuy = false;
			}else{
				canBuy = true;
			}
		}

		if (type == Type.Upgrade && upgrade == UpgradeItem.SnailChew) {
			if(GameEngine.e.snailsChewTree >= 8){
				canBuy = false;
			}else{
				canBuy = true;
			}
		}

		if (type == Type.Buy && buy == BuyItem.Sawmill) {
			if(GameEngine.e.GetSawmills () >= 10){
				canBuy = false;
			}else{
				canBuy = true;
			}
		}

		if (type == Type.Upgrade && upgrade == UpgradeItem.SawmillSpeed) {
			if(GameEngine.e.millSpeed >= 4){
				canBuy = false;
			}else{
				canBuy = true;
			}
		}

		if (type == Type.Upgrade && upgrade == UpgradeItem.SawmillSpawns) {
			if(GameEngine.e.millSpawns >= 5){
				canBuy = false;
			}else{
				canBuy = true;
			}
		}

		if (type == Type.Buy && buy == BuyItem.Chainsaw) {
			if(GameEngine.e.chainsaw){
				canBuy = false;
			}else{
				canBuy = true;
			}
		}

		if (type == Type.Upgrade && upgrade == UpgradeItem.CoinType) {
			if(GameEngine.e.coinType == Coin.Type.Jade){
				canBuy = false;
			}else{
				canBuy = true;
			}
		}

		if (type == Type.Upgrade && upgrade == UpgradeItem.CoinAmount) {
			if(GameEngine.e.coinSpawns >= 3){
				canBuy = false;
			}else{
				canBuy = true;
			}
		}

		// A cap hides the button instead of only greying it: disabling the Button, Image and label
		// removes both the click target and the visuals.
		GetComponent<Button>().interactable = available;

		if (canBuy) {
			GetComponent<Button>().enabled = true;
			GetComponent<Image>().enabled = true;
			GetComponentInChildren<Text>().enabled = true;
		} else {
			GetComponent<Button>().enabled = false;
			GetComponent<Image>().enabled = false;
			GetComponentInChildren<Text>().enabled = false;
		}

	}

	void UpdateName(){
		// The label puts the type and name on the first line, then the formatted gold and/or
		// diamond price; a cost of zero is left off.
		text.text = type.ToString () + " " + name + "\n";
		if (goldCost > 0) {
			text.text += Cost.c.GetCost (goldCost) + "G";
		}
		if (diamondCost > 0) {
			text.text += Cost.c.GetCost (diamondCost) + "D";
		}
	}

	public void Buy(){
		GameUI.ui.ShowMessage (message);
		GameEngine.e.gold -= goldCost;
		GameEngine.e.diamond -= diamondCost; 

		//things to buy
		if (type == Type.Buy) {
			switch(buy){
			case BuyItem.Snail:
				GameEngine.e.BuySnail ();
				break;
			case BuyItem.Sawmill:
				// The value of GetSawmills is used as the index of the slot to mark owned, and
				// RefreshCost uses the same index to price the next sawmill.
				GameEngine.e.sawmill[GameEngine.e.GetSawmills ()] = true;
				break;
			case BuyItem.CoinValue:
				GameEngine.e.coinValue++;
				break;
			case BuyItem.Chainsaw:
				GameEngine.e.chainsaw = true;
				break;
			}
		}

		//things to upgrade
		if(type == Type.Upgrade){
			switch(upgrade){
			case UpgradeItem.CoinType:
				// coinTypeA counts these upgrades and indexes the coinType price table, while the
				// switch steps coinType along a fixed chain that ends at Jade, which the Update
				// check treats as the cap.
				GameEngine.e.coinTypeA++;
				switch(GameEngine.e.coinType){
				case Coin.Type.Coin:
					GameEngine.e.coinType = Coin.Type.Topaz;
					break;
				case Coin.Type.Topaz:
					GameEngine.e.coinType = Coin.Type.Amethyst;
					break;
				case Coin.Type.Amethyst:
					GameEngine.e.coinType = Coin.Type.Emerald;
					break;
				case Coin.Type.Emerald:
					GameEngine.e.coinType = Coin.Type.Ruby;
					break;
				case Coin.Type.Ruby:
					GameEngine.e.coinType = Coin.Type.Amber;
					break;
				case Coin.Type.Amber:
					GameEngine.e.coinType = Coin.Type.Sapphire;
					break;
				case Coin.Type.Sapphire:
					GameEngine.e.coinType = Coin.Type.PinkGem;
					break;
				case Coin.Type.PinkGem:
					GameEngine.e.coinType = Coin.Type.Jade;
					break;
				}
				break;
			case UpgradeItem.CoinAmount:
				GameEngine.e.coinSpawns++;
				break;
			case UpgradeItem.SnailSpeed:
				GameEngine.e.snailSpeed += 0.25f;
				break;
			case UpgradeItem.SnailChew:
				GameEngine.e.snailsChewTree++;
				break;
			case UpgradeItem.SawmillSpeed:
				GameEngine.e.millSpeed++;
				break;
			case UpgradeItem.SawmillSpawns:
				GameEngine.e.millSpawns++;
				break;
			}
		}

		RefreshCost ();
		UpdateName ();
	}

	public void RefreshCost(){
		//things to buy
		if (type == Type.Buy) {
			switch(buy){
			case BuyItem.Snail:
				// Prices come from tables indexed by the current level, so after a purchase the
				// price shown is for the next level.
				goldCost = Cost.c.snailBuy[GameEngine.e.snails.Count];
				break;
			case BuyItem.Sawmill:
				goldCost = Cost.c.sawmill[GameEngine.e.GetSawmills ()];
				break;
			case BuyItem.CoinValue:
				// The coinValue and coinSpawns tables are indexed by level minus one, so those
				// levels start at one.
				diamondCost = Cost.c.coinValue[GameEngine.e.coinValue-1];
				goldCost = 0;
				break;
			}
		}

		//things to upgrade
		if(type == Type.Upgrade){
			switch(upgrade){
			case UpgradeItem.CoinType:
				// At Jade, goldCost keeps its last value, because the button is hidden by then.
				if(GameEngine.e.coinType != Coin.Type.Jade){
					goldCost = Cost.c.coinType[GameEngine.e.coinTypeA];
				}
				break;
			case UpgradeItem.CoinAmount:
				goldCost = Cost.c.coinSpawns[GameEngine.e.coinSpawns-1];
				break;
			case UpgradeItem.SnailSpeed:
				// Speed maps to a table index through speed*4-1: for example, 0.25 gives 0, 1.0
				// gives 3 and 2.0 gives 7.
				goldCost = Cost.c.snailSpeed[(int)(GameEngine.e.snailSpeed*4 - 1)];
				break;
			case UpgradeItem.SnailChew:
				goldCost = Cost.c.snailChew[GameEngine.e.snailsChewTree];
				break;
			case UpgradeItem.SawmillSpeed:
				goldCost = Cost.c.sawmillSpeed[(int)GameEngine.e.millSpeed];
				break;
			case UpgradeItem.SawmillSpawns:
				goldCost = Cost.c.sawmillOutcome[GameEngine.e.millSpawns-1];
				break;
			}
		}
		//things to do to recalculate 
		UpdateName ();
	}
}
