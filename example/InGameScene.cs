/*
 * Builds the in-game scene entirely in code: it creates objects, attaches components and links
 * their fields, instead of loading them from a saved scene. InGame drives the build in a set
 * order. It places the stages, builds the object pools with their templates under one Prefabs
 * holder, then the samurai with sword, targeting and skills, the HUD, the touch pad, the
 * GameManager and the windows. Many later steps read fields that earlier steps filled, such as the
 * samurai's targeting system or status. Turn listeners are attached last, once every object they
 * call exists.
 */
using EZObjectPools;
using UnityEngine;
using UnityEngine.EventSystems;

public static partial class Scenes
{
	/// <summary>
	/// The stages: where each enemy and boss stands. The third and fourth hold the bosses.
	/// </summary>
	static EnemyPlacer.Stage[] Stages()
	{
		// Four stages in play order; the first two hold only small enemies with the default boss
		// scale of 1, and the last two hold no enemies and two bosses each at scale 1.5.
		return new[] {
			Stage(1f, new[] { Enemy(EnemyType.SPREAD_NORMAL, 0, -3), Enemy(EnemyType.SPREAD_NORMAL, -4, 2), Enemy(EnemyType.SPREAD_SPEED, 4, 2) }),
			Stage(1f, new[] { Enemy(EnemyType.SPREAD_DOUBLE, -4, 0), Enemy(EnemyType.PATTERN, 9, 4), Enemy(EnemyType.BOMB, 0, 6) }),
			Stage(1.5f, new EnemyPlacer.EnemyPlace[0], Boss(BossType.PATTERN, -4, 4), Boss(BossType.SUMMON, 4, 4)),
			Stage(1.5f, new EnemyPlacer.EnemyPlace[0], Boss(BossType.SWORD_AURA, -4, 4), Boss(BossType.TELEPORT, 4, 4)),
		};
	}

	/// <summary>
	/// Because bosses is a params array, a stage written without bosses still gets an empty array
	/// rather than null.
	/// </summary>
	static EnemyPlacer.Stage Stage(float bossScale, EnemyPlacer.EnemyPlace[] enemies, params EnemyPlacer.BossPlace[] bosses)
	{
		return new EnemyPlacer.Stage { enemyPlace = enemies, bossPlace = bosses, bossScale = bossScale };
	}

	static EnemyPlacer.EnemyPlace Enemy(EnemyType type, float x, float y) { return new EnemyPlacer.EnemyPlace { enemy = type, enemyPos = new Vector2(x, y) }; }
	static EnemyPlacer.BossPlace Boss(BossType type, float x, float y) { return new EnemyPlacer.BossPlace { boss = type, bossPos = new Vector2(x, y) }; }

	/// <summary>
	/// Order matters throughout: the Prefabs holder must exist before Pools, the samurai before
	/// Patterns, Touch before Banner, and Guides before the turn listeners that index into them.
	/// </summary>
	static void InGame()
	{
		// The UI camera is orthographic with size 1; GachaIcon's UIWorldPos below uses it to place
		// the icon.
		GameObject uiCamera = Make("UICamera", null, true, 500, 0);
		Camera ui = Add<Camera>(uiCamera);
		ui.orthographicSize = 1;
		SwordData(Make("SwordItemInfo"));
		CharacterInfo();
		Add<EnemyPlacer>(Make("EnemyPlacer")).place = Stages();
		Add<TimeEffector>(Make("TimeEffector"));
		// The TurnManager is made early because Player and both pattern generators keep a
		// reference to it.
		TurnManager turns = Add<TurnManager>(Make("@TurnManager"));
		GameObject resultObject = Make("ResultCollector");
		// The result component's object carries a tag, so other code can look it up by tag rather
		// than through a field.
		resultObject.tag = "ResultCollector";
		SamuraiResult result = Add<SamuraiResult>(resultObject);
		// Every pool template below is parented under this holder, which is made with Make's false
		// flag.
		Transform prefabs = Make("Prefabs", null, false).transform;
		Pools(prefabs);
		Edges();

		GameObject hud = Make("HUD");
		HitDisplayer hits = HitLabel(hud.transform);
		// Goal is created on its own here, because Banner later puts its GoalLabel under it.
		GameObject goal = Make("Goal", hud.transform);
		Samurai samurai = Player(prefabs, turns, hud.transform);
		// Two generators with identical settings are built, one for ordinary patterns and one for
		// boss patterns; each owns its own easy, normal and hard pools.
		PatternGenerator patterns = Patterns("PatternGenerator", prefabs, samurai.transform, turns);
		PatternGenerator bossPatterns = Patterns("BossPatternGenerator", prefabs, samurai.transform, turns);
		ScoreManager score = Add<ScoreManager>(Make("ScoreManager", hud.transform));
		// The score label gets a QbRollingNumbers and the ScoreManager gets a Saver on the same
		// object, so all score parts sit on the score's own objects.
		score.scoreText = Label(score.transform, "Score", "0");
		score.scoreRolling = Add<QbRollingNumbers>(score.scoreText.gameObject);
		score.saver = Add<Saver>(score.gameObject);
		GameObject icon = Make("GachaIcon", uiCamera.transform);
		icon.tag = "GachaIcon";
		GachaIcon gachaIcon = Add<GachaIcon>(icon);
		gachaIcon.worldPos = Add<UIWorldPos>(icon);
		gachaIcon.worldPos.uiCamera = ui;
		gachaIcon.uiSprite = Sprite(icon.transform, "Icon", false).gameObject;
		FiveLegends(null, null);
		StageTryEvent tryEvent = Add<StageTryEvent>(Make("StageTryEvent"));
		tryEvent.category = "Stage";
		tryEvent.action = "Try";
		tryEvent.label = "stage ";

		// Touch needs samurai.targetingSystem, which Player has already set.
		TouchPanel panel = Touch(samurai);
		GameManager manager = Add<GameManager>(Make("GameManager"));
		manager.touchPanel = panel;
		manager.stageDescripter = Banner(hud.transform, goal.transform, panel.touchPad);
		manager.visualGuides = Guides(hud.transform);
		// Call names the method by a string, so the compiler cannot check it; renaming pauseGame
		// on GameManager would break this binding only at run time.
		Add<AndroidBackKeyHandler>(Make("BackKey")).onPress = Call(manager, "pauseGame");
		Add<EnemyGenerator>(Make("EnemyGenerator"));
		// Windows gets the SamuraiResult so the result window's handler can read it.
		Windows(result);

		// The offer sits on the guide trajectory object that Targeting created under the player's
		// sprite.
		GuideTrajectoryOffer offer = samurai.targetingSystem.guideTrajectory.GetComponent<GuideTrajectoryOffer>();
		// Seven listeners run on each turn change: hit display, both pattern generators, the guide
		// offer, the score, and show on both visual guides; the guides must already be in
		// manager.visualGuides.
		turns.turnListeners = new[] { Call(hits, "onTurnChange"), Call(patterns, "onTurnChanged"), Call(bossPatterns, "onTurnChanged"), Call(offer, "onTurnChange"), Call(score, "increaseSocre"),
			Call(manager.visualGuides[0], "show"), Call(manager.visualGuides[1], "show") };
	}

	/// <summary>The region outside the 26 x 36 map, one box a side.</summary>
	static void Edges()
	{
		// Each row is x, y, width, height. For example, the right box has its centre at x 25.5 and
		// a width of 25, so it spans 13 to 38. Its inner edge is at half of 26, and the top box's
		// inner edge is at 30.5 − 12.5 = 18, half of 36. The 100-long sides make the boxes overlap
		// at the corners.
		float[,] sides = { { 25.5f, 0, 25, 100 }, { -25.5f, 0, 25, 100 }, { 0, 30.5f, 100, 25 }, { 0, -30.5f, 100, 25 } };
		for (int i = 0; i < 4; i++)
		{
			GameObject edge = Make("MapEdge" + i, null, true, sides[i, 0], sides[i, 1]);
			Add<BoxCollider2D>(edge).size = new Vector2(sides[i, 2], sides[i, 3]);
			Add<MapEdge>(edge);
		}
	}

	// ---- the samurai ----

	static Samurai Player(Transform prefabs, TurnManager turns, Transform hud)
	{
		// The player starts at (0, −8), inside the lower half of the 26 x 36 map.
		GameObject player = Make("Player", null, true, 0, -8);
		player.tag = "Player";
		player.layer = playerLayer;
		// Samurai is added before Targeting runs, because Targeting fetches it with GetComponent.
		Samurai samurai = Add<Samurai>(player);
		samurai.turnManager = turns;
		Add<Move>(player);
		Add<Rigidbody2D>(player);
		Add<BoxCollider2D>(player).size = new Vector2(1, 1);

		GameObject body = Make("PlayerSprite", player.transform);
		Add<SpriteRenderer>(body);
		samurai.animator = Add<Animator>(body);

		Sword sword = Add<Sword>(Make("Sword", player.transform));
		samurai.sword = sword;
		SpriteRenderer swordSprite = Add<SpriteRenderer>(sword.gameObject);
		Add<BoxCollider2D>(sword.gameObject).size = new Vector2(0.3f, 1.5f);
		sword.gameObject.layer = playerLayer;
		sword.rotationAnim = Tween<TweenRotation>(sword.gameObject, 0.15f);
		sword.samuraiTrans = player.transform;
		// There is one normal sprite for each entry in SwordNames, loaded as the art named "sword"
		// followed by its index.
		sword.normalSprite = new Sprite[SwordNames.Length];
		for (int i = 0; i < SwordNames.Length; i++) sword.normalSprite[i] = Art("sword" + i);
		sword.attackPassive = Make("AttackPassive", sword.transform, false);
		sword.healthPassive = Make("HealthPassive", sword.transform, false);

		// The sprite's transform is passed so that the sword trajectory and guide trajectory
		// objects are children of the sprite, not of the player root.
		TargetingSystem targeting = Targeting(player, body.transform, sword);
		samurai.targetingSystem = targeting;
		samurai.swordTrajectory = targeting.swordTrajectory.GetComponent<SwordTrajectory>();

		GameObject shield = Make("Sheild", player.transform);
		samurai.sheild = Add<Sheild>(shield);
		samurai.sheild.sheildEffect = Make("SheildEffect", shield.transform, false);

		GameObject slow = Make("SlowMotionZone", player.transform);
		slow.layer = playerLayer;
		// The slow-motion zone is a circle of radius 2.5 on the player layer, and it moves with
		// the player as its child.
		Add<CircleCollider2D>(slow).radius = 2.5f;
		samurai.slowMotionMaker = Add<SlowMotionMaker>(slow);
		samurai.slowMotionMaker.playerAnimator = samurai.animator;
		samurai.slowMotionMaker.uiAnim = Label(hud, "SlowMotion", "SLOW").gameObject;
		samurai.slowMotionMaker.uiAnim.SetActive(false);

		samurai.cameraShaker = Add<AnimationCameraShaker>(body);
		samurai.cameraShaker.winParticle = Make("WinParticle", player.transform, false);
		GameObject endWind = Make("EndWind", player.transform, false);
		// The end wind reuses Hurt with a radius of 20, larger than the map's half-width of 13;
		// isEndWind marks it apart from the skill effects that also use EndWind.
		Hurt(endWind, sword, 20).isEndWind = true;
		samurai.cameraShaker.endWind = endWind;

		// Status runs after Targeting because it hangs the two guide trajectories under
		// targeting.guideTrajectory.
		samurai.samuraiStatus = Status(hud, sword, swordSprite, samurai.sheild, targeting);
		sword.samuraiStatus = samurai.samuraiStatus;
		// Skills comes last because the Sunwukong and Hattori skills read samurai.samuraiStatus,
		// which the line above assigns.
		sword.skills = Skills(player.transform, samurai, sword, targeting);
		return samurai;
	}

	static TargetingSystem Targeting(GameObject player, Transform body, Sword sword)
	{
		GameObject go = Make("TargetingSystem");
		go.tag = "TargetingSystem";
		TargetingSystem targeting = Add<TargetingSystem>(go);
		targeting.player = player.GetComponent<Samurai>();
		targeting.playerSpriteTrans = body;
		targeting.sword = sword;
		targeting.swordTrans = sword.transform;
		targeting.baldoEffectTrans = Make("BaldoEffect", player.transform).transform;

		GameObject line = Make("GuideLine", go.transform);
		targeting.guideLine = Add<LineRender>(line);
		targeting.guideLine.line = Add<SpriteRenderer>(line);
		// The guide line's renderer starts disabled.
		targeting.guideLine.line.enabled = false;

		targeting.guidePlayer = Make("GuidePlayer", go.transform, false);
		Add<SpriteRenderer>(targeting.guidePlayer);
		GameObject maxLength = Make("MaxLength", targeting.guidePlayer.transform);
		Add<SpriteRenderer>(maxLength);
		// MaxLength fades with a 0.3-second alpha tween starting from 0.3.
		Tween<TweenAlpha>(maxLength, 0.3f).from = 0.3f;
		Add<TargetingEventReceiver>(maxLength);

		GameObject trajectory = Make("SwordTrajectory", body);
		trajectory.layer = playerLayer;
		BoxCollider2D reach = Add<BoxCollider2D>(trajectory);
		reach.size = new Vector2(1.2f, 1.6f);
		// With size 1.6 and offset −0.8, the reach box runs from 0 down to −1.6 in the sprite's
		// local space, so it covers only the area below the sprite.
		reach.offset = new Vector2(0, -0.8f);
		SwordTrajectory swordTrajectory = Add<SwordTrajectory>(trajectory);
		swordTrajectory.sword = sword;
		targeting.swordTrajectory = trajectory;

		GameObject guide = Make("GuideTrajectory", body);
		targeting.guideTrajectory = guide;
		GuideTrajectoryOffer offer = Add<GuideTrajectoryOffer>(guide);
		// The two arrays of 21 arcs line up index by index. Each pair shares the name "Arc" plus
		// i, but they sit under different parents. The guide arcs' renderers also go into
		// offer.sprites at the same index.
		swordTrajectory.trajectory = new GameObject[21];
		swordTrajectory.guideTrajectory = new GameObject[21];
		offer.sprites = new SpriteRenderer[21];
		for (int i = 0; i < 21; i++)
		{
			swordTrajectory.trajectory[i] = Make("Arc" + i, trajectory.transform, false);
			Add<SpriteRenderer>(swordTrajectory.trajectory[i]);
			swordTrajectory.guideTrajectory[i] = Make("Arc" + i, guide.transform, false);
			offer.sprites[i] = Add<SpriteRenderer>(swordTrajectory.guideTrajectory[i]);
		}
		return targeting;
	}

	static SamuraiStatus Status(Transform hud, Sword sword, SpriteRenderer swordSprite, Sheild shield, TargetingSystem targeting)
	{
		GameObject go = Make("SamuraiStatus", hud);
		SamuraiStatus status = Add<SamuraiStatus>(go);
		status.healthLabel = Label(go.transform, "HpLabel");
		status.healthBar = Add<UISlider>(Make("HealthBar", go.transform));
		status.animHealthBar = Tween<TweenAlpha>(status.healthBar.gameObject, 0.2f);
		status.skillBar = Add<UISlider>(Make("SkillBar", go.transform));
		status.skillBarSprite = Add<UISprite>(status.skillBar.gameObject);
		status.skillChargeEffect = Make("SkillCharge", go.transform, false);
		status.skillChargeAnim = Tween<TweenAlpha>(status.skillChargeEffect, 0.5f);
		status.skillChargeSwordAnim = Tween<TweenColor>(sword.gameObject, 0.5f);
		status.swordSprite = swordSprite;
		status.lightning = Label(go.transform, "SkillReady", "SKILL READY").gameObject;
		status.lightning.SetActive(false);
		status.sheild = shield;
		status.sunwukongTrajectory = Trajectory<SunwukongTrajectory>(targeting.guideTrajectory.transform, "SunwukongGuide");
		status.hanzoTrajectory = Trajectory<HattoriTrajectory>(targeting.guideTrajectory.transform, "HanzoGuide");
		// The status ticks every 0.1 seconds into status.onTick, and startOnAwake is set; the
		// enemies' tickers do not set it.
		TimeTicker ticker = Add<TimeTicker>(go);
		ticker.TickInterval = 0.1f;
		ticker.startOnAwake = true;
		ticker.onTick = new[] { Event(status.onTick) };
		return status;
	}

	/// <summary>A skill's own trajectory: the daily one, and the one shown while the skill is on.</summary>
	static T Trajectory<T>(Transform parent, string name) where T : MonoBehaviour
	{
		// The same helper makes both the guide copies under the guide trajectory and the skill
		// copies under the sword trajectory, so four such objects exist in all.
		GameObject go = Make(name, parent);
		T trajectory = Add<T>(go);
		GameObject daily = Make("Daily", go.transform);
		// Daily is made without the false flag and Skill with it, matching "daily" and "shown
		// while the skill is on".
		GameObject skill = Make("Skill", go.transform, false);
		// Only these two types get daily and skill linked; any other T receives the two children
		// with no references to them.
		if (trajectory is SunwukongTrajectory s) { s.daily = daily; s.skill = skill; }
		if (trajectory is HattoriTrajectory h) { h.daily = daily; h.skill = skill; }
		return trajectory;
	}

	/// <summary>The twelve skill objects in Sword.useSkill's order; each ends when its effect has played.</summary>
	static GameObject[] Skills(Transform player, Samurai samurai, Sword sword, TargetingSystem targeting)
	{
		Animator animator = samurai.animator;
		SunwukongTrajectory sunwukong = Trajectory<SunwukongTrajectory>(targeting.swordTrajectory.transform, "SunwukongTrajectory");
		HattoriTrajectory hanzo = Trajectory<HattoriTrajectory>(targeting.swordTrajectory.transform, "HanzoTrajectory");
		GameObject[] skills = new GameObject[12];
		// Each call passes a delay and a length that add up to the tween time before endSkill. A
		// radius above 0 gives the skill object its own circle collider. For example, FireSkill
		// runs 0.1 + 1.0 = 1.1 seconds with radius 4.
		skills[0] = Skill<FireSkill>(player, "FireSkill", 0.1f, 1.0f, 4, s => s.sword = sword);
		// Aqua and Shuriken pass a radius of 0, so they get no collider of their own; instead
		// their Effect child becomes a damaging EndWind of radius 5.
		skills[1] = Skill<Skill>(player, "AquaSkill", 0.1f, 1.0f, 0, s => Hurt(s.skill, sword, 5));
		skills[2] = Skill<LightSkill>(player, "LightSkill", 0.1f, 1.0f, 4, s => s.sword = sword);
		skills[3] = Skill<DarkSkill>(player, "DarkSkill", 0.1f, 1.0f, 4, s => s.sword = sword);
		skills[4] = Skill<PinkySkill>(player, "PinkySkill", 0.1f, 1.0f, 0, s => s.player = samurai);
		skills[5] = Skill<Skill>(player, "ShurikenSkill", 0.1f, 1.0f, 0, s => Hurt(s.skill, sword, 5));
		skills[6] = Skill<GhostSkill>(player, "GhostSkill", 0.1f, 1.0f, 0, s => s.samurai = samurai);
		skills[7] = Skill<WindSkill>(player, "WindSkill", 0.1f, 1.0f, 6, null);
		skills[8] = Skill<SunwukongSkill>(player, "SunwukongSkill", 0.05f, 1.0f, 0, s => { s.samurai = samurai; s.trajectory = sunwukong; s.guide = samurai.samuraiStatus.sunwukongTrajectory; });
		skills[9] = Skill<SainSkill>(player, "SainSkill", 0.05f, 1.0f, 0, s => s.samurai = samurai);
		// YingYang runs 0.3 + 2.0 = 2.3 seconds with radius 5, and it adds its own SkillTwo,
		// HitAnim and Blink children under the skill object.
		skills[10] = Skill<YingYangSkill>(player, "YingYangSkill", 0.3f, 2.0f, 5, s => {
			s.sword = sword; s.player = samurai; s.playerAnimator = animator;
			s.skillTwo = Make("SkillTwo", s.transform, false); s.hitAnim = Make("HitAnim", s.transform, false); s.blinkAnim = Make("Blink", s.transform, false); });
		// Hattori runs 0.05 + 2.5 = 2.55 seconds and, like Sunwukong, is linked to both the
		// sword-side trajectory and the status-side guide of its type.
		skills[11] = Skill<HattoriSkill>(player, "HattoriSkill", 0.05f, 2.5f, 5, s => {
			s.sword = sword; s.player = samurai; s.playerAnimator = animator; s.trajectory = hanzo; s.guide = samurai.samuraiStatus.hanzoTrajectory;
			s.skillTwo = Make("SkillTwo", s.transform, false); s.hitAnim = Make("HitAnim", s.transform, false); s.blinkAnim = Make("Blink", s.transform, false); });
		return skills;
	}

	/// <summary>An effect that does the sword's damage to whatever it touches within the radius.</summary>
	static EndWind Hurt(GameObject effect, Sword sword, float radius)
	{
		// The effect goes on the player layer, the same layer as the sword and the player.
		effect.layer = playerLayer;
		Add<CircleCollider2D>(effect).radius = radius;
		EndWind wind = Add<EndWind>(effect);
		wind.sword = sword;
		return wind;
	}

	/// <summary>
	/// The skill object itself is made with the false flag under the player.
	/// </summary>
	static GameObject Skill<T>(Transform player, string name, float delay, float length, float radius, System.Action<T> init) where T : Skill
	{
		GameObject go = Make(name, player, false);
		go.layer = playerLayer;
		T skill = Add<T>(go);
		skill.skillDelay = delay;
		// The sound is keyed by the object's name, so each name must match a sound entry.
		skill.sound = name;
		skill.skill = Make("Effect", go.transform, false);
		// The letter text drops every "Skill" from the name and upper-cases the rest. For example,
		// "YingYangSkill" becomes "YINGYANG!".
		skill.letter = Label(go.transform, "Letter", name.Replace("Skill", "").ToUpper() + "!").gameObject;
		skill.letter.SetActive(false);
		if (radius > 0) Add<CircleCollider2D>(go).radius = radius;
		// The tween lasts delay + length and calls endSkill when it finishes; TweenReset is added
		// next to this tween.
		Tween<TweenAlpha>(go, delay + length, true, Call(skill, "endSkill"));
		Add<TweenReset>(go);
		// init runs last, so it can overwrite anything set above.
		if (init != null) init(skill);
		return go;
	}

	static TouchPanel Touch(Samurai samurai)
	{
		// These are uGUI objects, so each is created with a RectTransform; SetParent with false
		// keeps their local layout instead of world positions.
		GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
		Add<Canvas>(canvas).renderMode = RenderMode.ScreenSpaceOverlay;
		GameObject panelObject = new GameObject("TouchPanel", typeof(RectTransform));
		panelObject.transform.SetParent(canvas.transform, false);
		TouchPanel panel = Add<TouchPanel>(panelObject);
		GameObject padObject = new GameObject("TouchPad", typeof(RectTransform));
		padObject.transform.SetParent(panelObject.transform, false);
		foreach (string circle in new[] { "CenterCircle", "OutCircle" })
		{
			GameObject image = new GameObject(circle, typeof(RectTransform));
			image.transform.SetParent(padObject.transform, false);
			Add<UnityEngine.UI.Image>(image);
		}
		// TouchPad is added only after its two circle images exist as children.
		TouchPad pad = Add<TouchPad>(padObject);
		pad.player = samurai;
		pad.targetingSystem = samurai.targetingSystem;
		// The panel and the samurai hold the same TouchPad instance.
		panel.touchPad = pad;
		samurai.touchPad = pad;
		return panel;
	}

	// ---- the HUD ----

	static HitDisplayer HitLabel(Transform hud)
	{
		GameObject go = Make("HitLabel", hud);
		// Tagged so it can be found by tag; the displayer is also a turn listener in InGame.
		go.tag = "HitLabel";
		HitDisplayer hits = Add<HitDisplayer>(go);
		hits.displayGo = Make("HitDisplay", go.transform, false);
		hits.displayTrans = hits.displayGo.transform;
		hits.sprite = Sprite(hits.displayTrans, "Background");
		hits.label = Label(hits.displayTrans, "Hits");
		// An 0.8-second scale tween that calls onAnimEnd when done.
		hits.labelAnim = Tween<TweenScale>(hits.displayGo, 0.8f, true, Call(hits, "onAnimEnd"));
		Add<TweenReset>(hits.displayGo);
		return hits;
	}

	static StageDescripter Banner(Transform hud, Transform goal, TouchPad pad)
	{
		GameObject go = Make("StageBanner", hud);
		StageDescripter banner = Add<StageDescripter>(go);
		banner.touchPad = pad;
		banner.des = Make("Description", go.transform, false);
		banner.stageDesLabel = Label(banner.des.transform, "StageKind");
		banner.stageLabel = Label(banner.des.transform, "StageNumber");
		banner.sub = Make("Goal", go.transform, false);
		banner.goalAnimLabel = Label(banner.sub.transform, "GoalAnim");
		banner.goalLabel = Label(goal, "GoalLabel");
		// The description fades in from alpha 0 over 1.2 seconds, then calls the banner's
		// onAnimEnd.
		Tween<TweenAlpha>(banner.des, 1.2f, true, Call(banner, "onAnimEnd")).from = 0;
		Add<TweenReset>(banner.des);
		return banner;
	}

	/// <summary>Two guides in a row, hidden at first and each tapped away; the next one shows once a turn ends.</summary>
	static VisualGuide[] Guides(Transform hud)
	{
		VisualGuide aim = Add<VisualGuide>(Make("AimGuide", hud));
		Label(aim.transform, "Message", "Drag back from the samurai, release to slash");
		VisualGuide shuriken = Add<VisualGuide>(Make("ShurikenGuide", hud));
		Label(shuriken.transform, "Message", "Slash the shurikens before they reach you");
		// Both guides share one pref name; only the second gets sequence 1, and the first keeps
		// the component's default.
		aim.prefName = shuriken.prefName = "visualGuide";
		shuriken.sequence = 1;
		return new[] { aim, shuriken };
	}

	// ---- windows ----

	static void Windows(SamuraiResult result)
	{
		GameObject go = Make("WindowManager");
		WindowManager windows = Add<WindowManager>(go);

		// Each window is a child of the WindowManager and made with the false flag; the manager
		// holds them through its fields.
		windows.tutorialWindow = Make("TutorialWindow", go.transform, false);
		Add<TutorialEventHandler>(windows.tutorialWindow);
		Label(windows.tutorialWindow.transform, "Message", "Drag back from the samurai to aim, release to dash and slash");

		windows.continueWindow = Make("ContinueWindow", go.transform, false);
		Add<ContinueEventHandler>(windows.continueWindow);
		// The continue window carries two handlers on one object.
		Add<OneMoreChanceEventHandler>(windows.continueWindow);
		Label(windows.continueWindow.transform, "Message", "ONE MORE CHANCE?");

		windows.pauseWindow = Make("PauseWindow", go.transform, false);
		PauseEventHandler pause = Add<PauseEventHandler>(windows.pauseWindow);
		Label(windows.pauseWindow.transform, "Message", "PAUSED");
		pause.bgm = Sprite(windows.pauseWindow.transform, "BgmButton");
		pause.effect = Sprite(windows.pauseWindow.transform, "EffectButton");
		// These are sprite names, not objects, so they must match names in the sprite atlas the
		// handler uses.
		pause.bgmOnSpriteName = "bgm_on";
		pause.bgmOffSpriteName = "bgm_off";
		pause.soundOnSpriteName = "sound_on";
		pause.soundOffSpriteName = "sound_off";

		windows.resultWindow = Make("ResultWindow", go.transform, false);
		CommonResultEventHandler resultHandler = Add<CommonResultEventHandler>(windows.resultWindow);
		resultHandler.result = result;
		// Sets the handler's reportLeaderBoardId to "coin".
		resultHandler.reportLeaderBoardId = "coin";
		resultHandler.rewardAnim = Label(windows.resultWindow.transform, "Reward", "BONUS!").gameObject;
		resultHandler.rewardAnim.SetActive(false);
		resultHandler.adsButton = Button(windows.resultWindow.transform, "AdsButton", "WATCH AD");
		resultHandler.scoreLabelRolling = Label(windows.resultWindow.transform, "ResultScore");
		resultHandler.bestScoreLabel = Label(windows.resultWindow.transform, "BestScore");
		resultHandler.currentCoinLabel = Label(windows.resultWindow.transform, "ResultCoins");

		windows.creditWindow = Make("CreditWindow", go.transform, false);
		Add<CreditEventHandler>(windows.creditWindow);
		Label(windows.creditWindow.transform, "Message", "Thanks for playing");

		windows.gachaWindow = Make("GachaWindow", go.transform, false);
		GachaContent gacha = Add<GachaContent>(windows.gachaWindow);
		Transform g = windows.gachaWindow.transform;
		// The result and credit windows must already exist here, since the gacha content keeps
		// references to both.
		gacha.resultContent = windows.resultWindow;
		gacha.credit = windows.creditWindow;
		gacha.swordSprite = Sprite(g, "Sword");
		Tween<TweenRotation>(gacha.swordSprite.gameObject, 0.5f);
		gacha.swordSpiteBlur = Make("SwordBlur", g);
		gacha.swordName = Label(g, "SwordName");
		gacha.swordLength = Label(g, "SwordLength");
		gacha.swordDegree = Label(g, "SwordDegree");
		gacha.swordDescription = Label(g, "SwordDescription");
		gacha.AdsButton = Button(g, "AdsButton", "WATCH AD TO OPEN").gameObject;
		gacha.gachaButton = Button(g, "GachaButton", "OPEN THE BOX").gameObject;
		gacha.clearXButton = Button(g, "ClearXButton", "X").gameObject;
		gacha.failXButton = Button(g, "FailXButton", "X").gameObject;
		gacha.textBaloon = Label(g, "TextBaloon", "Watch an ad to open the box!").gameObject;
		gacha.blinkAnim = Make("Blink", g, false);
		Tween<TweenAlpha>(gacha.blinkAnim, 0.3f);
		gacha.questionMark = Label(g, "QuestionMark", "?").gameObject;
		gacha.banjjack = Make("Sparkle", g, false);
		GameObject box = Make("GachaBox", g);
		// The box moves to (0, 100, 0) over 0.5 seconds and then calls onBoxAnimEnd; it also has
		// alpha and scale tweens and a sprite animation.
		gacha.gachaBoxAnim = Tween<TweenPosition>(box, 0.5f, false, Call(gacha, "onBoxAnimEnd"));
		gacha.gachaBoxAnim.to = new Vector3(0, 100, 0);
		Tween<TweenAlpha>(box, 0.3f);
		Tween<TweenScale>(box, 0.3f);
		gacha.gachaBoxOpenAnim = Add<UISpriteAnimation>(box);
	}

	// ---- pools and what they hold ----

	static void Pools(Transform prefabs)
	{
		// Each Pool call takes a parent, a pool name and a template built under the Prefabs
		// holder.
		GameObject container = Make("@PoolContainer");
		Add<PoolContainer>(container);
		Transform c = container.transform;
		// The three spreaders differ only in name and shuriken type; note that the "Double" one
		// fires TANK shurikens.
		Pool(c, "NormalEnemyPool", Spreader(prefabs, "NormalEnemy", MonsterType.NORMAL));
		Pool(c, "SpeedEnemyPool", Spreader(prefabs, "SpeedEnemy", MonsterType.SPEED));
		Pool(c, "DoubleEnemyPool", Spreader(prefabs, "DoubleEnemy", MonsterType.TANK));
		Pool(c, "NormalTrackingEnemyPool", EnemyPrefab<PatternEnemy>(prefabs, "PatternEnemy", false, (e, body) => e.shurikenType = MonsterType.NORMAL));
		// The bomb moves without heading to its target, and its Explosion child is a radius-3
		// circle on the collision layer that carries an EnemyTrajectory.
		Pool(c, "BombEnemyPool", EnemyPrefab<BombEnemy>(prefabs, "BombEnemy", false, (e, body) => {
			e.move = Add<Move>(body);
			e.move.headToTarget = false;
			e.explosion = Make("Explosion", body.transform);
			e.explosion.layer = collisionLayer;
			Add<CircleCollider2D>(e.explosion).radius = 3;
			Add<EnemyTrajectory>(e.explosion); }));
		Pool(c, "PatternBossEnemy", EnemyPrefab<PatternBossEnemy>(prefabs, "PatternBoss", true, (e, body) => e.shurikenType = MonsterType.TANK));
		Pool(c, "SummonerEnemyPool", EnemyPrefab<SummonerEnemy>(prefabs, "SummonerBoss", true, (e, body) => e.warning = Warning(body)));
		Pool(c, "SwordAuraEnemyPool", EnemyPrefab<SwordAuraEnemy>(prefabs, "SwordAuraBoss", true, (e, body) => e.warning = Warning(body)));
		Pool(c, "TeleportEnemyPool", EnemyPrefab<TeleportEnemy>(prefabs, "TeleportBoss", true, (e, body) => {
			e.warning = Warning(body);
			e.trajectory = Make("Trajectory", body.transform, false);
			e.trajectory.layer = collisionLayer;
			// The slash box of 1.5 x 6 with offset (0, 3) spans from 0 to 6 above the body. Its
			// 0.5-second alpha tween ends the attack by calling onAttackEnd.
			BoxCollider2D slash = Add<BoxCollider2D>(e.trajectory);
			slash.size = new Vector2(1.5f, 6);
			slash.offset = new Vector2(0, 3);
			e.enemyTrajectory = Add<EnemyTrajectory>(e.trajectory);
			Tween<TweenAlpha>(e.trajectory, 0.5f, true, Call(e, "onAttackEnd"));
			Add<TweenReset>(e.trajectory); }));

		Pool(c, "NormalShurikenPool", Shuriken<Monster>(prefabs, "NormalShuriken", MonsterType.NORMAL));
		Pool(c, "SpeedShurikenPool", Shuriken<FastMonster>(prefabs, "SpeedShuriken", MonsterType.SPEED));
		Pool(c, "TankShurikenPool", Shuriken<TankMonster>(prefabs, "TankShuriken", MonsterType.TANK));
		Pool(c, "BeastPool", Beast(prefabs));
		Pool(c, "SwordAuraPool", Aura(prefabs));

		GameObject pointer = Make("GuidePointer", prefabs, false);
		Add<SpriteRenderer>(pointer);
		GuidePointer guide = Add<GuidePointer>(pointer);
		guide.topPadding = guide.bottomPadding = guide.leftPadding = guide.rightPadding = 1;
		Pool(c, "EnemyGuidePointerPool", pointer);

		GameObject number = Make("DamageLabel", prefabs, false);
		Add<TextMesh>(number);
		Add<MeshRenderer>(number);
		Tween<TweenPosition>(number, 0.8f, true);
		DamageLabel damage = Add<DamageLabel>(number);
		damage.defaultFontSize = 40;
		damage.deltaPos = new Vector3(0, 1, 0);
		// One pivot at a value of 150 switches to an orange-yellow colour and font size 50,
		// against the default of 40.
		damage.pivots = new[] { new DamageLabel.Pivot { ChangeValue = 150, color = new Color(1, 0.8f, 0), fontSize = 50 } };
		FadeAndHide(number, 0.5f, 0.3f);
		Pool(c, "DamageLabelPool", number);

		Pool(c, "ItemPool", Coin(prefabs, "Coin"));
		Pool(c, "GachaItemPool", Coin(prefabs, "GachaItem"));

		GameObject spark = Make("Spark", prefabs, false);
		Add<SpriteRenderer>(spark);
		FadeAndHide(spark, 0, 0.3f);
		// Unlike the pools above, the spark and death-piece pools get no container parent and are
		// tagged instead.
		Pool(null, "SparkMaker", spark).gameObject.tag = "SparkMaker";

		GameObject piece = Make("TankerFirstDead", prefabs, false);
		Add<SpriteRenderer>(piece);
		TankerFirstDead first = Add<TankerFirstDead>(piece);
		first.move = Add<Move>(piece);
		// The spinning is done by a child object, so the piece's own Move and the rotation do not
		// share a transform.
		first.rotateAnim = Add<RotateAnim>(Make("Spin", piece.transform));
		Pool(null, "DeadAnimPool", piece).gameObject.tag = "DeadAnimPool";
	}

	static GameObject Warning(GameObject body)
	{
		GameObject warning = Make("Warning", body.transform, false);
		Label(warning.transform, "Mark", "!");
		return warning;
	}

	/// <summary>An enemy: a holder, its body (the enemy itself) and its bars.</summary>
	static GameObject EnemyPrefab<T>(Transform prefabs, string name, bool isBoss, System.Action<T, GameObject> init) where T : EnemyBase
	{
		// The root is only a holder; the enemy component, tag, layer and collider are all on the
		// Body child.
		GameObject root = Make(name, prefabs, false);
		GameObject body = Make("Body", root.transform);
		body.tag = "Enemy";
		body.layer = collisionLayer;
		Add<SpriteRenderer>(body);
		Add<Animator>(body);
		// The body fades from alpha 0.3 over 0.2 seconds.
		Tween<TweenAlpha>(body, 0.2f).from = 0.3f;
		Add<BoxCollider2D>(body).size = new Vector2(1.5f, 1.5f);
		T enemy = Add<T>(body);
		enemy.isBoss = isBoss;
		enemy.normalPointer = Art("pointer");
		enemy.bossPointer = Art("boss_pointer");
		TimeTicker ticker = Add<TimeTicker>(body);
		ticker.TickInterval = 0.1f;
		// The enemy ticks every 0.1 seconds into its onTick.
		ticker.onTick = new[] { Event(enemy.onTick) };
		// The bars hang from the root, not the body, so effects applied to the body's transform do
		// not move them.
		enemy.enemySliders = Sliders(root.transform);
		// init runs after everything above, so per-type setup sees a complete enemy.
		init(enemy, body);
		return root;
	}

	static GameObject Spreader(Transform prefabs, string name, MonsterType shuriken)
	{
		return EnemyPrefab<NormalEnemy>(prefabs, name, false, (e, body) => { e.shurikenType = shuriken; e.warning = Warning(body); });
	}

	/// <summary>The attack interval and health bars under an enemy.</summary>
	static EnemySliders Sliders(Transform parent)
	{
		// The bars sit 1.2 below the root, and the health bar is 0.3 lower still, so it ends up at
		// −1.5.
		GameObject bars = Make("Bars", parent, true, 0, -1.2f);
		EnemySliders sliders = Add<EnemySliders>(bars);
		sliders.attackIntervalBar = Bar(bars.transform, "AttackBar", 0);
		sliders.healthBar = Bar(bars.transform, "HealthBar", -0.3f);
		return sliders;
	}

	static Slider Bar(Transform parent, string name, float y)
	{
		GameObject go = Make(name, parent, true, 0, y);
		Slider bar = Add<Slider>(go);
		bar.backGround = Add<SpriteRenderer>(Make("Back", go.transform));
		bar.foreGround = Add<SpriteRenderer>(Make("Fore", go.transform));
		// The foreground's 1.5 width matches the 1.5 enemy body collider.
		bar.foreGround.size = new Vector2(1.5f, 0.2f);
		return bar;
	}

	static T Flier<T>(GameObject go, MonsterType type) where T : Monster
	{
		// Used both for the free shuriken templates and for each member of a group, so every flier
		// gets the same tag, movement and collider.
		go.tag = "Monster";
		SpriteRenderer sprite = Add<SpriteRenderer>(go);
		// The flier's Move has affectByTimeEffector set, as does the sword aura's.
		Add<Move>(go).affectByTimeEffector = true;
		Add<Rigidbody2D>(go);
		Add<CircleCollider2D>(go).radius = 0.4f;
		T monster = Add<T>(go);
		monster.type = type;
		monster.sprite = sprite;
		Add<RotateAnim>(Make("Spin", go.transform));
		// Only TankMonster gets the double and single life sprites.
		if (monster is TankMonster tank)
		{
			tank.doubleLife = Art("tank_double");
			tank.singleLife = Art("tank_single");
		}
		return monster;
	}

	static GameObject Shuriken<T>(Transform prefabs, string name, MonsterType type) where T : Monster
	{
		GameObject go = Make(name, prefabs, false);
		Flier<T>(go, type);
		return go;
	}

	static GameObject Beast(Transform prefabs)
	{
		GameObject go = Make("Beast", prefabs, false);
		Add<Move>(go);
		Add<Rigidbody2D>(go);
		Beast beast = Add<Beast>(go);
		beast.type = MonsterType.TRACKING_NORMAL;
		beast.animator = Add<Animator>(go);
		// Unlike EnemyPrefab, the Beast keeps its script, Move and Rigidbody2D on the root, with
		// only the collider, tag and layer on the BeastBody child.
		GameObject body = Make("BeastBody", go.transform);
		body.tag = "Beast";
		body.layer = collisionLayer;
		beast.sprite = Add<SpriteRenderer>(body);
		Add<BoxCollider2D>(body).size = new Vector2(1.5f, 1.5f);
		Tween<TweenAlpha>(body, 0.2f).from = 0.3f;
		beast.enemySliders = Sliders(go.transform);
		return go;
	}

	static GameObject Aura(Transform prefabs)
	{
		GameObject go = Make("SwordAura", prefabs, false);
		go.layer = collisionLayer;
		Add<SpriteRenderer>(go);
		Move move = Add<Move>(go);
		// The aura moves at speed 12 and is slowed by the TimeEffector.
		move.speed = 12;
		move.affectByTimeEffector = true;
		Add<Tanlib.XScaleTween>(go);
		Add<Rigidbody2D>(go);
		Add<BoxCollider2D>(go).size = new Vector2(2, 0.5f);
		Add<SwordAura>(go);
		return go;
	}

	/// <summary>
	/// A dropped coin (or gacha box): it jumps out, drifts, then fades. The gacha box flies to the
	/// gacha icon instead of fading.
	/// </summary>
	static GameObject Coin(Transform prefabs, string name)
	{
		GameObject go = Make(name, prefabs, false);
		GameObject jump = Make("Jump", go.transform);
		GameObject sprite = Make("Sprite", jump.transform);
		Add<SpriteRenderer>(sprite);
		// Only two names reach here: "Coin" gets a plain Item and any other name gets a GachaItem.
		Item item = name == "Coin" ? Add<Item>(go) : Add<GachaItem>(go);
		// Two position tweens run together: genTween2 moves the root in world space, while
		// genTween moves the Jump child and calls onGenAnimEnd.
		item.genTween2 = Tween<TweenPosition>(go, 0.6f, true);
		item.genTween2.worldSpace = true;
		Add<TweenReset>(go);
		item.genTween = Tween<TweenPosition>(jump, 0.6f, true, Call(item, "onGenAnimEnd"));
		TweenReseter jumpReset = Add<TweenReseter>(jump);
		// The reseter on Jump lists only genTween; the root's tween is reset by the TweenReset
		// above.
		jumpReset.tweens = new UITweener[] { item.genTween };
		item.disappearTween = Tween<TweenAlpha>(sprite, 0.4f, false, Call(item, "onDisappearAnimEnd"));
		((TweenAlpha)item.disappearTween).to = 0;
		// The gacha box adds its own 0.6-second move, which calls onDisappearAnim, and a scale
		// down to half on the Jump child.
		if (item is GachaItem box)
		{
			box.moveAnim = Tween<TweenPosition>(jump, 0.6f, false, Call(box, "onDisappearAnim"));
			box.moveScaleAnim = Tween<TweenScale>(jump, 0.6f);
			box.moveScaleAnim.to = new Vector3(0.5f, 0.5f, 1);
		}
		return go;
	}

	/// <summary>A generator of warned monster groups: easy, normal and hard pools.</summary>
	static PatternGenerator Patterns(string name, Transform prefabs, Transform player, TurnManager turns)
	{
		GameObject go = Make(name);
		PatternGenerator generator = Add<PatternGenerator>(go);
		generator.playerTrans = player;
		generator.turnManager = turns;
		// One group spawns per turn. The weights 60, 30 and 10 add up to 100, so they read as the
		// easy, normal and hard percentages.
		generator.genPerTurn = 1;
		generator.easyProb = 60;
		generator.normalProb = 30;
		generator.hardProb = 10;
		// Each difficulty has exactly one pool, parented under this generator rather than the
		// shared pool container.
		generator.easyGroupPools = new[] { Pool(go.transform, "Easy", Group<GroupMonster>(prefabs, "EasyGroup", MonsterType.TRACKING_NORMAL)) };
		generator.normalGroupPools = new[] { Pool(go.transform, "Normal", Group<GroupFastMonster>(prefabs, "NormalGroup", MonsterType.TRACKING_SPEED)) };
		generator.hardGroupPools = new[] { Pool(go.transform, "Hard", Group<GroupTankMonster>(prefabs, "HardGroup", MonsterType.TRACKING_TANK)) };
		return generator;
	}

	static GameObject Group<T>(Transform prefabs, string name, MonsterType type) where T : Monster
	{
		GameObject go = Make(name, prefabs, false);
		MonsterGroup group = Add<MonsterGroup>(go);
		// Three members form a triangle: left, right and one above the centre.
		Vector2[] places = { new Vector2(-1, 0), new Vector2(1, 0), new Vector2(0, 1) };
		group.monsters = new GameObject[places.Length];
		group.monsterScript = new Monster[places.Length];
		group.warning = new GameObject[places.Length];
		for (int i = 0; i < places.Length; i++)
		{
			// The monster, its script and its warning share index i, and the warning sits at the
			// same place as its monster.
			group.monsters[i] = Make("Monster" + i, go.transform, true, places[i].x, places[i].y);
			group.monsterScript[i] = Flier<T>(group.monsters[i], type);
			group.warning[i] = Make("Warning" + i, go.transform, false, places[i].x, places[i].y);
			Label(group.warning[i].transform, "Mark", "!");
		}
		return go;
	}
}
