// What every test starts from: the engine stand-in reset and the example's scenes registered. The
// stand-in's state is static, so the tests run one at a time.
using System.Linq;
using Analytics;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected const float Frame = 1 / 30f;
	protected static GameController gc => GameController.Instance;
	protected static string[] Events => MonoSingleton<Flurry>.Instance.events.Select(e => e.name).ToArray();
	protected static string[] Ads => GBNHZshow.Instance.placements.ToArray();

	protected SceneTest()
	{
		Host.Reset();
		Random.InitState(1);
		Scenes.Register();
	}

	protected static void Load(int scene)
	{
		Application.LoadLevel(scene);
		Run(2);
	}

	// The game scene past its first-run tutorial.
	protected static void Game()
	{
		PlayerPrefs.SetInt("tutor", 1);
		Load(1);
	}

	protected static void Run(int frames)
	{
		for (int i = 0; i < frames; i++) Host.Step(Frame);
	}

	protected static void Seconds(float seconds) => Run((int)(seconds / Frame + 0.5f));

	protected static void Die()
	{
		gc.pl.Health = 0;
		Seconds(1.1f);
	}
}
