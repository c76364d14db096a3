/*
 * Plays the game scene frame by frame and checks the world around the player. It covers scrollbar
 * steering, distance and time, and a single death. It follows the helicopter and traffic car as
 * they approach, attack and leave when far, and the egg as it hatches one cub. Cubs are checked as
 * they grow, follow and attack on a cooldown, along with the police chaser and the camera's offset
 * and easing. City blocks are checked as they are turned, filled with cars, surrounded by
 * neighbours and dropped when far. Most tests set the player speed to 0, so positions stay where
 * the test puts them.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class WorldTests : SceneTest
{
	static Vector3 Player => playerController.Instance.transform.position;

	/// <summary>
	/// Spawns a cub from the egg's prefab at a chosen spot, instead of waiting for the egg to
	/// hatch.
	/// </summary>
	static Chick Hatch(Vector3 position) =>
		Object.Instantiate(Object.FindObjectOfType<Egg>().chickPrefab, position, Quaternion.identity).GetComponent<Chick>();

	[Fact]
	public void ThePlayerSteersByTheScrollbarRunsAndDiesOnce()
	{
		Game();
		float distance = gc.levelStats.distance;
		Object.FindObjectOfType<InputAxisScrollbar>().HandleInput(1);
		Seconds(1);
		Assert.True(gc.pl.transform.forward.x > 0.99f);
		// Over 30 frames the distance grows by 1. Total time reads 31 frames, one more than the
		// steps of Seconds(1).
		Assert.Equal(1, gc.levelStats.distance - distance, 3);
		Assert.Equal(31 * Frame, gc.pl.totalTime, 3);
		gc.pl.Health -= 50;
		Assert.DoesNotContain("Death", Events);
		// Worked: 100 minus 50 twice reaches 0 and logs Death. The further 20 must not log it a
		// second time, and the body then stays where it fell.
		gc.pl.Health -= 50;
		gc.pl.Health -= 20;
		Assert.Single(Events, e => e == "Death");
		Vector3 dead = Player;
		Run(3);
		Assert.Equal(dead.z, Player.z);
	}

	[Fact]
	public void TheHelicopterFacesThePlayerFiresEachReloadAndLeavesWhenFar()
	{
		Game();
		gc.pl.speed = 0;
		AiHelicopter heli = Object.FindObjectOfType<AiHelicopter>();
		float far = Vector3.Distance(heli.transform.position, Player);
		// From the first frame, its forward must point at the player within 0.01.
		Assert.True((heli.transform.forward - (Player - heli.transform.position).normalized).magnitude < 0.01f);
		Seconds(3);
		Assert.Contains(gc.soundClip[2], gc.soundSouce.played);
		Assert.NotNull(GameObject.Find("Rocket(Clone)"));
		Assert.True(Vector3.Distance(heli.transform.position, Player) < far);
		// Moving the player 1000 away makes the helicopter remove itself within one frame.
		gc.pl.transform.position = new Vector3(0, 0, -1000);
		Run(1);
		Assert.True(heli == null);
	}

	[Fact]
	public void TheTrafficCarStartsNearAWaypointWandersHitsThePlayerAndLeavesWhenFar()
	{
		Game();
		gc.pl.speed = 0;
		CarMove car = Object.FindObjectOfType<CarMove>();
		Assert.Equal(car.transform, GameObject.Find("Car model(Clone)").transform.parent);
		Assert.True((car.WpCur.transform.position - car.transform.position).magnitude <= 10);
		GameObject start = car.WpCur;
		// Fifty frames take the car on to the first next point of its starting waypoint.
		Run(50);
		Assert.Equal(start.GetComponent<AwalableWps>().nextPoints[0].gameObject, car.WpCur);
		car.transform.position = Player;
		Run(2);
		// Placed on the player, the car costs 20 health within two frames.
		Assert.Equal(80, gc.pl.Health);
		gc.pl.transform.position = new Vector3(0, 0, -500);
		Run(50);
		Assert.True(car == null);

		// Without a NavMeshAgent, the car removes itself on the first frame.
		GameObject bare = new GameObject("Car without agent");
		bare.AddComponent<CarMove>();
		Run(1);
		Assert.True(bare == null);

		// No waypoint within 10 units: the car is removed, and its Start returns.
		GameObject lost = new GameObject("Car far from every waypoint");
		lost.AddComponent<NavMeshAgent>();
		lost.AddComponent<CarMove>().models = new[] { new GameObject("Lost model") };
		// The five-second wait makes the test fail instead of hanging the run.
		Assert.True(Task.Run(() => Run(1)).Wait(5000));
		Assert.True(lost == null);
	}

	[Fact]
	public void TheEggFillsWhileThePlayerStandsOnItAndHatchesOneCub()
	{
		Game();
		gc.pl.speed = 0;
		Egg egg = Object.FindObjectOfType<Egg>();
		Seconds(2.5f);
		// After 2.5 s standing on the egg, the bar is filled to about half.
		Assert.Equal(0.5f, egg.progressBar.fillAmount, 1);
		// A second controller touches it in the same frame as the one that hatches it: still one cub.
		gc.pl.gameObject.AddComponent<CharacterController>().radius = 1;
		Run(2);
		// Set just below the end, so the hatch falls in the next frames while both controllers
		// touch the egg.
		egg.progress = 99.9f;
		Run(2);
		Assert.True(egg == null);
		Assert.Equal(1, gc.pl.chicks);
	}

	[Fact]
	public void TheCubJoinsFollowsAndGrowsByItsUpgradedTimers()
	{
		// With these upgrade values, attack damage is 12, 13 and 14. The cub is at stage 0 at 0.5
		// s, stage 1 at 1.5 s and stage 2 at 2.5 s.
		PlayerPrefs.SetFloat("ItemValue1", 10);
		PlayerPrefs.SetFloat("ItemValue3", 1);
		Game();
		gc.pl.speed = 0;
		Chick cub = Hatch(new Vector3(-8, 0, -8));
		Run(2);
		Assert.Contains(cub, gc.pl.chicksin);
		Assert.Equal(new[] { 12f, 13f, 14f }, cub.attackDamage);
		Assert.Equal(cub.transform, cub.firstStage[0].transform.parent);
		Assert.True(cub.firstStage[gc.pl.idModel].activeSelf);
		Seconds(0.5f);
		Assert.Equal(0, cub.Stage);
		Seconds(1);
		Assert.Equal(1, cub.Stage);
		Seconds(1);
		Assert.Equal(2, cub.Stage);
		Assert.True(cub.thirdStage[0].activeSelf);
		Assert.False(cub.firstStage[0].activeSelf);
		// Fully grown, the cub keeps within 1.7 of the player.
		Assert.InRange((cub.transform.position - Player).magnitude, 0, 1.7f);
	}

	[Fact]
	public void CubsHitTheirTargetOncePerCooldownAndDropItWhenItDies()
	{
		Game();
		gc.pl.speed = 0;
		Chick cub = Hatch(new Vector3(1, 0, 0));
		Run(2);
		GameObject police = GameObject.Find("Police chaser");
		aiChaser chaser = police.GetComponent<aiChaser>();
		police.transform.position = new Vector3(0, 0, 3);
		// Worked: after 1 s the cub has hit once, leaving 8. The next 1.5 s bring no second hit,
		// but the 1.5 s after that do, taking 4 more. A further 3 s finish the chaser and clear
		// the player's target.
		Seconds(1);
		Assert.Equal(police, cub.TargetAttack);
		Assert.Equal(8, chaser.Health);
		Seconds(1.5f);
		Assert.Equal(8, chaser.Health);
		Seconds(1.5f);
		Assert.Equal(4, chaser.Health);
		Seconds(3);
		Assert.False(chaser.enabled);
		Assert.Null(gc.pl.TargetAttack);
	}

	[Fact]
	public void ThePoliceChaserChasesBecomesTheTargetAndCountsOnceWhenDown()
	{
		Game();
		gc.pl.speed = 0;
		aiChaser chaser = GameObject.Find("Police chaser").GetComponent<aiChaser>();
		Seconds(1);
		// The chaser waits at z 50 and is not the target while the player is at the origin. With
		// the player at z 40, it closes in and becomes the target.
		Assert.Equal(50, chaser.transform.position.z);
		Assert.Null(gc.pl.TargetAttack);
		gc.pl.transform.position = new Vector3(0, 0, 40);
		Seconds(0.5f);
		Assert.True(chaser.transform.position.z < 45);
		Assert.Equal(chaser.gameObject, gc.pl.TargetAttack);
		// Hits after the chaser is down must not count again, so chasers stays at 1.
		chaser.Health -= 100;
		chaser.Health -= 1;
		Assert.False(chaser.enabled);
		Assert.Equal(1, gc.levelStats.chasers);
	}

	[Fact]
	public void TheCameraKeepsItsOffsetAndEasesBackInLerpMode()
	{
		Game();
		gc.pl.speed = 0;
		FollowIzometr cam = FollowIzometr.Instance;
		gc.pl.transform.position = new Vector3(10, 0, 0);
		Run(1);
		// Without lerp, the camera keeps an offset of (0, 0, -30) from the player.
		Assert.Equal(new Vector3(10, 0, -30), cam.transform.position);
		cam.lerp = true;
		Camera.main.orthographicSize = 9;
		gc.pl.transform.position = new Vector3(20, 0, 0);
		Run(1);
		// In lerp mode, one frame moves the position and size only part of the way. After 5 s they
		// settle at the player and at size 5.
		Assert.InRange(cam.transform.position.x, 10.1f, 19.9f);
		Assert.InRange(Camera.main.orthographicSize, 5.1f, 8.9f);
		Seconds(5);
		Assert.InRange(cam.transform.position.x, 19.8f, 20);
		Assert.InRange(Camera.main.orthographicSize, 5, 5.1f);
	}

	[Fact]
	public void TheCityTurnsBlocksSpawnsCarsFillsNeighboursAndDropsFarBlocks()
	{
		Game();
		gc.pl.speed = 0;
		GenerationBlock block = Object.FindObjectOfType<GenerationBlock>();
		Vector3 facing = block.transform.forward;
		// Blocks are turned only by right angles: one axis of forward is 1 and the other is 0.
		Assert.Equal(1, System.Math.Abs(facing.x) + System.Math.Abs(facing.z), 3);
		Seconds(15);
		Assert.Equal(gc.levelStats.maxCars, block.spawnedCars);
		// Neighbour blocks sit 130 apart in a 3 by 3 grid around the origin.
		int[] steps = { -130, 0, 130 };
		foreach (int x in steps)
			foreach (int z in steps)
				Assert.Contains(Physics.OverlapSphere(new Vector3(x, 0, z), 10), c => c.GetComponent<GenerationBlock>() != null);
		// Once the player is far away, the first block is removed within 8 s.
		gc.pl.transform.position = new Vector3(0, 0, 1000);
		Seconds(8);
		Assert.True(block == null);
	}
}
