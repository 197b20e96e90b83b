/*
 * Checks the shop and upgrade buttons and what the bought items do. Presses counts how many more
 * times a button accepts a press, so each count is the number of buys left before a cap or a
 * refusal. Prices are checked against the Cost.c arrays, with the first purchase charged the first
 * entry. Later tests cover snails turning at the edges and chewing faster, sawmill drop timing and
 * the chainsaw's chop rate.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests {
	/// <summary>
	/// A null reply from Do counts as an accepted press and any reply ends the count; the limit of
	/// 20 stops a button that never refuses from looping forever.
	/// </summary>
	static int Presses(Scene scene, string button){
		int n = 0;
		while (n < 20 && scene.Do("press " + button) == null) n++;
		return n;
	}

	[Fact]
	public void ShopButtonsShowChargeAndMoveToTheNextPriceUntilTheirCaps(){
		var scene = new Scene(Play.NewSave());
		var e = scene.engine;
		e.gold = 5000000;
		e.diamond = 10;
		scene.Run("press Shop", "wait 0.1", "press Snail");
		Assert.Equal((5000000 - 100, 1), (e.gold, e.snails.Count));
		Assert.Contains("Alert: Snail bought!\nShop: Shop\nUpgrades: Upgrades\nSnail: Buy Snail 300G\nSawmill: Buy Sawmill 1,000G\nCoinValue: Buy Coin value 1D\nChainsaw: Buy Chainsaw 50,000G", scene.Show());

		Assert.Equal((7, 10, 1, 3), (Presses(scene, "Snail"), Presses(scene, "Sawmill"), Presses(scene, "Chainsaw"), Presses(scene, "CoinValue")));
		// The earlier Snail plus 7 makes 8; the three Coin value buys cost 1, 2 and 4 diamonds,
		// leaving 3, too few for the 8D shown next.
		Assert.Equal((8, 10, true, 4, 10 - 1 - 2 - 4), (e.snails.Count, e.GetSawmills(), e.chainsaw, e.coinValue, e.diamond));
		// Take(n).Sum() totals the first n prices, so this subtracts every snail and sawmill
		// bought plus the chainsaw.
		Assert.Equal(5000000 - Cost.c.snailBuy.Take(8).Sum() - Cost.c.sawmill.Take(10).Sum() - 50000, e.gold);
		var shop = scene.Show();
		Assert.Contains("CoinValue: Buy Coin value 8D (greyed)", shop);
		Assert.DoesNotContain("Snail:", shop);
		Assert.DoesNotContain("Sawmill:", shop);
		Assert.DoesNotContain("Chainsaw:", shop);
	}

	[Fact]
	public void UpgradesChargeUntilTheirCapsAndTheCoinTypeGoesUpToJade(){
		var scene = new Scene(Play.NewSave());
		var e = scene.engine;
		e.gold = 900000000;
		scene.Run("press Upgrades", "wait 0.1", "press CoinType");
		Assert.Contains("Alert: New coin type!", scene.Show());
		Assert.Contains("CoinType: Upgrade Coin type 2,500G", scene.Show());
		Assert.Equal(Coin.Type.Topaz, e.coinType);

		// With the first press above, CoinType is bought 8 times in all, which is why the whole
		// coinType array is summed below.
		Assert.Equal((7, 8, 8, 2, 3, 4), (Presses(scene, "CoinType"), Presses(scene, "SnailSpeed"), Presses(scene, "SnailChew"), Presses(scene, "CoinAmount"), Presses(scene, "SawmillSpeed"), Presses(scene, "SawmillSpawns")));
		Assert.Equal((Coin.Type.Jade, 2.25f, 8, 3, 4f, 5), (e.coinType, e.snailSpeed, e.snailsChewTree, e.coinSpawns, e.millSpeed, e.millSpawns));
		var c = Cost.c;
		// The sawmillSpeed sum starts at its second entry, so the three presses are charged from
		// there.
		Assert.Equal(900000000 - c.coinType.Sum() - c.snailSpeed.Take(8).Sum() - c.snailChew.Take(8).Sum() - c.coinSpawns.Take(2).Sum() - c.sawmillSpeed.Skip(1).Take(3).Sum() - c.sawmillOutcome.Take(4).Sum(), e.gold);
		Assert.DoesNotContain(": Upgrade ", scene.Show());

		int gold = e.gold;
		scene.Run("click", "wait 4");
		Assert.Equal(gold + 3 * 555500, e.gold);
	}

	[Fact]
	public void SnailsWalkTurnAtTheEdgesAndChewTheTreeFasterWithEachChewLevel(){
		var scene = new Scene(Play.NewSave());
		scene.engine.gold = 10000;
		scene.Run("press Shop", "wait 0.1", "press Snail", "axis Horizontal 1", "wait 1.5", "axis Horizontal 0");
		var snail = scene.engine.snails[0];
		snail.transform.position = new Vector3(7.6f, snail.transform.position.y);
		scene.Wait(1);
		// Placed at 7.6, beyond x 7.5, the snail must be back under 7.5 a second later; the same
		// is checked at -7.6.
		Assert.True(snail.transform.position.x < 7.5f);
		snail.transform.position = new Vector3(-7.6f, snail.transform.position.y);
		scene.Wait(1);
		Assert.True(snail.transform.position.x > -7.5f);

		snail.transform.position = new Vector3(0, snail.transform.position.y);
		scene.Show();
		Assert.Contains("heard: chop", scene.Run("wait 1.6", "show"));
		Assert.True(Play.Coins > 0);
		Assert.Equal(1.5f, snail.chewTime);
		scene.Run("press Upgrades", "wait 0.1", "press SnailChew");
		Assert.Equal(1f, snail.chewTime);
		scene.Do("press SnailChew");
		// The three chew times 1.5, 1 and 1/3 + 0.5 fit 1 / (level + 1) + 0.5 for chew levels 0, 1
		// and 2.
		Assert.Equal(1f / 3 + 0.5f, snail.chewTime);
	}

	[Fact]
	public void ABoughtSawmillDropsItsSpawnsEveryThreeOverMillSpeedSeconds(){
		var scene = new Scene(Play.NewSave());
		scene.engine.gold = 100000;
		scene.Run("axis Horizontal 1", "wait 2", "press Upgrades", "wait 0.1", "press SawmillSpeed", "press SawmillSpawns", "press Shop", "wait 0.1", "press Sawmill");
		Assert.True(scene.engine.sawmillGO[0].activeInHierarchy);
		int gold = scene.engine.gold;
		Assert.Equal(0, Play.Coins);
		scene.Wait(1.4f);
		// One SawmillSpeed and one SawmillSpawns press give a speed of 2 and 2 spawns, so the
		// first drop comes at 3 / 2 = 1.5 s, between the 1.4 s and 1.6 s checks.
		Assert.Equal(0, Play.Coins);
		scene.Wait(0.2f);
		Assert.Equal(2, Play.Coins);
		Assert.All(GameObject.FindGameObjectsWithTag("Coin"), coin => Assert.InRange(coin.transform.position.x, -6.75f - 1, -6.75f + 1));
		scene.Wait(3);
		Assert.Equal(3 * 2, Play.Coins + scene.engine.gold - gold); // dropped at 1.5, 3 and 4.5 s, in play or caught
	}

	[Fact]
	public void TheChainsawChopsByItselfOnTheTree(){
		var scene = new Scene(Play.NewSave());
		scene.engine.gold = 50000;
		scene.Run("press Shop", "wait 0.1", "press Chainsaw", "show");
		// Counts the chop entries on the heard line shown after one second with the chainsaw.
		var chops = scene.Run("wait 1", "show").Split("heard: ")[1].Split('\n')[0].Split(", ").Count(sound => sound == "chop");
		Assert.InRange(chops, 7, 8);
		Assert.True(scene.lumberjack.sprite.GetComponent<Animator>().GetBool("Chainsaw"));
	}
}
