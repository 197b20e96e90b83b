/*
 * Drives the boss fight through Scene commands. Climbing needs ten diamonds and clears the coins
 * in play. Shooting wears down the boss and its bar, while contact and fire cost hearts. The
 * battle ends either when the hearts run out or with the credits, after which the beaten state is
 * saved and diamonds keep arriving.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BossTests {
	[Fact]
	public void TheBattleSavesShootsTheBossCostsHeartsAndEndsAtNoHearts(){
		var save = Play.NewSave();
		var scene = new Scene(save);
		scene.engine.diamond = 9;
		Assert.Equal("can't press Climb", scene.Run("wait 0.1", "press Climb"));
		scene.engine.diamond = 10;
		scene.Run("click", "wait 0.1");
		Assert.Equal(1, Play.Coins);
		var screen = scene.Run("press Climb", "show");
		Assert.Contains("camera: Battle Camera\nhearts: 10, boss bar: 500", screen);
		Assert.Contains("music: muted, boss music: playing", screen);
		Assert.Equal(0, Play.Coins);
		Assert.Contains("diamond=10", File.ReadAllLines(save));

		var boss = scene.engine.boss;
		// The stub camera is 800 by 600 pixels with size 5, so y 356 is 56 pixels above centre,
		// about 0.93 world units above the main camera's position.
		scene.Run("mouse 400 356", "wait 0.1", "hold", "wait 0.02");
		Assert.Equal(scene.fighter.gun.transform.forward, GameObject.Find("Bullet").transform.forward); // the shot faces the aim
		scene.Run("wait 0.88", "release");
		Assert.InRange(boss.health, 390, 397);
		// The bar is 500 wide at 400 health, so 395 health gives 493.75.
		Assert.Equal(boss.health / 400 * 500, boss.healthBar.rectTransform.sizeDelta.x);

		scene.Run("axis Vertical 1", "wait 1.1", "axis Vertical 0");
		Assert.Equal(9, scene.fighter.health); // touching the boss, before it fires
		scene.Wait(1.5f);
		Assert.Equal(9, scene.fighter.health);
		scene.Wait(0.6f);
		Assert.Equal(8, scene.fighter.health);
		Assert.Contains("hearts: 8", scene.Show());

		// Twenty more seconds is enough for the remaining hearts to run out and the battle to end.
		screen = scene.Run("wait 20", "show");
		Assert.Contains("camera: Main Camera", screen);
		Assert.Contains("boss music: stopped", screen);
		Assert.False(scene.engine.onBossBattle);
	}

	[Fact]
	public void BeatingTheBossRollsTheCreditsThenTheEmitterDropsDiamonds(){
		var save = Play.NewSave();
		var scene = new Scene(save);
		scene.engine.diamond = 10;
		scene.Run("wait 0.1", "press Climb");
		// Three health lets the first hits end the fight.
		scene.engine.boss.health = 3;
		var screen = scene.Run("mouse 400 356", "hold", "wait 1", "release", "show");
		Assert.Contains("Credits: The tree is yours. Thanks for playing!\nContinue: Continue", screen);
		Assert.DoesNotContain("Gold:", screen);
		Assert.DoesNotContain("hearts:", screen);

		screen = scene.Run("press Continue", "wait 6", "show");
		Assert.True(scene.ui.bossUItint.color.a > 0.9f);
		Assert.Contains("camera: Main Camera", screen);
		Assert.DoesNotContain("Climb", screen);
		Assert.True(scene.engine.beatenBoss);
		Assert.Contains("beatenBoss=1", File.ReadAllLines(save));
		scene.Wait(6);
		Assert.True(scene.engine.diamond > 10);
	}
}
