// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service: a plain stand-in, no store is
// reached. It initializes with the products that the builder added. A purchase is answered a second
// later, never inside the call: unpaid, unless a test's own call sets UnityPurchasing.payInTests.
// Paid non-consumables are remembered for RestoreTransactions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { UserCancelled, PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum FakeStoreUIMode { StandardUser }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product item, PurchaseFailureReason r);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RegisterPurchaseDeferredListener(Action<Product> callback);
		void RestoreTransactions(Action<bool> callback);
	}

	public static class AppleAppStore { public const string Name = "AppleAppStore"; }
	public static class GooglePlay { public const string Name = "GooglePlay"; }

	// Store-specific ids by id; the stand-in has one store and uses the product's own id.
	public class IDs : Dictionary<string, string> { }

	public class ProductDefinition { public string id; public ProductType type; }
	public class ProductMetadata { public string localizedPriceString; }

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public string receipt;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs { public Product purchasedProduct; }

	public class StandardPurchasingModule
	{
		public FakeStoreUIMode useFakeStoreUIMode;
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
		/// <summary>
		/// The ids argument is ignored and every product gets the fixed price string "$0.99",
		/// whereas Unity IAP maps store-specific ids and fills the metadata from the store.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs ids)
		{
			products.all.Add(new Product
			{
				definition = new ProductDefinition { id = id, type = type },
				metadata = new ProductMetadata { localizedPriceString = "$0.99" },
			});
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static bool payInTests;
		internal static readonly HashSet<string> owned = new HashSet<string>();

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store { listener = listener, products = builder.products };
			// OnInitialized is called inside Initialize here, while Unity IAP reports
			// initialization later through the listener.
			listener.OnInitialized(store, store);
		}

		internal static void Reset() { payInTests = false; owned.Clear(); }
	}

	class Store : IStoreController, IExtensionProvider, IAppleExtensions
	{
		internal IStoreListener listener;
		public ProductCollection products { get; internal set; }
		public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;
		/// <summary>
		/// The callback is never called in this stub, while on Apple stores Unity IAP calls it for
		/// deferred purchases.
		/// </summary>
		public void RegisterPurchaseDeferredListener(Action<Product> callback) { }

		public void InitiatePurchase(Product product) => Host.Later(1, () =>
		{
			if (!UnityPurchasing.payInTests)
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			if (product.definition.type == ProductType.NonConsumable) UnityPurchasing.owned.Add(product.definition.id);
			Paid(product);
		});

		void Paid(Product product)
		{
			product.receipt = "stand-in receipt for " + product.definition.id;
			listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
		}

		public void RestoreTransactions(Action<bool> callback) => Host.Later(1, () =>
		{
			foreach (var id in UnityPurchasing.owned.ToArray()) Paid(products.WithID(id));
			callback(true);
		});
	}
}
