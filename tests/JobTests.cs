/*
 * Drives each game script through its sequence and checks the visible state between steps. Each
 * test builds objects on the shared Scene base and sets the script's public fields as a level
 * would. It then presses keys or buttons, runs the clock and asserts renderer, collider, audio and
 * animation flags. Time moves in 0.02 s frames, so each Run length sits a little short of or past
 * a script's wait to pin which side of that moment a change falls on. Some tests reset static
 * counters first, because statics outlive a single test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job in shared/jobs.md, started where the engine starts the script.
/// </summary>
public class JobTests : Scene
{
	/// <summary>
	/// The fade-out runs about 1 s before the player wakes and the fade-in about 1 s before the
	/// title is hidden; each Run lands a few frames either side of those points.
	/// </summary>
	[Fact]
	public void StartFadesToThePlayerThenHidesTheTitleOnce()
	{
		FadeInOut fade = camera.AddComponent<FadeInOut>();
		SmoothFollow follow = camera.AddComponent<SmoothFollow>();
		StartGame title = Thing("title", typeof(Renderer)).AddComponent<StartGame>();
		GameObject words = Thing("words", typeof(Renderer));
		// The words hang under the title so the last check shows that hiding the title also
		// reaches a renderer on a child object.
		words.transform.parent = title.transform;
		title.camera = camera;
		title.player = Thing("fake game player");
		title.player.active = false;
		follow.target = title.player.transform;
		title.startSoundEffect = Thing("start sound", typeof(AudioSource));
		Press("Start");
		Assert.True(title.startSoundEffect.audio.isPlaying);
		Run(0.5f);
		// FadeInOut adds Time.deltaTime each Update, so 0.5 s of 0.02 s frames is about 25 steps
		// and an amount near 0.5; the range allows a frame or two of slack.
		Assert.InRange(fade.fadeOutAmount, 0.45f, 0.55f);
		Assert.False(title.player.active);
		// By about 1.05 s the fade-out has clamped at 1, and the player, the follow camera and the
		// still-set fadeOut flag are all expected together.
		Run(0.55f);
		Assert.True(title.player.active && follow.thisScriptIsActive && fade.fadeOut);
		Run(0.55f);
		Assert.True(fade.fadeIn && !fade.fadeOut && words.renderer.enabled);
		// fadeInAmount falls by deltaTime each frame, so half a second into the fade-in it should
		// be about halfway down.
		Assert.InRange(fade.fadeInAmount, 0.45f, 0.55f);
		Run(0.6f);
		// At about 2.2 s both fades are over, so nothing of the title should still render.
		Assert.False(fade.fadeIn || title.renderer.enabled || words.renderer.enabled);
		// A second Start must not begin another fade, so the title starts the game only once.
		Press("Start");
		Assert.False(fade.fadeOut);
	}

	/// <summary>
	/// OnGUI draws the overlay in GUI.color, whose alpha is fadeOutAmount while fadeOut is on and
	/// fadeInAmount otherwise; Engine.Frame clears draws before OnGUI, so Single finds the one draw
	/// of the last frame.
	/// </summary>
	[Fact]
	public void FadeDrawsTheBlackOverlayOnlyWhileFading()
	{
		FadeInOut fade = camera.AddComponent<FadeInOut>();
		fade.fadeTexture = new Texture2D();
		fade.fadeOut = true;
		Run(0.5f);
		var overlay = Engine.draws.Single(d => d.texture == fade.fadeTexture);
		// Screen is 1920 by 1080 here, so the overlay covers the whole screen from the origin.
		Assert.Equal(new Rect(0, 0, 1920, 1080), overlay.rect);
		Assert.InRange(overlay.color.a, 0.45f, 0.55f);
		Run(0.6f);
		// Clamp01 stops the amount at exactly 1 after 1.1 s instead of letting it reach 1.1.
		Assert.Equal(1, fade.fadeOutAmount);
		fade.fadeOut = false;
		fade.fadeIn = true;
		// The fade-in only counts down from where fadeInAmount stands, so it is set to 1 to start
		// from black; fadeOut is switched off first because the draw would otherwise keep using
		// fadeOutAmount.
		fade.fadeInAmount = 1;
		Run(0.5f);
		Assert.InRange(Engine.draws.Single(d => d.texture == fade.fadeTexture).color.a, 0.45f, 0.55f);
		Run(0.6f);
		Assert.Equal(0, fade.fadeInAmount);
		// With both flags off OnGUI skips the draw, so the next frame leaves no overlay in draws.
		fade.fadeIn = false;
		Engine.Frame();
		Assert.DoesNotContain(Engine.draws, d => d.texture == fade.fadeTexture);
	}

	/// <summary>
	/// Each LateUpdate, SmoothFollow moves the camera 3 × 0.02 = 0.06 of the remaining way to
	/// target + offset; with the target at z 20 and offset (0, 2, -4), the rest point is (0, 2,
	/// 16).
	/// </summary>
	[Fact]
	public void CameraFollowsItsTargetOnlyWhileActive()
	{
		SmoothFollow follow = camera.AddComponent<SmoothFollow>();
		follow.target = Thing("target").transform;
		follow.target.position = new Vector3(0, 0, 20);
		Run(0.5f);
		// thisScriptIsActive starts false, so half a second of frames leaves the camera where it
		// was.
		Assert.Equal(0, camera.transform.position.z);
		follow.thisScriptIsActive = true;
		Run(0.1f);
		// After 5 frames the gap is 16 × 0.94^5 ≈ 11.7, so z ≈ 4.3, inside the loose range.
		Assert.InRange(camera.transform.position.z, 1, 15);
		Run(3);
		// After 155 frames the gap is 16 × 0.94^155, about 0.001, so z and y match 16 and 2 to two
		// decimal places.
		Assert.Equal(16, camera.transform.position.z, 2);
		Assert.Equal(2, camera.transform.position.y, 2);
	}

	[Fact]
	public void FTurnsTheFlashlightOnThenOff()
	{
		functionality.flashlight = Thing("flashlight", typeof(Light));
		// The Light starts disabled, so the first F is expected to turn it on and the second, a
		// tenth of a second later, to turn it off again.
		functionality.flashlight.light.enabled = false;
		Press(KeyCode.F);
		Assert.True(functionality.flashlight.light.enabled);
		Run(0.1f);
		Press(KeyCode.F);
		Assert.False(functionality.flashlight.light.enabled);
	}

	[Fact]
	public void IShowsTheInventoryForThreeSeconds()
	{
		// The items are expected to be listed in the order added, joined by a comma and a space.
		functionality.inventory.Add(Thing("key"));
		functionality.inventory.Add(Thing("candle"));
		Press(KeyCode.I);
		Assert.Contains(Engine.draws, d => d.text == "key, candle");
		// Checking at 2.9 s and then 3.1 s brackets a 3 s display: the label and hidingText hold
		// just before the end and are both gone just after.
		Run(2.9f);
		Assert.True(functionality.hidingText);
		Assert.Contains(Engine.draws, d => d.text == "key, candle");
		Run(0.2f);
		Assert.False(functionality.hidingText);
		// draws is rebuilt every frame, so no text draw at all means no label was drawn in the
		// last frame.
		Assert.DoesNotContain(Engine.draws, d => d.text != null);
	}

	[Fact]
	public void EActivatesTheInteractiveObjectAhead()
	{
		// The chest is tagged Interactive and sits 2 units along +z, the forward of an unrotated
		// transform, where its unit box spans z 1.5 to 2.5; it lists itself to hide, so its
		// renderer shows whether E reached it.
		GameObject chest = Thing("chest", typeof(Collider), typeof(Renderer));
		chest.tag = "Interactive";
		chest.transform.position = new Vector3(0, 0, 2);
		chest.AddComponent<InteractiveScript_v2>().hideTheseObjects = new[] { chest };
		Press(KeyCode.E);
		Engine.Frame();
		Assert.False(chest.renderer.enabled);
	}

	[Fact]
	public void CrosshairIsDrawnAtTheScreenCentre()
	{
		// 955 and 535 are half of 1920 and 1080 less 5, so the 10 by 10 crosshair is centred on
		// the screen.
		functionality.targetingTexture = new Texture2D();
		Engine.Frame();
		Assert.Contains(Engine.draws, d => d.texture == functionality.targetingTexture && d.rect.Equals(new Rect(955, 535, 10, 10)));
	}

	[Fact]
	public void EnteringTheTriggerRunsTheEffectsAfterTheDelay()
	{
		// One trigger carries every effect list at once, with a 0.5 s delay checked from both
		// sides: nothing by 0.4 s, everything by 0.6 s.
		InteractiveScript_v2 script = Trigger<InteractiveScript_v2>();
		script.activateOnTrigEnter = true;
		script.delayThisScriptBy = 0.5f;
		GameObject sleeper = Thing("sleeper"), doomed = Thing("doomed"), spot = Thing("spot");
		GameObject box = Thing("box", typeof(Renderer), typeof(Collider)), lid = Thing("lid", typeof(Renderer), typeof(Collider));
		GameObject dark = Thing("dark", typeof(Renderer), typeof(Collider)), shade = Thing("shade", typeof(Renderer), typeof(Collider));
		GameObject seen = Thing("seen", typeof(Renderer), typeof(Collider)), unseen = Thing("unseen", typeof(Renderer), typeof(Collider));
		sleeper.active = false;
		// lid under box and shade under dark check that disabling and enabling reach children as
		// well as the listed object.
		lid.transform.parent = box.transform;
		shade.transform.parent = dark.transform;
		dark.renderer.enabled = dark.collider.enabled = shade.renderer.enabled = shade.collider.enabled = false;
		unseen.renderer.enabled = unseen.collider.enabled = false;
		spot.transform.position = new Vector3(5, 0, 0);
		script.activateTheseObjects = new[] { sleeper };
		script.disableTheseObjects = new[] { box };
		script.enableTheseObjects = new[] { dark };
		// One array feeds two lists, so seen must lose both its renderer and its collider; unseen
		// gains both the same way.
		script.hideTheseObjects = script.disableColliderObjects = new[] { seen };
		script.showTheseObjects = script.enableColliderObjects = new[] { unseen };
		// The copy is named after the original plus "(Clone)", which is how it is found afterwards
		// at the spot's x of 5.
		script.placeObjectInWorld = Thing("candle");
		script.atThisLocation = spot.transform;
		script.increaseThisStat = "movementSpeed";
		// CharacterMotorMovement starts every speed at 6, so adding 2 to movementSpeed is expected
		// to give 8 for all three.
		script.incByThisMuch = 2;
		// Destroy takes an object out of Engine.scene at once, so doomed can be checked against
		// the scene directly.
		script.destroyTheseObjects = new[] { doomed };
		Walk(0);
		Run(0.4f);
		Assert.False(sleeper.active);
		Run(0.2f);
		Assert.True(sleeper.active && dark.renderer.enabled && dark.collider.enabled && shade.renderer.enabled && shade.collider.enabled);
		Assert.False(box.renderer.enabled || box.collider.enabled || lid.renderer.enabled || lid.collider.enabled);
		Assert.False(seen.renderer.enabled || seen.collider.enabled);
		Assert.True(unseen.renderer.enabled && unseen.collider.enabled);
		Assert.Equal(5, GameObject.Find("candle(Clone)").transform.position.x);
		CharacterMotorMovement movement = player.GetComponent<CharacterMotor>().movement;
		Assert.Equal((8f, 8f, 8f), (movement.maxForwardSpeed, movement.maxSidewaysSpeed, movement.maxBackwardsSpeed));
		Assert.DoesNotContain(doomed, Engine.scene);
	}

	[Fact]
	public void FrontDoorEndingPlaysThroughAndReloadsTheLevel()
	{
		bool reloaded = false;
		// Level 0 only sets a flag, so the final reload shows up without rebuilding anything.
		Engine.levels[0] = () => reloaded = true;
		// Both statics are set as though the runes and the cutters had been found; the end of the
		// test expects both to be reset.
		ExorcismScript.runeCount = 3;
		GateScript.haveCutters = true;
		FrontDoorScript door = Trigger<FrontDoorScript>();
		door.player = player;
		door.staticScreen = Thing("static screen", typeof(Renderer), typeof(AudioSource), typeof(Light));
		door.audioToPlayForNote = Thing("note audio", typeof(AudioSource));
		door.imageGameObjectToShow = Thing("note", typeof(Renderer));
		door.frontDoor = Thing("front door", typeof(Animation), typeof(AudioSource));
		door.footsteps = Enumerable.Range(0, 13).Select(i => Thing("step", typeof(Renderer), typeof(AudioSource))).ToArray();
		door.blackBoxes = new[] { Thing("black box", typeof(Renderer)) };
		door.tvScreens = new[] { Thing("tv", typeof(Renderer), typeof(AudioSource)) };
		door.blackBox_console = Thing("console box", typeof(Renderer));
		door.tvLight01 = Thing("tv light", typeof(Light));
		door.tvLight02 = Thing("tv light", typeof(Light));
		door.timeBetweenSteps = 0.8f;
		door.evilLaugh = Thing("laugh", typeof(AudioSource));
		door.doorRattle = Thing("rattle", typeof(AudioSource));
		door.clickOff = Thing("click", typeof(AudioSource));
		door.soundsToTurnOff = new[] { Thing("music", typeof(AudioSource)) };
		door.soundsToTurnOff[0].audio.Play();
		door.imageGameObjectToShow.renderer.enabled = door.staticScreen.renderer.enabled = door.staticScreen.light.enabled = false;
		door.blackBoxes[0].renderer.enabled = door.blackBox_console.renderer.enabled = false;
		// A frame before any interaction is expected to play clickOff already; stopping it lets a
		// later check show that it plays again.
		Engine.Frame();
		Assert.True(door.clickOff.audio.isPlaying);
		door.clickOff.audio.Stop();
		Walk(0);
		Press("Interact");
		Assert.True(door.imageGameObjectToShow.renderer.enabled && door.audioToPlayForNote.audio.isPlaying);
		// The second Interact closes the note and at once switches to the static screen, removing
		// the player from the scene.
		Press("Interact");
		Assert.False(door.imageGameObjectToShow.renderer.enabled || door.tvScreens[0].renderer.enabled || door.tvScreens[0].audio.enabled);
		Assert.DoesNotContain(player, Engine.scene);
		Assert.True(door.staticScreen.renderer.enabled && door.staticScreen.audio.isPlaying && door.staticScreen.light.enabled);
		Assert.True(door.blackBox_console.renderer.enabled && door.clickOff.audio.isPlaying);
		Assert.False(door.tvLight01.light.enabled || door.tvLight02.light.enabled);
		// The rattle is expected 2.1 s later; 15 s after that it has stopped, and the front door's
		// animation and sound have begun.
		Run(2.1f);
		Assert.True(door.doorRattle.audio.isPlaying);
		Run(15);
		Assert.False(door.doorRattle.audio.isPlaying);
		Assert.True(door.frontDoor.animation.isPlaying && door.frontDoor.audio.isPlaying);
		// 8.1 s later the first footstep shows and sounds; its alpha then reads 0.25 and 0.1, and
		// the footprint is hidden about 0.56 s after it appeared.
		Run(8.1f);
		Assert.True(door.footsteps[0].renderer.enabled && door.footsteps[0].audio.isPlaying);
		Run(0.3f);
		Assert.Equal(0.25f, door.footsteps[0].renderer.material.color.a);
		Run(0.16f);
		Assert.Equal(0.1f, door.footsteps[0].renderer.material.color.a);
		Run(0.1f);
		Assert.False(door.footsteps[0].renderer.enabled);
		// 12.5 s on, the thirteenth footstep (index 12) is sounding with its renderer already off,
		// and the laugh has not yet begun.
		Run(12.5f);
		Assert.True(door.footsteps[12].audio.isPlaying && !door.footsteps[12].renderer.enabled);
		Assert.False(door.evilLaugh.audio.isPlaying);
		Run(0.3f);
		Assert.False(door.soundsToTurnOff[0].audio.isPlaying || door.staticScreen.renderer.enabled || door.staticScreen.audio.isPlaying || door.staticScreen.light.enabled);
		Assert.True(door.evilLaugh.audio.isPlaying && door.blackBoxes[0].renderer.enabled);
		// The reload falls between 4.3 and 4.4 s after the laugh; it resets both statics and
		// removes the door object.
		Run(4.3f);
		Assert.False(reloaded);
		Run(0.1f);
		Assert.True(reloaded);
		Assert.Equal(0, ExorcismScript.runeCount);
		Assert.False(GateScript.haveCutters);
		Assert.DoesNotContain(door.gameObject, Engine.scene);
	}

	[Fact]
	public void CuttersOpenTheGate()
	{
		GateScript.haveCutters = false;
		GateScript cutters = Trigger<GateScript>();
		cutters.isCutters = true;
		cutters.cutterMesh = Thing("cutter mesh");
		cutters.particle = Thing("cutter particle");
		cutters.lockParticle = Thing("lock particle", typeof(ParticleSystem));
		// The gate trigger is placed at 10 and the cutters' at the default, so Walk(10) and
		// Walk(0) pick which one the player stands in.
		GateScript gate = Trigger<GateScript>(10);
		gate.isGate = true;
		gate.gate = Thing("gate");
		// Both scripts share one lock particle: taking the cutters plays it and opening the gate
		// destroys it.
		gate.lockParticle = cutters.lockParticle;
		gate.audioToPlay = Thing("gate audio", typeof(AudioSource));
		gate.leftGate = Thing("left gate", typeof(Animation));
		gate.rightGate = Thing("right gate", typeof(Animation));
		Walk(10);
		Press("Interact");
		// Without the cutters, the gate is expected to stay in place and its halves not to move.
		Assert.Contains(gate.gate, Engine.scene);
		Assert.False(gate.leftGate.animation.isPlaying);
		Walk(0);
		Press("Interact");
		Assert.True(GateScript.haveCutters && cutters.lockParticle.GetComponent<ParticleSystem>().isPlaying);
		Assert.DoesNotContain(cutters.cutterMesh, Engine.scene);
		Assert.DoesNotContain(cutters.particle, Engine.scene);
		Walk(10);
		Press("Interact");
		Assert.DoesNotContain(gate.gate, Engine.scene);
		Assert.DoesNotContain(gate.lockParticle, Engine.scene);
		Assert.True(gate.audioToPlay.audio.isPlaying && gate.leftGate.animation.isPlaying && gate.rightGate.animation.isPlaying);
	}

	[Fact]
	public void GroundskeeperNoteThenTheDrawerOpens()
	{
		// The first Interact shows the note; the second hides it, opens the drawer and enables
		// triggerBox's collider, which starts off.
		Groundskeeper keeper = Trigger<Groundskeeper>();
		keeper.audioToPlayForNote = Thing("note audio", typeof(AudioSource));
		keeper.imageGameObjectToShow = Thing("note", typeof(Renderer));
		keeper.drawer = Thing("drawer", typeof(Animation));
		keeper.drawerNoteParticle = Thing("drawer particle", typeof(ParticleSystem));
		keeper.drawerMovingSound = Thing("drawer sound", typeof(AudioSource));
		keeper.triggerBox = Thing("trigger box", typeof(Collider));
		keeper.imageGameObjectToShow.renderer.enabled = keeper.triggerBox.collider.enabled = false;
		Walk(0);
		Press("Interact");
		Assert.True(keeper.imageGameObjectToShow.renderer.enabled && keeper.audioToPlayForNote.audio.isPlaying);
		Press("Interact");
		Assert.False(keeper.imageGameObjectToShow.renderer.enabled);
		Assert.True(keeper.drawerMovingSound.audio.isPlaying && keeper.drawer.animation.isPlaying && keeper.triggerBox.collider.enabled);
		Assert.True(keeper.drawerNoteParticle.GetComponent<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void HideShowSwapsTheTwoObjects()
	{
		// HideShow is called directly rather than through a trigger; with DestroyOnHide set,
		// objectToHide is expected to be disabled and then gone from the scene, and its flags can
		// still be read after Destroy.
		HideShowSwap swap = Thing("swap").AddComponent<HideShowSwap>();
		swap.hideObject = swap.showObject = swap.DestroyOnHide = true;
		swap.objectToHide = Thing("old", typeof(Renderer), typeof(Collider));
		swap.objectToShow = Thing("new", typeof(Renderer), typeof(Collider));
		swap.objectToShow.renderer.enabled = swap.objectToShow.collider.enabled = false;
		swap.HideShow();
		Assert.False(swap.objectToHide.renderer.enabled || swap.objectToHide.collider.enabled);
		Assert.DoesNotContain(swap.objectToHide, Engine.scene);
		Assert.True(swap.objectToShow.renderer.enabled && swap.objectToShow.collider.enabled);
	}

	[Fact]
	public void SecurityFeedShowsTheGhostThenReturnsToTheGame()
	{
		// Expected order: the note, then static, then after about 4 s the house feed with the
		// ghost, static again 20 s later, and the game feed 4 s after that, when the trigger
		// object is destroyed.
		HouseFeedScript feed = Trigger<HouseFeedScript>();
		feed.audioToPlayForNote = Thing("note audio", typeof(AudioSource));
		feed.imageGameObjectToShow = Thing("note", typeof(Renderer));
		feed.audioToPlay = Thing("static sound", typeof(AudioSource));
		feed.animationToPlay = Thing("ghost", typeof(Animation));
		feed.gameFeed = Thing("game feed", typeof(Renderer));
		feed.houseFeed = Thing("house feed", typeof(Renderer));
		feed.staticFeed = Thing("static feed", typeof(Renderer), typeof(Light));
		feed.imageGameObjectToShow.renderer.enabled = feed.houseFeed.renderer.enabled = false;
		feed.staticFeed.renderer.enabled = feed.staticFeed.light.enabled = false;
		Walk(0);
		Press("Interact");
		Assert.True(feed.imageGameObjectToShow.renderer.enabled && feed.audioToPlayForNote.audio.isPlaying);
		Press("Interact");
		Assert.False(feed.imageGameObjectToShow.renderer.enabled || feed.gameFeed.renderer.enabled);
		Assert.True(feed.audioToPlay.audio.isPlaying && feed.staticFeed.renderer.enabled && feed.staticFeed.light.enabled);
		// The static sound is stopped so the third Interact can be shown not to restart it.
		feed.audioToPlay.audio.Stop();
		Press("Interact");
		Assert.False(feed.audioToPlay.audio.isPlaying);
		Run(4.1f);
		Assert.False(feed.staticFeed.renderer.enabled || feed.staticFeed.light.enabled);
		Assert.True(feed.houseFeed.renderer.enabled && feed.animationToPlay.animation.isPlaying);
		Run(20);
		Assert.True(feed.audioToPlay.audio.isPlaying && feed.staticFeed.renderer.enabled && feed.staticFeed.light.enabled);
		Assert.False(feed.houseFeed.renderer.enabled);
		Run(4);
		Assert.False(feed.staticFeed.renderer.enabled || feed.staticFeed.light.enabled);
		Assert.True(feed.gameFeed.renderer.enabled);
		Assert.DoesNotContain(feed.gameObject, Engine.scene);
	}

	[Fact]
	public void DoorAnimationAndSoundPlayOnceAfterTheWait()
	{
		// Each of the three scripts waits 1 s after Interact: nothing has happened at 0.9 s and
		// everything has at 1.1 s.
		OpenDoor open = Trigger<OpenDoor>();
		open.doorToOpen = Thing("door", typeof(Animation));
		open.audioToPlay = Thing("creak", typeof(AudioSource));
		open.waitForThisTimeBeforePlaying = 1;
		PlayAnimation animation = Trigger<PlayAnimation>();
		animation.animationToPlay = Thing("painting", typeof(Animation));
		animation.waitForThisTimeBeforePlaying = 1;
		PlaySound sound = Trigger<PlaySound>();
		sound.audioToPlay = Thing("whisper", typeof(AudioSource));
		sound.waitForThisTimeBeforePlaying = 1;
		Walk(0);
		Press("Interact");
		Run(0.9f);
		Assert.False(open.doorToOpen.animation.isPlaying || animation.animationToPlay.animation.isPlaying || sound.audioToPlay.audio.isPlaying);
		Run(0.2f);
		Assert.True(open.doorToOpen.animation.isPlaying && open.audioToPlay.audio.isPlaying);
		Assert.True(animation.animationToPlay.animation.isPlaying && sound.audioToPlay.audio.isPlaying);
		// Animation here has no Stop, so its flag is cleared by hand; a second Interact must then
		// leave all four flags off, showing each plays only once.
		open.doorToOpen.animation.isPlaying = animation.animationToPlay.animation.isPlaying = false;
		open.audioToPlay.audio.Stop();
		sound.audioToPlay.audio.Stop();
		Press("Interact");
		Run(1.1f);
		Assert.False(open.doorToOpen.animation.isPlaying || open.audioToPlay.audio.isPlaying);
		Assert.False(animation.animationToPlay.animation.isPlaying || sound.audioToPlay.audio.isPlaying);
	}

	[Fact]
	public void TransitionFadesOutMovesThePlayerAndFadesIn()
	{
		// Interact starts the sound and the fade-out; the player should move to the teleport point
		// between 0.9 and 1.1 s, and the fade-in should replace the fade-out between 1.5 and 1.7
		// s.
		FadeInOut fade = camera.AddComponent<FadeInOut>();
		Transition transition = Trigger<Transition>();
		transition.gameCam = camera;
		transition.teleportHere = Thing("there").transform;
		transition.teleportHere.position = new Vector3(50, 0, 0);
		transition.audioToPlay = Thing("whoosh", typeof(AudioSource));
		Walk(0);
		Press("Interact");
		Assert.True(transition.audioToPlay.audio.isPlaying && fade.fadeOut);
		transition.audioToPlay.audio.Stop();
		// A second Interact during the transition must neither move the player early nor replay
		// the sound.
		Run(0.9f);
		Press("Interact");
		Assert.Equal(0, player.transform.position.x);
		Run(0.2f);
		Assert.Equal(50, player.transform.position.x);
		Run(0.4f);
		Assert.True(fade.fadeOut && !fade.fadeIn);
		Run(0.2f);
		Assert.True(fade.fadeIn && !fade.fadeOut);
		Assert.False(transition.audioToPlay.audio.isPlaying);
	}

	[Fact]
	public void FakeGamePlayerTeleportsOnlyWhenEnteringWithInteract()
	{
		Player_FakeGame game = Trigger<Player_FakeGame>();
		game.teleportHere = Thing("there").transform;
		game.teleportHere.position = new Vector3(30, 0, 0);
		// Entering the trigger without Interact leaves the player at x 0.
		Walk(0);
		Assert.Equal(0, player.transform.position.x);
		Walk(-10);
		// A tap is down only in the next frame, so tapping just before walking back in puts
		// Interact down at the start of that walk; the player is then expected at x 30.
		Engine.Tap("Interact");
		Walk(0);
		Assert.Equal(30, player.transform.position.x);
	}

	[Fact]
	public void RandomAlphaKeepsTheMaterialBlackAndFaint()
	{
		// r, g and b must stay 0 while alpha stays within 0.75 to 0.90; if all 20 frames gave one
		// alpha, the last check would fail.
		RandomAlpha fog = Thing("fog", typeof(Renderer)).AddComponent<RandomAlpha>();
		float[] alphas = Enumerable.Range(0, 20).Select(i =>
		{
			Engine.Frame();
			Color c = fog.renderer.material.color;
			Assert.Equal(0, c.r + c.g + c.b);
			return c.a;
		}).ToArray();
		Assert.All(alphas, a => Assert.InRange(a, 0.75f, 0.90f));
		Assert.True(alphas.Distinct().Count() > 1);
	}

	[Fact]
	public void StaticMovesTheTextureOffsetEachFrame()
	{
		// The _MainTex offset must stay within 0 to 1 on both axes and change between frames;
		// Distinct compares the Vector2 values field by field.
		Static noise = Thing("noise", typeof(Renderer)).AddComponent<Static>();
		Vector2[] offsets = Enumerable.Range(0, 20).Select(i =>
		{
			Engine.Frame();
			return noise.renderer.material.GetTextureOffset("_MainTex");
		}).ToArray();
		Assert.All(offsets, o => Assert.True(o.x >= 0 && o.x <= 1 && o.y >= 0 && o.y <= 1));
		Assert.True(offsets.Distinct().Count() > 1);
	}

	[Fact]
	public void RuneLightsAndCountsOnce()
	{
		// runeCount is static and shared with other tests, so it is zeroed first.
		ExorcismScript.runeCount = 0;
		RuneCount rune = Trigger<RuneCount>();
		rune.litRuneObject = Thing("lit rune", typeof(Renderer));
		rune.particle = Thing("rune particle");
		rune.audioToPlay = Thing("chime", typeof(AudioSource));
		rune.litRuneObject.renderer.enabled = false;
		Walk(0);
		Press("Interact");
		Assert.True(rune.audioToPlay.audio.isPlaying && rune.litRuneObject.renderer.enabled);
		Assert.DoesNotContain(rune.particle, Engine.scene);
		Assert.Equal(1, ExorcismScript.runeCount);
		// The script disables itself after counting, so the second Interact leaves the count at 1.
		Assert.False(rune.enabled);
		Press("Interact");
		Assert.Equal(1, ExorcismScript.runeCount);
	}

	[Fact]
	public void AtticNoteThenTheDoorOpens()
	{
		SecretAtticDoor attic = Trigger<SecretAtticDoor>();
		attic.audioToPlayForNote = Thing("note audio", typeof(AudioSource));
		attic.imageGameObjectToShow = Thing("note", typeof(Renderer));
		attic.atticDoor = Thing("attic door", typeof(Animation));
		attic.doorMovingSound = Thing("door sound", typeof(AudioSource));
		attic.imageGameObjectToShow.renderer.enabled = false;
		Walk(0);
		// The first Interact shows the note; the second hides it and plays the attic door's sound
		// and animation.
		Press("Interact");
		Assert.True(attic.imageGameObjectToShow.renderer.enabled && attic.audioToPlayForNote.audio.isPlaying);
		Press("Interact");
		Assert.False(attic.imageGameObjectToShow.renderer.enabled);
		Assert.True(attic.doorMovingSound.audio.isPlaying && attic.atticDoor.animation.isPlaying);
	}

	[Fact]
	public void ShowHideSwapsOnce()
	{
		ShowHideScript swap = Trigger<ShowHideScript>();
		swap.objectToShow = Thing("shown", typeof(Renderer), typeof(Collider));
		swap.objectToHide = Thing("hidden", typeof(Renderer), typeof(Collider));
		swap.audioToPlayOnShow = Thing("show sound", typeof(AudioSource));
		swap.audioToPlayOnHide = Thing("hide sound", typeof(AudioSource));
		swap.objectToShow.renderer.enabled = swap.objectToShow.collider.enabled = false;
		Walk(0);
		Press("Interact");
		Assert.True(swap.objectToShow.renderer.enabled && swap.objectToShow.collider.enabled && swap.audioToPlayOnShow.audio.isPlaying);
		Assert.False(swap.objectToHide.renderer.enabled || swap.objectToHide.collider.enabled);
		Assert.True(swap.audioToPlayOnHide.audio.isPlaying);
		// The hidden renderer is switched back on by hand; a second Interact must leave it on, so
		// the swap happens only once.
		swap.objectToHide.renderer.enabled = true;
		Press("Interact");
		Assert.True(swap.objectToHide.renderer.enabled);
	}

	[Fact]
	public void ExorcismObjectsSpawn()
	{
		SpawnExorcismObjects spawn = Trigger<SpawnExorcismObjects>();
		spawn.exorcismObjects = new[] { Thing("candle", typeof(Collider)), Thing("bell", typeof(Collider)) };
		foreach(GameObject o in spawn.exorcismObjects)
		{
			o.collider.enabled = false;
			// Each particle system sits on a child object, which GetComponentInChildren reaches
			// through the object's children.
			Thing("sparks", typeof(ParticleSystem)).transform.parent = o.transform;
		}
		Walk(0);
		Press("Interact");
		Assert.All(spawn.exorcismObjects, o => Assert.True(o.collider.enabled && o.GetComponentInChildren<ParticleSystem>().isPlaying));
	}

	[Fact]
	public void FinalEncounterLightsTheRunesOnceAndOpensTheWay()
	{
		// A rune trigger and a separate encounter manager: one E should place a lit rune copy at
		// each of the five spots, hide the door and show the runes under showTheseRunes.
		FinalEncounter_01 rune = Trigger<FinalEncounter_01>();
		FinalEncounter_01 manager = Thing("manager").AddComponent<FinalEncounter_01>();
		manager.encounterManager = true;
		manager.doorToHideOnVictory = Thing("door", typeof(Renderer), typeof(Collider));
		manager.showTheseRunes = Thing("runes");
		GameObject big = Thing("big rune", typeof(Renderer));
		big.renderer.enabled = false;
		big.transform.parent = manager.showTheseRunes.transform;
		rune.litRunePrefab = Thing("lit rune");
		Transform[] spots = Enumerable.Range(1, 5).Select(i => Thing("spot").transform).ToArray();
		for(int i = 0; i < 5; i++)
		{
			// Spots at x 1 to 5 let the check read the copies' positions in order.
			spots[i].position = new Vector3(i + 1, 5, 0);
		}
		(rune.rune01, rune.rune02, rune.rune03, rune.rune04, rune.rune05) = (spots[0], spots[1], spots[2], spots[3], spots[4]);
		Walk(0);
		Press(KeyCode.E);
		Engine.Frame();
		// Engine.scene keeps creation order, so the copies come back in the order they were
		// instantiated.
		Assert.Equal(new float[] { 1, 2, 3, 4, 5 }, Engine.scene.Where(g => g.name == "lit rune(Clone)").Select(g => g.transform.position.x));
		Assert.False(manager.doorToHideOnVictory.renderer.enabled || manager.doorToHideOnVictory.collider.enabled);
		Assert.True(big.renderer.enabled);
		// A second E must add no copies, so the count stays at 5.
		Press(KeyCode.E);
		Assert.Equal(5, Engine.scene.Count(g => g.name == "lit rune(Clone)"));
	}
}
