// Plain stand-in of the Ultimate Mobile / Android Native billing plugin: it connects, and every purchase finishes unpaid.
using System;

public class UM_BillingConnectionResult { public bool isSuccess; }
public class UM_InAppProduct { public string id; }
public class UM_PurchaseResult { public bool isSuccess; public UM_InAppProduct product; }

public class UM_InAppPurchaseManager
{
	static UM_InAppPurchaseManager client;
	public static UM_InAppPurchaseManager Client { get { return client ?? (client = new UM_InAppPurchaseManager()); } }
	public Action<UM_BillingConnectionResult> OnServiceConnected;
	public Action<UM_PurchaseResult> OnPurchaseFinished;
	public bool IsConnected { get; private set; }

	public void Connect()
	{
		IsConnected = true;
		PluginLog.Say("UM_InAppPurchaseManager.Connect", "connected");
		if (OnServiceConnected != null) OnServiceConnected(new UM_BillingConnectionResult { isSuccess = true });
	}

	public bool IsProductPurchased(string id) { return PluginLog.Say("UM_InAppPurchaseManager.IsProductPurchased " + id, false); }

	public void Purchase(string id)
	{
		PluginLog.Say("UM_InAppPurchaseManager.Purchase " + id, "unpaid");
		if (OnPurchaseFinished != null) OnPurchaseFinished(new UM_PurchaseResult { product = new UM_InAppProduct { id = id } });
	}
}

public class GoogleProductTemplate { public string LocalizedPrice = ""; }

public class AndroidInventory
{
	public GoogleProductTemplate GetProductDetails(string id)
	{
		PluginLog.Say("AndroidInAppPurchaseManager.GetProductDetails " + id, "LocalizedPrice \"\"");
		return new GoogleProductTemplate();
	}
}

public class AndroidInAppPurchaseManager
{
	/// <summary>
	/// Every read of Client or Inventory builds a new object, so nothing set on one read carries to
	/// the next, unlike the plugin's one shared client.
	/// </summary>
	public static AndroidInAppPurchaseManager Client { get { return new AndroidInAppPurchaseManager(); } }
	public AndroidInventory Inventory { get { return new AndroidInventory(); } }
}
