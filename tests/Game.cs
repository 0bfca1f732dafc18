using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Cowmets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's own scene on the stand-in and drives it as the host does.</summary>
static class Game {
	public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "cowmets-test-prefs-" + Environment.ProcessId);

	/// <summary>A new run: prefs read again from the tests' own file (emptied unless kept), the intro not yet played.</summary>
	public static void Start(bool keepPrefs = false, bool playing = true) {
		if (!keepPrefs) File.Delete(Prefs);
		PlayerPrefs.path = Prefs;
		typeof(Spiegone).GetField("spiegato", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		UnityEngine.Random.InitState(7);
		Input.Reset();
		Application.quitRequested = false;
		Program.Start(playing);
	}

	public static void Frames(int count, float fps = 60) {
		for (int i = 0; i < count; i++) Host.Frame(1 / fps);
	}

	public static void Seconds(float seconds, float fps = 60) => Frames((int)Math.Ceiling(seconds * fps - 0.01f), fps);
	public static void Run(string command) => Program.Run(command);
	public static bool Shows(string text) => Host.Show().Any(line => line.Contains(text));

	/// <summary>The active object of that name, or null.</summary>
	public static GameObject Named(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == name)?.gameObject;

	public static Vector3 Camera => UnityEngine.Camera.main.transform.position;

	/// <summary>In game on foot, the intro skipped.</summary>
	public static void Play() {
		Start();
		Run("click Play");
		Run("key Escape");
		Seconds(1.2f);
	}

	/// <summary>Walks into the horse's trigger and waits until the rider has control.</summary>
	public static void Mount() {
		Play();
		Vector3 horse = Horsemet.instance.transform.position;
		Player.instance.transform.position = horse + (Player.instance.transform.position - horse).normalized * 2.5f;
		Seconds(2);
	}

	/// <summary>Aims, puts a cow on the camera's centre line where the rider would have flown to it, and shoots.</summary>
	public static Cowmet Hook(float distance = 40) {
		Mount();
		Run("hold Fire2");
		Seconds(0.5f);
		var cow = UnityEngine.Object.FindObjectsOfType<Cowmet>()[0];
		var camera = UnityEngine.Camera.main.transform;
		cow.transform.position = camera.position + camera.forward * distance;
		Run("hold Fire1");
		Frames(2);
		Run("release Fire1");
		return cow;
	}

	/// <summary>Lets the hooked cow's resistance pass the capture line.</summary>
	public static Cowmet Capture() {
		var cow = Hook();
		cow.boid.resistance = Boid.maxResistance + 1;
		Frames(1);
		return cow;
	}
}
