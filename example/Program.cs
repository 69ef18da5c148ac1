// The host: does the engine's part for the scripts in src/. It builds the scenes in code, runs frames and turns
// the commands read from standard input, one a line, into touches, keys and physics contacts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the open contacts across commands and frames; Start must run before the first Run, since
/// it sets the scene builder that fills each scene once its load takes effect.
/// </summary>
public static class Program
{
	// A contact begun by touch and not ended: each side and what it is sent, a Collision2D or the other's collider.
	class Contact
	{
		/// <summary>
		/// "Trigger" when touch gave no points, "Collision" otherwise; joined with a phase it names
		/// the message, such as OnTriggerEnter2D.
		/// </summary>
		public string kind;
		/// <summary>
		/// Two entries, the first for the object named first in touch; leave may reverse them,
		/// which sets which side gets Exit first.
		/// </summary>
		public (GameObject to, object arg)[] sides;
	}

	/// <summary>
	/// Cleared by Start; Frames drops any contact whose objects are no longer live, as after a
	/// scene change, without sending Exit.
	/// </summary>
	static readonly List<Contact> contacts = new List<Contact>();

	public static void Main()
	{
		Start();
		string line;
		// Stops at the end of input, or once a frame has called Quit.
		while (!Application.quitting && (line = Console.ReadLine()) != null)
			Run(line);
	}

	// Loads lv0, which happens at the end of a frame.
	public static void Start()
	{
		contacts.Clear();
		// Set before the load, because the load only takes effect in Engine.Frame's EndFrame,
		// which then calls Build; lv0's scripts get Awake and Start in the next frame.
		SceneManager.sceneLoaded = Build;
		SceneManager.LoadScene("lv0");
		Engine.Frame();
	}

	// Runs one command line as a user types it.
	public static void Run(string line)
	{
		// Empty words are dropped, so repeated spaces do no harm; an empty line matches no command
		// and prints "? ".
		if (!Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
			Console.WriteLine("? " + line);
	}

	static bool Do(string[] w)
	{
		// One entry per word, NaN where the word is not a number, so n[2] goes with w[2]: "move
		// player 26 0.5" gives NaN, NaN, 26, 0.5.
		var n = w.Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		// Null when the word is missing or no live object has that name.
		GameObject a = w.Length > 1 ? Named(w[1]) : null, b = w.Length > 2 ? Named(w[2]) : null;
		switch (w.FirstOrDefault()) {
		// "frames" runs one frame, "frames 30" thirty; a count that is not an integer, or a third
		// word, gives "?".
		case "frames" when Count(w, out int count):
			Frames(count);
			return true;
		// Escape is down only in the first frame and held for all of them: "escape 3" is one frame
		// down and held, then two held.
		case "escape" when Count(w, out int count):
			Input.held.Add(KeyCode.Escape);
			Input.down.Add(KeyCode.Escape);
			Frames(1);
			Input.down.Clear();
			Frames(count - 1);
			Input.held.Clear();
			return true;
		// Calls the named method on every script of the object; one with a parameter gets null, as
		// with "tap menu btnlv1".
		case "tap" when w.Length == 3 && a != null:
			a.SendMessage(w[2]);
			return true;
		// After the two names come groups of four numbers, point x and y then normal x and y:
		// three words make a trigger, seven a collision with one point; "touch player bomb 30 1 0
		// 1" gives player the normal (0, 1) and bomb (0, -1).
		case "touch" when w.Length % 4 == 3 && a != null && b != null && !n.Skip(3).Any(float.IsNaN):
			var points = Enumerable.Range(0, w.Length / 4).Select(i => new ContactPoint2D(new Vector2(n[4 * i + 3], n[4 * i + 4]), new Vector2(n[4 * i + 5], n[4 * i + 6]))).ToArray();
			// For a trigger each side gets the other's Collider2D, or null if it has none.
			var contact = points.Length == 0
				? new Contact { kind = "Trigger", sides = new[] { (a, (object)b.GetComponent<Collider2D>()), (b, a.GetComponent<Collider2D>()) } }
				: new Contact { kind = "Collision", sides = new[] { (a, (object)new Collision2D(b, points)), (b, new Collision2D(a, points.Select(p => new ContactPoint2D(p.point, p.normal * -1)).ToArray())) } };
			// Added before Enter is sent, so the next frame already sends Stay.
			contacts.Add(contact);
			Send(contact, "Enter");
			return true;
		case "leave" when w.Length == 3:
			// Matches the two objects in either order; a != b rules out naming one object twice
			// and two unknown names, which are both null.
			var ended = contacts.Find(c => c.sides.All(s => s.to == a || s.to == b) && a != b);
			if (ended == null)
				return false;
			contacts.Remove(ended);
			// Exit then goes first to the object named first in leave.
			if (ended.sides[0].to != a)
				Array.Reverse(ended.sides);
			Send(ended, "Exit");
			return true;
		// Summing the two numbers catches a NaN in either; z is kept.
		case "move" when w.Length == 4 && a != null && !float.IsNaN(n[2] + n[3]):
			a.transform.position = new Vector3(n[2], n[3], a.transform.position.z);
			return true;
		// "none" makes IsReady false; any other word must name a ShowResult, in any case.
		case "ad" when w.Length == 2:
			if (w[1] == "none")
				Advertisement.result = null;
			else if (Enum.TryParse(w[1], true, out ShowResult result))
				Advertisement.result = result;
			else
				return false;
			return true;
		case "show" when w.Length == 1:
			// The saved value is read under the key "ScenceSAVE" exactly, or "none" if it is not
			// set.
			Console.WriteLine("scene " + SceneManager.GetActiveScene().name + " time scale " + Number(Time.timeScale) + " audio " + (AudioListener.pause ? "paused" : "on")
				+ " saved " + (PlayerPrefs.HasKey("ScenceSAVE") ? PlayerPrefs.GetInt("ScenceSAVE").ToString() : "none"));
			return true;
		case "show" when w.Length == 2 && a != null:
			Console.WriteLine(Show(a));
			return true;
		}
		return false;
	}

	// The command's optional count, 1 by default.
	static bool Count(string[] w, out int count) => int.TryParse(w.Length == 2 ? w[1] : "1", out count) && w.Length < 3;

	// Any object of the scene by name, hidden ones too.
	static GameObject Named(string name) => Engine.objects.Find(o => o.name == name);

	// Before each frame, a Stay message for every contact whose objects are still there.
	static void Frames(int count)
	{
		for (int i = 0; i < count && !Application.quitting; i++) {
			// Dropped before Stay, so no message goes to an object that has left.
			contacts.RemoveAll(c => c.sides.Any(s => !Engine.objects.Contains(s.to)));
			contacts.ForEach(c => Send(c, "Stay"));
			Engine.Frame();
		}
	}

	static void Send(Contact contact, string phase)
	{
		foreach (var (to, arg) in contact.sides)
			to.SendMessage("On" + contact.kind + phase + "2D", arg);
	}

	static string Show(GameObject o)
	{
		var t = o.transform;
		string line = o.name + (o.activeSelf ? " active" : " hidden") + " at " + t.position
			+ " z " + Number(Math.IEEERemainder(Math.Atan2(t.rotation.z, t.rotation.w) * 360 / Math.PI, 360)) + " scale " + Number(t.localScale.x);
		var body = o.GetComponent<Rigidbody2D>();
		if (body != null)
			line += " velocity " + body.velocity + " gravity " + Number(body.gravityScale);
		var anim = o.GetComponent<Animator>();
		if (anim != null)
			line += " animator " + (anim.enabled ? "on" : "off") + string.Concat(anim.bools.Where(p => p.Value).Select(p => " " + p.Key));
		var beam = o.GetComponent<LineRenderer>();
		if (beam != null)
			line += " line end " + beam.GetPosition(1);
		var look = o.GetComponent<Renderer>();
		// A LineRenderer is also a Renderer, so the laser would match here too; the beam test
		// keeps it to its line end.
		if (look != null && beam == null)
			line += " offset " + look.material.GetTextureOffset("_MainTex");
		return line;
	}

	/// <summary>
	/// Rounds to two places; adding 0 turns -0 into 0, so a tiny negative prints as "0".
	/// </summary>
	static string Number(double value) => (Math.Round(value, 2) + 0).ToString(CultureInfo.InvariantCulture);

	// Builds the scene's objects and wires the scripts' fields, as the scene files would.
	static void Build(Scene scene)
	{
		// Index 0 is the menu; every other level gets the same layout.
		if (scene.buildIndex == 0) {
			var menu = Make("menu", 0, 0).AddComponent<buttonStartGame>();
			menu.pop = Hidden("pop");
			menu.clock = Enumerable.Range(1, 14).Select(i => new GameObject("lock" + i)).ToArray();
			menu.btnOnS = Hidden("soundOn");
			menu.btnOffS = new GameObject("soundOff");
			return;
		}
		// Tagged MainCamera so Camera.main finds it.
		Make("camera", 0, 0, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		var player = Make("player", 0, 0.5f, "Player");
		var control = player.AddComponent<ControllerPlayer2>();
		player.AddComponent<Rigidbody2D>().gravityScale = 3;
		player.AddComponent<CircleCollider2D>();
		control.anim = player.AddComponent<Animator>();
		control.playerSpeed = 5;
		// Its buttons are private serialized fields, which the engine sets.
		foreach (var (field, button) in new[] { ("btnLeft", "left"), ("btnRight", "right"), ("btnJump", "jump") })
			typeof(ControllerPlayer2).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, Make(button, 0, 0).AddComponent<touchButton>());
		control.popGO = Hidden("popGO");
		control.popWatch = Hidden("popWatch");
		Sounds(control);

		var ui = Make("ui", 0, 0);
		var buttons = ui.AddComponent<buttonController>();
		buttons.panel = Hidden("panel");
		// The same objects as the player's, so both scripts act on one pair of panels.
		buttons.popGo = control.popGO;
		buttons.popwatch = control.popWatch;
		ui.AddComponent<InputManager>().popPause = Hidden("popPause");

		// 200 wide around x 50, height 1 centred at -0.5: its top lies at y 0.
		Body("ground", 50, -0.5f, "Ground", 200);
		Body("star", 3, 0.5f, "star");
		control.animHS = Body("checkpoint", 6, 0.5f, "HS").AddComponent<Animator>();
		control.animHS.enabled = false;
		Body("goal", 9, 0.5f, "Vic");
		Enemy("enemy", 20, false, player);
		Enemy("bomb", 30, true, player);
		Spike("spike", 40, 0.5f, 1.5f, false);
		// Its second point lies 2.5 below, at y 0.5.
		Spike("bossSpike", 45, 3, -2.5f, true);
		Body("stone", 50, 0.5f, "stone");

		var laser = Make("laser", 70, 5);
		var beam = laser.AddComponent<tiaLazer>();
		laser.AddComponent<LineRenderer>();
		beam.gun = Make("gun", 70, 5);
		beam.pos1 = Point(beam.gun, "pos1", 0, -0.5f);
		beam.pos2 = Point(beam.gun, "pos2", 0, -2);
		beam.laze = Hidden("spark");
		beam.angle1 = -20;
		beam.angle2 = 20;

		var pressed = Switch("switch", 60);
		pressed.Rope = Body("rope", 62, 3, "Ground");
		pressed.Laze = Make("laze", 64, 3);
		var gunSwitch = Switch("gunSwitch", 90);
		gunSwitch.Gun = beam.gun;
		gunSwitch.pos = Make("gunSwitch.pos", 92, 1).transform;

		var swing = Body("swing", 80, 0.5f, "Ground", 2).AddComponent<xichDuMove>();
		swing.pos1 = Point(swing.gameObject, "pos1", 0, 0);
		swing.pos2 = Point(swing.gameObject, "pos2", 0, -1);
		swing.RopePos1 = Point(swing.gameObject, "RopePos1", 0, 3);
		swing.RopePos2 = Point(swing.gameObject, "RopePos2", 0, 5);
		swing.Rope = Make("swingRope", 80, 3.5f);

		var belt = Body("belt", 100, 0.5f, "Untagged", 4);
		belt.AddComponent<Renderer>();
		belt.AddComponent<xichMove>().scrollSpeed = 0.5f;
		belt.AddComponent<xichMoveOB>().x = 2;
	}

	static GameObject Make(string name, float x, float y, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	/// <summary>
	/// Inactive, so GameObject.Find misses it while Named still finds it.
	/// </summary>
	static GameObject Hidden(string name)
	{
		var o = new GameObject(name);
		o.SetActive(false);
		return o;
	}

	/// <summary>
	/// The box is 1 high and width wide, centred on the object.
	/// </summary>
	static GameObject Body(string name, float x, float y, string tag, float width = 1)
	{
		var o = Make(name, x, y, tag);
		o.AddComponent<Collider2D>().size = new Vector2(width, 1);
		return o;
	}

	// A point under its owner, named owner.field, as a scene places it; the owner's Start may detach it.
	static Transform Point(GameObject owner, string field, float dx, float dy)
	{
		var at = owner.transform.position;
		var point = Make(owner.name + "." + field, at.x + dx, at.y + dy).transform;
		// The parent setter keeps the world position: a spike at (40, 0.5) with rise 1.5 gets pos2
		// at (40, 2), which then follows the spike.
		point.parent = owner.transform;
		return point;
	}

	// Each AudioSource field of a script gets an object of its own, named owner.field.
	static void Sounds(MonoBehaviour script)
	{
		// Only public fields are seen; the enemy's sound objects are named such as enemy.audioDie.
		foreach (var field in script.GetType().GetFields().Where(f => f.FieldType == typeof(AudioSource)))
			field.SetValue(script, Make(script.gameObject.name + "." + field.Name, 0, 0).AddComponent<AudioSource>());
	}

	static void Enemy(string name, float x, bool boom, GameObject player)
	{
		var o = Body(name, x, 0.5f, "enemy");
		var enemy = o.AddComponent<enemyMove>();
		enemy.pos1 = Point(o, "pos1", -2, 0);
		enemy.pos2 = Point(o, "pos2", 2, 0);
		enemy.speed = 2;
		enemy.x = 5;
		enemy.boom = boom;
		enemy.player = player;
		o.AddComponent<Animator>().enabled = false;
		Sounds(enemy);
	}

	static void Spike(string name, float x, float y, float rise, bool boss)
	{
		var o = Body(name, x, y, "thut");
		var spike = o.AddComponent<thut>();
		spike.pos1 = Point(o, "pos1", 0, 0);
		spike.pos2 = Point(o, "pos2", 0, rise);
		spike.thutBoss = boss;
	}

	static nutBam Switch(string name, float x)
	{
		// Sits at y 0; pos2 is 0.3 below, the rope points 2 to the right and 3 and 5 up.
		var o = Body(name, x, 0, "Untagged");
		var pressed = o.AddComponent<nutBam>();
		pressed.pos1 = Point(o, "pos1", 0, 0);
		pressed.pos2 = Point(o, "pos2", 0, -0.3f);
		pressed.RopePos1 = Point(o, "RopePos1", 2, 3);
		pressed.RopePos2 = Point(o, "RopePos2", 2, 5);
		return pressed;
	}
}
