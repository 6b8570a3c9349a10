/*
 * Checks how InteractiveScript_v2 reacts when the player enters its trigger, and which objects an
 * E press uses. Each test sets script fields, then moves the player or taps a key and advances
 * frames. It then asserts on renderers, colliders, scene contents or CharacterMotor speeds.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that InteractiveScript_v2 and PlayerFunctionality's E press rest on.
/// </summary>
public class RuleTests : Scene
{
	/// <summary>
	/// Builds a trigger at the origin that fires on entry and hides the given objects. With no
	/// arguments it hides nothing.
	/// </summary>
	InteractiveScript_v2 OnEnter(params GameObject[] hide)
	{
		InteractiveScript_v2 script = Trigger<InteractiveScript_v2>();
		script.activateOnTrigEnter = true;
		script.hideTheseObjects = hide;
		return script;
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void RequiredItemMustBeInTheInventory(bool carried)
	{
		GameObject key = Thing("key"), lamp = Thing("lamp", typeof(Renderer));
		InteractiveScript_v2 script = OnEnter(lamp);
		script.requiredItem = key;
		script.onlyActivateWhenThisCount = 3;
		// The inventory gets either the required key or an unrelated coin.
		functionality.inventory.Add(carried ? key : Thing("coin"));
		Walk(0);
		Engine.Frame();
		// Carrying the key hides the lamp; carrying the coin leaves it lit.
		Assert.Equal(!carried, lamp.renderer.enabled);
	}

	[Fact]
	public void NonZeroCountWithoutAnItemStopsTheEffects()
	{
		GameObject lamp = Thing("lamp", typeof(Renderer));
		OnEnter(lamp).onlyActivateWhenThisCount = 1;
		Walk(0);
		Engine.Frame();
		Assert.True(lamp.renderer.enabled);
	}

	[Fact]
	public void DestroyWhileSpeakingHidesAtOnceAndDestroysAfterKillTime()
	{
		GameObject ghost = Thing("ghost", typeof(Renderer), typeof(Collider)), veil = Thing("veil", typeof(Renderer));
		veil.transform.parent = ghost.transform;
		InteractiveScript_v2 script = OnEnter();
		script.sayTheseLines = new[] { "Who is there?", "Hello?" };
		script.killTime = 1;
		script.destroyTheseObjects = new[] { ghost };
		Walk(0);
		Engine.Frame();
		Assert.False(ghost.renderer.enabled || ghost.collider.enabled || veil.renderer.enabled);
		// After 3 seconds the ghost still exists, while 0.2 seconds more removes it together with
		// its child veil.
		Run(3);
		Assert.Contains(ghost, Engine.scene);
		Run(0.2f);
		Assert.DoesNotContain(ghost, Engine.scene);
		Assert.DoesNotContain(veil, Engine.scene);
	}

	[Fact]
	public void MovementSpeedIsTheOnlyStat()
	{
		InteractiveScript_v2 script = OnEnter();
		script.decreaseThisStat = "movementSpeed";
		script.decByThisMuch = 2;
		script.increaseThisStat = "jumpHeight";
		script.incByThisMuch = 5;
		Walk(0);
		Engine.Frame();
		CharacterMotorMovement movement = player.GetComponent<CharacterMotor>().movement;
		// The decrease of 2 brings all three speeds to 4.
		Assert.Equal((4f, 4f, 4f), (movement.maxForwardSpeed, movement.maxSidewaysSpeed, movement.maxBackwardsSpeed));
	}

	/// <summary>
	/// Each case breaks one condition: the chest is too far, untagged or set to fire on trigger
	/// entry, so it stays visible.
	/// </summary>
	[Theory]
	[InlineData(4, "Interactive", false)]
	[InlineData(2, "Untagged", false)]
	[InlineData(2, "Interactive", true)]
	public void EUsesOnlyNearInteractiveObjectsNotSetToTriggers(float distance, string tag, bool onTrigger)
	{
		GameObject chest = Thing("chest", typeof(Collider), typeof(Renderer));
		chest.tag = tag;
		// The camera faces +z from the origin, so the chest sits straight ahead at this distance.
		chest.transform.position = new Vector3(0, 0, distance);
		InteractiveScript_v2 script = chest.AddComponent<InteractiveScript_v2>();
		script.hideTheseObjects = new[] { chest };
		script.activateOnTrigEnter = onTrigger;
		Press(KeyCode.E);
		Engine.Frame();
		Assert.True(chest.renderer.enabled);
	}
}
