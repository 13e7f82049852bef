// Stand-in for the Unibill in-app purchase plugin and its Windows Phone store glue
// (WinphoneBilling): billing is not rebuilt. The store is there, so it is ready as it starts, but
// each purchase is answered as not paid: no receipt comes; only a test's own call may queue a
// receipt in vdamua.
using System.Collections.Generic;

public static class Unibiller
{
	public static void clearTransactions() { }

	// Not paid: no receipt is queued.
	public static void initiatePurchase(string purchasableId, string developerPayload = "") { }

	public static void restoreTransactions() { }
}

public static class WinphoneBilling
{
	public static bool isreadybuy = true;

	// The store's purchasable ids, in the order the shop buttons index them.
	public static string[] items = { "gold.299", "jewel.999", "jewel.299", "jewel.099", "jewel.699", "gold.099", "gold.699", "gold.999" };

	// Receipts of purchases not yet handed to the game server.
	public static List<string> vdamua = new List<string>();
}
