/*
 * Runs the title sequence without a window: Main registers BuildTitleScreen as level 0 and loads
 * it, then moves the clock one Engine.Frame at a time. Show reads the fade, player, camera,
 * flashlight and title state through the static fields that BuildTitleScreen fills.
 */
using System;
using UnityEngine;

// Does the host's part: builds the title screen in code, presses Start, runs about 2.5 s of frames,
// presses F and prints what changed.
public static class Program
{
	static StartGame title;
	static FadeInOut fade;
	static SmoothFollow follow;
	static PlayerFunctionality functionality;

	static void BuildTitleScreen()
	{
		GameObject camera = new GameObject("Main Camera");
		functionality = camera.AddComponent<PlayerFunctionality>();
		functionality.targetingTexture = new Texture2D();
		functionality.flashlight = new GameObject("Flashlight");
		functionality.flashlight.AddComponent<Light>().enabled = false;
		fade = camera.AddComponent<FadeInOut>();
		fade.fadeTexture = new Texture2D();
		follow = camera.AddComponent<SmoothFollow>();
		
		new GameObject("Player").AddComponent<CharacterMotor>();
		
		GameObject screen = new GameObject("Title Screen");
		screen.AddComponent<Renderer>();
		title = screen.AddComponent<StartGame>();
		title.camera = camera;
		title.player = new GameObject("Fake Game Player");
		title.player.transform.position = new Vector3(0, 0, 10);
		title.player.active = false;
		follow.target = title.player.transform;
		title.startSoundEffect = new GameObject("Start Sound");
		title.startSoundEffect.AddComponent<AudioSource>();
	}

	static void Show(string when)
	{
		Console.WriteLine("{0,-14} fadeOutAmount {1:0.00}  fadeInAmount {2:0.00}  player active {3,-5}  camera z {4:0.00}  flashlight {5,-3}  title shown {6}",
			when, fade.fadeOutAmount, fade.fadeInAmount, title.player.active, follow.transform.position.z,
			functionality.flashlight.light.enabled ? "on" : "off", title.renderer.enabled);
	}

	public static void Main()
	{
		// LoadLevel clears the scene and then calls whatever builder is registered under its
		// index, so level 0 must be registered before that call.
		Engine.levels[0] = BuildTitleScreen;
		Application.LoadLevel(0);
		Engine.Frame();
		Show("title screen");
		
		// A tap counts as down only during the next Frame, so each press is followed by a frame
		// before its effect is read.
		Engine.Tap("Start");
		Engine.Frame();
		Console.WriteLine("Start pressed: start sound playing {0}", title.startSoundEffect.audio.isPlaying);
		// With the fixed 0.02 s step, 125 frames cover 2.5 s and every 25th frame prints at 0.5 s
		// intervals; frame 50 prints as "at 1.0 s".
		for(int frame = 1; frame <= 125; frame++)
		{
			Engine.Frame();
			if(frame % 25 == 0)
			{
				Show(string.Format("at {0:0.0} s", frame * Time.deltaTime));
			}
		}
		
		Engine.Tap(KeyCode.F);
		Engine.Frame();
		Show("F pressed");
	}
}
