// The start: plays the engine's part. It registers the two scenes, opens the menu, taps Play and
// steers one run with the scrollbar, printing a line a second and the lose screen if the puma dies.
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
	const float Frame = 1 / 30f;

	public static void Main()
	{
		Application.companyName = "GBN";
		Application.productName = "Game";
		Application.bundleIdentifier = "com.example.game";
		UnityEngine.Random.InitState(7);
		Scenes.Register();
		Application.LoadLevel(0);
		Host.Step(Frame);
		Host.Step(Frame);
		Console.WriteLine("Menu: tap Play");
		Scenes.Tap("Play");
		Host.Step(Frame);
		Host.Step(Frame);
		Console.WriteLine("Game scene loaded");
		GameController gc = GameController.Instance;
		if (gc.tutorScreen.activeSelf)
		{
			Console.WriteLine("Tutorial: tap OK");
			Scenes.Tap("Tutorial OK");
		}
		InputAxisScrollbar scrollbar = UnityEngine.Object.FindObjectOfType<InputAxisScrollbar>();
		for (int frame = 1; frame <= 90 * 30 && !gc.wndLose.activeSelf; frame++)
		{
			// Full right while circling the egg, then small swerves.
			float t = frame * Frame;
			scrollbar.HandleInput(t < 8 ? 1 : 0.5f + 0.15f * (float)Math.Sin(t));
			Host.Step(Frame);
			if (frame % 30 == 0)
			{
				Console.WriteLine($"{t:0}s distance {gc.levelStats.distance:0.0} m, flock {gc.pl.chicks}, health {gc.pl.Health}, coins {gc.Money}, police down {gc.levelStats.chasers}");
			}
		}
		if (gc.wndLose.activeSelf)
		{
			Console.WriteLine("Lose screen:\n" + gc.txtLoseInfo.text + "\n" + gc.txtLoseGained.text);
			Scenes.Tap("Collect");
			Console.WriteLine("Collected: coins " + gc.Money);
		}
	}
}
