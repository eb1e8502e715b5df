/*
 * Plays matches reached through the car select and checks driving, firing, specials, damage, enemy
 * behaviour and respawning. Tests set transforms and script fields directly, then after a set
 * number of frames read back positions, script state, GUI textures and spawned clones. The
 * player's car is the object tagged MainCamera, which holds MoveScript, FireScript and
 * HealthScript, while its body is tagged Player and the enemy cars Enemy. Random is seeded with 1
 * only after the match has started, so the seed governs later draws, not those made while the
 * match was set up. Cars not under test are parked together with Aside, so only the cars a check
 * needs can meet.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The match as play/ builds it, reached through the car select; cars are placed only where two
// must meet.
public class MatchTests : GameTest
{
	/// <summary>
	/// The player car's spawn point; a respawn puts the car back here exactly.
	/// </summary>
	static readonly Vector3 start = new Vector3(-8.8f, -12.3f, -468f);

	static GameObject Car { get { return GameObject.FindWithTag("MainCamera"); } }
	static GameObject Body { get { return GameObject.FindWithTag("Player"); } }
	static GameObject[] Enemies { get { return GameObject.FindGameObjectsWithTag("Enemy"); } }

	static IEnumerable<GameObject> Clones(string name)
	{
		// Spawned copies carry (Clone) after the prefab name, and are found by that full name.
		return Engine.Objects.Where(o => o.name == name + "(Clone)");
	}

	static void Seeded(int car)
	{
		StartMatch(car);
		UnityEngine.Random.seed = 1;
	}

	// Keeps the other cars together in a far corner, out of the way.
	static void Aside(IEnumerable<GameObject> others)
	{
		// Every car is sent to the same point, so parked cars lie on one another far from the
		// start.
		foreach (GameObject other in others)
			other.transform.position = new Vector3(-650, -28, 650);
	}

	static void Key(KeyCode key, int frames)
	{
		Engine.Press(key);
		Frames(frames);
	}

	[Fact]
	public void MatchStartsWithTheCarAndSixOtherEnemies()
	{
		StartMatch(5);
		string[] names = Enemies.Select(e => e.name.Replace("(Clone)", "")).ToArray();
		Assert.Equal(start, Car.transform.position);
		Assert.Equal("Croc", Body.name);
		Assert.Equal(5, SkirmishLoad.id);
		// Croc is car 5; the six enemies are distinct, exclude Croc and take two from each class,
		// a class being a row of three in the select grid (index / 3).
		Assert.Equal(6, names.Distinct().Count());
		Assert.DoesNotContain("Croc", names);
		Assert.Equal(new[] { 2, 2, 2 }, names.GroupBy(n => System.Array.IndexOf(cars, n) / 3).OrderBy(g => g.Key).Select(g => g.Count()));
		// The portraits drawn, picked by the texture name ending each line, must follow the enemy
		// order.
		Assert.Equal(names.Select(n => pics[System.Array.IndexOf(cars, n)]), Engine.Drawn.Select(d => d.Substring(d.LastIndexOf(' ') + 1)).Where(p => pics.Contains(p)));
		Assert.Null(Find("MainCameraMenu"));
		NoExceptions();
	}

	[Fact]
	public void KeysTurnDriveAndStopTheCarInsideTheArena()
	{
		Seeded(1);
		Transform car = Car.transform, body = Body.transform, bumper = car.Find("Bumper");
		Engine.SetAxis("Horizontal", 1);
		Frames(154); // 35 degrees a second: about 90
		Assert.True(car.forward.x > 0.999f);
		// While turning the body leans, its up about 8 to 11.5 degrees off the car's (cosine 0.99
		// to 0.98); one frame after release it is level again.
		Assert.InRange(Vector3.Dot(body.up, car.up), 0.98f, 0.99f);
		Engine.SetAxis("Horizontal", 0);
		Frames(1);
		Assert.True(Vector3.Dot(body.up, car.up) > 0.9999f);
		// W moves 1 unit a frame, S backs 1 a frame and X stops the car: 10 forward, 4 back and 4
		// stopped leaves it 6 from the start.
		Key(KeyCode.W, 10);
		Assert.Equal(10, (car.position - start).magnitude, 3);
		Key(KeyCode.S, 4);
		Assert.Equal(6, (car.position - start).magnitude, 3);
		Key(KeyCode.X, 4);
		Assert.Equal(6, (car.position - start).magnitude, 3);
		// Facing +x after the turn, 720 frames would carry it past x 700, where it is held inside
		// the arena.
		Key(KeyCode.W, 720);
		Assert.Equal(700, car.position.x);
		// R turns the car to face the point (0, 0, -1).
		Key(KeyCode.R, 1);
		Assert.True(Vector3.Dot(car.forward, (-Vector3.forward - car.position).normalized) > 0.9999f);
		// A bumper knocked out of place is back at (0, 0, 6) one frame later.
		bumper.localPosition = new Vector3(3, 0, 0);
		Frames(1);
		Assert.Equal(0, (bumper.localPosition - new Vector3(0, 0, 6)).magnitude, 3);
		Aside(Enemies);
		Frames(1);
		// With the others parked, an enemy set on the bumper makes isCollide true, and moving it
		// to the origin makes it false again.
		Enemies[0].transform.position = bumper.position;
		Frames(1);
		Assert.True(Car.GetComponent<MoveScript>().isCollide);
		Enemies[0].transform.position = Vector3.zero;
		Frames(1);
		Assert.False(Car.GetComponent<MoveScript>().isCollide);
		NoExceptions();
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	public void SpaceFiresABulletAndReturnTheCarsSpecial(int n)
	{
		Seeded(n);
		FireScript fire = Car.GetComponent<FireScript>();
		Key(KeyCode.Space, 1);
		// The player's bullet is told apart from the enemies' by carParent; it leaves at 200 along
		// the car's forward and costs 2 of the 20 weapon points, one of which returns within 21
		// frames.
		GameObject bullet = Clones("Bullet").Single(b => b.GetComponent<BulletScript>().carParent == Car);
		Assert.Equal(Car.transform.forward * 200, bullet.GetComponent<Rigidbody>().velocity);
		Assert.Equal(18, fire.weapon);
		Frames(21);
		Assert.Equal(19, fire.weapon);
		// The bar is 256 wide at 20 points: 19 / 20 * 256 = 243.2.
		Assert.Equal(19 / 20f * 256, Find("WeaponBar").guiTexture.pixelInset.width);
		if (n == 2)
		{
			// Enemy 5 is placed ahead of the car so that it is the one the missile picks.
			Enemies[5].transform.position = start + new Vector3(100, 0, 250);
			// Twelve enemy cars in all: every search for the nearest takes each one.
			for (int i = 0; i < 6; i++)
				Object.Instantiate(Enemies[i], new Vector3(-650, -28, 650), Quaternion.identity);
		}
		Key(KeyCode.Return, 1);
		Assert.Equal(0, fire.special);
		if (n == 1)
		{
			Transform ram = Clones("Ram").Single().transform;
			Vector3 offset = ram.position - Car.transform.position;
			Frames(10);
			// The ram charge has carried the car 7 * 12 = 84 on in z, and the ram object has kept
			// its offset from the car.
			Assert.Equal(start.z + 7 * 12, Car.transform.position.z, 3);
			Assert.Equal(0, (ram.position - Car.transform.position - offset).magnitude, 3);
		}
		else if (n == 2)
		{
			GameObject missile = Clones("Missile").Single();
			Assert.Same(Enemies[5], missile.GetComponent<HomingScript>().target);
			Frames(10);
			Vector3 to = Enemies[5].transform.position - missile.transform.position;
			to.y = 0;
			// Ten frames on, the missile heads for enemy 5 on the level, with height left out of
			// the direction.
			Assert.True(Vector3.Dot(missile.transform.forward, to.normalized) > 0.999f);
		}
		else
		{
			Transform wave = Clones("Shockwave").Single().transform;
			Key(KeyCode.W, 10);
			// The shockwave has grown to scale 11 and stays about 1 unit from the body while the
			// car drives.
			Assert.Equal(11, wave.localScale.x);
			Assert.InRange((wave.position - Body.transform.position).magnitude, 0.99f, 1.01f);
		}
		Frames(11);
		// Eleven more frames bring the used-up special back to 2.
		Assert.Equal(2, fire.special);
		if (n == 1)
		{
			Frames(10);
			// After 10 more frames the car is 7 * 32 = 224 on, and the charge has ended with its
			// ram object gone.
			Assert.Equal(start.z + 7 * 32, Car.transform.position.z, 3);
			Assert.Empty(Clones("Ram"));
		}
		NoExceptions();
	}

	[Theory]
	[InlineData(1, 200 - 140)]
	[InlineData(2, 200 - 60)]
	[InlineData(3, 200 - 40)]
	public void PlayersHitsTakeHPAndTheKillIsCredited(int n, int hpAfterSpecial)
	{
		Seeded(n);
		GameObject enemy = Enemies[0];
		EnemyScript hit = enemy.GetComponent<EnemyScript>();
		// The enemy is set 15 ahead before each shot; each hit takes 25 of its 200 HP, so the
		// eighth brings it to 0 and kills, seen as shot / 8 going from 0 to 1.
		for (int shot = 1; shot <= 8; shot++)
		{
			enemy.transform.position = start + new Vector3(0, 0, 15);
			Key(KeyCode.Space, 1);
			Assert.Equal(200 - 25 * shot, hit.HP);
			Assert.Equal(shot / 8, Car.GetComponent<MoveScript>().kills);
		}
		Assert.Same(enemy, Car.GetComponent<HealthScript>().lastEnemyHit);
		Frames(1);
		// Shown the frame after the kill, before the enemy's respawn.
		Assert.Equal(enemy.name.Replace("(Clone)", "") + "\nHP: 0", Find("EnemyHP").guiText.text);
		enemy.transform.position = start + new Vector3(0, 0, 15);
		// With the enemy at full HP again after its respawn, the special leaves 60 for the ram
		// (140 damage), 140 for the missile (60) and 160 for the shockwave (40).
		Key(KeyCode.Return, 1);
		Assert.Equal(hpAfterSpecial, hit.HP);
		// The charge ends on the hit, and its ram object with it.
		Assert.Empty(Clones("Ram"));
		// The hit leaves the enemy level with the car, or 3 above it after the shockwave.
		Assert.Equal(Car.transform.position.y + (n == 3 ? 3 : 0), enemy.transform.position.y, 3);
		NoExceptions();
	}

	[Fact]
	public void EnemiesChaseShootBreakOffTurnBackFireSpecialsAndRespawn()
	{
		Seeded(1);
		GameObject enemy = Enemies[0];
		EnemyScript ai = enemy.GetComponent<EnemyScript>();
		// Holds the enemy 600 out on +x, the others parked, until it starts to seek; its target is
		// then the player's body.
		for (int i = 0; i < 200 && ai.state != EnemyScript.State.Seek; i++)
		{
			enemy.transform.position = start + new Vector3(600, 0, 0);
			Aside(Enemies.Skip(1));
			Frames(1);
		}
		Assert.Same(Body, ai.target);
		bool shot = false;
		float distance = 600;
		// While seeking it must close in every frame and fire at least once; it breaks off 280 to
		// 310 away, into Avoid or Flyby.
		for (int i = 0; i < 200 && ai.state == EnemyScript.State.Seek; i++)
		{
			Aside(Enemies.Skip(1));
			Frames(1);
			Assert.True(ai.state != EnemyScript.State.Seek || (enemy.transform.position - start).magnitude < distance);
			distance = (enemy.transform.position - start).magnitude;
			shot |= Clones("Bullet").Any(b => b.GetComponent<BulletScript>().carParent == enemy);
		}
		Assert.True(shot);
		Assert.InRange(distance, 280, 310);
		Assert.Contains(ai.state, new[] { EnemyScript.State.Avoid, EnemyScript.State.Flyby });
		// A second enemy set 100 away, nearer than the player, becomes the target one frame later.
		Enemies[1].transform.position = enemy.transform.position + new Vector3(0, 0, -100);
		Frames(1);
		Assert.Same(Enemies[1], ai.target);
		// Set near the edge at z 698, within two frames the enemy turns to face the origin across
		// the ground.
		enemy.transform.position = new Vector3(300, -28, 698);
		Frames(2);
		Vector3 home = -enemy.transform.position;
		home.y = 0;
		Assert.True(Vector3.Dot(enemy.transform.forward, home.normalized) > 0.999f);
		// Held far until it has sought three frames, then near: its special goes off only near.
		ai.SpecialWpn = EnemyScript.UniqueWeapon.RAM;
		int seeking = 0;
		float special = ai.special;
		// The loop stops on the first frame special falls; the asserts after it show it had
		// reached at least 20 and fell to 0 once the enemy had sought for more than three frames
		// and been moved near.
		for (int i = 0; i < 1500 && ai.special >= special; i++)
		{
			special = ai.special;
			seeking = ai.state == EnemyScript.State.Seek ? seeking + 1 : 0;
			enemy.transform.position = start + new Vector3(seeking > 3 ? 299 : 700, 0, 0);
			Aside(Enemies.Skip(1));
			Frames(1);
		}
		Assert.True(special >= 20);
		Assert.Equal(0, ai.special);
		Assert.True(seeking > 3);
		// The ram meets the player's car: the charge ends there, and its ram object with it.
		Assert.Single(Clones("Ram"));
		// Moving the enemy onto the player's start point makes the ram meet the car.
		enemy.transform.position = start;
		Frames(1);
		Assert.Empty(Clones("Ram"));
		// Back at its spawn point, and a step on in the same frame.
		ai.HP = 0;
		Frames(1);
		Assert.Equal(200, ai.HP);
		Assert.InRange((enemy.transform.position - new Vector3(554, -28, -197)).magnitude, 0, 10.01f);
		NoExceptions();
	}

	[Fact]
	public void HealthBarFollowsHPAndTheCarRespawnsAfterACountdown()
	{
		Seeded(5);
		HealthScript health = Car.GetComponent<HealthScript>();
		GUITexture bar = Find("HealthBar").guiTexture;
		Renderer[] parts = new[] { "Chassis", "Box02", "Box02/Box01" }.Select(p => Body.transform.Find(p).GetComponent<Renderer>()).ToArray();
		// The bar is 256 wide at 200 HP: 50 HP gives 64 and yellow, and 49 turns it red.
		Assert.Equal(256, bar.pixelInset.width);
		Assert.Equal(Color.green, bar.color);
		health.HP = 50;
		Frames(1);
		Assert.Equal(64, bar.pixelInset.width);
		Assert.Equal(Color.yellow, bar.color);
		health.HP = 49;
		Frames(1);
		Assert.Equal(Color.red, bar.color);
		Key(KeyCode.W, 10);
		health.HP = 0;
		Frames(1);
		Vector3 at = Car.transform.position;
		// At 0 HP the body's parts are hidden; Space then neither moves the car nor fires, and the
		// weapon stays at 20.
		Assert.All(parts, r => Assert.False(r.enabled));
		Key(KeyCode.Space, 1);
		Assert.Equal(at, Car.transform.position);
		Assert.Equal(20, Car.GetComponent<FireScript>().weapon);
		Key(KeyCode.X, 1);
		List<string> shown = new List<string> { "" };
		// Records each change of the spawn text while the spawn flag holds; afterwards the car is
		// back at start with 200 HP, visible, and fires again.
		for (int i = 0; i < 300 && Car.GetComponent<MoveScript>().spawn; i++)
		{
			Frames(1);
			if (Find("SpawnTimer").guiText.text != shown.Last())
				shown.Add(Find("SpawnTimer").guiText.text);
		}
		Assert.Equal(new[] { "", "3", "2", "1", "" }, shown);
		Assert.Equal(start, Car.transform.position);
		Assert.Equal(200, health.HP);
		Assert.All(parts, r => Assert.True(r.enabled));
		Key(KeyCode.Space, 1);
		Assert.Equal(18, Car.GetComponent<FireScript>().weapon);
		NoExceptions();
	}

	[Fact]
	public void NoShotAtFiveOrLess()
	{
		Seeded(1);
		FireScript fire = Car.GetComponent<FireScript>();
		// Eight shots take the 20 points to 4, and the ninth press, at 4, fires nothing.
		for (int shot = 0; shot < 9; shot++)
			Key(KeyCode.Space, 1);
		Assert.Equal(4, fire.weapon);
		Assert.Equal(8, Clones("Bullet").Count(b => b.GetComponent<BulletScript>().carParent == Car));
		while (fire.weapon < 5)
			Frames(1);
		// At 5 a press still fires nothing, but at 6 it fires and leaves 4, so a shot needs more
		// than 5 points.
		Key(KeyCode.Space, 1);
		Assert.Equal(5, fire.weapon);
		while (fire.weapon < 6)
			Frames(1);
		Key(KeyCode.Space, 1);
		Assert.Equal(4, fire.weapon);
		NoExceptions();
	}

	[Fact]
	public void AnEnemysKillIsCreditedToTheShooter()
	{
		Seeded(1);
		GameObject shooter = Enemies[5];
		HealthScript health = Car.GetComponent<HealthScript>();
		// The others are kept aside until the shots they fired before have timed out (5 s), and on.
		for (int i = 0; i < 1500 && health.HP > 0; i++)
		{
			// At frame 300 the HP is set to 7, so the next hit of 7 is fatal.
			if (i == 300)
				health.HP = 7;
			Aside(Enemies.Where(e => e != shooter));
			Frames(1);
		}
		// Shots that land together each take 7, and each that finds HP at 0 or below credits a kill.
		Assert.Equal(0, health.HP % 7);
		// A single fatal shot leaves 0 HP and 1 kill; two landing together leave -7 and 1 - (-7 /
		// 7) = 2 kills.
		Assert.Equal(1 - health.HP / 7, shooter.GetComponent<EnemyScript>().kills);
		NoExceptions();
	}
}
