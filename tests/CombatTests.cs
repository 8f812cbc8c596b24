/*
 * Plays combat and mission scenes in the City scene through typed commands, then checks the
 * player's health, animation clip, menus and saved mission after each stretch of game time. Each
 * test loads the City with a saved mission, sends OnSetMission to the player so that mission's
 * spawns appear, places the player with StandAt and lets time run with wait commands.
 */
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
	/// <summary>
	/// Teleports the player by setting its world position directly; the height is always 9,
	/// whatever x and z are given.
	/// </summary>
	static void StandAt(float x, float z)
	{
		Obj("PlayerMain").transform.position = new Vector3(x, 9f, z);
	}

	[Fact]
	public void EnemyInRangeHurtsThePlayerUntilDeathThenTheRetryMenuShows()
	{
		StartCity(1);
		Obj("PlayerMain").SendMessage("OnSetMission", 1);
		UnitHealth health = Obj("PlayerMain").GetComponent<UnitHealth>();
		// At x 300 the test expects no hit within 3 seconds. The move to x 420 then brings the
		// player close enough to drop from 100 to 85 health in 2.5 seconds.
		StandAt(300f, 446f);
		Play("wait 3");
		Assert.Equal(100f, health.health);
		StandAt(420f, 446f);
		Play("wait 2.5");
		Assert.Equal(85f, health.health);
		Play("wait 17");
		Assert.Equal(0, Obj("PlayerMain").GetComponent<DamageManager>().HP);
		Assert.Equal("maleDeath01", Obj("PlayerMain").animation.currentClip);
		// The retry button is expected hidden at the moment of death and shown only about 3
		// seconds later.
		Assert.False(Obj("RetryButton").active);
		Play("wait 3");
		Assert.True(Obj("RetryButton").active);
		Assert.True(Obj("FailedText").active);
		Play("click PlayerMain onRestartGame");
		Assert.False(Obj("EnemyM1_0").active);
		Assert.False(Obj("MissionPassed").active);
	}

	[Fact]
	public void PlayerDeathStopsEveryAttacker()
	{
		StartCity(1);
		Obj("PlayerMain").SendMessage("OnSetMission", 1);
		MySpawnManager spawns = MySpawnManager.SharedInstance;
		spawns.SpawnObject(spawns.enemyCharacters.EnemyMiniGun, new Vector3(410f, 9f, 446f), Quaternion.identity);
		// Added beside the player's own components, so every ApplyDamage message sent to the
		// player also reaches this counter; it counts calls, not damage.
		HitCounter attacks = Obj("PlayerMain").AddComponent<HitCounter>();
		StandAt(405f, 446f);
		Play("wait 11");
		Assert.Equal(0, Obj("PlayerMain").GetComponent<DamageManager>().HP);
		int hits = attacks.hits;
		Assert.True(hits >= 20);
		Play("wait 5");
		// The count must not grow in the 5 seconds after death, which shows that every attacker
		// has stopped, including the extra minigun enemy.
		Assert.Equal(hits, attacks.hits);
	}

	/// <summary>Counts the attacks the player receives.</summary>
	class HitCounter : MonoBehaviour
	{
		public int hits;
		void ApplyDamage(int damage) { hits++; }
	}

	[Fact]
	public void ShootingTheLimoDownPassesMissionOne()
	{
		StartCity(1);
		Obj("PlayerMain").SendMessage("OnSetMission", 1);
		StandAt(480f, 440f);
		// The first press fires the selected rocket: the limo survives it and the save still reads
		// 1. The second press destroys the limo and moves the save to 2.
		Play("click PlayerMain onSelectRocket", "press ShootButton");
		Assert.True(Obj("Limo_0").active);
		Assert.Equal(1, Load.LoadInt("missionData"));
		Play("press ShootButton");
		Assert.False(Obj("Limo_0").active);
		Assert.True(Obj("MissionPassed").active);
		Assert.Equal(2, Load.LoadInt("missionData"));
		Assert.Equal("WeaponReload", Obj("PlayerMain").animation.currentClip);
		Play("wait 2");
		Assert.Equal("WeaponIdle", Obj("PlayerMain").animation.currentClip);
	}

	[Fact]
	public void WalkingIntoTheMoneyBagPassesMissionTwo()
	{
		StartCity(2);
		Obj("PlayerMain").SendMessage("OnSetMission", 2);
		Play("enter dollarBills.3_0 PlayerMain");
		Assert.False(Obj("dollarBills.3_0").active);
		Assert.True(Obj("MissionPassed").active);
		Assert.Equal(3, Load.LoadInt("missionData"));
	}

	[Fact]
	public void WaterMakesThePlayerSwimWithTheSplash()
	{
		StartCity(2);
		Play("enter Water PlayerMain", "stick LPlayerjoystick 0 1");
		Assert.True(Obj("SurfaceSplash").active);
		Assert.Equal("SwimC", Obj("PlayerMain").animation.currentClip);
		Play("exit Water PlayerMain", "stick LPlayerjoystick 0 1");
		Assert.False(Obj("SurfaceSplash").active);
		Assert.Equal("RunC", Obj("PlayerMain").animation.currentClip);
	}
}
