/*
 * Drives the SelectMultiItem scene through Play's helpers: each test sets prefs and taps named
 * objects with Do, then reads labels, pref values and the lines the host printed. With the stock
 * IapManager a purchase prints "not completed" and grants nothing, and PaidIap is attached in one
 * test so the reward path also runs. Product mirrors the legend-bundle numbering, so a bundle's
 * index can be predicted from the two swords it pairs. Random outcomes such as gacha draws and
 * bundle picks are checked through relations between values or over many runs, starting from the
 * seeded state Play's constructor sets up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The SelectMultiItem scene: inventory, upgrades, shop gacha, purchases.
public class InventoryTests : Play
{
	// Billing that completes every purchase (reward check only).
	class PaidIap : IapManager
	{
		/// <summary>
		/// Runs the purchase callback at once, so the reward code runs as if the store had
		/// confirmed. The index and consumable arguments are ignored.
		/// </summary>
		public override void buy(int index, EventDelegate onPurchased, bool consumable) { onPurchased.Execute(); }
	}

	/// <summary>
	/// GameObject.Find only sees active objects. If no object has that name, GetComponent is called
	/// on null and the test fails with a NullReferenceException rather than an assertion.
	/// </summary>
	static T Comp<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>
	/// Coins are read as a long, unlike Pref, which goes through getIntValue.
	/// </summary>
	static long Coin() { return PrefManager.instance.getLongValue("coin"); }

	/// <summary>
	/// Counts exact whole-line matches in the host's printed log, so a repeated toast or sound can
	/// be told apart from a single one.
	/// </summary>
	static int Count(string line) { return Host.printed.FindAll(l => l == line).Count; }

	// Legend pairs in product order 18..27 (RestoreVelvovan2's pair order).
	static readonly string[] Pairs = { "22+23", "22+24", "22+25", "22+26", "23+24", "23+25", "23+26", "24+25", "24+26", "25+26" };

	/// <summary>
	/// Turns two sword pref names into the bundle product index. Substring(5) drops the five-letter
	/// prefix, the two numbers are put in ordinal order, and the pair's position in Pairs is offset
	/// by 18. For sword26 and sword22 the ordered pair is "22+26", at position 3, which gives 21. A
	/// pair missing from the table makes IndexOf return -1, which gives 17.
	/// </summary>
	static int Product(string a, string b)
	{
		// Ordinal comparison of the full names puts them in numeric order here only because every
		// legend number has two digits.
		return 18 + Array.IndexOf(Pairs, string.CompareOrdinal(a, b) < 0 ? a.Substring(5) + "+" + b.Substring(5) : b.Substring(5) + "+" + a.Substring(5));
	}

	/// <summary>
	/// Opening the shop from the in-game result window shows ShopPopUp but not the inventory
	/// tutorial. The tutorial shows on the first SelectMultiItem visit only, which the second visit
	/// near the end confirms.
	/// </summary>
	[Fact]
	public void InventoryShopPopUpTutorialSwordPickLoadingHome()
	{
		Do("scene InGame", "wait 1");
		WindowManager.instance.show(WindowManager.RESULT);
		Do("tap ResultWindow showInAppPurchase");
		Assert.True(Shown("ShopPopUp"));
		Assert.False(Shown("InventoryTutorialWindow"));

		Do("scene SelectMultiItem");
		Assert.False(Shown("ShopPopUp"));
		Assert.True(Shown("InventoryTutorialWindow"));
		var spec = Comp<SwordSpecBinder>("Sword22");
		// Sword22's five labels are joined with spaces, so one assertion covers name, length,
		// degree, skill text and price.
		Assert.Equal("Izanami 2.1m 160˚ Izanami skill 1000", string.Join(" ", spec.swordName.text, spec.length.text, spec.degree.text, spec.description.text, spec.price.text));
		spec = Comp<SwordSpecBinder>("Sword3");
		Assert.Equal("Charles 1.15m 90˚", string.Join(" ", spec.swordName.text, spec.length.text, spec.degree.text));

		// None of these swords is owned yet, so each select tap toasts "Don't have" and
		// currentSword stays at its starting 0.
		Do("tap Sword3 select", "tap Sword22 select", "tap Sword25 select");
		Assert.Equal(3, Count("toast: Don't have"));
		Assert.Equal(0, Pref("currentSword"));
		// Setting the sword3 pref to 1 is enough to make the sword selectable, and selecting it
		// moves the balloon away from Sword0.
		Do("pref sword3 1", "tap Sword3 select");
		Assert.Equal(3, Pref("currentSword"));
		Assert.True(Comp<SwordSelector>("Sword3").selectBalloon.activeSelf);
		Assert.False(Comp<SwordSelector>("Sword0").selectBalloon.activeSelf);

		// The overlay is still up at 1.9 s and gone by 2.1 s, which brackets its lifetime.
		Do("tap Inventory showLoading", "wait 1.9");
		Assert.True(Shown("Loading"));
		Do("wait 0.2");
		Assert.False(Shown("Loading"));

		Do("scene SelectMultiItem");
		Assert.False(Shown("InventoryTutorialWindow"));
		Do("tap Inventory backToHome");
		Assert.True(Shown("Lobby"));
	}

	[Fact]
	public void UpgradesBuyHealthAndDragRangeWithCoins()
	{
		// With 60 coins both first upgrades succeed and leave 20, so together they cost 40. The
		// health labels then show the new value 110 and a next price of 60.
		Do("pref coin 60", "scene SelectMultiItem", "tap HealthUpgrade onUpgrade", "tap DragRangeUpgrade onUpgrade");
		Assert.Equal((2, 2, 20L), (Pref("healthLevel"), Pref("dragRangeLevel"), Coin()));
		Assert.Equal("110 60", Text("Value") + " " + Text("NextPrice"));
		// Drag range's labels are read through its updater component rather than by object name.
		var range = Comp<dragRangeUIUpdater>("DragRangeUpgrade");
		Assert.Equal("4.53 M 130", range.valueLabel.text + " " + range.nextPriceLabel.text);
		// 20 coins are below the next health price of 60, so this tap only toasts and the level
		// stays at 2.
		Do("tap HealthUpgrade onUpgrade");
		Assert.True(Printed("toast: Not Enough"));
		Assert.Equal(2, Pref("healthLevel"));
	}

	/// <summary>
	/// 99 coins are not enough to open the gacha popup. With 1000 coins and swords 20, 23 and 24
	/// owned, one draw charges the price shown when the popup opened, owns the drawn sword, and
	/// also sets sword25 with its unlock toast.
	/// </summary>
	[Fact]
	public void ShopGachaSpendsCoinsOwnsASwordAndUnlocksVelvovan()
	{
		Do("pref coin 99", "scene SelectMultiItem", "tap Inventory showGacha");
		Assert.False(Shown("GachaPopUp"));
		Do("pref coin 1000", "pref sword20 1", "pref sword23 1", "pref sword24 1", "tap Inventory showGacha");
		int price = int.Parse(Comp<SwordGacha>("GachaPopUp").priceLabel.text);
		Do("tap GachaPopUp onClick");
		Assert.Equal(1000 - price, Coin());
		string name = Comp<GachaResult>("GachaResult").swordName.text;
		// The drawn sword's pref index is its position in SwordItemInfo.swords, found by display
		// name. A name not in the list gives -1, and the pref check then fails.
		int sword = Array.FindIndex(SwordItemInfo.instance.swords, s => s.name == name);
		Assert.Equal(1, Pref("sword" + sword));
		Assert.Equal(1, Pref("sword25"));
		Assert.True(Printed("toast: Velvovan is Unlocked..!"));
		// The popup closes on its own within 2.1 s. The second draw is charged at the price the
		// reopened popup shows, which can differ from the first.
		Do("wait 2.1");
		Assert.False(Shown("GachaPopUp"));
		Do("tap Inventory showGacha", "tap GachaPopUp onClick");
		Assert.Equal(1000 - price - int.Parse(Comp<SwordGacha>("GachaPopUp").priceLabel.text), Coin());
		Assert.Equal(2, Count("sound: gacha"));
	}

	/// <summary>
	/// Without a paid store, buying the starter package shows PackageLoading, prints "not
	/// completed" and grants nothing, and restore finds nothing to restore. The RestoreVelvovan2
	/// handlers are then called directly. The starter restore owns swords 13, 16 and 19 and hides
	/// Sword13's lock icon. Sword27 becomes owned only after the Izanagi restore, a short wait
	/// later, and shows its toast.
	/// </summary>
	[Fact]
	public void PurchasesUnpaidRestoreNothingRestoredLegendsUnlockHattori()
	{
		Do("scene SelectMultiItem", "tap StarterPackage buy");
		Assert.True(Shown("PackageLoading"));
		Assert.True(Printed("purchase item0: not completed"));
		Assert.Equal(0, Pref("sword13"));
		Do("tap Inventory restore");
		Assert.True(Printed("restore purchases: nothing to restore"));

		var restore = Comp<RestoreVelvovan2>("Restore");
		restore.onRestoreStarterPack();
		Assert.Equal((1, 1, 1), (Pref("sword13"), Pref("sword16"), Pref("sword19")));
		Assert.False(Comp<SwordSelector>("Sword13").lockIcon[0].activeSelf);
		restore.onRestoreIzanamiSunwukong();
		restore.onRestoreSainYingyang();
		Assert.Equal(0, Pref("sword27"));
		restore.onRestoreIzanagiSword();
		Do("wait 0.1");
		Assert.Equal(1, Pref("sword27"));
		Assert.True(Printed("toast: Hattori Hanzo is unlocked..!"));
	}

	/// <summary>
	/// Raising health from level 9 costs 3210. One coin short changes nothing and withholds
	/// achievement 11, which is printed once level 10 is reached.
	/// </summary>
	[Fact]
	public void UpgradePricesFollowLevelDesignAndStopAtMax()
	{
		Do("pref healthLevel 9", "pref dragRangeLevel 10", "pref coin 3209", "scene SelectMultiItem");
		Assert.Equal("3210", Text("NextPrice"));
		Do("tap HealthUpgrade onUpgrade");
		Assert.Equal((9, 3209L), (Pref("healthLevel"), Coin()));
		Assert.False(Printed("achievement 11: 100%"));
		Do("pref coin 3210", "tap HealthUpgrade onUpgrade");
		Assert.Equal((10, 0L), (Pref("healthLevel"), Coin()));
		Assert.Equal("190 4060", Text("Value") + " " + Text("NextPrice"));
		Assert.True(Printed("achievement 11: 100%"));

		// 710639 is 480210 + 230430 − 1. So the health upgrade to its cap of 100 succeeds, and the
		// drag range upgrade then falls one coin short, leaving 230429.
		Do("pref healthLevel 99", "pref dragRangeLevel 49", "pref coin 710639", "scene SelectMultiItem");
		var range = Comp<dragRangeUIUpdater>("DragRangeUpgrade");
		Assert.Equal("480210 230430", Text("NextPrice") + " " + range.nextPriceLabel.text);
		Do("tap HealthUpgrade onUpgrade", "tap DragRangeUpgrade onUpgrade");
		Assert.Equal((100, 49, 230429L), (Pref("healthLevel"), Pref("dragRangeLevel"), Coin()));
		// Drag range caps at 50. Once both upgrades are capped, the price labels read MAX, and
		// further taps only toast "Max Level" and spend nothing.
		Do("pref coin 230430", "tap DragRangeUpgrade onUpgrade");
		Assert.Equal("MAX MAX", Text("NextPrice") + " " + range.nextPriceLabel.text);
		Do("pref coin 1000000", "tap HealthUpgrade onUpgrade", "tap DragRangeUpgrade onUpgrade");
		Assert.Equal(2, Count("toast: Max Level"));
		Assert.Equal((100, 50, 1000000L), (Pref("healthLevel"), Pref("dragRangeLevel"), Coin()));
	}

	/// <summary>
	/// Each open picks a tier. The label shows one of gacha.price's strings, the index of that
	/// string gives the tier, and labelBG takes that tier's color. Over 300 opens the accepted
	/// ranges centre on 180, 90 and 30. A label not found in gacha.price would give index -1 and
	/// throw.
	/// </summary>
	[Fact]
	public void GachaTierIsChosenOnOpenAndItsPriceCharged()
	{
		Do("pref coin 100000", "scene SelectMultiItem");
		int[] tiers = new int[3];
		for (int i = 0; i < 300; i++)
		{
			Do("tap Inventory showGacha");
			var gacha = Comp<SwordGacha>("GachaPopUp");
			int tier = Array.IndexOf(gacha.price, gacha.priceLabel.text);
			tiers[tier]++;
			Assert.Equal(gacha.color[tier], gacha.labelBG.color);
			Do("tap GachaPopUp onBackButtonClick");
		}
		Assert.InRange(tiers[0], 150, 210);
		Assert.InRange(tiers[1], 65, 115);
		Assert.InRange(tiers[2], 15, 45);

		// Reopens until a tier other than the "100" one comes up. With 299 coins that draw is
		// refused with a toast and no charge, and it plays no gacha sound, which the later count
		// of 1 relies on.
		Do("pref coin 299");
		do Do("tap GachaPopUp onBackButtonClick", "tap Inventory showGacha");
		while (Comp<SwordGacha>("GachaPopUp").priceLabel.text == "100");
		Do("tap GachaPopUp onClick");
		Assert.True(Printed("toast: Not enough shuriken!"));
		Assert.Equal(299, Coin());

		Do("pref coin 1000", "tap GachaPopUp onBackButtonClick", "tap Inventory showGacha");
		int price = int.Parse(Comp<SwordGacha>("GachaPopUp").priceLabel.text);
		Do("tap GachaPopUp onClick");
		Assert.Equal(1, Count("sound: gacha"));
		Assert.Equal(1000 - price, Coin());
	}

	[Fact]
	public void LegendBundlesPairUnownedLegendsWithTheirProducts()
	{
		// These are the owned sets among legends 22 to 26, each tried three times because picks
		// are random. Three or more unowned legends give three bundles, exactly two give one, and
		// fewer give none. With {22, 26} owned, the unowned 23, 24 and 25 form exactly three
		// pairs.
		int[][] owned = { new int[0], new[] { 23 }, new[] { 22, 26 }, new[] { 22, 24, 25 }, new[] { 22, 23, 24, 25 }, new[] { 22, 23, 24, 25, 26 } };
		foreach (int[] have in owned)
			for (int run = 0; run < 3; run++)
			{
				for (int s = 22; s <= 26; s++) Do("pref sword" + s + " " + (Array.IndexOf(have, s) >= 0 ? 1 : 0));
				PlayerPrefs.SetString("pivotTime", "0");
				Do("scene SelectMultiItem");
				int unowned = 5 - have.Length, offers = unowned >= 3 ? 3 : unowned == 2 ? 1 : 0;
				var products = new HashSet<int>();
				for (int i = 0; i < 3; i++)
				{
					Assert.Equal(i < offers, Shown("Bundle" + i));
					// An unused bundle slot leaves its first saved pick empty.
					if (i >= offers) { Assert.Equal("", PlayerPrefs.GetString("pick" + 2 * i)); continue; }
					var bundle = Comp<InAppPackagePurchaserWithEvent>("Bundle" + i);
					string a = bundle.package[0].prefName, b = bundle.package[1].prefName;
					Assert.Equal((0, 0), (Pref(a), Pref(b)));
					// Each offered pair is two unowned legends, sold under the index Product
					// computes, with iapCode "item" plus that index. No index repeats within one
					// load, and the pair is saved as picks 2i and 2i+1.
					Assert.Equal(Product(a, b), bundle.index);
					Assert.Equal("item" + bundle.index, bundle.iapCode);
					Assert.True(products.Add(bundle.index));
					Assert.Equal((a, b), (PlayerPrefs.GetString("pick" + 2 * i), PlayerPrefs.GetString("pick" + (2 * i + 1))));
				}
				// The description label, countdown and clock show exactly when at least one bundle
				// is offered.
				Assert.Equal((offers > 0, offers > 0, offers > 0), (Comp<LegendPackageManager>("LegendPanel").desLabel.activeSelf, Shown("CountDown"), Shown("Clock")));
			}
	}

	/// <summary>
	/// pivotTime holds DateTime.ToBinary as a string. With 90 minutes elapsed, the saved pair
	/// sword26 + sword22 reloads as product 21, the empty slots stay hidden, and the countdown
	/// reads 01:30:00. With three hours elapsed, all three bundles are picked anew and the
	/// countdown reads 03:00:00 again.
	/// </summary>
	[Fact]
	public void SavedLegendPicksReloadUntilTheCountdownRunsOut()
	{
		Do("scene SelectMultiItem");
		for (int i = 0; i < 6; i++) PlayerPrefs.SetString("pick" + i, i == 0 ? "sword26" : i == 1 ? "sword22" : "");
		PlayerPrefs.SetString("pivotTime", DateTime.Now.AddMinutes(-90).ToBinary().ToString());
		Do("scene SelectMultiItem");
		var bundle = Comp<InAppPackagePurchaserWithEvent>("Bundle0");
		Assert.Equal(("sword26", "sword22", 21, "item21"), (bundle.package[0].prefName, bundle.package[1].prefName, bundle.index, bundle.iapCode));
		Assert.False(Shown("Bundle1") || Shown("Bundle2"));
		Assert.Equal("01:30:00", Text("CountDown"));

		PlayerPrefs.SetString("pivotTime", DateTime.Now.AddHours(-3).ToBinary().ToString());
		Do("scene SelectMultiItem");
		Assert.True(Shown("Bundle1") && Shown("Bundle2"));
		Assert.NotEqual("", PlayerPrefs.GetString("pick5"));
		Assert.Equal("03:00:00", Text("CountDown"));
	}

	/// <summary>
	/// With swords 20 and 24 owned, one draw unlocks sword25 exactly when it yields sword23.
	/// Restoring the four other legends unlocks sword27 only if sword23 is owned too. Once it is, a
	/// scene load unlocks sword27, and achievement 10 is printed once across both loads.
	/// </summary>
	[Fact]
	public void LegendUnlocksNeedEveryLegend()
	{
		Do("pref coin 1000", "pref sword20 1", "pref sword24 1", "scene SelectMultiItem", "tap Inventory showGacha", "tap GachaPopUp onClick");
		Assert.Equal(Pref("sword23"), Pref("sword25"));

		var restore = Comp<RestoreVelvovan2>("Restore");
		restore.onRestoreIzanamiSain();
		restore.onRestoreYingyangIzanagi();
		Assert.Equal(Pref("sword23"), Pref("sword27"));
		Do("pref sword23 1", "scene SelectMultiItem", "scene SelectMultiItem");
		Assert.Equal(1, Pref("sword27"));
		Assert.Equal(1, Count("achievement 10: 100%"));
	}

	/// <summary>
	/// Unpaid purchases print "not completed" and grant nothing, and a second NoAds tap prints no
	/// second line. Both loading overlays close within 7.2 s. At health level 94 the level-up
	/// package is on sale. After the upgrade to 95, its tap shows SoldOut and starts no purchase.
	/// </summary>
	[Fact]
	public void UnpaidPurchasesNeverRewardAndLevelUpSellsOutNearMax()
	{
		Do("scene SelectMultiItem");
		var bundle = Comp<InAppPackagePurchaserWithEvent>("Bundle0");
		Do("tap NoAdsPackage buy", "tap NoAdsPackage buy", "tap LevelUpPackage buy", "tap Bundle0 buy");
		Assert.Equal(1, Count("purchase item1: not completed"));
		Assert.True(Printed("purchase item2: not completed") && Printed("purchase item" + bundle.index + ": not completed"));
		Assert.True(Shown("PackageLoading") && Shown("PurchaseLoading"));
		Do("wait 7.2");
		Assert.False(Shown("PackageLoading") || Shown("PurchaseLoading"));
		Assert.Equal((0, 0, 1, 1), (Pref("noAds"), Pref("doubleCoin"), Pref("attackLevel"), Pref("healthLevel")));
		Assert.Equal((0, 0), (Pref(bundle.package[0].prefName), Pref(bundle.package[1].prefName)));
		Assert.False(Printed("toast: Purchase complete"));

		Do("pref healthLevel 94", "pref coin 1000000", "scene SelectMultiItem");
		Assert.False(Shown("SoldOut"));
		Do("tap HealthUpgrade onUpgrade", "tap LevelUpPackage buy");
		Assert.True(Shown("SoldOut"));
		Assert.Equal(1, Count("purchase item2: not completed"));
	}

	/// <summary>
	/// PaidIap is added to the IapManager object with the existing product list copied in, and both
	/// buys then complete. Each legend's achievement number is its sword index minus 17, so sword22
	/// gives 5. The starter package owns swords 16 and 19, which makes Sword16 selectable.
	/// </summary>
	[Fact]
	public void CompletedPurchaseGivesThePackage()
	{
		Do("scene SelectMultiItem");
		IapManager.Product[] products = IapManager.Instance.android;
		GameObject.Find("IapManager").AddComponent<PaidIap>().android = products;
		var bundle = Comp<InAppPackagePurchaserWithEvent>("Bundle0");
		string a = bundle.package[0].prefName, b = bundle.package[1].prefName;
		Do("tap Bundle0 buy", "tap StarterPackage buy");
		Assert.Equal((1, 1), (Pref(a), Pref(b)));
		foreach (string sword in new[] { a, b }) Assert.True(Printed("achievement " + (int.Parse(sword.Substring(5)) - 17) + ": 100%"));
		Assert.Equal(2, Count("toast: Purchase complete"));
		Assert.False(Shown("PackageLoading") || Shown("PurchaseLoading"));
		Assert.Equal((1, 1), (Pref("sword16"), Pref("sword19")));
		Do("tap Sword16 select");
		Assert.Equal(16, Pref("currentSword"));
	}
}
