/*
 * Plays stages in the InGame scene. EnterStage sets the stage, sword and tutorial prefs, starts
 * from the lobby and waits out the opening banner. DashTo turns a world target into the drag
 * command that sends the samurai there. Active gathers components on active objects in the host's
 * order, which the sequence assertions rely on. Tests read positions, HP and damage labels, shown
 * objects and StageResult, and reload the lobby between stages within one test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class StageTests : Play
{
	/// <summary>Enters a stage from the lobby, past the tutorial, and waits for the banner to end.</summary>
	static void EnterStage(int stage, int sword = 0, float wait = 4)
	{
		// didTutorial 1 skips the first-play tutorial. The default 4 s covers the stage banner,
		// and skill tests pass longer waits so the skill has charged.
		Do("pref didTutorial 1", "pref currStage " + stage, "pref currentSword " + sword, "tap Lobby goInGameScene", "wait " + wait);
	}

	static List<T> Active<T>()
	{
		// Inactive objects are skipped, and order follows Host.AllObjects, so tests that compare
		// lists rely on that order.
		return Host.AllObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).ToList();
	}

	/// <summary>
	/// Looked up on each use, so it reflects the Player of the current scene.
	/// </summary>
	static Samurai Player { get { return GameObject.Find("Player").GetComponent<Samurai>(); } }

	[Fact]
	public void DragAimsAndTheDashSlashesTheEnemiesItReaches()
	{
		// currStage is left at its starting 1. A drag 500 px down from the screen centre aims, and
		// releasing it dashes the samurai onto the enemy at (0, -3). That enemy takes 101 damage,
		// drops at least four items, and is gone 1.5 s later.
		Do("pref didTutorial 1", "tap Lobby goInGameScene", "wait 2.5");
		Assert.Equal("STAGE", Text("StageKind"));
		Assert.Equal("1", Text("StageNumber"));
		List<EnemyBase> enemies = Active<EnemyBase>();
		Assert.Equal(new[] { new Vector3(0, -3), new Vector3(-4, 2), new Vector3(4, 2) }, enemies.Select(e => e.transform.position));
		Assert.All(enemies, e => Assert.True(e.enemySliders.gameObject.activeSelf));
		Assert.Equal(3, Active<GuidePointer>().Count);

		Do("wait 1.5");
		GameObject panel = GameObject.Find("TouchPanel");
		Vector2 start = new Vector2(360, 640);
		panel.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData { position = start });
		panel.GetComponent<IDragHandler>().OnDrag(new PointerEventData { position = start + new Vector2(0, -500) });
		Host.Step();
		Assert.True(GameObject.Find("GuideLine").GetComponent<SpriteRenderer>().enabled);
		Assert.True(Shown("GuidePlayer"));
		panel.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData { position = start + new Vector2(0, -500) });
		Do("wait 0.3");
		Assert.Equal(new Vector3(0, -3), Player.transform.position);
		Assert.Equal("-101", Active<TextMesh>().Single().text);
		Assert.True(Active<Item>().Count >= 4);
		Do("wait 1.5");
		Assert.Equal(2, Active<EnemyBase>().Count);
	}

	/// <summary>Drags so that the samurai dashes toward the point, at most its full reach.</summary>
	static void DashTo(float x, float y)
	{
		Vector2 way = new Vector2(x, y) - (Vector2)Player.transform.position;
		// The drag points away from the target. Its length is 430 px scaled by distance over 5
		// units, capped at 1. From (0, -3) to (0, -8): way is (0, -5), distance 5, so the drag is
		// (0, 430). Invariant formatting keeps the decimal point independent of culture.
		Vector2 drag = -way.normalized * Mathf.Min(1f, way.magnitude / 5f) * 430f;
		Do(FormattableString.Invariant($"drag {drag.x} {drag.y}"), "wait 0.4");
	}

	[Fact]
	public void EnemiesWarnThenThrowShurikensThatSlowTimeAndCostHealth()
	{
		// Holding a drag for 0.3 s makes every normal enemy show its warning. The release throws
		// 42 shurikens, and 0.4 s later time runs at 0.01 with the slow-motion overlay up. One
		// dash scores hits, and the remaining shurikens bring HP down to 10.
		EnterStage(1);
		Do("drag 150 0", "wait 0.3");
		Assert.All(Active<NormalEnemy>(), e => Assert.True(e.warning.activeSelf));
		Do("drag -150 0", "wait 0.1");
		Assert.Equal(42, Active<Monster>().Count);
		Do("wait 0.4");
		Assert.Equal(0.01f, TimeEffector.instance.TimeScale);
		Assert.True(Shown("SlowMotion"));
		DashTo(0, -3);
		Assert.Matches("^[1-9][0-9]* hit$", Text("Hits"));
		Do("wait 3");
		Assert.Equal("HP 10 / 100", Text("HpLabel"));
	}

	[Fact]
	public void AClearedStageGivesItsRewardResultAndNextStage()
	{
		// Attack level 300 lets three dashes clear stage 3, starting with 50 coins.
		Do("pref attackLevel 300", "pref coin 50");
		EnterStage(3);
		DashTo(-4, 4);
		DashTo(-4, 4);
		DashTo(4, 4);
		Assert.True(Player.isWin && StageResult.isSuccess);
		Assert.True(Printed("camera shake: 3") && Shown("WinParticle") && Shown("EndWind"));
		Do("wait 2.5");
		Assert.True(Shown("Icon"));
		Do("tap GachaWindow getGachaOnClear", "wait 1");
		string sword = Text("SwordName");
		// The names are in sword-index order, so the drawn name's position is its pref number:
		// Charles is 3 and Izanami 22, as in the inventory scene. An unknown name gives -1 and
		// fails.
		int index = Array.IndexOf(new[] { "Default", "Nice Shot", "Blade", "Charles", "Bang", "Aporia", "Flower", "Hammer", "Rose", "Good",
			"Crosswalk", "Delicious", "Flame", "Aqua", "Light", "Dark", "Pinky", "Shuriken", "Ghost", "Wind", "Health", "Attack",
			"Izanami", "Sunwukong", "Sain", "YingYang", "Izanagi", "Hattori Hanzo" }, sword);
		Assert.Equal(1, Pref("sword" + index));
		Do("tap GachaWindow goResult");
		Assert.True(Shown("ResultWindow") && Shown("CreditWindow") && Printed("ad: interstitial"));
		Do("tap CreditWindow hideCreditAndShowResult");
		// The result screen shows twice the stage's coin amount, which is added to the 50 coins
		// held. Going home then advances both stage prefs to 4.
		long earned = 2 * LevelDesign.getCoinAmount(3);
		Assert.Equal(earned.ToString(), Text("ResultScore"));
		Assert.Equal((50 + earned).ToString(), Text("ResultCoins"));
		Assert.Equal(50 + earned, PrefManager.instance.getLongValue("coin"));
		Do("tap ResultWindow goHome");
		Assert.Equal("lobby", Application.loadedLevelName);
		Assert.Equal(4, Pref("currStage"));
		Assert.Equal(4, Pref("challengeStage"));
	}

	[Fact]
	public void ALostStageOffersOneMoreChanceThenTheResult()
	{
		// The first death offers a continue that restores full HP, and the second shows the window
		// again. Ending the game then goes to the result. With doShowScreenAds cleared, no
		// interstitial plays. The reward ad resumes the music, and restart replays stage 1 at full
		// HP.
		EnterStage(1);
		Do("drag 150 0", "wait 0.3", "drag -150 0", "wait 4");
		Assert.True(Player.isDead);
		Assert.True(Shown("ContinueWindow"));
		Do("tap ContinueWindow continueGame", "wait 0.1");
		Assert.Equal("HP 100 / 100", Text("HpLabel"));
		Assert.False(Shown("ContinueWindow") || Player.isDead);
		Do("drag 150 0", "wait 0.3", "drag -150 0", "wait 4");
		Assert.True(Shown("ContinueWindow"));
		WindowManager.instance.resultWindow.GetComponent<ResultEventHandler>().doShowScreenAds = false;
		Do("tap ContinueWindow endGame", "wait 3.5");
		Assert.False(StageResult.isSuccess);
		Assert.True(Shown("ResultWindow"));
		Assert.False(Printed("ad: interstitial"));
		Host.printed.Clear();
		Do("tap ResultWindow showRewardAd", "wait 0.1");
		Assert.True(Printed("music: bgm"));
		Do("tap ResultWindow restart");
		Assert.Equal(1, Pref("currStage"));
		Assert.Equal("HP 100 / 100", Text("HpLabel"));
	}

	[Fact]
	public void AChargedSkillSwordFiresItsSkillOnTheNextAttack()
	{
		// Skill object names pair by position with sword indices. After charging, the first dash
		// does not fire the skill and the second does, and the skill is gone 3 s later. The
		// assertion message names the failing skill.
		string[] skills = { "FireSkill", "AquaSkill", "LightSkill", "DarkSkill", "PinkySkill", "ShurikenSkill", "GhostSkill", "WindSkill", "SunwukongSkill", "SainSkill", "YingYangSkill", "HattoriSkill" };
		int[] swords = { 12, 13, 14, 15, 16, 17, 18, 19, 23, 24, 25, 27 };
		for (int i = 0; i < swords.Length; i++)
		{
			Do("pref sword" + swords[i] + " 1");
			EnterStage(2, swords[i], 4.5f);
			Assert.True(Shown("SkillReady"));
			DashTo(-2, -8);
			Assert.False(Shown(skills[i]));
			DashTo(0, -8);
			Assert.True(Shown(skills[i]), skills[i]);
			Do("wait 3");
			Assert.False(Shown(skills[i]));
			Do("scene lobby");
		}
	}

	[Fact]
	public void PauseHoldsTheWorldUntilResumed()
	{
		EnterStage(1);
		// A drag while paused has no effect. Pausing mid-aim stops time and hides the guide line
		// on the next drag event. The toggles clear bgmOn and effectOn, and the tutorial opened
		// from pause returns to it. Back pauses too, and leaving for the lobby restores a time
		// scale of 1.
		Do("tap GameManager pauseGame", "drag 0 -200");
		Assert.True(Shown("PauseWindow"));
		Do("tap PauseWindow resume");
		GameObject panel = GameObject.Find("TouchPanel");
		PointerEventData aim = new PointerEventData { position = new Vector2(360, 140) };
		panel.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData { position = new Vector2(360, 640) });
		panel.GetComponent<IDragHandler>().OnDrag(aim);
		Assert.True(GameObject.Find("GuideLine").GetComponent<SpriteRenderer>().enabled);
		Do("tap GameManager pauseGame");
		panel.GetComponent<IDragHandler>().OnDrag(aim);
		Assert.False(GameObject.Find("GuideLine").GetComponent<SpriteRenderer>().enabled);
		Assert.True(Shown("PauseWindow"));
		Assert.Equal(0f, Time.timeScale);
		Do("tap PauseWindow toggleBgm", "tap PauseWindow toggleEffect");
		Assert.Equal(0, Pref("bgmOn"));
		Assert.Equal(0, Pref("effectOn"));
		Assert.Equal("bgm_off", GameObject.Find("BgmButton").GetComponent<UISprite>().spriteName);
		Do("tap PauseWindow showTutorial", "tap TutorialWindow hideTutorialAndShowPause");
		Assert.True(Shown("PauseWindow"));
		Do("tap PauseWindow resume");
		Assert.False(Shown("PauseWindow"));
		Assert.Equal(1f, Time.timeScale);
		Do("back");
		Assert.True(Shown("PauseWindow"));
		Do("tap PauseWindow goLobby");
		Assert.Equal("lobby", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheFirstPlayTeachesThenStarts()
	{
		// didTutorial is unset, so the tutorial window keeps the game out of idle until it is
		// closed, which sets didTutorial. The aim guide comes first. The shuriken guide appears
		// only after the first drag, and neither returns after the second.
		Do("tap Lobby goInGameScene", "wait 2");
		Assert.True(Shown("TutorialWindow"));
		Assert.False(GameManager.instance.isGameStateIdle());
		Do("tap TutorialWindow hideTutorialAndShowPause", "wait 0.1");
		Assert.True(GameManager.instance.isGameStateIdle());
		Assert.Equal(1, Pref("didTutorial"));
		Assert.True(Shown("AimGuide"));
		Assert.False(Shown("ShurikenGuide"));
		Do("wait 3", "tap AimGuide doneGuide");
		Assert.False(Shown("AimGuide"));
		Assert.False(Shown("ShurikenGuide"));
		Do("drag 0 -300", "wait 0.5");
		Assert.True(Shown("ShurikenGuide"));
		Do("tap ShurikenGuide doneGuide", "drag 0 300", "wait 0.5");
		Assert.False(Shown("AimGuide") || Shown("ShurikenGuide"));
		Do("scene InGame", "wait 1");
		Assert.False(Shown("TutorialWindow"));
	}

	[Fact]
	public void EachStagePlacesItsEnemiesAndBossStagesScaleTheirBosses()
	{
		// Enemy types per stage, in the order Active lists them. Positions must match
		// EnemyPlacer's enemy places followed by its boss places.
		System.Type[][] kinds = {
			new[] { typeof(NormalEnemy), typeof(NormalEnemy), typeof(NormalEnemy) },
			new[] { typeof(NormalEnemy), typeof(PatternEnemy), typeof(BombEnemy) },
			new[] { typeof(PatternBossEnemy), typeof(SummonerEnemy) },
			new[] { typeof(SwordAuraEnemy), typeof(TeleportEnemy) } };
		for (int stage = 1; stage <= 4; stage++)
		{
			EnterStage(stage, 0, 1.1f);
			EnemyPlacer.Stage place = EnemyPlacer.instance.place[stage - 1];
			List<EnemyBase> enemies = Active<EnemyBase>();
			Assert.Equal(kinds[stage - 1], enemies.Select(e => e.GetType()));
			Assert.Equal(place.enemyPlace.Select(p => (Vector3)p.enemyPos).Concat(place.bossPlace.Select(p => (Vector3)p.bossPos)), enemies.Select(e => e.transform.position));
			Assert.Equal(stage > 2 ? "KILL ALL BOSS" : "KILL ALL ENEMIES", Text("GoalLabel"));
			// Only stage 2 has one enabled pointer sprite. Bosses use LevelDesign's health for
			// their stage and have a parent scale of 1.5.
			Assert.Equal(stage == 2 ? 1 : 0, Active<GuidePointer>().Count(p => p.pointerSprite.enabled));
			foreach (EnemyBase boss in enemies.Where(e => e.isBoss))
			{
				Assert.Equal(LevelDesign.getBossEnemyHealth(stage), boss.hp);
				Assert.Equal(new Vector2(1.5f, 1.5f), (Vector2)boss.transform.parent.localScale);
			}
			Do("scene lobby");
		}
	}

	[Fact]
	public void HitsCostHealthAndAnEnemyDiesOnlyOnce()
	{
		// (780 − 101) / 780 is compared to two decimals, so the stage 3 boss is expected to start
		// at 780 HP and lose 101 per hit.
		EnterStage(3);
		DashTo(-4, 4);
		DashTo(-4, 4);
		EnemyBase boss = Active<PatternBossEnemy>().Single();
		Assert.Contains(Active<TextMesh>(), label => label.text == "-101");
		Do("wait 1");
		Assert.Equal((780 - 101) / 780f, boss.enemySliders.healthBar.Value, 2);
		Do("scene lobby");

		// With sword 20 on stage 2, HP starts at 120, and two dashes leave 27.
		EnterStage(2, 20);
		Assert.Equal("HP 120 / 120", Text("HpLabel"));
		DashTo(0, -6);
		DashTo(0, -8);
		Assert.Equal("HP 27 / 120", Text("HpLabel"));
		TankMonster tank = Active<TankMonster>().First();
		// The first 101-damage hit leaves the tank at 1 health with its first-death object. The
		// second hit moves it to the Default layer. Stage 2 places three enemies, so a count of 2
		// means one death was counted, and the stage is not won.
		tank.onHitted(101);
		Assert.Equal(1, tank.health);
		Assert.Single(Active<TankerFirstDead>());
		tank.onHitted(101);
		Assert.Equal(LayerMask.NameToLayer("Default"), tank.gameObject.layer);
		Do("wait 1.5");
		Assert.Equal(2, StageResult.numOfEnemy);
		Assert.False(Player.isWin);
		Do("scene lobby");

		EnterStage(2);
		BombEnemy bomb = Active<BombEnemy>().Single();
		// Two hits on the bomb enemy still lower the count by only one.
		bomb.onHitted(1);
		bomb.onHitted(1);
		Do("wait 2.5");
		Assert.Equal(2, StageResult.numOfEnemy);
	}

	[Fact]
	public void BossesWarnOnOneTurnAndStrikeOnTheNext()
	{
		// A boss warns on one dash and acts on the next. The summoner's beast appears within 4
		// units of its warning, and the group's monsters turn to chase the player. On stage 4 the
		// teleporter lands on its warning, which is placed 3 to 6 units from the player. The sword
		// aura grows, costs HP, and is gone within 4 s.
		EnterStage(3);
		DashTo(0, -6);
		SummonerEnemy summoner = Active<SummonerEnemy>().Single();
		Assert.True(summoner.warning.activeSelf);
		Vector3 summonAt = summoner.warning.transform.position;
		MonsterGroup group = Active<MonsterGroup>().Single();
		Assert.All(group.warning, w => Assert.True(w.activeSelf));
		Assert.All(group.monsters, m => Assert.False(m.activeSelf));
		DashTo(0, -8);
		Assert.False(summoner.warning.activeSelf);
		Beast beast = Active<Beast>().Single();
		Assert.True(Vector2.Distance(summonAt, beast.transform.position) < 4);
		Assert.All(group.monsters, m => Assert.Equal(Player.transform, m.GetComponent<Move>().getTargetTransform()));
		Do("wait 2");
		Assert.True(beast.animator.GetCurrentAnimatorStateInfo(0).IsName("beast_attack"));
		Do("scene lobby");

		EnterStage(4);
		DashTo(0, -6);
		TeleportEnemy teleport = Active<TeleportEnemy>().Single();
		Vector3 jumpTo = teleport.warning.transform.position;
		float away = Vector2.Distance(jumpTo, Player.transform.position);
		Assert.InRange(away, 3f, 6f);
		Assert.True(Active<SwordAuraEnemy>().Single().warning.activeSelf);
		DashTo(0, -8);
		Assert.True(Vector3.Distance(jumpTo, teleport.transform.parent.position) < 0.01f);
		SwordAura aura = Active<SwordAura>().Single();
		Assert.True(aura.transform.localScale.x > 1);
		Do("wait 4");
		Assert.False(aura.gameObject.activeSelf);
		Assert.NotEqual("HP 100 / 100", Text("HpLabel"));
	}

	[Fact]
	public void ASkillChargesOverItsIntervalAndIsUsableOnlyOnTheNextTurn()
	{
		// The default sword has no skill. Sword 12 charges between 3.5 and 4.5 s, fires on the
		// second dash, and must charge again afterwards. Sword 27 starts with a shield that
		// absorbs one 90-damage hit, and the next hit takes 90 of its 120 HP.
		EnterStage(2, 0);
		Assert.False(Shown("SkillReady"));
		Do("scene lobby", "pref sword12 1");
		EnterStage(2, 12, 3.5f);
		Assert.False(Shown("SkillReady"));
		Do("wait 1");
		Assert.True(Shown("SkillReady"));
		DashTo(-2, -8);
		DashTo(0, -8);
		Assert.True(Shown("FireSkill"));
		Assert.False(Shown("SkillReady"));
		Do("wait 1");
		DashTo(-2, -8);
		Assert.False(Shown("FireSkill"));
		Do("scene lobby", "pref sword27 1");
		EnterStage(2, 27, 4.5f);
		Assert.True(Shown("SheildEffect"));
		Player.onHitted(90);
		Assert.False(Shown("SheildEffect"));
		Assert.Equal("HP 120 / 120", Text("HpLabel"));
		Player.onHitted(90);
		Assert.Equal("HP 30 / 120", Text("HpLabel"));
		DashTo(-2, -8);
		DashTo(0, -8);
		Assert.True(Shown("HattoriSkill"));
		Do("wait 0.2");
		Assert.True(GameObject.Find("HanzoGuide").transform.Find("Skill").gameObject.activeSelf);
	}

	[Fact]
	public void AnAquaSkillDamagesWhatItTouches()
	{
		// The aqua skill fired on stage 1 removes one of its three enemies.
		Do("pref sword13 1");
		EnterStage(1, 13, 4.5f);
		DashTo(-2, -8);
		DashTo(0, -8);
		Assert.Equal(2, StageResult.numOfEnemy);
	}

	[Fact]
	public void TheWinsEndWindKnocksTheShurikensBackFromTheSamurai()
	{
		// Within 0.4 s of win(), each of the 14 shurikens that were within 7 units of the samurai
		// ends up more than 4 units further away.
		EnterStage(1);
		Do("drag 150 0", "wait 0.3", "drag -150 0", "wait 0.1");
		List<Monster> shurikens = Active<Monster>();
		float[] before = shurikens.Select(m => Vector2.Distance(m.transform.position, Player.transform.position)).ToArray();
		Player.win();
		Do("wait 0.4");
		Assert.Equal(14, before.Count(d => d < 7));
		for (int i = 0; i < shurikens.Count; i++)
			if (before[i] < 7) Assert.True(Vector2.Distance(shurikens[i].transform.position, Player.transform.position) > before[i] + 4);
	}
}
