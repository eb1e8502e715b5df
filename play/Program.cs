// The host program: it does the engine host's part for the game's scripts. It lays out the levels
// (the scenes the engine would load), feeds typed input to the engine stand-in, runs the frames and
// prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Weapon = FireScript.UniqueWeapon;

public static class Program
{
	// The nine cars in the character screen's order (its carSelect 1 to 9), the SkirmishLoad
	// fields that hold their prefabs, and their special weapons.
	static readonly string[] cars = { "Banana", "Blue Bison", "Homeless Tom", "Spectre", "Croc", "Kuru Teru", "Kovek", "Union Jack", "BOB" };
	static readonly string[] prefabs = { "light3", "light2", "light1", "medium2", "medium3", "medium1", "heavy2", "heavy1", "heavy3" };
	static readonly Weapon[] weapons = {
		Weapon.RAM, Weapon.HOMING, Weapon.RADIUS, Weapon.RADIUS, Weapon.RAM, Weapon.HOMING, Weapon.HOMING, Weapon.RAM, Weapon.RADIUS
	};

	// Prefabs by the name of the script fields that link them.
	static Dictionary<string, object> links;

	public static void Main(string[] args)
	{
		Boot(Array.IndexOf(args, "demo") >= 0);
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null)
			Run(line, Console.Out);
	}

	/// <summary>
	/// Registers the game's (or the demo's) levels with fresh prefabs and loads level 0.
	/// </summary>
	public static void Boot(bool demo)
	{
		links = new Dictionary<string, object>();
		if (demo)
		{
			links["line"] = Engine.Prefab(new GameObject("Beam"));
			Engine.AddLevel("Demo", delegate { Add<Menu1Script>(new GameObject("Menu")); });
			Engine.AddLevel("DemoArena", DemoArena);
		}
		else
		{
			links["explosion"] = Engine.Prefab(new GameObject("Explosion"));
			GameObject bullet = Shot("Bullet", true);
			Add<BulletScript>(bullet);
			GameObject missile = Shot("Missile", true);
			Add<HomingScript>(missile);
			GameObject shockwave = Shot("Shockwave", false);
			shockwave.collider.isTrigger = true;
			Add<ShockwaveScript>(shockwave);
			GameObject ram = new GameObject("Ram");
			Add<Collider>(ram).radius = 3;
			Add<RamScript>(ram);
			links["projectile"] = Engine.Prefab(bullet).GetComponent<Rigidbody>();
			links["homing"] = Engine.Prefab(missile).GetComponent<Rigidbody>();
			links["shockwave"] = Engine.Prefab(shockwave);
			links["ram"] = Engine.Prefab(ram);
			for (int i = 0; i < cars.Length; i++)
			{
				links[prefabs[i]] = PlayerCar(i);
				links["enemy" + prefabs[i]] = EnemyCar(i);
			}
			Engine.AddLevel("MainMenu", MainMenu);
			Engine.AddLevel("CharSelect", CharSelect);
			Engine.AddLevel("Skirmish", Skirmish);
		}
		Application.LoadLevel(0);
		Engine.Frame();
	}

	static void MainMenu()
	{
		GameObject cube = new GameObject("InstructionCube");
		Add<Renderer>(cube);
		Add<CubeScript>(cube);
		GameObject camera = new GameObject("Main Camera");
		Add<Camera>(camera);
		Add<Main>(camera);
		GameObject buttons = new GameObject("Buttons");
		string[] names = { "Play Game", "Instructions", "Credits", "Quit", "Back", "ArrowRight", "ArrowLeft", "BackBtn" };
		int[] ids = { 1, 2, 3, 4, 1, 2, 3, 1 };
		for (int i = 0; i < names.Length; i++)
		{
			GameObject button = Part(names[i], buttons);
			Add<Renderer>(button);
			Add<Collider>(button);
			Add<MenuText>(button).id = ids[i];
		}
	}

	static void CharSelect()
	{
		GameObject camera = new GameObject("MainCameraMenu");
		Add<Camera>(camera);
		Add<GuiScript>(camera);
		// Each car sits ahead of the spot that GuiScript moves the camera to for its cell.
		for (int i = 0; i < cars.Length; i++)
		{
			GameObject car = new GameObject(cars[i]);
			car.transform.position = new Vector3(-5.5f + 150 * (i % 3), 9 + 100 * (i / 3), 20);
			Add<Renderer>(car);
			Add<CarRotateScript>(car);
		}
	}

	static void Skirmish()
	{
		Add<SkirmishLoad>(new GameObject("Skirmish2"));
		foreach (string name in new string[] { "HudBG", "WeaponBar", "HealthBar" })
			Add<GUITexture>(new GameObject(name));
		foreach (string name in new string[] { "EnemyHP", "SpawnTimer" })
			Add<GUIText>(new GameObject(name));
		GameObject timer = new GameObject("Timer");
		Add<GameTimer>(timer).countDownSeconds = 120;
		Add<GUITexture>(timer);
		Add<TimerBG>(timer);
		GameObject kills = new GameObject("Kills");
		Add<GUIText>(kills);
		Add<PlayerKillerScript>(kills);
		GameObject tally = new GameObject("Tally");
		Add<GUIText>(tally);
		Add<RankingsScript>(tally);
		Add<PauseMenu>(new GameObject("PauseMenu"));
		Add<EnemiesRemain>(new GameObject("EnemiesRemain"));
	}

	static void DemoArena()
	{
		GameObject camera = new GameObject("aPlayerCamera");
		camera.tag = "MainCamera";
		Add<MoveScript>(camera);
		Body(camera, "Body");
		GameObject phaser = Part("Phaser", camera);
		Add<PhaserScript>(phaser);
		Add<AudioSource>(phaser);
		Add<ParticleEmitter>(phaser);
		Add<GUITexture>(new GameObject("PhaserBar"));
	}

	static GameObject PlayerCar(int i)
	{
		GameObject car = Car(prefabs[i], "MainCamera");
		Add<Camera>(car);
		Add<MoveScript>(car);
		Add<FireScript>(car).SpecialWpn = weapons[i];
		Add<HealthScript>(car);
		Add<MainGameGUI>(car);
		Add<Rankings>(car);
		// The bumper sits ahead, low enough that a bullet fired 6 above the body flies over it.
		GameObject bumper = Part("Bumper", car);
		bumper.transform.localPosition = new Vector3(0, 0, 6);
		Add<Collider>(bumper).radius = 2;
		Add<CollisionScript>(bumper);
		Body(car, cars[i] == "Kuru Teru" ? "Mecha" : cars[i]);
		return Engine.Prefab(car);
	}

	static GameObject EnemyCar(int i)
	{
		GameObject car = Car("enemy" + prefabs[i], "Enemy");
		Add<EnemyScript>(car).SpecialWpn = (EnemyScript.UniqueWeapon)weapons[i];
		Add<Renderer>(Part(cars[i], car));
		return Engine.Prefab(car);
	}

	// A car's root: a sound, a body-sized collider and the two special-weapon sounds. The shots fly
	// level and the cars keep the heights they spawn at, up to 20 apart (the player's bullet 6 above
	// its car), so the body must be that tall for a shot to meet a car at any of them.
	static GameObject Car(string name, string tag)
	{
		GameObject car = new GameObject(name);
		car.tag = tag;
		Add<AudioSource>(car);
		Add<Collider>(car).radius = 30;
		Add<AudioSource>(Part("AudioHyper", car));
		Add<AudioSource>(Part("AudioRam", car));
		return car;
	}

	// The player's body: every child part has a Renderer, which HealthScript hides and shows.
	static void Body(GameObject car, string name)
	{
		GameObject body = Part(name, car);
		body.tag = "Player";
		Add<Animation>(body);
		Add<Renderer>(Part("Chassis", body));
		if (name == "Mecha" || name == "Spectre" || name == "Croc")
		{
			GameObject box = Part("Box02", body);
			Add<Renderer>(box);
			Add<Renderer>(Part("Box01", box));
		}
	}

	// A bullet, missile or shockwave: a collider of radius 1 (the shockwave scales itself up) and
	// a sound.
	static GameObject Shot(string name, bool flies)
	{
		GameObject shot = new GameObject(name);
		if (flies)
			Add<Rigidbody>(shot);
		Add<Collider>(shot).radius = 1;
		Add<AudioSource>(shot);
		return shot;
	}

	static GameObject Part(string name, GameObject parent)
	{
		GameObject part = new GameObject(name);
		part.transform.parent = parent.transform;
		return part;
	}

	/// <summary>
	/// Adds a component and fills the public fields a scene would: a field named like a prefab
	/// gets that prefab, and art left empty (Texture2D, GUIStyle, AudioClip) a blank one named
	/// after the field.
	/// </summary>
	static T Add<T>(GameObject go) where T : Component
	{
		T component = go.AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object link;
			if (field.GetValue(component) != null)
				continue;
			if (links.TryGetValue(field.Name, out link) && field.FieldType.IsInstanceOfType(link))
				field.SetValue(component, link);
			else if (field.FieldType == typeof(Texture2D))
				field.SetValue(component, new Texture2D(1, 1) { name = field.Name });
			else if (field.FieldType == typeof(GUIStyle))
				field.SetValue(component, new GUIStyle { name = field.Name });
			else if (field.FieldType == typeof(AudioClip))
				field.SetValue(component, new AudioClip { name = field.Name });
		}
		return component;
	}

	/// <summary>
	/// Executes one typed line.
	/// </summary>
	public static void Run(string line, TextWriter output)
	{
		line = line.Trim();
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
		string[] args = arg.Split(' ');
		bool down = command == "hold";
		int n;
		float x, y;
		KeyCode key;
		if (command == "frames" && int.TryParse(arg, out n))
		{
			for (int i = 0; i < n; i++)
				Engine.Frame();
		}
		else if (command == "key" && Key(arg, out key))
			Engine.Press(key);
		else if ((down || command == "release") && arg == "Fire1")
			Engine.HoldFire(down);
		else if ((down || command == "release") && Key(arg, out key))
			Engine.Hold(key, down);
		else if (command == "axis" && args.Length == 2 && Number(args[1], out x))
			Engine.SetAxis(args[0], x);
		else if (command == "mouse" && args.Length == 2 && Number(args[0], out x) && Number(args[1], out y))
			Engine.MoveMouse(x, y);
		else if (command == "click" && arg == "")
			Engine.Click();
		else if (command == "hover" && (arg == "" || GameObject.Find(arg) != null))
			Engine.Hover(arg == "" ? null : GameObject.Find(arg));
		else if (command == "hover")
			output.WriteLine("no object at " + arg);
		else if (command == "show" && arg == "")
			Show(output);
		else if (line != "")
			output.WriteLine("usage: frames N | key K | hold K | release K | axis A V | mouse X Y | click | hover [PATH] | show");
	}

	static bool Key(string name, out KeyCode key)
	{
		return Enum.TryParse(name, out key) && Enum.IsDefined(typeof(KeyCode), key);
	}

	static bool Number(string text, out float value)
	{
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>
	/// Prints what the screen shows: the level, the GUI draws of the last frame, the GUI texts and
	/// textures, and the enabled renderers with the way each faces.
	/// </summary>
	static void Show(TextWriter output)
	{
		output.WriteLine("level " + Engine.Level);
		foreach (string drawn in Engine.Drawn)
			output.WriteLine("gui " + drawn.Replace("\n", "\\n"));
		foreach (GameObject go in Engine.Objects)
		{
			GUIText text = go.GetComponent<GUIText>();
			if (text != null && text.enabled)
				output.WriteLine("text " + Path(go.transform) + " \"" + (text.text ?? "").Replace("\n", "\\n") + "\"");
		}
		foreach (GameObject go in Engine.Objects)
		{
			GUITexture texture = go.GetComponent<GUITexture>();
			if (texture != null)
				output.WriteLine("texture " + Path(go.transform) + " " + texture.pixelInset + " " + texture.color);
		}
		foreach (GameObject go in Engine.Objects)
		{
			Renderer renderer = go.GetComponent<Renderer>();
			if (renderer != null && renderer.enabled)
				output.WriteLine("renderer " + Path(go.transform) + " " + go.transform.position + " facing " + go.transform.forward + " " + renderer.material.color);
		}
	}

	static string Path(Transform t)
	{
		return (t.parent == null ? "" : Path(t.parent)) + "/" + t.name;
	}
}
