/*
 * Calls the shared managers directly and reads labels, prefs and the printed log. It covers score
 * and best score, coins, toasts, pooled texts, PrefManager's int and long access, and the
 * first-run defaults.
 */
using EZObjectPools;
using UnityEngine;
using Xunit;

public class MessageTests : Play
{
	static int Count(string line) { return Host.printed.FindAll(l => l == line).Count; }

	[Fact]
	public void ScoreRisesEachFinishedTurnAndKeepsTheBest()
	{
		// Each drag finished after the start adds one point. Pushing the score past the stored
		// best of 5 raises the best too, and saveData writes it to bestScore.
		Do("pref didTutorial 1", "pref bestScore 5", "scene InGame", "wait 3", "drag 0 300", "wait 1");
		Assert.Equal("1", Text("Score"));
		Do("drag 0 -300", "wait 1");
		Assert.Equal("2", Text("Score"));
		ScoreManager score = ScoreManager.instance;
		Assert.Equal(2, score.getScore());
		Assert.Equal(5, score.getBestScore());
		score.increaseScore(10);
		Assert.Equal(12, score.getBestScore());
		score.saveData();
		Assert.Equal(12, Pref("bestScore"));
	}

	[Fact]
	public void CoinsAddShowAndSave()
	{
		Do("pref coin 100", "scene lobby");
		CoinManager coins = CoinManager.instance;
		// The label updates at once, but the pref keeps 100 until saveData.
		coins.addCoinWithoutSave(50);
		Assert.Equal("150", Text("CoinLabel"));
		Assert.Equal(100, Pref("coin"));
		coins.saveData();
		Assert.Equal(150, Pref("coin"));
		// addRandomCoin saves as it adds. Starting from 150, the range 1050–1249 means 900 to 1099
		// coins were added.
		coins.addRandomCoin();
		Assert.InRange(Pref("coin"), 1050, 1249);
		Assert.Equal(Pref("coin").ToString(), Text("CoinLabel"));
	}

	[Fact]
	public void ToastShowsAMessageThenFades()
	{
		ToastMessenger.instance.toast("Hello", "coin");
		Host.Step();
		Assert.True(Printed("toast: Hello"));
		Assert.True(Printed("sound: coin"));
		Assert.True(Shown("Toast(Clone)"));
		// Two seconds are enough for the toast to fade and be removed.
		Host.Run(2);
		Assert.False(Shown("Toast(Clone)"));
	}

	[Fact]
	public void ToastOnceShowsAMessageOnceEver()
	{
		// toastOnce shows "Welcome" only once, even across scene loads, where a single
		// ToastMessenger survives. Ordinary toasts still show.
		ToastMessenger.instance.toastOnce("Welcome");
		Host.Run(2);
		ToastMessenger.instance.toastOnce("Welcome");
		Host.Step();
		Do("scene InGame", "scene lobby");
		Assert.Single(Host.AllObjects(), go => go.GetComponent<ToastMessenger>() != null);
		ToastMessenger.instance.toastOnce("Welcome");
		ToastMessenger.instance.toast("Kept across scenes");
		Host.Step();
		Assert.Equal(1, Count("toast: Welcome"));
		Assert.True(Printed("toast: Kept across scenes"));
	}

	[Fact]
	public void TexterShowsALabelFromItsPool()
	{
		// The pool's template starts inactive. gen takes labels from the pool, and they appear in
		// call order.
		GameObject template = new GameObject("Text");
		template.AddComponent<UILabel>();
		template.SetActive(false);
		Texter texter = new GameObject("Texter").AddComponent<Texter>();
		texter.textPool = new GameObject("TextPool").AddComponent<EZObjectPool>();
		texter.textPool.Template = template;
		Texter.instance.gen("Combo!");
		Texter.instance.gen("Great!");
		UILabel[] shown = texter.textPool.GetComponentsInChildren<UILabel>();
		Assert.Equal(new[] { "Combo!", "Great!" }, System.Array.ConvertAll(shown, l => l.text));
	}

	[Fact]
	public void APrefSetAsIntReadsAsLongAndTheOtherWay()
	{
		PrefManager prefs = PrefManager.instance;
		// The int and long setters share the key, so either getter reads the last value written.
		prefs.setIntValue("coin", 250);
		Assert.Equal(250L, prefs.getLongValue("coin"));
		prefs.setLongValue("coin", 300);
		Assert.Equal(300, prefs.getIntValue("coin"));
		prefs.addIntValue("coin", 5);
		Assert.Equal(305L, prefs.getLongValue("coin"));
		prefs.subtractLongValue("coin", 100);
		Assert.Equal(205, prefs.getIntValue("coin"));
		prefs.setIntValue("coin", 7);
		Assert.Equal(7L, prefs.getLongValue("coin"));
		prefs.setLongValue("coin", 400);
		Do("scene lobby");
		Assert.Equal("400", Text("CoinLabel"));
	}

	[Fact]
	public void TheStartingSaveIsWrittenOnFirstUseOnly()
	{
		foreach (string key in new[] { "currStage", "challengeStage", "healthLevel", "attackLevel", "dragRangeLevel", "sword0", "character0", "bgmOn", "effectOn" })
			Assert.Equal(1, Pref(key));
		Assert.Equal(0, Pref("currentSword"));
		Assert.Equal(0, Pref("currentCharacter"));
		Assert.Equal(0, Pref("sword1"));
		// The defaults are not written again after DeleteAll, so sword0 reads 0.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("currStage", 3);
		Assert.Equal(3, Pref("currStage"));
		Assert.Equal(0, Pref("sword0"));
	}
}
