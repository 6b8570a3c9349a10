using System;
using UnityEngine;
using Xunit;

// The stand-in's scene is one per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty level holding what the scripts look up: "Main Camera" with
/// PlayerFunctionality at the origin, facing +z, and the "Player" (tagged, with a collider and a
/// CharacterMotor) standing away from the triggers, which are put on the x axis.
/// </summary>
public class Scene
{
	protected GameObject camera, player;
	protected PlayerFunctionality functionality;

	public Scene()
	{
		Engine.levels[0] = () => { };
		Application.LoadLevel(0);
		camera = new GameObject("Main Camera");
		functionality = camera.AddComponent<PlayerFunctionality>();
		player = Thing("Player", typeof(Collider), typeof(CharacterMotor));
		player.tag = "Player";
		Walk(0, -10);
	}

	protected static GameObject Thing(string name, params Type[] components)
	{
		GameObject thing = new GameObject(name);
		foreach(Type type in components)
		{
			typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(thing, null);
		}
		return thing;
	}

	protected static T Trigger<T>(float x = 0) where T : Component, new()
	{
		GameObject trigger = Thing("trigger " + typeof(T).Name, typeof(Collider));
		trigger.collider.isTrigger = true;
		trigger.collider.size = new Vector3(2, 2, 2);
		trigger.transform.position = new Vector3(x, 0, 0);
		return trigger.AddComponent<T>();
	}

	protected void Walk(float x, float z = 0)
	{
		player.transform.position = new Vector3(x, 0, z);
		Engine.Frame();
	}

	protected static void Press(object keyOrButton)
	{
		Engine.Tap(keyOrButton);
		Engine.Frame();
	}

	protected static void Run(float seconds)
	{
		for(int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
		{
			Engine.Frame();
		}
	}
}
