/*
 * Plays the game end to end through the static Game helper. Every test begins with Game.Start,
 * Play, Mount, Hook or Capture, feeds input as text commands to Game.Run, and advances time with
 * Game.Frames or Game.Seconds. It then checks objects found by name, singleton instances such as
 * Player.instance and ShootManager.instance, and animator, mixer and material values. Waits are
 * timed to land just before or just after a scripted moment, so changing one wait shifts every
 * later check in the same test.
 */
using System;
using System.IO;
using System.Linq;
using Cowmets;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job in shared/JOBS.md, played through the example's scene.</summary>
public class JobTests {
	/// <summary>
	/// Positions are measured as distance from the world origin and compared to this radius, so the
	/// tests treat the origin as the planet centre.
	/// </summary>
	const float R = Scene.PlanetRadius;

	static Animator Animator(string name) => Game.Named(name).GetComponent<Animator>();
	static Vector3 At(string name) => Game.Named(name).transform.position;
	/// <summary>
	/// The bool returned by GetFloat is ignored; only the out value is returned.
	/// </summary>
	static float Mixer(string parameter) { Scene.Music.GetFloat(parameter, out float v); return v; }

	[Fact]
	public void Job01_MenusOpenCloseAndQuit() {
		Game.Start();
		Assert.NotNull(Game.Named("Main Menu"));
		// At start only the main menu may exist; every other menu must be absent.
		foreach (var menu in new[] { "Intro Menu", "Game Menu", "Pause Menu", "Score Menu", "Credits Menu", "Reward Menu" })
			Assert.Null(Game.Named(menu));
		Game.Run("click Credits");
		Assert.NotNull(Game.Named("Credits Menu"));
		Game.Run("key Escape");
		// The credits menu is checked straight after the click, but the effect of Escape only
		// after one frame has run.
		Game.Frames(1);
		Assert.Null(Game.Named("Credits Menu"));
		Assert.NotNull(Game.Named("Main Menu"));

		var printed = new StringWriter();
		var console = Console.Out;
		// Console output is captured so the two link buttons can be checked as "open http" lines;
		// the original writer is restored before asserting.
		Console.SetOut(printed);
		Game.Run("click Follow");
		Game.Run("click More games");
		Console.SetOut(console);
		var opened = printed.ToString().Split('\n').Where(l => l.StartsWith("open http")).ToList();
		// Two distinct lines means the two buttons open different addresses.
		Assert.Equal(2, opened.Distinct().Count());
		Game.Run("click Exit");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void Job02_IntroThenGameOnceARun() {
		Game.Start();
		Game.Run("click Play");
		Assert.Equal(At("Intro View"), Game.Camera);
		var label = Game.Named("Intro Menu").GetComponent<Spiegone>().label;
		// The waits add up to 1.55, 5.25, 11.85 and 15.45 seconds after Play, each landing inside
		// one line of the intro.
		Game.Seconds(1.55f);
		Assert.StartsWith("Hey space cowboy", label.text);
		Assert.Equal(1, Animator("Bob").GetInteger("Next"));
		Game.Seconds(3.7f);
		Assert.StartsWith("Well then", label.text);
		Game.Seconds(6.6f);
		Assert.StartsWith("Let's see", label.text);
		Assert.Equal(3, Animator("Bob").GetInteger("Next"));
		// The game menu must still be absent at 11.85 seconds and present by 15.45 seconds.
		Assert.Null(Game.Named("Game Menu"));
		Game.Seconds(3.6f);
		Assert.NotNull(Game.Named("Game Menu"));
		Assert.Null(Game.Named("Presentation Cowmet"));
		Assert.True(InteractionManager.allowInteraction);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Game.Seconds(1);
		Assert.True(Vector3.Distance(At("Walking Place"), Game.Camera) < 0.01f);

		// After a reload, Play must skip the intro and show the game menu at once, so the intro
		// plays only once per run.
		SceneManager.LoadScene(0);
		Game.Frames(1);
		Game.Run("click Play");
		Assert.NotNull(Game.Named("Game Menu"));
	}

	[Fact]
	public void Job03_WalkTurnJumpAndTheCameraFollows() {
		Game.Play();
		var player = Player.instance.transform;
		var body = player.GetComponent<Rigidbody>();
		Vector3 start = player.position;
		// One second of walking plus half a second to settle must cover more than 4 units.
		Game.Run("axis Horizontal 1");
		Game.Seconds(1);
		Game.Run("axis Horizontal 0");
		Game.Seconds(0.5f);
		Assert.True(Vector3.Distance(start, player.position) > 4);
		// The player stays on the surface, at most 0.4 above the radius, with its up axis within 1
		// degree of the outward direction.
		Assert.InRange(player.position.magnitude, R, R + 0.4f);
		Assert.True(Vector3.Angle(player.up, player.position) < 1);
		Assert.True(player.GetComponent<Motion>().Grounded);
		// A negative dot product with forward means the camera sits more than 2 units behind the
		// player.
		Assert.True(Vector3.Dot(Game.Camera - player.position, player.forward) < -2);

		Vector3 facing = player.forward;
		Game.Run("axis Mouse X 1");
		Game.Frames(10);
		Game.Run("axis Mouse X 0");
		Assert.True(Vector3.Angle(facing, player.forward) > 5);

		// Jump is held for a single frame; ten frames later the player must be more than 0.5 above
		// the surface.
		Game.Run("hold Jump");
		Game.Frames(1);
		Game.Run("release Jump");
		Game.Frames(10);
		Assert.True(player.position.magnitude > R + 0.5f);
		float rising = Vector3.Dot(body.velocity, player.up);
		// Pressing jump again while rising must lower the upward speed within two frames.
		Game.Run("hold Jump");
		Game.Frames(2);
		Assert.True(Vector3.Dot(body.velocity, player.up) < rising);
	}

	[Fact]
	public void Job04_MountTheHorse() {
		Game.Play();
		var horse = Horsemet.instance.transform;
		Vector3 heading = horse.forward;
		// Moves the player to 2.5 units from the horse, along the line it already had to the
		// horse.
		Player.instance.transform.position = horse.position + (Player.instance.transform.position - horse.position).normalized * 2.5f;
		// Coming within reach mounts at once: walking motion is switched off and the model is
		// seated.
		Game.Frames(2);
		Assert.False(Player.instance.GetComponent<Motion>().enabled);
		Assert.Equal(1, Animator("Model").GetInteger("Seated"));
		Game.Seconds(0.45f);
		Assert.True(Vector3.Distance(Player.instance.transform.position, At("Saddle")) < 0.3f);
		Assert.True(Horsemet.instance.gallopingAudioSource.isPlaying && Horsemet.instance.nitriteAudioSource.isPlaying);
		// At 1.75 seconds after mounting, the horse has turned between 20 and 41 degrees and faces
		// away from the planet centre.
		Game.Seconds(1.3f);
		Assert.True(ShootManager.instance.enableInteraction);
		Assert.NotNull(Game.Named("Tutorial"));
		Assert.InRange(Vector3.Angle(heading, horse.forward), 20, 41);
		Assert.True(Vector3.Dot(horse.forward, horse.position.normalized) > 0);
		Assert.True(Vector3.Distance(At("Riding Place"), Game.Camera) < 0.01f);

		// Activating the horse again while seated leaves the rider seated.
		Horsemet.instance.Activate();
		Game.Frames(30);
		Assert.Equal(1, Animator("Model").GetInteger("Seated"));
	}

	[Fact]
	public void Job05_FlyAndBrakeBeforeThePlanet() {
		Game.Mount();
		var horse = Horsemet.instance.transform;
		Vector3 start = horse.position;
		// One second of thrust must carry the horse more than 20 units.
		Game.Run("axis Vertical 1");
		Game.Seconds(1);
		Assert.True(Vector3.Distance(start, horse.position) > 20);
		Assert.True(Horsemet.instance.gallopingAudioSource.volume > 0.5f);
		Assert.True(Horsemet.instance.spaceBoui.speed > 15);

		// Puts the horse 7 units above the surface and points it at the planet centre; after a
		// second it must still be more than 2 above.
		horse.position = horse.position.normalized * (R + 7);
		horse.rotation = Quaternion.LookRotation(-horse.position, horse.forward);
		Game.Seconds(1);
		Assert.True(horse.position.magnitude > R + 2);
		// With thrust released, the galloping sound must drop below 0.2 volume within two seconds.
		Game.Run("axis Vertical 0");
		Game.Seconds(2);
		Assert.True(Horsemet.instance.gallopingAudioSource.volume < 0.2f);
	}

	[Fact]
	public void Job06_CowsFlockFleeAndMoo() {
		Game.Play();
		Game.Seconds(4, 30);
		var cows = UnityEngine.Object.FindObjectsOfType<Cowmet>();
		// Eight cows are expected, each 70 to 380 from the centre and grazing.
		Assert.Equal(8, cows.Length);
		string[] grades = { "Common", "Uncommon", "Rare", "Legendary" };
		// Grade 0 to 3 picks both the texture name and the boid difficulty, so grade 2 means
		// "Rare" and 0.66.
		float[] difficulties = { 0, 0.33f, 0.66f, 1 };
		foreach (var cow in cows) {
			Assert.InRange(cow.transform.position.magnitude, 70, 380);
			Assert.Equal(grades[cow.grade], cow.center.GetComponent<Renderer>().material.mainTexture.name);
			Assert.Equal(difficulties[cow.grade], cow.boid.difficulty);
			Assert.Equal(Cowmet.Status.grazing, cow.actualStatus);
		}
		var near = cows[0];
		// A cow 60 units above the player turns scared and moos; moved 300 units to the far side
		// it goes back to grazing.
		near.transform.position = Player.instance.transform.position + Player.instance.transform.up * 60;
		Game.Frames(2);
		Assert.Equal(Cowmet.Status.scared, near.actualStatus);
		Assert.True(near.GetComponent<AudioSource>().isPlaying);
		near.transform.position = -Player.instance.transform.position.normalized * 300;
		Game.Frames(2);
		Assert.Equal(Cowmet.Status.grazing, near.actualStatus);
	}

	[Fact]
	public void Job07_AimAndLassoACow() {
		Game.Mount();
		Game.Run("hold Fire2");
		Game.Frames(2);
		Assert.True(Animator("Crosshair").GetBool("IsOpen"));
		Assert.True(Animator("Model").GetBool("Point"));
		Assert.True(ShootManager.instance.aim.isPlaying);
		Game.Seconds(0.5f);
		Assert.True(Vector3.Distance(At("Aim Place"), Game.Camera) < 0.05f);
		// The crosshair is red while nothing is in sight, and firing then hooks nothing.
		var crossColor = ShootManager.instance.crossMat;
		Assert.Equal(Color.red, crossColor.GetColor("_TintColor"));
		Game.Run("hold Fire1");
		Game.Frames(2);
		Game.Run("release Fire1");
		Assert.False(ShootManager.instance.hooked);

		var cow = UnityEngine.Object.FindObjectsOfType<Cowmet>()[0];
		var camera = Camera.main.transform;
		// A cow placed 60 units straight ahead turns the crosshair green, and firing hooks it.
		cow.transform.position = camera.position + camera.forward * 60;
		Game.Frames(1);
		Assert.Equal(Color.green, crossColor.GetColor("_TintColor"));
		Game.Run("hold Fire1");
		Game.Frames(2);
		Assert.True(ShootManager.instance.hooked);
		Assert.Equal(Cowmet.Status.hooked, cow.actualStatus);
		Assert.True(ShootManager.instance.shoot.isPlaying);
		Assert.Equal(1, Animator("Chase Label").GetInteger("Chase"));
		var beam = Game.Named("Beam").GetComponent<LineRenderer>();
		// The beam has 31 points; the last, index 30, starts more than 5 from the cow and reaches
		// it within 0.55 seconds.
		Assert.Equal(31, beam.numPositions);
		Assert.True(Vector3.Distance(beam.GetPosition(30), cow.center.position) > 5);
		Game.Seconds(0.55f);
		Assert.True(Vector3.Distance(beam.GetPosition(30), cow.center.position) < 2);
		Assert.NotNull(Game.Named("Circle"));
		// While hooked the chase mix is at 0 dB and the main mix at -80 dB.
		Assert.Equal(0, Mixer("ChaseVolume"));
		Assert.Equal(-80, Mixer("MainVolume"));
	}

	/// <summary>The rider keeps the hooked cow in front, ahead or behind as it runs.</summary>
	static void Chase(Cowmet cow, float ahead, int frames) {
		var horse = Horsemet.instance.transform;
		// Stops early as soon as the cow is no longer hooked.
		for (int i = 0; i < frames && cow.actualStatus == Cowmet.Status.hooked; i++) {
			Vector3 to = (cow.transform.position - horse.position).normalized;
			// Keeps the horse 10 units from the cow on the line between them.
			horse.position = cow.transform.position - to * 10;
			// ahead 1 faces the horse toward the cow, ahead -1 faces it away.
			horse.rotation = Quaternion.LookRotation(to * ahead, horse.up);
			Game.Frames(1, 30);
		}
	}

	[Fact]
	public void Job08_TugOfWarCapturesOrLosesTheCow() {
		var cow = Game.Hook();
		// Thirty frames of facing the cow must raise its resistance above 5.
		Chase(cow, 1, 30);
		float resistance = cow.boid.resistance;
		Assert.True(resistance > 5);
		var tint = ShootManager.instance.laserBeam.beamMat.GetColor("_TintColor");
		// The beam tint must match the gradient at resistance over maximum: green within 0.05 and
		// alpha exactly.
		Color expected = ShootManager.instance.gradient.Evaluate(resistance / Boid.maxResistance);
		Assert.True(Math.Abs(tint.g - expected.g) < 0.05f && tint.a == expected.a);
		Chase(cow, 1, 600);
		Assert.Equal(Cowmet.Status.captured, cow.actualStatus);

		// A second cow is chased facing away for up to 300 frames, so it breaks loose.
		cow = Game.Hook();
		Chase(cow, 1, 10);
		Chase(cow, -1, 300);
		Assert.Equal(Cowmet.Status.scared, cow.actualStatus);
		Assert.False(ShootManager.instance.hooked);
		Assert.True(ShootManager.instance.lost.isPlaying);
		Game.Frames(1);
		// The beam object is gone one frame later, and the main mix returns to 0 dB within half a
		// second.
		Assert.Null(Game.Named("Beam"));
		Game.Seconds(0.5f);
		Assert.Equal(0, Mixer("MainVolume"));
	}

	[Fact]
	public void Job09_PenACow() {
		var cow = Game.Capture();
		Assert.Equal(Cowmet.Status.captured, cow.actualStatus);
		Assert.False(Horsemet.instance.GetComponent<SpaceMotion>().enableInteraction);
		// Points are (difficulty + 1) × 525 truncated: difficulty 0 gives 525, 0.33 gives 698.25
		// so 698, and 1 gives 1050.
		int points = (int)((cow.boid.difficulty + 1) * 525);
		// At 3.9 seconds the score is still 0 and the horse is near its pen place; by 4.1 seconds
		// the points are added.
		Game.Seconds(3.9f);
		Assert.Equal(0, ScoreManager.instance.score);
		Assert.True(Vector3.Distance(At("Horsemet Place"), Horsemet.instance.transform.position) < 1);
		Game.Seconds(0.2f);
		Assert.Equal(points, ScoreManager.instance.score);
		Assert.Equal(At("Pen View"), Game.Camera);
		Assert.Equal(At("Horsemet Spot"), Horsemet.instance.transform.position);
		Assert.Equal(At("Player Spot"), Player.instance.transform.position);
		Assert.Equal(1, Animator("Model").GetInteger("Reset"));
		// The penned cow is reparented under the fence manager.
		Assert.Equal(FenceManager.instance.gameObject.transform, cow.transform.parent);
		// The rarity label is the grade name followed by " Cowmet".
		Assert.Equal(new[] { "Common", "Uncommon", "Rare", "Legendary" }[cow.grade] + " Cowmet", Game.Named("Rarity").GetComponent<Text>().text);
		Game.Frames(2);
		Assert.Equal("1/6", ScoreManager.instance.numberText.text);
		Game.Seconds(2.4f);
		Assert.True(Player.instance.GetComponent<Motion>().enabled);
		Assert.Null(Game.Named("Rarity"));
		Assert.Equal(points.ToString(), ScoreManager.instance.scoreText.text);
		Game.Seconds(4);
		Assert.True(Vector3.Distance(At("Walking Place"), Game.Camera) < 0.01f);
		// The first penned cow ends near fence place 6.
		Assert.True(Vector3.Distance(At("Fence Place 6"), cow.transform.position) < 2);
	}

	[Fact]
	public void Job10_TheSixthCowEndsTheGameAndTheBestScoreStays() {
		Game.Mount();
		// With five cows already counted, this capture is the sixth; the count is set to 5 again
		// after the capture helper returns.
		FenceManager.instance.cowNumber = 5;
		Game.Capture();
		FenceManager.instance.cowNumber = 5;
		Game.Seconds(6.6f);
		Assert.NotNull(Game.Named("Score Menu"));
		Assert.False(InteractionManager.allowInteraction);
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		string score = ScoreManager.instance.score.ToString();
		Assert.Equal(score, ScoreManager.instance.finalScoreText.text);
		Assert.Equal(score, ScoreManager.instance.bestScoreText.text);
		// The best score must be written to the prefs file as BestScore=value.
		Assert.Contains("BestScore=" + score, File.ReadAllText(Game.Prefs));

		var before = Player.instance;
		// Retry must replace the player with a new instance.
		Game.Run("click Retry");
		Game.Frames(2);
		Assert.NotEqual(before, Player.instance);
		Assert.Contains("MouseSensitivity=", File.ReadAllText(Game.Prefs));
		// Restarting with kept prefs must show the same best score.
		Game.Start(keepPrefs: true);
		Game.Frames(2);
		Assert.Equal(score, ScoreManager.instance.bestScoreText.text);
	}

	[Fact]
	public void Job11_PauseAndSensitivity() {
		Game.Play();
		Game.Run("key Escape");
		Game.Frames(1);
		Assert.NotNull(Game.Named("Pause Menu"));
		// Pausing slows time to 0.001 rather than stopping it.
		Assert.Equal(0.001f, Time.timeScale);
		Assert.False(InteractionManager.allowInteraction);
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		Game.Run("slide Sensitivity 1");
		Game.Frames(1);
		Game.Run("key Escape");
		Game.Frames(1);
		Assert.NotNull(Game.Named("Game Menu"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Game.Run("axis Mouse X 1");
		Game.Seconds(1);
		// At sensitivity 1, one second of mouse X input 1 must give a mouse delta x of 4, to two
		// decimals.
		Assert.Equal(4, InteractionManager.mouseDelta.x, 2);

		Game.Start(keepPrefs: true);
		// The slider value must survive a restart that keeps prefs.
		Assert.Equal(1, InteractionManager.instance.slider.value);
	}

	[Fact]
	public void Job12_LoadASceneBehindAFade() {
		Game.Play();
		CowmetsMenuManager.instance.Endgame();
		var before = Player.instance;
		Game.Run("click Menu");
		Assert.NotNull(Game.Named("Fade"));
		// At 0.95 seconds the sound is nearly silent and the old player still exists; by 1.05
		// seconds a new scene has replaced it behind the fade.
		Game.Seconds(0.95f);
		Assert.True(AudioListener.volume < 0.01f);
		Assert.Equal(before, Player.instance);
		Game.Seconds(0.1f);
		Assert.NotEqual(before, Player.instance);
		Assert.NotNull(Game.Named("Fade"));
		// By 2.15 seconds the sound is back to full and the fade is gone.
		Game.Seconds(1.1f);
		Assert.Equal(1, AudioListener.volume);
		Assert.Null(Game.Named("Fade"));

		CowmetsMenuManager.instance.Endgame();
		Game.Run("click Menu");
		Game.Seconds(1.05f);
		// The same load is repeated with the second wait argument set to 30.
		Game.Seconds(1.1f, 30);
		Assert.Equal(1, AudioListener.volume);
		Assert.Null(Game.Named("Fade"));
	}

	/// <summary>
	/// Counts how many times it is activated.
	/// </summary>
	class Lamp : InteractableObject {
		public int activations;
		public override void Activate() { activations++; }
	}

	[Fact]
	public void Job13_TheNearestUsableThingGlows() {
		Game.Play();
		var crate = Game.Named("Crate").GetComponent<Renderer>().material;
		// While the crate is the chosen object its emission is white × 0.25; once the lamp 2 units
		// ahead takes over it goes black.
		Assert.Equal(Color.white * 0.25f, crate.GetColor("_EmissionColor"));
		var player = Player.instance.transform;
		var lamp = new GameObject("Lamp").AddComponent<Lamp>();
		lamp.gameObject.transform.position = player.position + player.forward * 2;
		Game.Frames(3);
		Assert.Equal(Color.black, crate.GetColor("_EmissionColor"));
		Game.Run("hold Fire1");
		Game.Frames(2);
		// Fire activates only the chosen object, here the lamp, once.
		Assert.Equal(1, lamp.activations);
	}

	[Fact]
	public void Job14_FrameRateBands() {
		Game.Start();
		var panel = Game.Named("Frame Rate").GetComponent<Image>();
		var text = Game.Named("Value").GetComponent<Text>();
		// Each frame rate must show its number and its band colour at half alpha: 60 green, 35
		// white, 25 yellow, 10 red.
		foreach (var (fps, band) in new[] { (60, Color.green), (35, Color.white), (25, Color.yellow), (10, Color.red) }) {
			Game.Seconds(0.6f, fps);
			Assert.Equal(fps.ToString(), text.text);
			Color color = band;
			color.a = 0.5f;
			Assert.Equal(color, panel.color);
		}
	}

	[Fact]
	public void Job15_SkyFollowRotateTowardsAndCameraPlaces() {
		Game.Play();
		var stars = Game.Named("Stars").transform;
		Vector3 turned = stars.forward;
		Game.Seconds(1);
		Assert.Equal(Game.Camera, At("Sky"));
		Assert.Equal(Game.Camera, stars.position);
		// The stars turn about 2 degrees in one second, between 1.9 and 2.1.
		Assert.InRange(Vector3.Angle(turned, stars.forward), 1.9f, 2.1f);
		var bob = Game.Named("Bob").transform;
		Assert.True(Vector3.Angle(bob.forward, Game.Camera - bob.position) < 0.5f);

		var light = Game.Named("Player Light").GetComponent<Follow>();
		var player = Player.instance.transform;
		// The light is put 10 units above the player; one smoothed frame brings it to 8 to 9.9
		// away, and with smoothing off it snaps onto the player.
		light.gameObject.transform.position = player.position + player.up * 10;
		Game.Frames(1);
		Assert.InRange(Vector3.Distance(At("Player Light"), player.position), 8, 9.9f);
		light.smooth = false;
		Game.Frames(1);
		Assert.Equal(player.position, At("Player Light"));

		var pen = Game.Named("Pen View").GetComponent<CameraPlace>();
		// A one-second move to the pen view returns 1, is partway at 0.5 seconds and arrives by
		// 1.05 seconds.
		Assert.Equal(1, CameraManager.instance.SetCamera(pen, false, 1));
		Game.Seconds(0.5f);
		Assert.InRange(Vector3.Distance(Game.Camera, At("Pen View")), 1, 60);
		Game.Seconds(0.55f);
		Assert.Equal(At("Pen View"), Game.Camera);
		// Resetting to the default camera with true jumps to the menu view at once, even mid-move,
		// and keeps following that view when it moves.
		CameraManager.instance.SetDefaultCamera(true);
		Assert.Equal(At("Menu View"), Game.Camera);
		CameraManager.instance.SetCamera(pen, false, 1);
		Game.Frames(5);
		CameraManager.instance.SetDefaultCamera(true);
		Game.Named("Menu View").transform.position += Vector3.up;
		Game.Frames(1);
		Assert.Equal(At("Menu View"), Game.Camera);
	}

	[Fact]
	public void Job16_EditModePlacesThingsOnThePlanet() {
		// In edit mode, objects moved off the surface are snapped back to the radius within three
		// frames, the crate upright, while a cow is left where it is.
		Game.Start(playing: false);
		var crate = Game.Named("Crate").transform;
		crate.position = crate.position * 1.5f + Vector3.right * 5;
		var horse = Game.Named("Horsemet").transform;
		horse.position = horse.position * 2;
		var cow = Game.Named("Cowmet 1").transform;
		Vector3 cowAt = cow.position;
		Game.Frames(3);
		Assert.Equal(R, crate.position.magnitude, 3);
		Assert.True(Vector3.Angle(crate.up, crate.position) < 0.5f);
		Assert.Equal(R, horse.position.magnitude, 3);
		Assert.Equal(cowAt, cow.position);
		Assert.NotNull(Game.Named("Intro Menu"));
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
	}
}
