// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that answers every purchase as not paid
// (PaymentDeclined), on the next frame. Only a test's own call, StandInStore.MarkNextPurchasePaid,
// lets the next purchase of one product go through, with the receipt it returns.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum PurchaseProcessingResult { Complete }

	public class ProductDefinition
	{
		public string id;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase = true;
		public string receipt;
	}

	public class ProductCollection
	{
		public Product[] all;
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IExtensionProvider { }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		public List<ProductDefinition> products = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
		/// <summary>
		/// The type argument is ignored and the definition keeps only the id, whereas in Unity IAP
		/// the product type is stored in the definition.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition { id = id });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new StandInStore(listener, builder.products.Select(d => new Product { definition = d }).ToArray());
			EngineLoop.Later(() => listener.OnInitialized(store, store));
		}
	}

	public class StandInStore : IStoreController, IExtensionProvider
	{
		static readonly Dictionary<string, string> paid = new Dictionary<string, string>();
		static int transactions;
		public static List<string> Purchases = new List<string>(); // product ids asked for, in order

		// Test only: the next purchase of productId is paid; returns its receipt.
		internal static string MarkNextPurchasePaid(string productId)
		{
			return paid[productId] = "receipt-" + productId + "-" + (++transactions);
		}

		readonly IStoreListener listener;
		public ProductCollection products { get; private set; }

		public StandInStore(IStoreListener listener, Product[] all)
		{
			this.listener = listener;
			products = new ProductCollection { all = all };
		}

		public void InitiatePurchase(Product product)
		{
			Purchases.Add(product.definition.id);
			string receipt;
			bool isPaid = paid.TryGetValue(product.definition.id, out receipt) && paid.Remove(product.definition.id);
			EngineLoop.Later(() =>
			{
				if (!isPaid)
				{
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				product.receipt = receipt;
				// The PurchaseProcessingResult returned here is ignored, whereas in Unity IAP a
				// Pending result keeps the purchase pending until it is confirmed.
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			});
		}
	}
}
