/*
 * Runs each player-facing job end to end. Play.Reset clears the shared static state: saved prefs,
 * time scale, held keys and platform. A scene is then loaded or a stage entered through the
 * picker, and host commands step frames, hold keys, click, touch or move objects. Checks read
 * three places: the text and buttons drawn in the last frame (GUI.drawn), the objects alive in
 * Engine.objects by name, and the values written to PlayerPrefs. Because all of that state is
 * static, tests run one at a time. After a click, each test waits a fixed number of frames for the
 * next scene before looking for its controller.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One short test a job, each run through the host's scenes and commands.
public class JobTests
{
	[Fact]
	public void TitleOpensEachModeAndShowsTopFive()
	{
		Play.Reset();
		// A saved best of 5400 is drawn on the title as "1. 0005400pts", the score padded to seven
		// digits.
		PlayerPrefs.SetInt("MonsterCar_Game2_d1", 5400);
		foreach (var (button, controller) in new[] { ("STAGE MODE", "MenuController"), ("FIGHT MODE", "GameController2"), ("GARAGE", "GarageController"), ("HOW TO", "HowToController") })
		{
			Play.Load("First");
			Assert.True(Play.Shows("1. 0005400pts"));
			Assert.True(Play.Click(button));
			Play.Run("frames 32");
			Assert.NotNull(Play.Find(controller));
		}
		// Stage mode opens the picker (MenuController), not a battle, so no GameController exists
		// after the loop.
		Assert.Null(Play.Find("GameController"));
		// Fight mode stores game type 2, and Garage and How To, clicked after it, leave that value
		// as it is.
		Assert.Equal(2, PlayerPrefs.GetInt("MonsterCar_GameType"));
	}

	[Fact]
	public void StagePickerOpensOnlyUnlockedStages()
	{
		Play.Reset();
		// A StageWin of 1 unlocks stages up to 2, so clicking Battle 03 must leave the picker open
		// while Battle 02 starts the game.
		PlayerPrefs.SetInt("MonsterCar_StageWin", 1);
		Play.Load("Menu");
		Play.Run("key right");
		Play.Run("frames 1");
		Play.Run("key right");
		Play.Run("frames 30");
		Assert.True(Play.Click("Battle 03"));
		Play.Run("frames 32");
		Assert.NotNull(Play.Find("MenuController"));
		Assert.True(Play.Click("Battle 02"));
		Play.Run("frames 32");
		Assert.NotNull(Play.Find("GameController"));
		// Stage 2 writes two rivals and a map size of 6 to prefs, and two rival copies appear in
		// the scene.
		Assert.Equal(2, PlayerPrefs.GetInt("MonsterCar_StageNum"));
		Assert.Equal(2, PlayerPrefs.GetInt("MonsterCar_R_rivalCarNumMax"));
		Assert.Equal(6, PlayerPrefs.GetInt("MonsterCar_R_MapController_Xs"));
		Assert.Equal(1, PlayerPrefs.GetInt("MonsterCar_GameType"));
		Assert.Equal(2, Play.Count("Rival(Clone)"));
		Play.Load("Menu");
		// Loading Menu again after stage 2 finds the picker's saved position at 2.
		Assert.Equal(2, PlayerPrefs.GetInt("MonsterCar_Menu_pos"));
		Assert.True(Play.Click("BACK"));
		Play.Run("frames 32");
		Assert.NotNull(Play.Find("FirstController"));
	}

	[Fact]
	public void StageOneIsWonByShooting()
	{
		Play.Reset();
		Play.Battle(1);
		Assert.True(Play.Shows("HP:5\nTIME:000\n0/1"));
		// Holding fire for 420 frames kills the only rival. Meanwhile its shots take HP from 5 to
		// 2 and the clock reaches 6.
		Play.Run("key a 420");
		Assert.True(Play.Shows("HP:2\nTIME:006\n1/1"));
		Play.Run("frames 180");
		Assert.True(Play.Shows("YOU WIN"));
		// The coin numbers fit 100 for stage 1 plus the same amount scaled by the seconds left of
		// 300: 100 + 100 × (300 − 6) / 300 = 198.
		Assert.True(Play.Shows("198 COIN GET"));
		Assert.Equal(198, PlayerPrefs.GetInt("MonsterCar_coinNum"));
		Assert.Equal(1, PlayerPrefs.GetInt("MonsterCar_StageWin"));
		// The result screen stops time, and RETRY restarts the stage with full HP, a zero clock
		// and no kills.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Click("RETRY"));
		Play.Run("frames 32");
		Assert.True(Play.Shows("HP:5\nTIME:000\n0/1"));
	}

	[Fact]
	public void StageIsLostWhenTheRivalsShotsEmptyTheHp()
	{
		Play.Reset();
		Play.Battle(1);
		Play.Run("frames 800");
		// After 800 idle frames the rival's shots destroy the player car, leaving one wreck and
		// one fire, and stage progress stays at 0.
		Assert.Null(Play.Find("Car"));
		Assert.Equal(1, Play.Count("BrokenCar(Clone)"));
		Assert.Equal(1, Play.Count("BombFire(Clone)"));
		Assert.True(Play.Shows("YOU LOST"));
		Assert.Equal(0, PlayerPrefs.GetInt("MonsterCar_StageWin"));
		Assert.True(Play.Click("BACK"));
		Play.Run("frames 32");
		Assert.NotNull(Play.Find("MenuController"));
	}

	[Fact]
	public void PauseFreezesTimeAndFlipRightsTheCar()
	{
		Play.Reset();
		Play.Battle(1);
		// The click at (30, 110) pauses: time scale drops to 0, and 120 frames later the HUD has
		// not changed.
		Play.Run("click 30 110");
		Assert.Equal(0, Time.timeScale);
		Play.Run("frames 120");
		Assert.True(Play.Shows("HP:5\nTIME:000\n0/1"));
		Assert.True(Play.Shows("BACK") && Play.Shows("RETRY"));
		// The click at (30, 170) flips the car. While paused the car stays at height 2; after
		// RESUME a tilted car is lifted from 2 to 4 with pitch and roll zeroed and its heading of
		// 45 kept.
		Play.Run("click 30 170");
		Assert.Equal(2, Play.Find("Car").transform.position.y, 3);
		Assert.True(Play.Click("RESUME"));
		Assert.Equal(1, Time.timeScale);
		Transform car = Play.Find("Car").transform;
		car.eulerAngles = new Vector3(30, 45, 20);
		Play.Run("click 30 170");
		Assert.Equal(4, car.position.y, 3);
		Assert.Equal(0, car.eulerAngles.x, 2);
		Assert.Equal(45, car.eulerAngles.y, 2);
		Assert.Equal(0, car.eulerAngles.z, 2);
	}

	[Fact]
	public void FightModeRefillsRivalsUntilGameOver()
	{
		Play.Reset();
		Play.Fight();
		// Fight mode keeps three rivals: after one is killed a new one takes its place, so the
		// count is 3 again and one wreck lies on the field.
		Assert.Equal(3, Play.Count("Rival(Clone)"));
		Play.Run("key a 420");
		Assert.Equal(3, Play.Count("Rival(Clone)"));
		Assert.Equal(1, Play.Count("BrokenCar(Clone)"));
		Assert.True(Play.Shows("HP:2\n0001100pts"));
		// Zeroing HP ends the round. With no saved scores, 1100 is a new record, is stored in
		// first place and heads the title list.
		Play.Get<CarController>("Car").Hpoint = 0;
		Play.Run("frames 180");
		Assert.True(Play.Shows("GAME OVER"));
		Assert.True(Play.Shows("ENEMY COUNT: 1"));
		Assert.True(Play.Shows("NEW RECORD!  1100 Pts"));
		Assert.Equal(1100, PlayerPrefs.GetInt("MonsterCar_Game2_d1"));
		Assert.True(Play.Click("BACK"));
		Play.Run("frames 32");
		Assert.True(Play.Shows("1. 0001100pts"));
	}

	[Fact]
	public void GarageBuysAGradeWithCoins()
	{
		Play.Reset();
		PlayerPrefs.SetInt("MonsterCar_coinNum", 2500);
		Play.Load("Garage");
		// The second click comes while the HP prompt is open and changes nothing, so the prompt
		// still asks about HP.
		Assert.True(Play.Click("HP UP\n2000coin"));
		Assert.True(Play.Click("MaxSpeed UP\n2000coin"));
		Assert.True(Play.Shows("HP\nGrade UP OK?"));
		Assert.True(Play.Click("OK"));
		Play.Run("frames 1");
		Assert.True(Play.Shows("Player Coin: 500 coin"));
		// HP grade 1 costs 2000 of the 2500 coins and the next grade costs 4000. The purchase
		// writes every stat to prefs, not only HP, which becomes 5 + 1 = 6.
		Assert.True(Play.Shows("HP UP\n4000coin"));
		Assert.Equal(1, PlayerPrefs.GetInt("MonsterCar_Garage_b"));
		Assert.Equal(6, PlayerPrefs.GetInt("MonsterCar_M_Hpoint"));
		Assert.Equal(140, PlayerPrefs.GetFloat("MonsterCar_M_topSpeed"));
		Assert.Equal(30, PlayerPrefs.GetFloat("MonsterCar_M_maxTorque"));
		Assert.Equal(2, PlayerPrefs.GetInt("MonsterCar_M_missileNum"));
		Assert.Equal(1, PlayerPrefs.GetFloat("MonsterCar_M_lockOnSpeed"));
		Assert.Equal(500, PlayerPrefs.GetInt("MonsterCar_coinNum"));
		Assert.True(Play.Click("BACK"));
		Play.Run("frames 32");
		Assert.NotNull(Play.Find("FirstController"));
	}

	[Fact]
	public void HowToPagesSlideAndBlink()
	{
		Play.Reset();
		Play.Load("HowTo");
		Assert.True(Play.Shows("1 / 6"));
		Play.Run("key left");
		// Holding right for 40 frames slides the second page image to x = 0.
		Play.Run("key right 40");
		Assert.Contains(GUI.drawn, i => i.text == "howTo2" && i.rect.x == 0);
		int shown = 0;
		// The page label blinks: over 60 frames it is drawn on 40 to 44 of them, about two thirds
		// of the time.
		for (int i = 0; i < 60; i++)
		{
			Play.Run("frames 1");
			if (Play.Shows("2 / 6")) shown++;
		}
		Assert.InRange(shown, 40, 44);
		// On Android a swipe from x 600 to x 300 turns to the next page.
		Play.Run("os Android");
		Play.Run("touch 600 200 began");
		Play.Run("touch 300 200 ended");
		Play.Run("frames 60");
		Assert.Contains(GUI.drawn, i => i.text == "howTo3" && i.rect.x == 0);
		Assert.True(Play.Click("BACK"));
		Play.Run("frames 32");
		Assert.NotNull(Play.Find("FirstController"));
	}

	[Fact]
	public void PlayerCarTakesGarageStatsKeysTouchesAndHits()
	{
		Play.Reset();
		PlayerPrefs.SetFloat("MonsterCar_M_topSpeed", 150);
		PlayerPrefs.SetFloat("MonsterCar_M_maxTorque", 32);
		PlayerPrefs.SetInt("MonsterCar_M_Hpoint", 7);
		Play.Battle(1);
		CarController car = Play.Get<CarController>("Car");
		// Garage values saved in prefs replace the car's own: top speed 150 and HP 7.
		Assert.Equal(150, car.topSpeed);
		Assert.True(Play.Shows("HP:7\nTIME:000\n0/1"));
		Play.Run("key up");
		// Up drives the rear wheels with the full torque of 32 and down with −32. Left steers the
		// front wheels to −20 with no torque.
		Assert.Equal(32, car.wheelRR.motorTorque);
		Play.Run("key down");
		Assert.Equal(-32, car.wheelRL.motorTorque);
		Play.Run("key left");
		Assert.Equal(-20, car.wheelFR.steerAngle);
		Assert.Equal(0, car.wheelRL.motorTorque);
		car.wheelRL.rpm = 1500;
		// With a rear wheel turning at 1500 rpm, up gives no torque.
		Play.Run("key up");
		Assert.Equal(0, car.wheelRL.motorTorque);
		car.wheelRL.rpm = 0;
		Play.Run("os Android");
		// On Android a held touch at x 780 drives, one at x 200 steers to +20 and one at x 50
		// steers to −20.
		Play.Run("touch 780 50 stationary");
		Assert.Equal(32, car.wheelRL.motorTorque);
		Play.Run("touch 200 50 stationary");
		Assert.Equal(20, car.wheelFL.steerAngle);
		Play.Run("touch 50 50 stationary");
		Assert.Equal(-20, car.wheelFL.steerAngle);
		// 400 frames of rival fire take HP from 7 to 4.
		Play.Run("frames 400");
		Assert.Equal(4, car.Hpoint);
	}

	[Fact]
	public void GunShootsEveryHalfSecondAndBulletsFlyStraight()
	{
		Play.Reset();
		Play.Battle(1);
		Play.Run("frames 30");
		// Holding fire for 45 frames gives two bullets, one at once and one 30 frames (half a
		// second) later. A bullet moves 10 along z in 6 frames and keeps x at 0.
		Play.Run("key a 45");
		Assert.Equal(2, Play.Count("Bullet(Clone)"));
		Transform bullet = Play.Find("Bullet(Clone)").transform;
		float z = bullet.position.z;
		Play.Run("frames 6");
		Assert.Equal(z + 10, bullet.position.z, 2);
		Assert.Equal(0, bullet.position.x, 3);
		Play.Run("frames 120");
		// All bullets are gone 120 frames later, and the two hits have left the rival at 8 HP.
		Assert.Equal(0, Play.Count("Bullet(Clone)"));
		Assert.Equal(8, Play.Get<AICar>("Rival(Clone)").Hpoint);
		Play.Run("os Android");
		// On Android a held touch at x 600 fires.
		Play.Run("touch 600 50 stationary");
		Assert.Equal(1, Play.Count("Bullet(Clone)"));
	}

	[Fact]
	public void LockedMissileHomesOnTheRival()
	{
		Play.Reset();
		Play.Battle(1);
		// With the rival placed 30 to the side ahead of the car, the first lock mark appears by
		// 120 frames. The second appears 62 frames later, together with the lock tone.
		Play.Run("move Rival(Clone) 30 2 200");
		Play.Run("frames 120");
		Assert.True(Play.Shows("lockOn1"));
		AudioSource tone = Play.Get<AudioSource>("MissileGun");
		Assert.False(tone.isPlaying);
		Play.Run("frames 62");
		Assert.True(Play.Shows("lockOn2"));
		Assert.True(tone.isPlaying);
		Play.Run("key s");
		// Firing spends one of three missiles, and the missile takes the locked rival as its
		// target. Its hit leaves one smoke cloud and the rival at 5 HP.
		Assert.True(Play.Shows("Missile: 02"));
		Assert.Equal(Play.Find("Rival(Clone)"), Play.Get<Missile>("Missile(Clone)").target);
		Play.Run("frames 150");
		Assert.Equal(1, Play.Count("Smoke(Clone)"));
		Assert.Equal(5, Play.Get<AICar>("Rival(Clone)").Hpoint);
	}

	[Fact]
	public void RivalChasesShootsAndBlowsUp()
	{
		Play.Reset();
		Play.Battle(1);
		Play.Run("move Car 100 2 100");
		Play.Run("frames 1");
		AICar rival = Play.Get<AICar>("Rival(Clone)");
		// With the car moved to (100, 2, 100), the rival steers 14.14 and drives with torque 30.
		// The Arrow sits at the car's x of 100 with a forward x of −0.707.
		Assert.Equal(14.14f, rival.wheelFL.steerAngle, 2);
		Assert.Equal(30, rival.wheelRL.motorTorque);
		Transform arrow = Play.Find("Arrow").transform;
		Assert.Equal(100, arrow.position.x, 3);
		Assert.Equal(-0.707f, arrow.forward.x, 3);
		Play.Run("frames 200");
		Assert.NotEqual(0, Play.Count("tekiBullet(Clone)"));
		// A missile copy placed on the rival hits it at once, down to 5 HP. A bullet copy then
		// finishes the rival at 1 HP, removing it and its arrow and leaving a wreck and a bomb
		// sound.
		Object.Instantiate(Play.Get<MissileGun>("MissileGun").missilePf, rival.transform.position, Quaternion.identity);
		Play.Run("frames 1");
		Assert.Equal(5, rival.Hpoint);
		rival.Hpoint = 1;
		Object.Instantiate(Play.Get<Gun>("Gun").bulletPf, rival.transform.position, Quaternion.identity);
		Play.Run("frames 2");
		Assert.Null(Play.Find("Rival(Clone)"));
		Assert.Null(Play.Find("Arrow"));
		Assert.Equal(1, Play.Count("BrokenCar(Clone)"));
		Assert.Equal(1, Play.Count("bombSound(Clone)"));
		Assert.True(Play.Shows("HP:5\nTIME:003\n1/1"));
	}

	[Fact]
	public void BrakingSectorBrakesOnlyFastCars()
	{
		Play.Reset();
		Play.Battle(1);
		// At 300 rpm inside the sector the rival brakes with the sector's maximum torque and no
		// drive. At 200 rpm it is counted out of the sector, the brake is released and drive is
		// 30, while isBreaking stays set. Moving it far away clears both flags and the brake.
		BreakingSector braking = Play.Get<BreakingSector>("BreakingSector");
		AICar rival = Play.Get<AICar>("Rival(Clone)");
		Play.Run("set RivalWheelRL rpm 300");
		Play.Run("frames 1");
		Assert.True(rival.inSector && rival.isBreaking);
		Assert.Equal(braking.maxBreakTorque, rival.wheelRR.brakeTorque);
		Assert.Equal(0, rival.wheelRR.motorTorque);
		Play.Run("set RivalWheelRL rpm 200");
		Play.Run("frames 2");
		Assert.False(rival.inSector);
		Assert.True(rival.isBreaking);
		Assert.Equal(0, rival.wheelRR.brakeTorque);
		Assert.Equal(30, rival.wheelRR.motorTorque);
		Play.Run("set RivalWheelRL rpm 300");
		Play.Run("frames 1");
		Play.Run("move Rival(Clone) 0 2 -300");
		Play.Run("frames 1");
		Assert.False(rival.inSector || rival.isBreaking);
		Assert.Equal(0, rival.wheelRL.brakeTorque);
	}

	[Fact]
	public void SlippingWheelSkidsUntilItGrips()
	{
		Play.Reset();
		Play.Battle(1);
		Play.Run("move Car 0 2 150");
		WheelCollider wheel = Play.Get<AICar>("Rival(Clone)").wheelFL;
		SkiddingAI skid = wheel.GetComponent<SkiddingAI>();
		AudioSource sound = skid.SkidObj.audio;
		// A sideways slip of 2 starts the skid sound at volume 0.742, with smoke and marks. A
		// sound stopped while the slip goes on is not restarted next frame, and a slip of 0 turns
		// smoke and marks off.
		Play.Run("set RivalWheelFL groundHit.sidewaysSlip 2");
		Play.Run("frames 1");
		Assert.True(sound.isPlaying);
		Assert.Equal(0.742f, sound.volume, 2);
		Assert.True(skid.skidSmoke.particleEmitter.emit);
		Assert.True(skid.SkidObj.renderer.enabled);
		sound.Stop();
		Play.Run("frames 1");
		Assert.False(sound.isPlaying);
		Play.Run("set RivalWheelFL groundHit.sidewaysSlip 0");
		Play.Run("frames 1");
		Assert.False(skid.skidSmoke.particleEmitter.emit);
		Assert.False(skid.SkidObj.renderer.enabled);
	}

	[Fact]
	public void BrokenCarDropsOneBlinkingPickup()
	{
		Play.Reset();
		Play.Fight();
		// A wreck copy placed at (0, 2, 50) drops one pickup. 120 frames later it is at (0, 47,
		// 50), and it is lit on about half of the next 36 frames.
		Object.Instantiate(Play.Get<AICar>("Rival(Clone)").brokenCar, new Vector3(0, 2, 50), Quaternion.identity);
		Play.Run("frames 120");
		GameObject pickup = Engine.objects.Single(g => g.name.EndsWith("_plus(Clone)"));
		Assert.Equal(new Vector3(0, 47, 50), pickup.transform.position);
		int lit = 0;
		for (int i = 0; i < 36; i++)
		{
			Play.Run("frames 1");
			if (pickup.renderer.enabled) lit++;
		}
		Assert.InRange(lit, 17, 19);
		bool missile = pickup.name.StartsWith("Missile");
		Play.Run("move Car 0 47 50");
		Play.Run("frames 1");
		// Driving onto the pickup adds one missile (3 to 4) or one HP (5 to 6), depending on its
		// kind, and removes it.
		Assert.Equal(missile ? 4 : 3, Play.Get<MissileGun>("MissileGun").missileNum);
		Assert.Equal(missile ? 5 : 6, Play.Get<CarController>("Car").Hpoint);
		Assert.Null(Play.Find(pickup.name));
	}

	[Fact]
	public void MapLaysTilesAndARingOfRocks()
	{
		Play.Reset();
		Play.Battle(1);
		var tiles = Engine.objects.Where(g => g.name.StartsWith("Tile")).ToList();
		// The map has sixteen distinct tiles at x −300, −100, 100 or 300, each turned 0 or 90
		// degrees, and sixteen rocks on the edges of the square at ±500.
		Assert.Equal(16, tiles.Count);
		Assert.Equal(16, tiles.Select(t => t.transform.position.ToString()).Distinct().Count());
		Assert.All(tiles, t => Assert.Contains(t.transform.position.x, new float[] { -300, -100, 100, 300 }));
		Assert.All(tiles, t => Assert.Contains(System.Math.Round(t.transform.eulerAngles.y), new double[] { 0, 90 }));
		var rocks = Engine.objects.Where(g => g.name == "Rock(Clone)").ToList();
		Assert.Equal(16, rocks.Count);
		Assert.All(rocks, r => Assert.True(System.Math.Abs(r.transform.position.x) == 500 || System.Math.Abs(r.transform.position.z) == 500));
		MapController map = Play.Get<MapController>("Map");
		// Each material's texture is one of the map's own texture lists.
		Assert.Contains(map.mapMaterial.mainTexture, map.mapTextureXs);
		Assert.Contains(map.rockMaterial.mainTexture, map.rockTextureXs);
	}

	[Fact]
	public void SceneryMoves()
	{
		Play.Reset();
		Play.Load("First");
		Play.Run("frames 89");
		// Title scenery is checked at fixed times: after 89 frames the tire, ground, camera and
		// missile board have set poses. In a battle the sea moves and stays between −3.8 and −3.2.
		Assert.Equal(0.951f, Play.Find("Tire").transform.forward.y, 2);
		Assert.InRange(Play.Find("Ground").transform.position.z, 45, 55);
		Vector3 camera = Play.Find("Main Camera").transform.position;
		Assert.Equal(-7.07f, camera.x, 2);
		Assert.Equal(-7.07f, camera.z, 2);
		Assert.Equal(150, Play.Find("MissileBoard").transform.eulerAngles.y, 1);
		Play.Battle(1);
		Transform sea = Play.Find("Sea").transform;
		float y = sea.position.y;
		Play.Run("frames 10");
		Assert.NotEqual(y, sea.position.y);
		Assert.InRange(sea.position.y, -3.8f, -3.2f);
	}

	[Fact]
	public void PathGizmosJoinWaypointsInTheEditorOnly()
	{
		Play.Reset();
		Play.Battle(1);
		// Gizmos are cleared first, and a normal frame adds none. Only the host's gizmos command
		// draws them: a line between each pair of waypoints and a 0.3 wire sphere at every
		// waypoint after the first, with the colour left white.
		Gizmos.drawn.Clear();
		Play.Run("frames 1");
		Assert.Empty(Gizmos.drawn);
		Assert.Equal("Line (0, 2, 200) (0, 2, 150)\nWireSphere (0, 2, 150) 0.3\nLine (0, 2, 150) (0, 2, 100)\nWireSphere (0, 2, 100) 0.3\nLine (0, 2, 100) (0, 2, 50)\nWireSphere (0, 2, 50) 0.3\n", Play.Run("gizmos").Replace("\r", ""));
		Assert.Equal(Color.white, Gizmos.color);
	}
}
