// The shops of the MainMenuNew scene: GameDataReader and GunStoreController on their own objects,
// the gun shop (GunStore on the GunStore menu, which UIManager.EquipAction opens), the weapon store
// `WeaponStore` with its popups and its `SkinPanel` (GunSkinUI) on the same menu, the direct store
// `DirectStore` on SkinPage and the in-app packs `InappStore` on StorePage.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	static partial class Scenes
	{
		static readonly string[] ShopsGuns = { "Rifle M20", "Rifle SVD", "Rifle AWM", "Rifle AS50B", "Grenade" };

		static partial void MenuShops(Menu m)
		{
			Go("GameDataReader").AddComponent<GameDataReader>();
			var c = ShopsController();
			ShopsGunStore(m.Menus["GunStore"]);
			ShopsSkins(m.Menus["GunStore"], ShopsWeaponStore(m.Menus["GunStore"]));
			ShopsDirect(m.Menus["SkinPage"], c.AllGunsStat[0]);
			ShopsInapp(m.Menus["StorePage"]);
		}

		// The gun stats: TotalBuyTime CashToBuyTime GunSkinPrice Damage FireRate Capacity Range.
		public static GunStoreController ShopsController()
		{
			var c = Go("GunStoreController").AddComponent<GunStoreController>();
			int[,] s = { { 600, 200, 300, 60, 30, 50, 70 }, { 900, 300, 400, 70, 40, 60, 80 }, { 1200, 400, 500, 85, 30, 40, 90 },
				{ 1500, 500, 600, 95, 50, 30, 100 }, { 0, 100, 0, 100, 10, 2, 20 } };
			c.AllGunsStat = new GunStoreController.GunStats[ShopsGuns.Length];
			for (int i = 0; i < ShopsGuns.Length; i++)
				c.AllGunsStat[i] = new GunStoreController.GunStats { GunName = ShopsGuns[i], TotalBuyTime = s[i, 0], CashToBuyTime = s[i, 1],
					GunSkinPrice = s[i, 2], Damage = s[i, 3], FireRate = s[i, 4], Capacity = s[i, 5], Range = s[i, 6] };
			c.GrenadeCount = 2;
			c.CashToBuyGrenade = 100;
			return c;
		}

		static void ShopsGunStore(GameObject p)
		{
			var g = p.AddComponent<GunStore>();
			p.AddComponent<AudioSource>();
			g.clicksound = Clip("click");
			g.RifleGuns = Btn("RifleGuns", p, "RIFLE");
			g.SniperGuns = Btn("SniperGuns", p, "SNIPER");
			g.RifleContent = Ui("RifleContent", p);
			g.SniperContent = Ui("SniperContent", p);
			g.GunImg = Img("GunImg", p);
			g.CurrentGunName = Txt("GunName", p);
			g.CurrentGunPrice = Txt("GunPrice", p);
			g.priceIcon = Img("PriceIcon", p);
			g.clipBar = Img("ClipBar", p);
			g.accuracyBar = Img("AccuracyBar", p);
			g.damageBar = Img("DamageBar", p);
			g.rangeBar = Img("RangeBar", p);
			g.buyBtn = Btn("BuyButton", p);
			g.cashIcon = Spr("cash"); g.goldIcon = Spr("gold");
			g.buySprite = Spr("buy"); g.equipSprite = Spr("equip"); g.equippedSprite = Spr("equipped");
			g.selected = Spr("selected"); g.unselected = Spr("unselected");
			g.RifleSprites = Sprs("MP5", "M4", "AK47");
			g.SniperSprites = Sprs("Rifle M20", "Rifle SVD");
		}

		// The weapon models of a store, named as the gun stats; only the first is shown at start.
		static GameObject[] ShopsWeapons(GameObject p, int n)
		{
			var a = new GameObject[n];
			for (int i = 0; i < n; i++) a[i] = Ui(ShopsGuns[i], p, i == 0);
			return a;
		}

		// The stat texts (fire rate, damage, capacity, range, remaining time, name, price), their
		// fillers (damage, fire rate, capacity, range) and the arrows of a store.
		static void ShopsStats(GameObject p, out Text[] t, out Image[] f, out GameObject[] arrows)
		{
			t = Array.ConvertAll(new[] { "FireRate", "Damage", "Capacity", "Range", "RemainingTime", "GunName", "Price" }, n => Txt(n, p));
			f = Array.ConvertAll(new[] { "DamageFiller", "FireRateFiller", "CapacityFiller", "RangeFiller" }, n => Img(n, p));
			arrows = new[] { Btn("LeftArrow", p).gameObject, Btn("RightArrow", p).gameObject };
			arrows[0].SetActive(false);
		}

		static GunStoreUICnotroller ShopsWeaponStore(GameObject menu)
		{
			var p = Ui("WeaponStore", menu);
			var u = p.AddComponent<GunStoreUICnotroller>();
			u.WeaponArray = ShopsWeapons(p, 5);
			Text[] t; Image[] f; GameObject[] a;
			ShopsStats(p, out t, out f, out a);
			u.FireRateText = t[0]; u.DamageText = t[1]; u.CapacitText = t[2]; u.RangeText = t[3];
			u.RemainingTimeText = t[4]; u.GunNameText = t[5]; u.priceText = t[6];
			u.DamageFiller = f[0]; u.FireRateFiller = f[1]; u.CapacityFiller = f[2]; u.RangeFiller = f[3];
			u.leftArrow = a[0]; u.rightArrow = a[1];
			u.HideBuyButton = Btn("BuyButton", p, "BUY").gameObject;
			// The popups lie beside the store, so they show over the skin panel too; OK closes them.
			Func<string, string, GameObject> popup = (name, msg) =>
			{
				var go = Ui(name, menu, false);
				if (msg != "") Txt("Message", go, msg);
				Btn("OK", go, "OK").onClick.AddListener(u.DisableThis);
				return go;
			};
			u.NotEnoughMoney = popup("NotEnoughMoney", "Not enough cash");
			u.PurchaseTimeUp = popup("PurchaseTimeUp", "");
			u.ItemName = Txt("ItemName", u.PurchaseTimeUp);
			u.EarnedCash = popup("EarnedCash", "500 cash earned");
			u.VideoNotAvaible = popup("VideoNotAvaible", "No video available");
			return u;
		}

		static void ShopsSkins(GameObject menu, GunStoreUICnotroller store)
		{
			var p = store.SkinPanel = Ui("SkinPanel", menu, false);
			var s = p.AddComponent<GunSkinUI>();
			s.StorePanel = store.gameObject;
			s.ref_GunStoreUIController = store;
			s.WeaponArray = ShopsWeapons(p, 4);
			s.GunBg = Img("GunBg", p);
			s.GunNameText = Txt("GunName", p);
			s.GunNameText2 = Txt("GunName2", p);
			s.PriceLable = Txt("PriceLable", p, "PRICE").gameObject;
			s.Price = Txt("Price", p);
			s.BuyButton = Btn("BuyButton", p, "BUY").gameObject;
			s.EquipButton = Btn("EquipButton", p, "EQUIP").gameObject;
			s.RestoreButton = Btn("RestoreButton", p, "RESTORE").gameObject;
			s.leftArrow = Btn("LeftArrow", p).gameObject;
			s.leftArrow.SetActive(false);
			s.rightArrow = Btn("RightArrow", p).gameObject;
			s.DefaultSprite = Array.ConvertAll(s.WeaponArray, w => Spr(w.name + " default"));
			s.PurchaseSprite = Array.ConvertAll(s.WeaponArray, w => Spr(w.name + " skin"));
		}

		// The stats start on the first gun's values, as the built scene holds them.
		static void ShopsDirect(GameObject menu, GunStoreController.GunStats s)
		{
			var p = Ui("DirectStore", menu);
			var d = p.AddComponent<StoreMangerDirect>();
			d.WeaponArray = ShopsWeapons(p, 5);
			Text[] t; Image[] f; GameObject[] a;
			ShopsStats(p, out t, out f, out a);
			d.FireRateText = t[0]; d.DamageText = t[1]; d.CapacitText = t[2]; d.RangeText = t[3];
			d.RemainingTimeText = t[4]; d.GunNameText = t[5]; d.priceText = t[6];
			t[5].text = ShopsGuns[0];
			t[0].text = s.FireRate + "%"; t[1].text = s.Damage + "%"; t[2].text = s.Capacity + "%"; t[3].text = s.Range + "%";
			f[0].fillAmount = s.Damage / 100f; f[1].fillAmount = s.FireRate / 100f; f[2].fillAmount = s.Capacity / 100f; f[3].fillAmount = s.Range / 100f;
			d.DamageFiller = f[0]; d.FireRateFiller = f[1]; d.CapacityFiller = f[2]; d.RangeFiller = f[3];
			d.leftArrow = a[0]; d.rightArrow = a[1];
			d.HideBuyButton = Btn("BuyButton", p, "BUY").gameObject;
			d.SelectButton = Btn("SelectButton", p, "SELECT").gameObject;
		}

		// One panel per pack kind, one entry (value text, price text) per item of Inapp.xml.
		static void ShopsInapp(GameObject menu)
		{
			var p = Ui("InappStore", menu);
			var s = p.AddComponent<InappStore>();
			p.AddComponent<AudioSource>();
			s.clicksound = Clip("click");
			var names = new[] { "CashPacks", "GoldPacks", "OfferPacks", "FeaturedPacks" };
			s.packs = Array.ConvertAll(names, n => Ui(n, p));
			Func<int, int, Text[]> entries = (k, n) =>
			{
				var e = new Text[n * 2];
				for (int i = 0; i < n; i++)
				{
					var go = Ui("Pack" + (i + 1), s.packs[k]);
					e[2 * i] = Txt("Value", go);
					e[2 * i + 1] = Txt("Price", go, "$" + (i + 1) + ".99");
				}
				return e;
			};
			var c = entries(0, 3); var g = entries(1, 3); var o = entries(2, 1); var f = entries(3, 1);
			s.CashUI = new InappStore.cash_UI[3];
			s.GoldUI = new InappStore.gold_UI[3];
			for (int i = 0; i < 3; i++)
			{
				s.CashUI[i] = new InappStore.cash_UI { UI_value = c[2 * i], UI_price = c[2 * i + 1] };
				s.GoldUI[i] = new InappStore.gold_UI { UI_value = g[2 * i], UI_price = g[2 * i + 1] };
			}
			s.OfferUI = new[] { new InappStore.offer_UI { UI_value = o[0], UI_price = o[1] } };
			s.FeaturedUI = new[] { new InappStore.featured_UI { UI_value = f[0], UI_price = f[1] } };
		}
	}
}
