// A plain stand-in for the in-app store: every purchase is answered unpaid, unless a test sets AnswerPaid.
namespace UnityEngine.Purchasing {
	public enum PurchaseFailureReason { PaymentDeclined }

	public class Product {
		public string id;
	}

	public interface IStoreListener {
		void ProcessPurchase(Product product);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public static class UnityPurchasing {
		public static bool AnswerPaid;

		public static void InitiatePurchase(IStoreListener listener, string productId) {
			var product = new Product { id = productId };
			if (AnswerPaid) {
				listener.ProcessPurchase(product);
			} else {
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
