/*
 * Plays the lumberjack game through Scene commands and checks what a player sees and keeps: the
 * first save, walking limits, chops that drop coins near the tree, gold turning into diamonds,
 * panels and alerts, sound settings across starts, and autosave and clear. Each test uses a fresh
 * temporary save path, and some start a second Scene on it to read back what was written.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests {
	[Fact]
	public void FirstStartSavesTheSceneValuesAndShowsCountsAlertAndPrices(){
		var save = Play.NewSave();
		var scene = new Scene(save);
		// Assert.Subset takes the superset first, so every listed key=value line must be among the
		// written save's lines.
		Assert.Subset(File.ReadAllLines(save).ToHashSet(), new[] { "coinValue=1", "coinSpawns=1", "soundOn=1", "musicOn=0", "gold=0", "coinType=Coin" }.ToHashSet());
		var screen = scene.Show();
		Assert.Contains("Gold: \nDiamonds: \nAlert: Saved!", screen);
		Assert.Contains("Snail: Buy Snail 100G (greyed)", scene.Run("press Shop", "wait 0.5", "show"));
		Assert.Contains("CoinType: Upgrade Coin type 500G (greyed)", scene.Run("press Upgrades", "wait 0.5", "show"));
	}

	[Fact]
	public void TheLumberjackWalksFacesHisWayAndStaysInBounds(){
		var scene = new Scene(Play.NewSave());
		Assert.Contains("facing left", scene.Run("axis Horizontal -1", "wait 1", "show"));
		Assert.InRange(scene.lumberjack.transform.position.x, -5, -4.8f);
		// Two more seconds to the left stops at -7.5 rather than going further.
		Assert.Contains("lumberjack: x -7.50, facing left", scene.Run("wait 2", "show"));
		// Four seconds to the right covers the whole 15-unit span and stops at 7.5.
		Assert.Contains("lumberjack: x 7.50, facing right", scene.Run("axis Horizontal 1", "wait 4", "show"));
	}

	[Fact]
	public void AChopOnTheTreeDropsCoinsThatAreCaughtForGold(){
		var scene = new Scene(Play.NewSave());
		scene.Show();
		Assert.Contains("in play: 1 coins", scene.Run("click", "show"));
		Assert.True(scene.lumberjack.sprite.GetComponent<Animator>().GetBool("Chop"));
		// Four seconds is long enough for the dropped coin to be caught, which is heard as the
		// coin sound.
		Assert.Contains("heard: coin", scene.Run("wait 4", "show"));
		Assert.Equal((0, 1), (Play.Coins, scene.engine.gold));

		scene.engine.coinValue = 3;
		scene.engine.coinType = Coin.Type.Topaz;
		scene.engine.coinSpawns = 2;
		scene.Run("click", "wait 4");
		// The 1 gold from the first catch stays, and the second chop with the changed values must
		// add 2 * 3 * 3 * 20 = 360.
		Assert.Equal(1 + 2 * 3 * 3 * 20, scene.engine.gold);
	}

	[Fact]
	public void NothingDropsAwayFromTheTree(){
		var scene = new Scene(Play.NewSave());
		// One second of walking right takes the lumberjack far enough from the tree that a click
		// drops no coin.
		Assert.Contains("in play: 0 coins", scene.Run("axis Horizontal 1", "wait 1", "click", "show"));
	}

	[Fact]
	public void GoldShowsSeparatorsAndABillionTurnsIntoADiamond(){
		var scene = new Scene(Play.NewSave());
		scene.engine.gold = 999999999;
		Assert.Contains("Gold: 999,999,999", scene.Run("wait 0.1", "show"));
		scene.Run("click", "wait 4");
		// One caught coin brings gold to 1,000,000,000, which becomes one diamond and leaves 0
		// gold.
		Assert.Equal((0, 1), (scene.engine.gold, scene.engine.diamond));
	}

	[Fact]
	public void PanelsOpenOneAtATimeAndAlertsSlideAway(){
		var scene = new Scene(Play.NewSave());
		Assert.Equal("can't press Snail", scene.Do("press Snail"));
		scene.Run("press Shop", "wait 0.5");
		Assert.True(scene.ui.shopPanel.gameObject.activeInHierarchy);
		scene.Run("press Upgrades", "wait 0.5");
		Assert.False(scene.ui.shopPanel.gameObject.activeInHierarchy);
		Assert.True(scene.ui.upgradesPanel.gameObject.activeInHierarchy);
		scene.Run("press Upgrades", "wait 0.5");
		Assert.False(scene.ui.upgradesPanel.gameObject.activeInHierarchy);

		Assert.DoesNotContain("Alert", scene.Run("wait 3", "show"));
		Assert.Contains("Alert: Saved!", scene.Run("press Save", "wait 0.1", "show"));
		var flash = scene.ui.alertObject.color;
		scene.Wait(0.26f);
		// The alert's colour has changed 0.26 s later, so it is animating rather than holding
		// still.
		Assert.NotEqual(flash, scene.ui.alertObject.color);
	}

	[Fact]
	public void SoundAndMusicToggleAndComeBackOnTheNextStart(){
		var save = Play.NewSave();
		var scene = new Scene(save);
		scene.Show();
		Assert.Contains("heard: \nmusic: muted", scene.Run("press Sound", "press Music", "click", "wait 4", "show"));
		scene.Run("press Save");
		scene = new Scene(save);
		Assert.Contains("Sound: Sound [off]\nMusic: Music [off]", scene.Run("wait 0.1", "show"));
		Assert.Contains("music: muted", scene.Show());
		Assert.False(scene.engine.soundOn);
		Assert.Contains("heard: chop", scene.Run("press Sound", "press Music", "click", "show"));
	}

	[Fact]
	public void AutosaveKeepsTheGameForTheNextStartAndClearResetsIt(){
		var save = Play.NewSave();
		var scene = new Scene(save);
		scene.engine.gold = 100000;
		scene.engine.diamond = 3;
		scene.Run("press Shop", "wait 0.5", "press Snail", "press Sawmill", "press Chainsaw", "press Shop", "press Upgrades", "wait 0.5", "press CoinType", "press SnailChew", "press SawmillSpeed");
		scene.engine.beatenBoss = true;
		// A minute lets the game autosave before a new Scene reads the same file.
		scene.Wait(60);
		scene = new Scene(save);
		var e = scene.engine;
		Assert.Equal((1, 1, Coin.Type.Topaz, 1, 2f, true, true), (e.snails.Count, e.GetSawmills(), e.coinType, e.snailsChewTree, e.millSpeed, e.chainsaw, e.beatenBoss));
		Assert.True(e.diamond > 3); // the emitter's
		// The lower bound subtracts the first price of each of the six purchases, 38,000 in all,
		// and the range leaves room for gold gained during the minute.
		Assert.InRange(e.gold, 100000 - 100 - 1000 - 50000 - 500 - 400 - 10000, 100000);

		Assert.Contains("Alert: Game has been cleared!", scene.Run("press Clear", "show"));
		Assert.Contains("in play: 0 coins, 0 snails, 0 sawmills", scene.Show());
		Assert.Equal((0, 0, Coin.Type.Coin, 0, 1f, false, false), (e.gold, e.diamond, e.coinType, e.snailsChewTree, e.millSpeed, e.chainsaw, e.beatenBoss));
	}
}
