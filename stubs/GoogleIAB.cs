// Stand-in for the Google in-app billing plugin (GoogleIAB), which can't be had here: no store is reached,
// and every purchase is answered unpaid. Nothing may make it pay.
using System;

public class GoogleIAB {
	public static void purchaseProduct (string sku) {
		// Only prints; the real plugin opens the store's purchase flow.
		Console.WriteLine("GoogleIAB: " + sku + " was not purchased");
	}
}
