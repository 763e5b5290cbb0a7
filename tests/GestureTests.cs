/*
 * Checks the touch and gesture components by feeding pointer, touch and accelerometer values and
 * stepping frames. Point sets where the pointer is and which object it is over, with null meaning
 * none. Press and Release change the button, and Count hooks counters to a component's events,
 * whose first element the assertions read. Each test builds its own objects, so every expected
 * number follows from the values placed in that test.
 */
using UnityEngine;
using Xunit;

public class GestureTests : SceneTest
{
	[Fact]
	public void SwipeFiresItsDominantDirectionOncePerPress()
	{
		GameObject g = Make("Swipe", null, typeof(Collider), typeof(Swipe));
		Swipe swipe = g.GetComponent<Swipe>();
		int[] up = Count(swipe, "swipe_up"), down = Count(swipe, "swipe_down"), left = Count(swipe, "swipe_left"), right = Count(swipe, "swipe_right");
		// Moving with no press fires no swipe.
		Point(g, 0f, 0f); Engine.Frame(); Point(null, 3f, 0f); Engine.Frame();
		// A move of 3 right and 1 up is mostly horizontal, so it counts as one right swipe.
		Point(g, 0f, 0f); Press(); Point(g, 3f, 1f); Release();
		// A move of -1 and -2.5 ends off the collider but still gives one down swipe.
		Point(g, 0f, 0f); Press(); Point(null, -1f, -2.5f); Engine.Frame(); Release();
		// A 1.5-unit drag adds nothing, so it falls short of a swipe, and the equal 3 by 3 drag
		// that follows adds nothing either.
		Point(g, 0f, 0f); Press(); Point(g, 1.5f, 0.5f); Release();
		Point(g, 0f, 0f); Press(); Point(g, 3f, 3f); Release();
		Assert.Equal(new[] { 0, 1, 0, 1 }, new[] { up[0], down[0], left[0], right[0] });
	}

	static Touch Finger(int id, float x, TouchPhase phase) { return new Touch { fingerId = id, position = new Vector2(x, 0f), phase = phase }; }

	[Fact]
	public void PinchZoomsByTheChangeOfDistanceClampedAndEndsAtZero()
	{
		Pinch pinch = Make("Pinch", null, typeof(Pinch)).GetComponent<Pinch>();
		// The fingers start 200 pixels apart.
		Input.touches.AddRange(new[] { Finger(0, 0f, TouchPhase.Began), Finger(1, 200f, TouchPhase.Began) });
		Engine.Frame();
		Input.touches[0] = Finger(0, 0f, TouchPhase.Moved);
		Input.touches[1] = Finger(1, 300f, TouchPhase.Moved);
		// Widening by 100 pixels gives 0.2, and the next 50-pixel widening gives 0.1. The value
		// tracks each frame's change, at 500 pixels to 1.
		Engine.Frame();
		Assert.Equal(0.2f, pinch.zoom_value, 4);
		Input.touches[1] = Finger(1, 350f, TouchPhase.Moved);
		Engine.Frame();
		Assert.Equal(0.1f, pinch.zoom_value, 4);
		// A 650-pixel jump would give 1.3, and it is clamped to 1.
		Input.touches[1] = Finger(1, 1000f, TouchPhase.Moved);
		Engine.Frame();
		Assert.Equal(1f, pinch.zoom_value);
		// Once a finger ends, the zoom drops to 0.
		Input.touches[1] = Finger(1, 1000f, TouchPhase.Ended);
		Engine.Frame();
		Assert.Equal(0f, pinch.zoom_value);
	}

	[Fact]
	public void ShakeCountsFullSwingsAndFiresOnceAtItsMax()
	{
		Shake shake = Make("Shake", null, typeof(Shake)).GetComponent<Shake>();
		shake.sensitivity = 0.5f;
		shake.shake_max = 2;
		int[] fired = Count(shake, "shake_event");
		// 0.8, -0.8, 0.8 is one full swing past the 0.5 sensitivity. The further 0.9 stays on the
		// same side and 0.2 stays inside the threshold, so no event fires yet.
		foreach (float x in new[] { 0.8f, -0.8f, 0.8f, 0.9f, 0.2f })
		{
			Input.acceleration = new Vector3(x, 0f, 0f);
			Engine.Frame();
		}
		Assert.Equal(0, fired[0]);
		// -0.8 and 0.8 complete the second swing, which fires the event. The last -0.8 must not
		// fire it again.
		foreach (float x in new[] { -0.8f, 0.8f, -0.8f })
		{
			Input.acceleration = new Vector3(x, 0f, 0f);
			Engine.Frame();
		}
		Assert.Equal(1, fired[0]);
	}

	[Fact]
	public void ScrubFadesWhileRubbedRightAndUpThenClears()
	{
		GameObject g = Make("Dust", null, typeof(SpriteRenderer), typeof(Collider), typeof(Scrub));
		Scrub scrub = g.GetComponent<Scrub>();
		scrub.scrub_obj = g;
		scrub.scrub_sprite = g.GetComponent<SpriteRenderer>();
		scrub.scrub_time = 0.2f;
		int[] clear = Count(scrub, "clear");
		Point(g, 0f, 0f); Press();
		// Rubbing left and down leaves the dust fully opaque.
		for (int i = 1; i <= 5; i++) { Point(g, -0.1f * i, -0.1f * i); Engine.Frame(); }
		Assert.Equal(1f, scrub.scrub_sprite.color.a);
		// Rubbing right and up fades it partway, still short of clearing.
		for (int i = 1; i <= 5; i++) { Point(g, 0.1f * i, 0.1f * i); Engine.Frame(); }
		float a = scrub.scrub_sprite.color.a;
		Assert.InRange(a, 0.01f, 0.99f);
		Assert.Equal(0, clear[0]);
		// Continued rubbing clears it: one event fires, the collider is switched off so rubbing
		// stops, and alpha reaches 0.
		for (int i = 6; i <= 120; i++) { Point(g, 0.1f * i, 0.1f * i); Engine.Frame(); }
		Assert.Equal(1, clear[0]);
		Assert.False(g.GetComponent<Collider>().enabled);
		Assert.Equal(0f, scrub.scrub_sprite.color.a);
	}

	[Fact]
	public void DragRotationTurnsWithThePointerOnlyWhileOverIt()
	{
		GameObject dial = Make("Dial", null, typeof(Collider), typeof(DragRotationObject));
		GameObject axis = Make("Axis", dial);
		axis.SetActive(false);
		Set(dial.GetComponent<DragRotationObject>(), "axis", axis);
		// Pressing shows the axis marker.
		Point(dial, 0f, 1f); Press();
		Assert.True(axis.activeSelf);
		// Moving from (0, 1) to (-1, 0) turns the dial 90 degrees about its centre.
		Point(dial, -1f, 0f); Engine.Run(0.1f);
		Assert.Equal(90f, dial.transform.localEulerAngles.z, 3);
		// Moves made while the pointer is off the dial are dropped, and turning resumes from the
		// point where it comes back.
		Point(null, 0f, -1f); Engine.Run(0.1f);
		Assert.Equal(90f, dial.transform.localEulerAngles.z, 3);
		Point(dial, 0f, -1f); Engine.Run(0.1f);
		// Turning from (0, -1) to (1, 0) adds another 90 degrees, giving 180.
		Point(dial, 1f, 0f); Engine.Run(0.1f);
		Assert.Equal(180f, dial.transform.localEulerAngles.z, 3);
		Release();
		Assert.False(axis.activeSelf);
	}

	[Fact]
	public void TexturesScrollByDragAndBySpeed()
	{
		GameObject g = Make("Scroll", null, typeof(Renderer), typeof(Collider), typeof(SpriteDrug), typeof(TextureOffset));
		Material m = g.GetComponent<Renderer>().sharedMaterial;
		TextureOffset scroll = g.GetComponent<TextureOffset>();
		scroll.speed = new Vector2(50f, 0f);
		Point(g, 0f, 0f); Press();
		// Dragging down by 1 shifts the offset to 0.07. Dragging back up by 1 gives 0.93, so the
		// offset wraps into the range 0 to 1 rather than going negative.
		Point(g, 0f, -1f); Engine.Frame();
		Assert.Equal(0.07f, m.GetTextureOffset("_MainTex").y, 4);
		Point(g, 0f, 1f); Engine.Frame();
		Assert.Equal(0.93f, m.GetTextureOffset("_MainTex").y, 4);
		Release();

		// Each Run moves the offset against the speed: a speed of 50 gives -0.01, and 100 on y
		// gives -0.02.
		scroll.Run();
		Assert.Equal(-0.01f, m.GetTextureOffset("_MainTex").x, 4);
		scroll.SetSpeed(new Vector2(0f, 100f));
		scroll.Run();
		Assert.Equal(-0.02f, m.GetTextureOffset("_MainTex").y, 4);
		// InitSpeed brings back the 50 set before SetSpeed.
		scroll.InitSpeed();
		Assert.Equal(50f, scroll.speed.x);
	}

	[Fact]
	public void PressEventsFollowThePointerAndADoubleClick()
	{
		GameObject g = Make("Button", null, typeof(Collider), typeof(UnityEventTrigger));
		UnityEventTrigger t = g.GetComponent<UnityEventTrigger>();
		int[] press = Count(t, "On_Press"), release = Count(t, "On_Release"), hold = Count(t, "On_Hold"), exit = Count(t, "On_Exit"), dub = Count(t, "On_DubClick");
		// One press, one frame and a release give one press and one release, at least one hold,
		// and no double click.
		Point(g, 0f, 0f); Press(); Engine.Frame(); Release();
		Assert.Equal(new[] { 1, 1, 0 }, new[] { press[0], release[0], dub[0] });
		Assert.True(hold[0] >= 1);
		// A quick second press counts as a double click, not a new press.
		Press();
		Assert.Equal(new[] { 1, 1 }, new[] { press[0], dub[0] });
		// Leaving the object while pressed fires exit.
		Point(null, 5f, 0f); Engine.Frame();
		Assert.Equal(1, exit[0]);
		Release();
		// After 0.2 s a press counts as a plain press again.
		Engine.Run(0.2f);
		Point(g, 0f, 0f); Press();
		Assert.Equal(2, press[0]);
	}

	[Fact]
	public void TouchEffectMovesToTheTouchAndRestartsItsParticles()
	{
		GameObject effect = Make("Sparkle", null, typeof(ParticleSystem));
		TouchEffect touch = Make("Touch", null, typeof(TouchEffect)).GetComponent<TouchEffect>();
		touch.camera = Camera.main;
		touch.effect = effect;
		// The effect follows the pointer position. After release and a second press, one particle
		// is live, so the system restarts rather than adding to the first burst.
		Point(null, 1f, 2f); Press(); Release(); Press();
		Assert.Equal(1f, effect.transform.position.x, 4);
		Assert.Equal(2f, effect.transform.position.y, 4);
		Assert.True(effect.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(1, effect.GetComponent<ParticleSystem>().particleCount);
	}

	[Fact]
	public void LineGrowsTowardItsEndFollowingMovedPoints()
	{
		GameObject root = Make("Line");
		root.SetActive(false);
		LineAnimation anim = root.AddComponent<LineAnimation>();
		anim.line = root.GetComponent<LineRenderer>();
		// The start is at (-2, -2) and the end half a unit to the right.
		anim.start_point = Make("From", root);
		anim.start_point.transform.localPosition = new Vector3(-2f, -2f, 0f);
		anim.end_point = Make("To", root);
		anim.end_point.transform.localPosition = new Vector3(-1.5f, -2f, 0f);
		anim.duration = 1f;
		root.SetActive(true);
		Engine.Frame();
		// The first frame moves the tip a tenth of the way, and five frames move it halfway, to
		// -1.75.
		Assert.Equal(new Vector3(-1.95f, -2f, 0f), anim.line.GetPosition(1));
		for (int i = 0; i < 4; i++) Engine.Frame();
		Assert.Equal(new Vector3(-1.75f, -2f, 0f), anim.line.GetPosition(1));
		// After the end moves, the sixth frame puts the tip at 0.6 of the new segment. Progress is
		// kept as a fraction and applied to the current points.
		anim.end_point.transform.localPosition = new Vector3(-2f, -1.5f, 0f);
		Engine.Frame();
		Assert.Equal(new Vector3(-2f, -1.7f, 0f), anim.line.GetPosition(1));
		Engine.Run(1f);
		Assert.Equal(new Vector3(-2f, -1.5f, 0f), anim.line.GetPosition(1));
	}

	[Fact]
	public void ScreenShakeReplaysItsTweenThenFires()
	{
		GameObject g = Make("Screen");
		ShakeScreen shake = g.AddComponent<ShakeScreen>();
		shake.tween = g.GetComponent<TweenPosition>();
		shake.tween.from = new Vector3(0.2f, 0f, 0f);
		shake.shake_speed = 0.1f;
		shake.shake_cnt = 3;
		int[] fired = Count(shake, "shake_event");
		// Starting sets the tween's from position at once and enables the tween.
		shake.ShakeStart();
		Assert.True(shake.tween.enabled);
		Assert.Equal(new Vector3(0.2f, 0f, 0f), g.transform.localPosition);
		// With a speed of 0.1 and a count of 3 the shake lasts about 0.3 s: it has not fired at
		// 0.25 s and has fired by 0.31 s.
		Engine.Run(0.25f);
		Assert.Equal(0, fired[0]);
		Assert.True(shake.tween.enabled);
		Engine.Run(0.06f);
		Assert.Equal(1, fired[0]);
	}

	static readonly Vector3[] turns = { new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 90f), new Vector3(0f, 0f, 180f) };

	[Fact]
	public void StepRotationWrapsAndAnimates()
	{
		ToggleRotation step = Make("Knob", null, typeof(ToggleRotation)).GetComponent<ToggleRotation>();
		Set(step, "change_rotation", turns);
		// The first call moves to the next entry, 90. Once a target is set, later calls turn the
		// target instead: 180, then wrapping to 0, while the knob stays at 90.
		step.Change_Rotation();
		Assert.Equal(90f, step.transform.localEulerAngles.z);
		step.target_object = Make("Hand");
		step.Change_Rotation();
		step.Change_Rotation();
		Assert.Equal(new[] { 0f, 90f }, new[] { step.target_object.transform.localEulerAngles.z, step.transform.localEulerAngles.z });

		GameObject hand = Make("Clock", null, typeof(Collider), typeof(TweenRotation));
		hand.GetComponent<TweenRotation>().duration = 0.5f;
		ToggleRotation_Anime anime = Make("Knob2", null, typeof(ToggleRotation_Anime)).GetComponent<ToggleRotation_Anime>();
		Set(anime, "change_rotation", turns);
		anime.target_object = hand;
		// The animated version disables the target's collider for the 0.5 s tween and turns it
		// back on when the tween ends.
		anime.Change_Rotation();
		Assert.False(hand.GetComponent<Collider>().enabled);
		Engine.Run(0.5f);
		Assert.True(hand.GetComponent<Collider>().enabled);
		Assert.Equal(90f, hand.transform.localEulerAngles.z, 3);
		anime.Change_Rotation();
		Engine.Run(0.5f);
		// The third call tweens from 180 and wraps to 0.
		anime.Change_Rotation();
		Assert.Equal(new Vector3(0f, 0f, 180f), hand.GetComponent<TweenRotation>().from);
		Engine.Run(0.5f);
		Assert.Equal(0f, hand.transform.localEulerAngles.z, 3);
	}

	[Fact]
	public void NGUISpriteAndTextureSwapByNameAndIndex()
	{
		GameObject g = Make("Face");
		g.SetActive(false);
		NGUISpriteController face = g.AddComponent<NGUISpriteController>();
		Set(face, "unity_sprite", g.GetComponent<UI2DSprite>());
		face.sprites.AddRange(new[] { new Sprite { name = "smile" }, new Sprite { name = "cry" } });
		TextureController tex = g.AddComponent<TextureController>();
		Material m = new Material();
		Set(tex, "unity_material", m);
		tex.textures.AddRange(new[] { new Texture { name = "day" }, new Texture { name = "night" } });
		g.SetActive(true);

		// Change finds an entry by name and ChangeNum by index. The getters report the current
		// name and index.
		face.Change("cry");
		tex.Change("night");
		Assert.Equal(new object[] { "cry", 1, "night", 1 }, new object[] { face.GetNowSprite(), face.GetNowSpriteNum(), tex.GetNowTexture(), tex.GetNowTextureNum() });
		face.ChangeNum(0);
		tex.ChangeNum(0);
		Assert.Equal(new object[] { "smile", "day" }, new object[] { face.GetNowSprite(), tex.GetNowTexture() });
		// An image set from outside the lists makes both index getters return -1.
		g.GetComponent<UI2DSprite>().sprite2D = new Sprite { name = "other" };
		m.mainTexture = new Texture { name = "other" };
		Assert.Equal(new[] { -1, -1 }, new[] { face.GetNowSpriteNum(), tex.GetNowTextureNum() });
	}
}
