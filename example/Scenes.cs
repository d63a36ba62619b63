// The host's scene builders, a stand-in for the engine's scene files: each scene is made in code
// from the project's classes, with blank placeholders for art and sound.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.scenes["First"] = First;
		Engine.scenes["Menu"] = Menu;
		Engine.scenes["Main"] = MainScene;
		Engine.scenes["Garage"] = Garage;
		Engine.scenes["HowTo"] = HowTo;
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Prefab(string name) { return Engine.Prefab(new GameObject(name)); }

	static GameObject Sound(string name)
	{
		GameObject g = Prefab(name);
		g.AddComponent<AudioSource>();
		return g;
	}

	static Texture2D Tex(string name) { return new Texture2D { name = name }; }

	static void Collide(GameObject g, float radius, bool trigger = false)
	{
		Collider c = g.AddComponent<Collider>();
		c.radius = radius;
		c.isTrigger = trigger;
	}

	static void First()
	{
		FirstController title = Obj("FirstController").AddComponent<FirstController>();
		title.backTex = Tex("titleBack");
		title.pushSound = Sound("pushSound");
		GameObject car = Obj("ShowCar", null, 0, 1, 0);
		foreach (float x in new float[] { -1, 1 })
			foreach (float z in new float[] { -1.5f, 1.5f }) Obj("Tire", car, x, -0.5f, z).AddComponent<Tire>();
		Obj("Ground").AddComponent<Jimen>();
		GameObject camera = Obj("Main Camera", null, 0, 3, -10, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<sabCamera>();
		Obj("MissileBoard", null, 5, 2, 0).AddComponent<MissileBoard>();
	}

	static void Menu()
	{
		MenuController menu = Obj("MenuController").AddComponent<MenuController>();
		menu.backTex = Tex("menuBack");
		menu.pushSound = Sound("pushSound");
	}

	static void Garage()
	{
		GarageController garage = Obj("GarageController").AddComponent<GarageController>();
		garage.backTex = Tex("garageBack");
		garage.pushSound = Sound("pushSound");
		garage.gradeUpSound = Sound("gradeUpSound");
	}

	static void HowTo()
	{
		HowToController howTo = Obj("HowToController").AddComponent<HowToController>();
		howTo.howToTex = new Texture2D[6];
		for (int i = 0; i < 6; i++) howTo.howToTex[i] = Tex("howTo" + (i + 1));
		howTo.pushSound = Sound("pushSound");
	}

	static WheelCollider Wheel(GameObject car, string name, float x, float z)
	{
		return Obj(name, car, x, -0.5f, z).AddComponent<WheelCollider>();
	}

	static void MainScene()
	{
		GameObject pushSound = Sound("pushSound"), goFightSound = Sound("goFightSound");
		GameObject bombFire = Prefab("BombFire"), bombSound = Sound("bombSound"), getSound = Sound("missileGetSound");

		GameObject missilePlus = Prefab("Missile_plus");
		Collide(missilePlus, 3, true);
		missilePlus.AddComponent<Renderer>();
		missilePlus.AddComponent<Missile_plus>().missileGetSound = getSound;
		GameObject hpPlus = Prefab("Hpoint_plus");
		Collide(hpPlus, 3, true);
		hpPlus.AddComponent<Renderer>();
		hpPlus.AddComponent<Hpoint_plus>().missileGetSound = getSound;
		GameObject brokenCar = Prefab("BrokenCar");
		BrokenCar broken = brokenCar.AddComponent<BrokenCar>();
		broken.missile_plusObj = missilePlus;
		broken.hp_plusObj = hpPlus;

		// The player's car, facing +z.
		GameObject car = Obj("Car", null, 0, 2, 0, "Car");
		Collide(car, 2);
		CarController carController = car.AddComponent<CarController>();
		carController.wheelFL = Wheel(car, "WheelFL", -1, 1.5f);
		carController.wheelFR = Wheel(car, "WheelFR", 1, 1.5f);
		carController.wheelRL = Wheel(car, "WheelRL", -1, -1.5f);
		carController.wheelRR = Wheel(car, "WheelRR", 1, -1.5f);
		GameObject cameraObj = Obj("Main Camera", car, 0, 5, -12, "MainCamera");
		cameraObj.transform.localEulerAngles = new Vector3(10, 0, 0);
		Camera camera = cameraObj.AddComponent<Camera>();

		GameObject bullet = Prefab("Bullet");
		bullet.tag = "Bullet";
		Collide(bullet, 0.25f);
		bullet.AddComponent<Bullet>();
		Gun gun = Obj("Gun", car, 0, 1, 2).AddComponent<Gun>();
		gun.bulletPf = bullet;
		gun.gunSound = Sound("gunSound");

		GameObject sensor = Obj("Sensor", car, 0, 0, 110);
		Collide(sensor, 100, true);
		sensor.AddComponent<Sensor>();
		GameObject missile = Prefab("Missile");
		Collide(missile, 0.5f);
		missile.AddComponent<Missile>().smokePf = Prefab("Smoke");
		// Clear of the Gun's line of fire, so the next bullet doesn't hit a fresh missile.
		GameObject launcher = Obj("MissileGun", car, 0, 2.5f, 0, "MissileGun");
		launcher.AddComponent<AudioSource>();
		MissileGun missileGun = launcher.AddComponent<MissileGun>();
		missileGun.missilePf = missile;
		missileGun.missileSound = Sound("missileSound");
		missileGun.sensorObj = sensor;
		missileGun.cameraObj = camera;
		missileGun.lockOn1Tx = Tex("lockOn1");
		missileGun.lockOn2Tx = Tex("lockOn2");

		// The rival: it faces +z when spawned, its gun sits to one side so the two lines of fire
		// do not meet.
		GameObject rival = Obj("Rival", null, 0, 0, 0, "AI");
		Collide(rival, 2);
		AICar ai = rival.AddComponent<AICar>();
		ai.wheelFL = Wheel(rival, "RivalWheelFL", -1, 1.5f);
		ai.wheelFR = Wheel(rival, "RivalWheelFR", 1, 1.5f);
		ai.wheelRL = Wheel(rival, "RivalWheelRL", -1, -1.5f);
		ai.wheelRR = Wheel(rival, "RivalWheelRR", 1, -1.5f);
		foreach (WheelCollider wheel in new[] { ai.wheelFL, ai.wheelFR, ai.wheelRL, ai.wheelRR })
		{
			SkiddingAI skid = wheel.gameObject.AddComponent<SkiddingAI>();
			skid.rearWheel = wheel == ai.wheelRL || wheel == ai.wheelRR;
			skid.SkidObj = Obj("Skid", wheel.gameObject);
			skid.SkidObj.AddComponent<Renderer>();
			skid.SkidObj.AddComponent<AudioSource>();
			skid.skidSmoke = Obj("SkidSmoke", wheel.gameObject);
			skid.skidSmoke.AddComponent<ParticleEmitter>();
		}
		ai.BombFire = bombFire;
		ai.brokenCar = brokenCar;
		ai.bombSound = bombSound;
		GameObject tekiBullet = Prefab("tekiBullet");
		Collide(tekiBullet, 0.25f);
		tekiBullet.AddComponent<tekiBullet>();
		TekiGun tekiGun = Obj("TekiGun", rival, 1.5f, 1, 0).AddComponent<TekiGun>();
		tekiGun.tekiBulletPf = tekiBullet;
		tekiGun.tekiGunSound = Sound("tekiGunSound");
		Obj("Arrow", rival).AddComponent<Yajirushi>().RivalCarObj = rival;
		Engine.Prefab(rival);

		// A braking sector where the rivals start (rpm 300 on a wheel of radius 0.5 is 56.5 km/h),
		// and the waypoints on their way to the player.
		GameObject sector = Obj("BreakingSector", null, 0, 2, 200);
		Collide(sector, 10, true);
		BreakingSector braking = sector.AddComponent<BreakingSector>();
		braking.maxBreakTorque = 100;
		braking.minCarSpeed = 50;
		Path path = Obj("Path").AddComponent<Path>();
		path.paths = new GameObject[4];
		for (int i = 0; i < 4; i++) path.paths[i] = Obj("Waypoint" + (i + 1), null, 0, 2, 200 - 50 * i);

		// Both controllers take the same Inspector fields, set by name as a scene file sets them;
		// only the one that matches the game type stays.
		foreach (Component controller in new Component[] { Obj("GameController").AddComponent<GameController>(), Obj("GameController2").AddComponent<GameController2>() })
			foreach (var (field, value) in new (string, object)[] { ("mainCar", car), ("RivalCarPf", rival), ("BombFire", bombFire), ("brokenCar", brokenCar), ("bombSound", bombSound), ("pushSound", pushSound), ("goFightSound", goFightSound), ("mainBack", Tex("mainBack")) })
				controller.GetType().GetField(field).SetValue(controller, value);

		MapController map = Obj("Map").AddComponent<MapController>();
		map.Maps = new GameObject[5];
		for (int i = 0; i < 5; i++) map.Maps[i] = Prefab("Tile" + i);
		map.MapRock = Prefab("Rock");
		map.mapMaterial = new Material { name = "mapMaterial" };
		map.mapTextureXs = new Texture[] { Tex("ground1"), Tex("ground2") };
		map.rockMaterial = new Material { name = "rockMaterial" };
		map.rockTextureXs = new Texture[] { Tex("rock1"), Tex("rock2") };
		Obj("Sea", null, 0, -3.5f, 0).AddComponent<sea>();
	}
}
