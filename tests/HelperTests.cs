/*
 * Builds small setups by hand and advances the host clock to check helper components one at a
 * time: swipe, press and tap input, collider touches, batched jobs, replayed tweens, squash, UI
 * tracking, spinning, respawn, monster spawning, enemy volleys and health bars. Make, Touch and
 * Release create objects and feed input before a Host.Step, and Active counts a pool's shown
 * children.
 */
using System.Collections.Generic;
using EZObjectPools;
using UnityEngine;
using Xunit;

public class HelperTests : Play
{
	static T Make<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Replaces the whole touch list and runs one frame, so each call is one frame of input.
	/// </summary>
	static void Touch(TouchPhase phase, float x = 0, float y = 0, int taps = 1)
	{
		Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = phase, tapCount = taps } };
		Host.Step();
	}

	static void Release() { Input.touches = new Touch[0]; Host.Step(); }

	static int Active(Component pool)
	{
		int n = 0;
		foreach (Transform t in pool.transform) if (t.gameObject.activeSelf) n++;
		return n;
	}

	static bool Near(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.01f; }

	/// <summary>
	/// Fore and Back are root objects, not children of the bar; Fore is 2 wide, which the Sliders
	/// test expects to shrink to 0.5 at a value of 0.25.
	/// </summary>
	static Slider Bar(Transform parent)
	{
		Slider bar = Make<Slider>("Bar", parent);
		bar.foreGround = Make<SpriteRenderer>("Fore");
		bar.foreGround.size = new Vector2(2, 0.2f);
		bar.backGround = Make<SpriteRenderer>("Back");
		return bar;
	}

	static List<string> Swiper()
	{
		List<string> got = new List<string>();
		EventDelegate Note(string what) { return new EventDelegate(() => got.Add(what)); }
		FourWaySwipeController swipe = Make<FourWaySwipeController>("Swipe");
		swipe.onLeftToRightSwipe = Note("right");
		swipe.onRightToLeftSwipe = Note("left");
		swipe.onDownToUpSwipe = Note("up");
		swipe.onUpToDownSwipe = Note("down");
		swipe.onFingerDown = Note("rest");
		swipe.onFingerUp = Note("lift");
		return got;
	}

	[Fact]
	public void FourWaySwipeSendsOneSwipeAPressByTouchOrMouse()
	{
		// The touch moves 200 right and 50 up and reads right; the mouse moves 10 left and 200
		// down and reads down; each press ends in lift, and rest comes only for the touch, which
		// was Stationary.
		List<string> got = Swiper();
		Touch(TouchPhase.Began, 100, 100);
		Touch(TouchPhase.Stationary, 100, 100);
		Touch(TouchPhase.Ended, 300, 150);
		Release();
		Input.mousePosition = new Vector3(300, 300, 0);
		Input.SetMouseButton(0, true);
		Host.Step();
		Input.mousePosition = new Vector3(290, 100, 0);
		Input.SetMouseButton(0, false);
		Host.Step();
		Assert.Equal(new[] { "rest", "right", "lift", "down", "lift" }, got);
	}

	[Fact]
	public void FourWaySwipeNeedsAQuickLongMoveAndCallsEvenMovesVertical()
	{
		List<string> got = Swiper();
		Touch(TouchPhase.Began, 100, 100);
		// Held Moved for 0.6 seconds, this press is too slow, so its 300-unit move gives only
		// lift; the 40-unit move after it is too short.
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved } };
		Host.Run(0.6f);
		Touch(TouchPhase.Ended, 400, 100);
		Touch(TouchPhase.Began, 100, 100);
		Touch(TouchPhase.Ended, 140, 100);
		Touch(TouchPhase.Began, 100, 100);
		// From (100,100) to (0,0) both axes move 100, and the tie must read as down.
		Touch(TouchPhase.Ended, 0, 0);
		Touch(TouchPhase.Began, 100, 100);
		Touch(TouchPhase.Canceled, 400, 100);
		Release();
		Assert.Equal(new[] { "lift", "lift", "down", "lift", "lift" }, got);
	}

	[Fact]
	public void PressingControllerRepeatsWhilePressedOrFiresAtOnceWhenAccelerated()
	{
		PressingController press = Make<PressingController>("Press");
		PressingController fast = Make<PressingController>("Fast");
		int thrown = 0, told = 0, quick = 0;
		press.throwEventTo = new EventDelegate(() => thrown++);
		press.onThrow = new EventDelegate(() => told++);
		fast.throwEventTo = new EventDelegate(() => quick++);
		fast.accelerateEvent = 0.09f;
		Host.Run(0.5f);
		Assert.Equal(0, thrown);
		press.fingerDown();
		fast.fingerDown();
		// The accelerated one fires at once, not again within 0.5 s, yet more than ten times in
		// the 1.5 s after.
		Assert.Equal(1, quick);
		Host.Run(0.5f);
		Assert.Equal(1, quick);
		Assert.InRange(thrown, 1, 3);
		Assert.Equal(thrown, told);
		Host.Run(1.5f);
		Assert.True(quick > 10);
		press.fingerUp();
		int before = thrown;
		Host.Run(1);
		press.stop();
		press.fingerDown();
		Host.Run(1);
		Assert.Equal(before, thrown);
	}

	[Fact]
	public void DoubleTapTellsSingleFromDoubleAndIgnoresLongPresses()
	{
		Make<DoubleTapTest>("Taps");
		Touch(TouchPhase.Began);
		// The ending touch's tap count, 1 here and 2 below, must tell Single from Double, each
		// with its own sound printed as a sound: line.
		Touch(TouchPhase.Ended, 0, 0, 1);
		Release();
		Host.Run(0.1f);
		Assert.True(Printed("log: Single") && Printed("sound: Slot"));
		Touch(TouchPhase.Began, 0, 0, 2);
		Touch(TouchPhase.Ended, 0, 0, 2);
		Release();
		Host.Run(0.1f);
		Assert.True(Printed("log: Double") && Printed("sound: baldo"));
		// Only the next press, held 0.2 s, is checked, and it must give no Single.
		Host.printed.Clear();
		Touch(TouchPhase.Began);
		Host.Run(0.2f);
		Touch(TouchPhase.Ended);
		Release();
		Host.Run(0.1f);
		Assert.False(Printed("log: Single"));
	}

	[Fact]
	public void TouchColliderCheckerFiresOnOneTouchInsideItsBox()
	{
		GameObject box = new GameObject("Box");
		box.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
		int touched = 0;
		box.AddComponent<TouchColliderChecker>().onTouch = new EventDelegate(() => touched++);
		// Under a size-5 camera at the origin on the 720 by 1280 screen, a pixel is 10/1280 units:
		// (560,640) lies 1.56 right of centre, past the box's half width of 1, while (380,650)
		// lies 0.16 right and 0.08 up, inside.
		Touch(TouchPhase.Began, 560, 640);
		Assert.Equal(0, touched);
		Touch(TouchPhase.Began, 380, 650);
		Assert.Equal(1, touched);
		Input.touches = new[] { Input.touches[0], Input.touches[0] };
		Host.Step();
		Assert.Equal(1, touched);
	}

	[Fact]
	public void BatcherRunsItsJobsOnceAtOnceOrSpacedOut()
	{
		Batcher batcher = Make<Batcher>("Batcher");
		string done = "";
		foreach (char job in "ab") batcher.jobList.Add(new EventDelegate(() => done += job));
		Batcher.instance.doBatchJob();
		batcher.doBatchJob();
		Assert.Equal("ab", done);
		foreach (char job in "cde") batcher.jobList.Add(new EventDelegate(() => done += job));
		// With 0.5 s spacing one job runs at once (length 3), the next is due at 0.5 s (3 at 0.4,
		// 4 at 0.6) and the last by 1.1 s; their order is not asserted.
		batcher.doBatchJob(0.5f);
		Assert.Equal(3, done.Length);
		Host.Run(0.4f);
		Assert.Equal(3, done.Length);
		Host.Run(0.2f);
		Assert.Equal(4, done.Length);
		Host.Run(0.5f);
		Assert.True(done.Length == 5 && done.Contains('c') && done.Contains('d') && done.Contains('e'));
		Assert.Empty(batcher.jobList);
	}

	[Fact]
	public void TweenResetReplaysItsTweensEachTimeItIsShown()
	{
		GameObject go = new GameObject("PopUp");
		// Built inactive so all parts are set before the first show, which counts as the first of
		// the two plays.
		go.SetActive(false);
		UILabel label = go.AddComponent<UILabel>();
		TweenAlpha fade = go.AddComponent<TweenAlpha>();
		fade.from = 0;
		fade.duration = 0.5f;
		fade.enabled = false;
		TweenReset reset = go.AddComponent<TweenReset>();
		int played = 0;
		reset.onPlayForward = new EventDelegate(() => played++);
		go.SetActive(true);
		Host.Run(0.6f);
		Assert.Equal(1f, label.alpha);
		go.SetActive(false);
		go.SetActive(true);
		Host.Step();
		Assert.InRange(label.alpha, 0f, 0.1f);
		Assert.Equal(2, played);
		Host.Run(0.6f);
		reset.playReverse();
		Host.Run(0.6f);
		Assert.Equal(0f, label.alpha);
	}

	[Fact]
	public void TweenReseterReplaysTheTweensItIsGiven()
	{
		GameObject coin = new GameObject("Coin");
		coin.SetActive(false);
		TweenPosition hop = Make<TweenPosition>("Jump", coin.transform);
		hop.to = new Vector3(0, 2, 0);
		hop.duration = 0.5f;
		hop.enabled = false;
		coin.AddComponent<TweenReseter>().tweens = new UITweener[] { hop };
		coin.SetActive(true);
		Host.Run(0.6f);
		Assert.Equal(2f, hop.transform.localPosition.y, 3);
		coin.SetActive(false);
		coin.SetActive(true);
		Host.Step();
		Assert.InRange(hop.transform.localPosition.y, 0f, 0.2f);
	}

	[Fact]
	public void SquashAndStretchSquashesAlongTheHitThenSettlesAtOne()
	{
		SquashAndStretch anim = Make<SquashAndStretch>("Body");
		Transform body = anim.targetTrans = anim.transform;
		foreach (int side in new[] { SquashAndStretch.UP_DOWN_SIDE, SquashAndStretch.RIGHT_LEFT_SIDE })
		{
			anim.playAnim(side);
			float widest = 0, tallest = 0;
			// Sixty frames must cover the whole animation, since the checks after expect state
			// NONE and a scale of exactly 1.
			for (int i = 0; i < 60; i++)
			{
				Host.Step();
				widest = Mathf.Max(widest, body.localScale.x);
				tallest = Mathf.Max(tallest, body.localScale.y);
			}
			// A hit from up or down must widen x past 1.55 while y stays at most 1; a side hit
			// swaps the axes.
			Assert.True(side == SquashAndStretch.UP_DOWN_SIDE ? widest > 1.55f && tallest <= 1f : tallest > 1.55f && widest <= 1f);
			Assert.Equal(AnimState.NONE, anim.animState);
			Assert.True(body.localScale.x == 1f && body.localScale.y == 1f);
		}
	}

	[Fact]
	public void UIPositionTrackerPutsItsObjectAtTheUIEachInterval()
	{
		Camera ui = Make<Camera>("UICamera");
		ui.orthographicSize = 1;
		// With size 1 a pixel is 2/1280 units, so the icon 0.5 right of this camera sits 320
		// pixels right of screen centre.
		ui.transform.position = new Vector3(500, 0, 0);
		Transform icon = new GameObject("Icon").transform;
		icon.position = new Vector3(500.5f, 0, 0);
		UIPositionTracker tracker = Make<UIPositionTracker>("Follower");
		tracker.targetUI = icon;
		tracker.UICamera = ui;
		tracker.interpolation = new Vector3(0, 1, 10);
		// Zero for two frames, then moved within 0.1 s: the tracker updates on an interval, and
		// moving the icon half a unit left and up takes it from (6,1,0) to (-6,7,0).
		Host.Step();
		Host.Step();
		Assert.True(Near(Vector3.zero, tracker.transform.position));
		Host.Run(0.1f);
		Assert.True(Near(new Vector3(6, 1, 0), tracker.transform.position));
		icon.position = new Vector3(499.5f, 0.5f, 0);
		Host.Run(0.1f);
		Assert.True(Near(new Vector3(-6, 7, 0), tracker.transform.position));
	}

	[Fact]
	public void TempRotateTurnsOnlyWhileTheGameRunsUnlessToldOtherwise()
	{
		Do("scene InGame");
		TempRotate idleOnly = Make<TempRotate>("Spinner");
		TempRotate always = Make<TempRotate>("AlwaysSpinner");
		idleOnly.speed = always.speed = 90;
		always.onlyRunGameIdle = false;
		// At 90 degrees a second, 0.5 s gives 45, with 44 to 46 allowing for frame steps; the
		// idle-only spinner stays at 0 until restoreGame(true).
		Host.Run(0.5f);
		Assert.Equal(0f, idleOnly.transform.eulerAngles.z, 2);
		Assert.InRange(always.transform.eulerAngles.z, 44f, 46f);
		GameManager.instance.restoreGame(true);
		Host.Run(0.5f);
		Assert.InRange(idleOnly.transform.eulerAngles.z, 44f, 46f);
	}

	[Fact]
	public void TriggerCheckAndRespawnMovesATaggedPiecesParentBack()
	{
		BoxCollider2D gate = Make<BoxCollider2D>("Gate");
		gate.size = new Vector2(40, 1);
		gate.gameObject.AddComponent<Rigidbody2D>();
		TriggerCheckAndRespawn respawn = gate.gameObject.AddComponent<TriggerCheckAndRespawn>();
		respawn.comparisonTag = "Background";
		respawn.respawnPosX = 10;
		Transform strip = new GameObject("Strip").transform, cloud = new GameObject("Cloud").transform;
		strip.position = new Vector3(-10, 0, 0);
		cloud.position = new Vector3(-5, 0, 0);
		Make<BoxCollider2D>("Piece", strip).tag = "Background";
		Make<BoxCollider2D>("Puff", cloud).tag = "Cloud";
		// The gate spans x -20 to 20 and y -0.5 to 0.5 and has the rigidbody, so one Step brings
		// both pieces into contact with it; only the Background one acts, moving its parent strip
		// to respawnPosX, 10.
		Host.Step();
		Assert.True(Near(new Vector3(10, 0, 0), strip.localPosition));
		Assert.True(Near(new Vector3(-5, 0, 0), cloud.localPosition));
	}

	[Fact]
	public void PreGenMonsterSendsFourMonstersEachIntervalHeadingWhereTheGeneratorFaces()
	{
		Do("pref didTutorial 1", "scene InGame", "wait 1");
		EZObjectPool pool = Make<EZObjectPool>("MonsterPool");
		pool.Template = GameObject.Find("NormalShurikenPool").GetComponent<EZObjectPool>().Template;
		SingleGenerator generator = Make<SingleGenerator>("Spawner");
		generator.transform.position = new Vector3(0, 5, 0);
		// Turned 90 degrees about z, the generator's up axis points along -x, and the first
		// monster must have moved left from (0,5) with y still 5.
		generator.transform.rotation = Quaternion.Euler(0, 0, 90);
		generator.monsterPool = pool;
		PreGenMonster preGen = generator.gameObject.AddComponent<PreGenMonster>();
		preGen.singleMonsterGen = generator;
		preGen.numOfMonster = 2;
		preGen.interval = 0.5f;
		Host.Run(0.15f);
		Assert.Equal(0, Active(pool));
		Host.Run(0.15f);
		Assert.Equal(4, Active(pool));
		Vector3 first = pool.transform.GetChild(0).position;
		Assert.True(first.x < -0.1f && Mathf.Abs(first.y - 5) < 0.01f);
		Host.Run(0.5f);
		Assert.Equal(8, Active(pool));
	}

	[Fact]
	public void EnemyFiresASpreadEachFourTicksAndDiesAtZeroHealth()
	{
		Make<EZObjectPool>("StatusBars").tag = "EnemyStatusBarPool";
		EZObjectPool shurikens = Make<EZObjectPool>("Shurikens");
		shurikens.Template = new GameObject("Shuriken");
		shurikens.Template.SetActive(false);
		GameObject bars = new GameObject("Bars");
		bars.SetActive(false);
		EnemySliders sliders = bars.AddComponent<EnemySliders>();
		sliders.attackIntervalBar = Bar(bars.transform);
		sliders.healthBar = Bar(bars.transform);
		bars.SetActive(true);
		Enemy enemy = Make<Enemy>("Enemy");
		enemy.shurikenPool = shurikens;
		enemy.enemySliders = sliders;
		enemy.player = new GameObject("Player").transform;
		enemy.player.position = new Vector3(5, 0, 0);

		enemy.onTurnChange();
		List<float> angles = new List<float>();
		// Each z angle is folded into -180 to 180 and rounded: 328 gives (328+180)%360-180 = -32.
		foreach (Transform t in shurikens.transform) angles.Add((float)System.Math.Round((t.eulerAngles.z + 180) % 360 - 180));
		angles.Sort();
		Assert.Equal(new float[] { -32, -24, -16, -8, 0, 0, 8, 16, 24, 32 }, angles);
		for (int i = 0; i < 3; i++) enemy.onTick();
		// Three ticks fill the attack bar a quarter each, to 0.75, and the fourth fires the second
		// volley.
		Assert.Equal(0.75f, sliders.attackIntervalBar.Value, 3);
		Assert.Equal(10, Active(shurikens));
		enemy.onTick();
		Assert.Equal(20, Active(shurikens));
		enemy.lookAtPlayer();
		Assert.True(Near(Vector3.right, enemy.transform.up));
		enemy.onHitted(2);
		Host.Run(2);
		// A hit of 2 eases the health bar to 0.6, as 3 of 5 left would, and 3 more hides both the
		// enemy and the bars.
		Assert.Equal(0.6f, sliders.healthBar.Value, 2);
		enemy.onHitted(3);
		Assert.False(enemy.gameObject.activeSelf || bars.activeSelf);
	}

	[Fact]
	public void SlidersEaseTheBarToTheHealthAndHideIt()
	{
		GameObject go = new GameObject("Sliders");
		go.SetActive(false);
		Sliders sliders = go.AddComponent<Sliders>();
		Slider bar = sliders.healthBar = Bar(go.transform);
		go.SetActive(true);
		sliders.reset();
		// One frame after updateHealth(0.25) the bar is only partway down, between 0.5 and 0.99,
		// so it eases rather than jumps.
		sliders.updateHealth(0.25f);
		Host.Step();
		Assert.InRange(bar.Value, 0.5f, 0.99f);
		Host.Run(2);
		Assert.Equal(0.25f, bar.Value, 2);
		Assert.Equal(0.5f, bar.foreGround.size.x, 2);
		sliders.setVisible(false);
		Assert.True(bar.foreGround.color == Color.clear && bar.backGround.color == Color.clear);
		sliders.setVisible(true);
		Assert.Equal(Color.white, bar.foreGround.color);
	}
}
