/*
 * Checks the edge rules behind the jobs: coin reward by clear time, the order of the lose and win
 * checks, fight-mode refills and top-five merging, garage prices and caps, the coin shortage
 * message, missile lock rules, rivals waiting again and single pickups. Each test starts from
 * Play.Reset and uses the same frame, key and click commands. As the timed checks show, 60 frames
 * stand for one second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests
{
	[Fact]
	public void CoinBonusFallsToZeroAt300sAndStageProgressOnlyMovesForward()
	{
		Play.Reset();
		Play.Battle(3);
		Play.Get<CarController>("Car").Hpoint = 100;
		Play.Run("key a 1500");
		Play.Run("frames 180");
		// Stage 3 cleared at 16 s pays 300 + 300 × (300 − 16) / 300 = 584. The car's HP is raised
		// beforehand so it survives the long fire.
		Assert.True(Play.Shows("CLEAR TIME: 16"));
		Assert.True(Play.Shows("584 COIN GET"));
		Assert.Equal(3, PlayerPrefs.GetInt("MonsterCar_StageWin"));
		Assert.True(Play.Click("BACK"));
		Play.Run("frames 32");
		Play.Battle(1);
		Play.Get<CarController>("Car").Hpoint = 10000;
		// 18060 frames are 301 s, past 300, so stage 1 pays only its base of 100. The total
		// becomes 584 + 100 = 684, and StageWin stays 3 because a lower stage does not lower it.
		Play.Run("frames 18060");
		Play.Run("key a 420");
		Play.Run("frames 180");
		Assert.True(Play.Shows("100 COIN GET"));
		Assert.Equal(684, PlayerPrefs.GetInt("MonsterCar_coinNum"));
		Assert.Equal(3, PlayerPrefs.GetInt("MonsterCar_StageWin"));
	}

	[Fact]
	public void DeathIsCheckedBeforeTheWin()
	{
		Play.Reset();
		Play.Battle(1);
		// Removing the rival meets the win condition, but zero HP must still give YOU LOST and no
		// coins.
		Object.Destroy(Play.Find("Rival(Clone)"));
		Play.Run("frames 1");
		Play.Get<CarController>("Car").Hpoint = 0;
		Play.Run("frames 130");
		Assert.True(Play.Shows("YOU LOST"));
		Assert.False(Play.Shows("YOU WIN"));
		Assert.Equal(0, PlayerPrefs.GetInt("MonsterCar_coinNum"));
	}

	/// <summary>
	/// Destroys one rival at a time and gives two frames after each for Fight mode to bring in a
	/// replacement.
	/// </summary>
	static void KillRivals(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Object.Destroy(Play.Find("Rival(Clone)"));
			Play.Run("frames 2");
		}
	}

	[Fact]
	public void FightRefillsGetStrongerAndScoresMergeIntoTheTopFive()
	{
		Play.Reset();
		int[] table = { 9000, 7000, 5000, 3000, 1000 };
		for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("MonsterCar_Game2_d" + (i + 1), table[i]);
		Play.Fight();
		KillRivals(6);
		// After six refills the newest rival has top speed 145 and torque 31, and the field still
		// holds three.
		AICar last = Engine.objects.Last(g => g.name == "Rival(Clone)").GetComponent<AICar>();
		Assert.Equal(145, last.topSpeed);
		Assert.Equal(31, last.maxTorque);
		Assert.Equal(3, Play.Count("Rival(Clone)"));
		Assert.True(Play.Shows("HP:5\n0008100pts"));
		Play.Get<CarController>("Car").Hpoint = 0;
		Play.Run("frames 180");
		Assert.True(Play.Shows("8100 Pts"));
		// The 8100 round enters second place, the lower scores move down and 1000 drops off the
		// list.
		Assert.Equal(new[] { 9000, 8100, 7000, 5000, 3000 }, Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetInt("MonsterCar_Game2_d" + i)));
		Assert.True(Play.Click("RETRY"));
		Play.Run("frames 33");
		KillRivals(7);
		// Leaving through pause and BACK after seven kills still records the round: 9800 goes to
		// the top above 9000.
		Play.Run("click 30 110");
		Assert.True(Play.Click("BACK"));
		Play.Run("frames 32");
		Assert.True(Play.Shows("1. 0009800pts"));
		Assert.True(Play.Shows("2. 0009000pts"));
	}

	[Fact]
	public void GarageChargesTheCurrentGradeAndStopsAtTen()
	{
		Play.Reset();
		PlayerPrefs.SetInt("MonsterCar_coinNum", 20000);
		PlayerPrefs.SetInt("MonsterCar_Garage_a", 3);
		PlayerPrefs.SetInt("MonsterCar_Garage_b", 10);
		Play.Load("Garage");
		// At HP grade 10 the HP button is replaced by "HP Max".
		Assert.True(Play.Shows("HP Max"));
		Assert.DoesNotContain(GUI.drawn, i => i.text.StartsWith("HP UP"));
		// Prices of 2000 at grade 0, 4000 at grade 1 and 8000 at grade 3 fit 2000 × (grade + 1).
		Assert.True(Play.Click("MaxSpeed UP\n8000coin"));
		// CANCEL closes the prompt without charging.
		Assert.True(Play.Click("CANCEL"));
		Play.Run("frames 1");
		Assert.True(Play.Shows("Player Coin: 20000 coin"));
		Assert.True(Play.Click("MaxSpeed UP\n8000coin"));
		Assert.True(Play.Click("OK"));
		Play.Run("frames 1");
		Assert.True(Play.Shows("Player Coin: 12000 coin"));
		// Speed grade 4 gives top speed 140 + 4 × 5 = 160 and torque 30 + 4 = 34. HP at grade 10
		// is 5 + 10 = 15.
		Assert.Equal(160, PlayerPrefs.GetFloat("MonsterCar_M_topSpeed"));
		Assert.Equal(34, PlayerPrefs.GetFloat("MonsterCar_M_maxTorque"));
		Assert.Equal(15, PlayerPrefs.GetInt("MonsterCar_M_Hpoint"));
	}

	[Fact]
	public void TooFewCoinsShowsAMessageForOneAndAHalfSeconds()
	{
		Play.Reset();
		PlayerPrefs.SetInt("MonsterCar_coinNum", 1999);
		Play.Load("Garage");
		// 1999 is one coin short of 2000, so no prompt opens. The message is still shown at 88
		// frames and gone by 91, about 1.5 s, and no grade is bought.
		Assert.True(Play.Click("LockOn Time UP\n2000coin"));
		Assert.True(Play.Shows("Not Enough Coin"));
		Assert.False(Play.Shows("LockOn Time\nGrade UP OK?"));
		Play.Run("frames 88");
		Assert.True(Play.Shows("Not Enough Coin"));
		Play.Run("frames 3");
		Assert.False(Play.Shows("Not Enough Coin"));
		Assert.Equal(0, PlayerPrefs.GetInt("MonsterCar_Garage_d"));
	}

	[Fact]
	public void LockNeedsTheTargetWithoutABreakAndStoredZeroKeepsTheInspectorValue()
	{
		Play.Reset();
		// A stored missile count of 0 is ignored and the car keeps its own 3, while a stored lock
		// speed of 2 is used.
		PlayerPrefs.SetInt("MonsterCar_M_missileNum", 0);
		PlayerPrefs.SetFloat("MonsterCar_M_lockOnSpeed", 2);
		Play.Battle(1);
		MissileGun gun = Play.Get<MissileGun>("MissileGun");
		Assert.Equal(3, gun.missileNum);
		Assert.Equal(2, gun.lockOnSpeed);
		Play.Run("frames 60");
		// Moving the rival behind for two frames breaks the lock. Back in front, lock speed 2
		// shortens the waits to 60 and 32 frames, against 120 and 62 at the default.
		Play.Run("move Rival(Clone) 0 2 -300");
		Play.Run("frames 2");
		Assert.False(Play.Shows("lockOn1"));
		Play.Run("move Rival(Clone) 0 2 200");
		Play.Run("frames 60");
		Assert.True(Play.Shows("lockOn1"));
		Play.Run("frames 32");
		Assert.True(Play.Shows("lockOn2"));
	}

	[Fact]
	public void UnlockedMissileFliesStraight()
	{
		Play.Reset();
		PlayerPrefs.SetFloat("MonsterCar_M_lockOnSpeed", 0.5f);
		Play.Battle(1);
		// At lock speed 0.5 the missile fired here has no target and flies on with x kept at 0.
		Play.Run("move Rival(Clone) 30 2 200");
		Play.Run("key s 150");
		Assert.Equal(0, Play.Count("Missile(Clone)"));
		Play.Run("key s 60");
		Missile missile = Play.Get<Missile>("Missile(Clone)");
		Assert.Null(missile.target);
		Play.Run("frames 60");
		Assert.Equal(0, missile.transform.position.x, 3);
	}

	[Fact]
	public void RivalWaitsAgainAfterLeavingTheScreen()
	{
		Play.Reset();
		Play.Battle(1);
		Play.Run("frames 150");
		// Sending the rival off the screen and back makes it hold fire for the next 150 frames,
		// and it starts again within 50 more.
		Play.Run("move Rival(Clone) 0 2 -200");
		Play.Run("frames 1");
		Play.Run("move Rival(Clone) 0 2 200");
		Play.Run("frames 150");
		Assert.Equal(0, Play.Count("tekiBullet(Clone)"));
		Play.Run("frames 50");
		Assert.NotEqual(0, Play.Count("tekiBullet(Clone)"));
	}

	[Fact]
	public void EachPickupIsTakenOnce()
	{
		Play.Reset();
		Play.Fight();
		BrokenCar broken = Play.Get<AICar>("Rival(Clone)").brokenCar.GetComponent<BrokenCar>();
		Object.Instantiate(broken.missile_plusObj, new Vector3(0, 47, 50), Quaternion.identity);
		Object.Instantiate(broken.hp_plusObj, new Vector3(0, 47, -50), Quaternion.identity);
		// The car visits each pickup twice and only the first visit counts, giving 3 + 1 missiles
		// and 5 + 1 HP.
		foreach (string z in new[] { "50", "0", "50", "-50", "0", "-50" })
		{
			Play.Run("move Car 0 47 " + z);
			Play.Run("frames 1");
		}
		Assert.Equal(4, Play.Get<MissileGun>("MissileGun").missileNum);
		Assert.Equal(6, Play.Get<CarController>("Car").Hpoint);
	}

	[Fact]
	public void ClicksBesideTheButtonsDoNothing()
	{
		foreach (string controller in new[] { "FirstController", "MenuController", "GarageController", "HowToController" })
		{
			Play.Reset();
			Play.Load(controller == "FirstController" ? "First" : controller.Replace("Controller", ""));
			// A click at (790, 10), away from any button, must leave each scene in place and write
			// no pref but the picker position.
			Play.Run("click 790 10");
			Play.Run("frames 32");
			Assert.NotNull(Play.Find(controller));
			Assert.DoesNotContain(PlayerPrefs.all.Keys, k => k != "MonsterCar_Menu_pos");
		}
	}
}
