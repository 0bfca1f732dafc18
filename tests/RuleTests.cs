/*
 * Checks single rules behind the jobs by setting positions or fields by hand and reading one
 * result: boid flee and shell velocities, private crowd rules called through reflection, fence
 * places, score gating and saving, menu escape handling, camera moves, choice of interactable,
 * beam flicker and camera pull near walls.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Cowmets;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests {
	/// <summary>
	/// Finds the cows again on every use.
	/// </summary>
	static Cowmet[] Cows => Object.FindObjectsOfType<Cowmet>();

	/// <summary>
	/// The push falls from 34 at distance 10 to 17 at 50 and 0 at 90, where the player no longer
	/// counts as near.
	/// </summary>
	[Theory]
	[InlineData(10, 34, true)]
	[InlineData(50, 17, true)]
	[InlineData(90, 0, false)]
	public void BoidFleesThePlayerInsideItsBand(float distance, float push, bool near) {
		Game.Play();
		var boid = Cows[0].boid;
		boid.playerDirection = Vector3.forward * distance;
		Vector3 runaway = boid.RunawayVelocity();
		Assert.Equal(push, runaway.magnitude, 3);
		Assert.Equal(near, boid.playerProximity);
		// A player placed along +z must push the cow toward -z.
		if (push > 0) Assert.True(runaway.z < 0);
	}

	[Theory]
	[InlineData(55, 34)]
	[InlineData(85, 17)]
	[InlineData(200, 0)]
	[InlineData(365, -17)]
	public void BoidKeepsToItsShellAroundThePlanet(float fromCentre, float outward) {
		Game.Play();
		var boid = Cows[0].boid;
		boid.gameObject.transform.position = Vector3.up * fromCentre;
		Assert.Equal(outward, boid.ConfinedVelocity().y, 3);
	}

	static Vector3 Rule(string name, Boid boid) {
		var crowd = CowmetsCrowds.instance;
		// Calls a private instance rule on the crowd by name, passing the boid.
		return (Vector3)crowd.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(crowd, new object[] { boid });
	}

	[Fact]
	public void CrowdCohesionAndSeparation() {
		Game.Play();
		var cows = Cows;
		// Cows are placed 1000 apart on y so that only cows[1] sits near cows[0].
		for (int i = 0; i < cows.Length; i++) cows[i].transform.position = new Vector3(0, 1000 * (i + 1), 0);
		cows[1].transform.position = new Vector3(0, 1000, 150);
		// Cohesion gives 15 at 150 along z and 0.5 at 50; with cows[1] standing alone it gives 5.
		Assert.Equal(new Vector3(0, 0, 15), Rule("Rule1_Cohesion", cows[0].boid));
		cows[1].transform.position = new Vector3(0, 1000, 50);
		Assert.Equal(new Vector3(0, 0, 0.5f), Rule("Rule1_Cohesion", cows[0].boid));
		cows[1].boid.StandAlone = true;
		Assert.Equal(new Vector3(0, 0, 5), Rule("Rule1_Cohesion", cows[0].boid));
		cows[1].transform.position = new Vector3(0, 1000, 7.5f);
		// Separation gives -0.5 at 7.5 and -1 at 3, pushing away from the neighbour.
		Assert.Equal(new Vector3(0, 0, -0.5f), Rule("Rule2_Separation", cows[0].boid));
		cows[1].transform.position = new Vector3(0, 1000, 3);
		Assert.Equal(new Vector3(0, 0, -1), Rule("Rule2_Separation", cows[0].boid));
	}

	[Fact]
	public void FenceHandsOutPlacesUntilNoneIsLeft() {
		Game.Play();
		// Six requests yield six distinct places, and a seventh yields null.
		var places = Enumerable.Range(0, 6).Select(_ => FenceManager.instance.GetFreePlace()).ToList();
		Assert.Equal(6, places.Distinct().Count(p => p != null));
		Assert.Null(FenceManager.instance.GetFreePlace());
	}

	[Fact]
	public void ScoreIgnoresBlockedOrInactiveAndSavesANewBest() {
		Game.Play();
		var scores = ScoreManager.instance;
		// Adds made while blocked or inactive are ignored, so the score stays 0.
		scores.blockScore = true;
		scores.Add(100);
		scores.blockScore = false;
		scores.gameObject.SetActive(false);
		scores.Add(100);
		scores.gameObject.SetActive(true);
		Assert.Equal(0, scores.score);
		scores.Add(30);
		Game.Frames(3);
		// The shown score counts up over frames: 1 to 29 after three frames and 30 after three
		// seconds.
		Assert.InRange(scores.visualizedScore, 1, 29);
		Game.Seconds(3);
		Assert.Equal(30, scores.visualizedScore);
		Assert.Contains("BestScore=30", File.ReadAllText(Game.Prefs));
		// Dropping to 10 keeps the saved best at 30; two adds of 525 then bring it to 10 + 1050 =
		// 1060.
		scores.Add(-20);
		Assert.Contains("BestScore=30", File.ReadAllText(Game.Prefs));
		Game.Seconds(1);
		scores.Add(525);
		Game.Frames(5);
		scores.Add(525);
		Game.Seconds(3);
		Assert.Equal(1060, scores.visualizedScore);
	}

	[Fact]
	public void EscapeGoesToTheOverlayFirstAndNothingWithoutAMenu() {
		Game.Play();
		var menus = CowmetsMenuManager.instance;
		menus.ShowAdditionalMenu(menus.reward);
		// With the reward overlay up, Escape leaves both menus open and time running.
		Game.Run("key Escape");
		Game.Frames(1);
		Assert.NotNull(Game.Named("Reward Menu"));
		Assert.NotNull(Game.Named("Game Menu"));
		Assert.Equal(1, Time.timeScale);
		menus.HideAdditionalMenu();
		menus.ShowMenu(null);
		Assert.Null(Game.Named("Game Menu"));
		// With no menu shown, Escape opens no pause menu.
		Game.Run("key Escape");
		Game.Frames(1);
		Assert.Null(Game.Named("Pause Menu"));
	}

	[Fact]
	public void SetCameraIgnoresNullAndThePlaceInUse() {
		Game.Play();
		Game.Seconds(1);
		var cameras = CameraManager.instance;
		Vector3 at = Game.Camera;
		// A null place returns 0 and leaves the camera where it is.
		Assert.Equal(0, cameras.SetCamera(null, true));
		Assert.Equal(at, Game.Camera);
		var pen = Game.Named("Pen View").GetComponent<CameraPlace>();
		cameras.SetCamera(pen, false, 1);
		Game.Seconds(0.6f);
		// Asking again for the place already being moved to does not restart the move, so it still
		// arrives at 1.05 seconds.
		cameras.SetCamera(pen, false, 1);
		Game.Seconds(0.45f);
		Assert.Equal(Game.Named("Pen View").transform.position, Game.Camera);
	}

	class Lamp : InteractableObject {
	}

	[Theory]
	[InlineData(7, 0, false)]
	[InlineData(2, 150, false)]
	[InlineData(2, 90, true)]
	public void OnlyTheNearestThingWithinReachAndSightGlows(float distance, float angle, bool chosen) {
		Game.Play();
		var player = Player.instance.transform;
		var lamp = new GameObject("Lamp").AddComponent<Lamp>();
		lamp.gameObject.transform.position = player.position + Quaternion.AngleAxis(angle, player.up) * player.forward * distance;
		Game.Frames(3);
		Assert.Equal(chosen, lamp.enableInteraction);
		Assert.Equal(!chosen, Game.Named("Crate").GetComponent<InteractableObject>().enableInteraction);
	}

	[Fact]
	public void AFlickeringBeamWarnsOfALowResistance() {
		var cow = Game.Hook();
		// Resistance is forced back to 3 every frame; the alpha must stay within 0 to 0.5 and take
		// more than five values in 20 frames.
		cow.boid.resistance = 3;
		var alphas = Enumerable.Range(0, 20).Select(_ => {
			Game.Frames(1);
			cow.boid.resistance = 3;
			return ShootManager.instance.laserBeam.beamMat.GetColor("_TintColor").a;
		}).ToList();
		Assert.All(alphas, a => Assert.InRange(a, 0, 0.5f));
		Assert.True(alphas.Distinct().Count() > 5);
	}

	[Fact]
	public void WallsPullTheWalkingCameraIn() {
		Game.Play();
		Game.Seconds(1);
		var player = Player.instance.transform;
		float free = Vector3.Distance(Game.Camera, player.position);
		var wall = new GameObject("Wall");
		// A sphere of radius 1 just above and behind the player must pull the camera more than 2
		// units closer within half a second.
		wall.transform.position = player.position + player.up * 3.9f - player.forward * 3.5f;
		wall.AddComponent<SphereCollider>().radius = 1;
		Game.Seconds(0.5f);
		Assert.True(Vector3.Distance(Game.Camera, player.position) < free - 2);
		Game.Run("axis Horizontal 1");
		// While walking, the wall is kept in the same place relative to the player, and the camera
		// must stay outside its radius.
		for (int i = 0; i < 60; i++) {
			wall.transform.position = player.position + player.up * 3.9f - player.forward * 3.5f;
			Game.Frames(1);
		}
		Assert.True(Vector3.Distance(Game.Camera, wall.transform.position) > 1);
	}
}
