// The shops (jobs 8-12): gun shop, weapon store, gun skins, direct store and in-app packs.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopsTests : HostTest
{
	/// <summary>
	/// Helpers that return the sprite name and the fill amount of the Image at the given path.
	/// </summary>
	string Sprite(string path) { return Get<Image>(path).sprite.name; }
	float Fill(string path) { return Get<Image>(path).fillAmount; }
	/// <summary>
	/// Returns the text that Game.Show gives for GameController, which the tests search for dialog
	/// text.
	/// </summary>
	string Dialogs() { return Game.Show("GameController"); }

	void OpenSkins()
	{
		Game.Tap("WeaponStore", "OpenSkinPanel");
		Game.Wait(0.1f);
	}

	[Fact]
	public void GunShopBuysEquipsAndRefuses()
	{
		Launch();
		Game.Tap("GunStore", "openGunType", "Rifle");
		// Before any purchase no rifle is current, and the shop opens on MP5 at 500 cash.
		Assert.Equal("NAN", PlayerPrefs.GetString("Rifle_CurrentGunName"));
		Assert.Equal("MP5", Text("GunStore/GunName"));
		Assert.Equal("500", Text("GunStore/GunPrice"));
		Assert.Equal(new[] { 0.3f, 0.6f, 0.4f, 0.5f }, new[] { "Clip", "Accuracy", "Damage", "Range" }.Select(b => Fill("GunStore/" + b + "Bar")));
		Assert.Equal("buy", Sprite("GunStore/BuyButton"));
		Game.Tap("GunStore", "buyGun");
		Assert.Equal(500, PlayerPrefs.GetInt("total_cash"));
		Assert.Equal("Congratulations!", Text("DialogBox(Clone)/Title"));
		// Buying costs 500 of the 1000 cash, shows a congratulation dialog, and marks MP5
		// purchased.
		Assert.Equal("purchased", PlayerPrefs.GetString("MP5_status"));
		Assert.Equal("equip", Sprite("GunStore/BuyButton"));
		Game.Tap("GunStore", "buyGun");
		// Pressing the same button again equips the gun. A third press only reports that it is
		// already equipped.
		Assert.Equal("equipped", Sprite("GunStore/BuyButton"));
		Assert.Equal("MP5", PlayerPrefs.GetString("Rifle_CurrentGunName"));
		Game.Tap("GunStore", "buyGun");
		Assert.Contains("Text \"Already Equiped\"", Dialogs());
		Game.Tap("GunStore", "openGunName", "M4");
		Game.Tap("GunStore", "buyGun");
		Assert.Equal("Insufficient Cash", Text("NotEnoughCash/Title"));
		// M4 costs more than the 500 left, so the cash is untouched.
		Assert.Equal(500, PlayerPrefs.GetInt("total_cash"));
		Get<GunStore>("GunStore").getDataForGun("Sniper", "Rifle M20");
		Assert.Equal("buy", Sprite("GunStore/BuyButton"));
		Game.Tap("GunStore", "buyGun");
		// Pressing buy on the sniper rifle leaves it unpurchased and the sniper slot still unset.
		Assert.Equal(("unpurchased", "NAN"), (PlayerPrefs.GetString("Rifle M20_status"), PlayerPrefs.GetString("Sniper_CurrentGunName")));
	}

	[Fact]
	public void GunShopGoldAndOwnedGunsAcrossLaunches()
	{
		Launch(() => PlayerPrefs.SetInt("total_gold", 40));
		Game.Tap("GunStore", "openGunName", "AK47");
		Assert.Equal("gold", Sprite("GunStore/PriceIcon"));
		Game.Tap("GunStore", "buyGun");
		Assert.Equal("Insufficient Gold", Text("NotEnoughGold/Title"));
		PlayerPrefs.SetInt("total_gold", 60);
		Game.Tap("GunStore", "buyGun");
		// 40 gold is not enough for AK47, and 60 gold leaves 10, so it costs 50 gold.
		Assert.Equal(10, PlayerPrefs.GetInt("total_gold"));
		Game.Tap("GunStore", "openGunName", "Rifle M20"); // no rifle of that name: AK47 stays
		Assert.Equal("AK47", Text("GunStore/GunName"));
		Relaunch();
		// After a relaunch the shop again opens on MP5, which was not bought in this run.
		Assert.Equal("MP5", Text("GunStore/GunName"));
		Assert.Equal("buy", Sprite("GunStore/BuyButton"));
		Game.Tap("GunStore", "openGunName", "AK47");
		// AK47 stays owned across launches, so it offers equip instead of buy.
		Assert.Equal("equip", Sprite("GunStore/BuyButton"));
		Game.Tap("GunStore", "buyGun");
		Game.Tap("GunStore", "openGunType", "Rifle");
		Assert.Equal(("AK47", "AK47"), (Text("GunStore/GunName"), PlayerPrefs.GetString("Rifle_CurrentGunName")));
	}

	[Fact]
	public void WeaponStoreStatsBillingAndVideo()
	{
		Launch();
		const string W = "WeaponStore/";
		Assert.Equal("60%", Text(W + "Damage"));
		Assert.Equal(new[] { 0.6f, 0.3f, 0.5f, 0.7f }, new[] { "Damage", "FireRate", "Capacity", "Range" }.Select(b => Fill(W + b + "Filler")));
		// The first item sells 10 minutes of play for 200 cash and has no time left.
		Assert.Equal("PAY $ 200 FOR 10 MIN", Text(W + "Price"));
		Assert.Equal("REMAINING 00:00", Text(W + "RemainingTime"));
		for (int i = 0; i < 4; i++) Game.Tap("WeaponStore", "RightSelectionPressed");
		// The fifth item is a 2 grenade pack for 100.
		Assert.Equal("PAY $ 100 FOR 2 Grenade", Text(W + "Price"));
		Assert.Equal("Total 0", Text(W + "RemainingTime"));
		Game.Tap("WeaponStore", "BuyGun");
		// Buying grenades takes 1000 - 100 = 900 cash and stores 2 grenades. The right arrow
		// disappears on the last item.
		Assert.Equal((900, 2, "Total 2"), (PlayerPrefs.GetInt("total_cash"), PlayerPrefs.GetInt("GrenadeCount"), Text(W + "RemainingTime")));
		Assert.Equal("2 Grenade have been added into your inventory!", Text("PurchaseTimeUp/ItemName"));
		Assert.Null(Game.Find(W + "RightArrow"));
		for (int i = 0; i < 4; i++) Game.Tap("WeaponStore", "LeftSelectionPressed");
		Assert.Equal("Rifle M20", Text(W + "GunName"));
		Game.Tap("WeaponStore", "AddGunTime");
		// Adding time on Rifle M20 costs 200 more, leaving 700, and stores 600 s, which shows as
		// 10:00.
		Assert.Equal((700, 600f, "REMAINING 10:00"), (PlayerPrefs.GetInt("total_cash"), PlayerPrefs.GetFloat("Rifle M20_Time"), Text(W + "RemainingTime")));
		Assert.Equal("WEAPON PLAY TIME ADDED ON Rifle M20", Text("PurchaseTimeUp/ItemName"));
		Game.Tap("WeaponStore", "BuyGun");
		Game.Wait(0.2f);
		Assert.Contains("Purchase Gun_0 -> unpaid", Out.ToString());
		Assert.Null(Game.Find("MyPopup"));
		// Buying the gun itself goes to billing, which comes back unpaid, so no popup appears and
		// no key is stored.
		Assert.False(PlayerPrefs.HasKey("Gun_0"));
		Game.Tap("WeaponStore", "RewardVideoClicked");
		Assert.NotNull(Game.Find("VideoNotAvaible"));
		Game.Tap("WeaponStore", "DisableThis");
		Assert.Null(Game.Find("VideoNotAvaible"));
		Game.Tap("WeaponStore", "OpenSkinPanel");
		// Opening the skins replaces the weapon store with the skin panel.
		Assert.Null(Game.Find("WeaponStore"));
		Assert.NotNull(Game.Find("SkinPanel"));
	}

	[Fact]
	public void WeaponStoreTimeAndUnlockAll()
	{
		Launch(() => { PlayerPrefs.SetFloat("Rifle M20_Time", 125); PlayerPrefs.SetInt("total_cash", 50); });
		// 125 s left shows as 02:05.
		Assert.Equal("REMAINING 02:05", Text("WeaponStore/RemainingTime"));
		Game.Tap("WeaponStore", "AddGunTime");
		Assert.NotNull(Game.Find("NotEnoughMoney"));
		Game.Tap("WeaponStore", "DisableThis");
		for (int i = 0; i < 4; i++) Game.Tap("WeaponStore", "RightSelectionPressed");
		Game.Tap("WeaponStore", "BuyGun");
		Assert.NotNull(Game.Find("NotEnoughMoney"));
		// With 50 cash, neither 200 for time nor 100 for grenades can be paid, and every stored
		// value is unchanged.
		Assert.Equal((50, 125f, 0), (PlayerPrefs.GetInt("total_cash"), PlayerPrefs.GetFloat("Rifle M20_Time"), PlayerPrefs.GetInt("GrenadeCount")));
		// "Secessfull" is the value the unlock check is expected to accept.
		Relaunch(() => PlayerPrefs.SetString("UnlockAll", "Secessfull"));
		// Unlock all gives every gun a huge play time and replaces the price and time with
		// Purchased and Unlimited, removing the buy button and billing.
		Assert.Equal(50000000, PlayerPrefs.GetFloat("Rifle SVD_Time"));
		Assert.Equal("Done", PlayerPrefs.GetString("UnlockWeapon"));
		Assert.Equal("Purchased", Text("WeaponStore/Price"));
		Assert.Equal("Unlimited", Text("WeaponStore/RemainingTime"));
		Assert.Null(Game.Find("WeaponStore/BuyButton"));
		Game.Tap("WeaponStore", "BuyGun");
		Assert.DoesNotContain("Purchase Gun_0", Out.ToString());
		OpenSkins();
		Assert.NotNull(Game.Find("SkinPanel/RestoreButton"));
		// Once everything is unlocked the skin panel offers restore and shows no price.
		Assert.Null(Game.Find("SkinPanel/Price"));
	}

	[Fact]
	public void GunSkinsBuyRestoreEquip()
	{
		Launch();
		OpenSkins();
		const string S = "SkinPanel/";
		Assert.NotNull(Game.Find(S + "BuyButton"));
		Assert.Equal("Price300$", Text(S + "Price"));
		Game.Tap("SkinPanel", "SkinBuy");
		Game.Wait(0.1f);
		// The first skin costs 300, leaving 700, and is applied at once.
		Assert.Equal(700, PlayerPrefs.GetInt("total_cash"));
		Assert.Equal("ApplySkin", PlayerPrefs.GetString("Rifle M20_Skin"));
		Assert.Equal("SKIN Purchases on Rifle M20", Text("PurchaseTimeUp/ItemName"));
		Assert.NotNull(Game.Find(S + "RestoreButton"));
		Game.Tap("SkinPanel", "SetToDefault");
		Assert.Equal("Default Skin Set on Rifle M20 Successful", Text("PurchaseTimeUp/ItemName"));
		// Resetting to default turns restore into equip.
		Assert.NotNull(Game.Find(S + "EquipButton"));
		Assert.Equal("Rifle M20 SKIN", Text(S + "GunName"));
		Game.Tap("SkinPanel", "Equiped");
		Assert.Equal("Skin Applied on Rifle M20 Successful", Text("PurchaseTimeUp/ItemName"));
		Game.Tap("SkinPanel", "RightSelectionPressed");
		Assert.Equal("Price400$", Text(S + "Price"));
		PlayerPrefs.SetInt("total_cash", 399);
		Game.Tap("SkinPanel", "SkinBuy");
		// The next skin costs 400, and 399 cash is one short.
		Assert.NotNull(Game.Find("NotEnoughMoney"));
		Game.Tap("SkinPanel", "DisableThis");
		// Closing the skin panel brings the weapon store back.
		Assert.Null(Game.Find("SkinPanel"));
		Assert.NotNull(Game.Find("WeaponStore"));
	}

	[Fact]
	public void GunSkinsExactCashAndOwnedSkin()
	{
		Launch(() => { PlayerPrefs.SetInt("total_cash", 300); PlayerPrefs.SetFloat("Rifle SVD_Time", 0); PlayerPrefs.SetString("Rifle SVD_Skin", "SetDefault"); });
		OpenSkins();
		Game.Tap("SkinPanel", "SkinBuy");
		Game.Wait(0.1f);
		// Exactly 300 cash is enough and leaves 0.
		Assert.Equal(0, PlayerPrefs.GetInt("total_cash"));
		Game.Tap("SkinPanel", "RightSelectionPressed");
		Assert.NotNull(Game.Find("SkinPanel/EquipButton"));
		// A skin that is already owned offers only equip, with no buy button or price, and
		// equipping it costs nothing.
		Assert.Null(Game.Find("SkinPanel/BuyButton"));
		Assert.Null(Game.Find("SkinPanel/Price"));
		Game.Tap("SkinPanel", "Equiped");
		Assert.Equal("ApplySkin", PlayerPrefs.GetString("Rifle SVD_Skin"));
		Assert.Equal(0, PlayerPrefs.GetInt("total_cash"));
	}

	[Fact]
	public void DirectStoreAsksBillingUnpaid()
	{
		Launch();
		Assert.Equal("equipped", Text("DirectStore/Price"));
		// The first gun is equipped, with 60% damage and a 0.7 range bar.
		Assert.Equal(("60%", 0.7f), (Text("DirectStore/Damage"), Fill("DirectStore/RangeFiller")));
		Game.Tap("DirectStore", "RightSelectionPressed");
		Assert.Equal("Rifle SVD", Text("DirectStore/GunName"));
		Assert.Equal("70%", Text("DirectStore/Damage"));
		Assert.Equal(0.8f, Fill("DirectStore/RangeFiller"));
		Assert.Equal("Buy ", Text("DirectStore/Price"));
		// Rifle SVD is not owned, so it shows "Buy " and no select button.
		Assert.Null(Game.Find("DirectStore/SelectButton"));
		Game.Tap("DirectStore", "OnBuyClick");
		Game.Wait(0.2f);
		Assert.Contains("Purchase gun_1 -> unpaid", Out.ToString());
		// Billing answers unpaid, so gun_1 is not stored.
		Assert.False(PlayerPrefs.HasKey("gun_1"));
		PlayerPrefs.SetInt("gun_1", 1);
		Game.Tap("DirectStore", "LeftSelectionPressed");
		Game.Tap("DirectStore", "RightSelectionPressed");
		// Once gun_1 is stored by hand, moving away and back shows the gun as equipped.
		Assert.Equal("equipped", Text("DirectStore/Price"));
	}

	[Fact]
	public void InappPacksShowXmlValues()
	{
		Launch();
		Assert.Null(Game.Find("InappStore/GoldPacks"));
		// Cash packs show first, with values read from the XML, and the gold packs are hidden.
		Assert.Equal(new[] { "5000", "12000", "30000" }, Enumerable.Range(1, 3).Select(i => Text("CashPacks/Pack" + i + "/Value")));
		Game.Tap("InappStore", "showPack", "GoldPacks");
		Assert.Null(Game.Find("InappStore/CashPacks"));
		// Switching packs hides the cash packs and shows the gold values.
		Assert.Equal(new[] { "100", "250", "600" }, Enumerable.Range(1, 3).Select(i => Text("GoldPacks/Pack" + i + "/Value")));
	}
}
