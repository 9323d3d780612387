// Stand-in for the app store's purchase plugin. The store can take payments, but every purchase ends unpaid:
// purchaseProduct answers with onFailedTransaction. A completed (paid) transaction is raised only by a test's
// own call of CompleteTransactionForTest.
using System;

public static class InAppPurchasePlugin
{
	public static event Action<string, int, string> onCompletedTransaction;
	public static event Action<string> onCancelledTransaction;
	public static event Action<string, string> onFailedTransaction;

	public static bool canMakePayments() { return true; }

	public static void purchaseProduct(string productId)
	{
		if (onFailedTransaction != null) onFailedTransaction(productId, "payment not completed");
	}

	public static void CompleteTransactionForTest(string productId, int quantity, string receipt)
	{
		if (onCompletedTransaction != null) onCompletedTransaction(productId, quantity, receipt);
	}
}
