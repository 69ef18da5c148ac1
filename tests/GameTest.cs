// Each test starts the game afresh and types its commands into the example's command entry, as a user would.
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		AudioListener.pause = false;
		Application.quitting = false;
		Time.timeScale = 1;
		Advertisement.result = ShowResult.Finished;
		Program.Start();
	}

	// Runs the lines and gives what the game printed meanwhile.
	protected string Run(params string[] lines)
	{
		output.GetStringBuilder().Clear();
		foreach (var line in lines)
			Program.Run(line);
		return output.ToString();
	}

	// lv1, with its first frame run.
	protected void Level() => Run("tap menu btnlv1", "frames 2");

	protected static int Count(string text, string line) => Regex.Matches(text, "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count;
	protected static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
	protected static bool Shown(string name) => Find(name).activeSelf;
	protected static Vector3 At(string name) => Find(name).transform.position;
	protected static Animator Anim(string name) => Find(name).GetComponent<Animator>();
	protected static Rigidbody2D Body => Find("player").GetComponent<Rigidbody2D>();
	protected static double Angle(string name) => Math.Atan2(Find(name).transform.rotation.z, Find(name).transform.rotation.w) * 360 / Math.PI;
}
