// The example host's scene: what the Unity editor would hold, built in code on the stand-in.
// Art, sounds and textures are blank placeholders.
using Cowmets;
using UIManager;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utils;

public static class Scene {
	public const string Name = "Cowmets";
	public const float PlanetRadius = 30;
	public static readonly AudioMixer Music = new AudioMixer("Music");

	/// <summary>Registers the scene (index 0), its layer and the "UtilityCanvas" prefab with the stand-in.</summary>
	public static void Register() {
		if (SceneManager.sceneCountInBuildSettings > 0) return;
		LayerMask.names = new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Cowmets" };
		SceneManager.AddScene(Name, Build);
		Resources.Add("UtilityCanvas", () => {
			var canvas = new GameObject("UtilityCanvas");
			var fade = Make("Fade", canvas.transform, Vector3.zero);
			fade.AddComponent<RectTransform>();
			fade.AddComponent<Animator>();
			fade.AddComponent<CanvasGroup>();
			fade.AddComponent<Image>().color = Color.black;
			fade.AddComponent<FadeLoading>().alphaVolume = 1;
			return canvas;
		});
	}

	static GameObject Make(string name, Transform parent, Vector3 position) {
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	/// <summary>A point on the planet's surface, height units above it, facing along the surface.</summary>
	static GameObject OnPlanet(string name, Transform parent, Vector3 direction, float height = 0) {
		var go = Make(name, parent, direction.normalized * (PlanetRadius + height));
		go.transform.rotation = Quaternion.LookRotation(Vector3.ProjectOnPlane(Vector3.forward, direction), direction);
		return go;
	}

	static T Place<T>(string name, Vector3 position, Vector3 lookAt, Transform parent = null) where T : Component, new() {
		var go = Make(name, parent, position);
		go.transform.rotation = Quaternion.LookRotation(lookAt - position, Vector3.up);
		return go.AddComponent<T>();
	}

	static Material Blank(string name) => new Material(name);

	static Renderer Draw(GameObject go, string material) {
		var renderer = go.AddComponent<Renderer>();
		renderer.sharedMaterial = Blank(material);
		return renderer;
	}

	static AudioSource Sound(GameObject go, string clip, float length, bool loop = false) {
		var source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip, length);
		source.loop = loop;
		if (loop) source.Play();
		return source;
	}

	static T Ui<T>(string name, Transform parent) where T : Component, new() {
		var go = Make(name, parent, Vector3.zero);
		go.AddComponent<RectTransform>();
		return go.AddComponent<T>();
	}

	static Text Label(string name, Transform parent, string text) {
		var label = Ui<Text>(name, parent);
		label.text = text;
		return label;
	}

	static Button Click(string name, Transform parent, System.Action action) {
		var button = Label(name, parent, name).gameObject.AddComponent<Button>();
		button.onClick.AddListener(action);
		return button;
	}

	static T Menu<T>(string name, Transform canvas) where T : Menu, new() {
		var menu = Ui<T>(name, canvas);
		menu.gameObject.AddComponent<CanvasGroup>();
		menu.gameObject.AddComponent<Animator>();
		return menu;
	}

	static void Build() {
		var camera = new GameObject("Main Camera").AddComponent<Camera>();

		// The planet, its fence and what stands on it.
		var planet = new GameObject("Planet").AddComponent<Planet>();
		var globe = Make("Globe", planet.transform, Vector3.zero);
		globe.transform.localScale = Vector3.one * PlanetRadius;
		globe.AddComponent<SphereCollider>().radius = 1;
		Draw(globe, "Ground");
		planet.globe = globe.transform;

		Vector3 penDirection = new Vector3(0, 1, -0.6f);
		var fence = OnPlanet("Fence", planet.transform, penDirection).AddComponent<FenceManager>();
		for (int i = 0; i < 6; i++)
			fence.places.Add(OnPlanet("Fence Place " + (i + 1), planet.transform, penDirection * PlanetRadius + Quaternion.AngleAxis(60 * i, penDirection) * new Vector3(5, 0, 0)).transform);
		fence.playerSpot = OnPlanet("Player Spot", planet.transform, penDirection * PlanetRadius + new Vector3(0, 0, 8), 0.25f).transform;
		fence.cowmetSpot = OnPlanet("Cowmet Spot", planet.transform, penDirection, 6).transform;
		Vector3 horseDirection = new Vector3(0, 30, 9);
		fence.horsemetSpot = OnPlanet("Horsemet Spot", planet.transform, horseDirection).transform;

		var crate = OnPlanet("Crate", planet.transform, new Vector3(3, 30, 2)).AddComponent<InteractableObject>();
		crate.mainRenderer = Draw(crate.gameObject, "Crate");

		// The player, its model and the walking camera.
		var player = Make("Player", null, new Vector3(0, PlanetRadius + 0.25f, 0));
		player.layer = 2;
		player.AddComponent<Rigidbody>();
		player.AddComponent<SphereCollider>().radius = 0.25f;
		player.AddComponent<PlanetGravity>().planet = planet;
		player.GetComponent<PlanetGravity>().grounded = true;
		var motion = player.AddComponent<Motion>();
		motion.maxSpeed = 6;
		motion.rotationSpeed = 2;
		motion.jumpForce = 300;
		var model = Make("Model", player.transform, player.transform.position);
		Draw(model, "Cowboy");
		model.AddComponent<Animator>();
		model.AddComponent<WalkMotion>();
		var playerLight = Make("Player Light", null, player.transform.position + Vector3.up * 4).AddComponent<Follow>();
		playerLight.target = player.transform;
		playerLight.type = Follow.Type.position;
		playerLight.enableOnPlaying = true;
		playerLight.smooth = true;

		// The horse: saddle on a bobbing buoy, gun, beam, sounds and the trigger that mounts it.
		var horse = OnPlanet("Horsemet", null, horseDirection);
		horse.AddComponent<Rigidbody>().isKinematic = true;
		horse.AddComponent<SphereCollider>().radius = 1;
		var horseGravity = horse.AddComponent<PlanetGravity>();
		horseGravity.planet = planet;
		horseGravity.grounded = true;
		Draw(horse, "Horsemet");
		var horsemet = horse.AddComponent<Horsemet>();
		horsemet.startPosition = fence.horsemetSpot;
		var spaceMotion = horse.AddComponent<SpaceMotion>();
		spaceMotion.maxSpeed = 50;
		spaceMotion.rotationSpeed = 2;
		var shoot = horse.AddComponent<ShootManager>();
		var buoy = Make("Buoy", horse.transform, horse.transform.position + horse.transform.up);
		horsemet.spaceBoui = shoot.spaceBuoi = buoy.AddComponent<SpaceBoui>();
		horsemet.place = Make("Saddle", buoy.transform, buoy.transform.position).transform;
		horsemet.trails = Make("Trails", horse.transform, horse.transform.position);
		Draw(horsemet.trails, "Trail");
		horsemet.trails.SetActive(false);
		horsemet.gallopingAudioSource = Sound(Make("Gallop", horse.transform, horse.transform.position), "gallop", 1, true);
		horsemet.gallopingAudioSource.Stop();
		horsemet.nitriteAudioSource = Sound(Make("Neigh", horse.transform, horse.transform.position), "neigh", 1.5f);
		horsemet.mountCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		var activator = Make("Activator", horse.transform, horse.transform.position);
		var trigger = activator.AddComponent<SphereCollider>();
		trigger.radius = 3;
		trigger.isTrigger = true;
		activator.AddComponent<Horseactivator>();
		var gun = Make("Gun", horsemet.place, horsemet.place.position + horse.transform.up);
		gun.transform.rotation = horse.transform.rotation;
		var beam = Make("Beam", gun.transform, gun.transform.position);
		var beamRenderer = beam.AddComponent<LineRenderer>();
		var circle = Make("Circle", gun.transform, gun.transform.position);
		Draw(circle, "Circle");
		var laser = gun.AddComponent<LaserBeam>();
		laser.trail = beamRenderer;
		laser.circle = circle.transform;
		laser.beamMat = beamRenderer.sharedMaterial = Blank("Beam");
		shoot.laserBeam = laser;
		shoot.shoot = Sound(gun, "shoot", 0.5f);
		shoot.beam = Sound(beam, "beam", 1, true);
		shoot.beam.volume = 0;
		shoot.aim = Sound(Make("Aim", gun.transform, gun.transform.position), "aim", 0.3f);
		shoot.lost = Sound(Make("Lost", gun.transform, gun.transform.position), "lost", 1);
		shoot.gradient = new Gradient { colorKeys = new[] { new GradientColorKey(Color.red, 0), new GradientColorKey(Color.yellow, 0.5f), new GradientColorKey(Color.green, 1) } };
		var aim = Make("Aim Place", horse.transform, horse.transform.position + horse.transform.up * 2.5f - horse.transform.forward * 3 + horse.transform.right * 0.8f);
		aim.transform.rotation = horse.transform.rotation;
		var aimPlace = aim.AddComponent<CameraPlace>();

		// The camera places: menu, intro, pen, walking and riding.
		var menuView = Place<CameraPlace>("Menu View", new Vector3(0, 40, 90), Vector3.zero);
		var bob = Make("Bob", null, new Vector3(40, 42, 0));
		bob.AddComponent<Animator>();
		var introView = Place<CameraPlace>("Intro View", new Vector3(40, 43, 8), bob.transform.position);
		bob.AddComponent<RotateTowards>().target = camera.transform;
		fence.viewcam = Place<CameraPlace>("Pen View", penDirection.normalized * (PlanetRadius + 20) + new Vector3(0, 0, 10), penDirection.normalized * PlanetRadius);
		var walking = Make("Walking Place", null, player.transform.position);
		var walkingPlace = walking.AddComponent<CameraPlace>();
		var walkingCam = walking.AddComponent<FollowCam>();
		walkingCam.target = player.transform;
		walkingCam.layerMask = 1 << 0;
		player.AddComponent<Player>().cameraPlace = fence.playerCam = walkingPlace;
		var riding = Make("Riding Place", null, horse.transform.position);
		horsemet.ridePlace = riding.AddComponent<CameraPlace>();
		shoot.followCam = riding.AddComponent<FollowCam>();
		shoot.followCam.target = horse.transform;
		shoot.followCam.overridePlace = aimPlace;
		shoot.followCam.layerMask = 1 << 0;

		var capture = Make("Capture Place", null, Vector3.zero).AddComponent<CapturePlace>();
		capture.horsemetPlace = Make("Horsemet Place", capture.transform, new Vector3(0, 3, -12)).transform;

		var sky = Make("Sky", null, Vector3.zero).AddComponent<CenterToObject>();
		sky.target = camera.transform;
		sky.sky = Make("Stars", sky.gameObject.transform, Vector3.zero).transform;
		Draw(sky.sky.gameObject, "Stars");
		sky.autoRotation = 2;

		// The cows in space, and the one shown on the menu.
		var textures = new[] { new Texture("Common"), new Texture("Uncommon"), new Texture("Rare"), new Texture("Legendary") };
		var moos = new[] { new AudioClip("moo 1", 1.2f), new AudioClip("moo 2", 1.5f) };
		for (int i = 0; i < 8; i++) {
			var cow = Make("Cowmet " + (i + 1), null, Random.insideUnitSphere.normalized * Random.Range(150f, 300f));
			cow.layer = 8;
			cow.AddComponent<Rigidbody>().isKinematic = true;
			cow.AddComponent<SphereCollider>().radius = 1.5f;
			cow.AddComponent<PlanetGravity>().planet = planet;
			cow.AddComponent<AudioSource>();
			cow.AddComponent<Boid>();
			var cowmet = cow.AddComponent<Cowmet>();
			cowmet.center = Make("Body", cow.transform, cow.transform.position).transform;
			Draw(cowmet.center.gameObject, "Cowmet");
			cowmet.textures = textures;
			cowmet.sounds = moos;
			cowmet.trails = Make("Trails", cow.transform, cow.transform.position);
		}
		var presCow = Make("Presentation Cowmet", null, new Vector3(0, 40, 80));
		Draw(presCow, "Cowmet");

		// The menus, on a canvas.
		var canvas = Make("Canvas", null, Vector3.zero).transform;
		var main = Menu<Menu>("Main Menu", canvas);
		var intro = Menu<Menu>("Intro Menu", canvas);
		var spiegone = intro.gameObject.AddComponent<Spiegone>();
		spiegone.bob = bob;
		spiegone.viewCam = introView;
		spiegone.overLabel = Ui<Image>("Over Label", intro.transform).gameObject;
		spiegone.label = Label("Label", spiegone.overLabel.transform, "");
		intro.backButton = Click("Skip", intro.transform, spiegone.StartGame);
		var game = Menu<GameMenu>("Game Menu", canvas);
		game.text = Label("Rarity", game.transform, "");
		game.text.gameObject.SetActive(false);
		game.tutorial = Label("Tutorial", game.transform, "Hold Fire2 to aim, Fire1 to shoot the lasso").gameObject;
		var pause = Menu<Menu>("Pause Menu", canvas);
		var sensitivity = Ui<Slider>("Sensitivity", pause.transform);
		var score = Menu<Menu>("Score Menu", canvas);
		var credits = Menu<Menu>("Credits Menu", canvas);
		var reward = Menu<Menu>("Reward Menu", canvas);
		var crosshair = Ui<Image>("Crosshair", canvas);
		crosshair.material = shoot.crossMat = Blank("Crosshair");
		shoot.crossAnimator = crosshair.gameObject.AddComponent<Animator>();
		shoot.chaseLabel = Ui<Animator>("Chase Label", canvas);
		var frameRate = Ui<Image>("Frame Rate", canvas);
		Label("Value", frameRate.transform, "");
		frameRate.gameObject.AddComponent<ShowFramerate>();

		// The managers, last, since their Awake reads the objects above.
		var managers = Make("Managers", null, Vector3.zero);
		managers.AddComponent<CameraManager>().defaultPlace = menuView;
		managers.AddComponent<MusicManager>().mixer = Music;
		Sound(Make("Main Music", managers.transform, Vector3.zero), "main music", 1, true);
		Sound(Make("Chase Music", managers.transform, Vector3.zero), "chase music", 1, true);
		managers.AddComponent<InteractionManager>().slider = sensitivity;
		managers.AddComponent<CowmetsCrowds>();
		var scores = managers.AddComponent<ScoreManager>();
		scores.scoreText = Label("Score", game.transform, "");
		scores.numberText = Label("Cowmets", game.transform, "");
		scores.finalScoreText = Label("Final Score", score.transform, "");
		scores.bestScoreText = Label("Best Score", score.transform, "");
		scores.minusText = Label("Minus", game.transform, "");
		var menus = managers.AddComponent<CowmetsMenuManager>();
		menus.main = menus.startMenu = main;
		menus.game = game;
		menus.score = score;
		menus.credits = credits;
		menus.reward = reward;
		menus.pause = pause;
		menus.playerPlace = walkingPlace;
		menus.presCow = presCow;

		Click("Play", main.transform, spiegone.StartSpiegone);
		Click("Credits", main.transform, () => menus.ShowAdditionalMenu(credits));
		Click("Exit", main.transform, menus.Exit);
		Click("Follow", main.transform, menus.Follow);
		Click("More games", main.transform, menus.MoreGames);
		credits.backButton = Click("Back", credits.transform, menus.HideAdditionalMenu);
		game.backButton = Click("Pause", game.transform, () => menus.Pause(true));
		pause.backButton = Click("Resume", pause.transform, () => menus.Pause(false));
		Click("Retry", score.transform, menus.Reload);
		Click("Menu", score.transform, () => menus.LoadScene(Name));
	}
}
