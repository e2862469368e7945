// Stand-in for the store (UnityEngine.Purchasing), a billing service: it is not rebuilt. Initialize
// hands the listener a controller with the products it was given; every purchase ends unpaid. Only a
// test's own call to PayForTest completes one.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public class ProductDefinition
	{
		public string id, storeSpecificId;
		public ProductType type;
	}
	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase = true;
	}
	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}
	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IPurchasingModule { }
	public interface IExtensionProvider { }
	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}
	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();
		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id, type = type } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static IStoreListener listener;
		static Controller controller;

		class Controller : IStoreController, IExtensionProvider
		{
			public ProductCollection products { get; set; }
			public void InitiatePurchase(Product product)
			{
				Console.WriteLine("Store: " + product.definition.id + " not paid");
				// Every purchase fails at once with PaymentDeclined in this stub, unlike Unity
				// IAP, where the store's payment flow decides and a paid purchase reaches
				// ProcessPurchase.
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}

		public static void Initialize(IStoreListener storeListener, ConfigurationBuilder builder)
		{
			listener = storeListener;
			controller = new Controller { products = builder.products };
			// OnInitialized is called at once and OnInitializeFailed never is, unlike Unity IAP,
			// where initialization completes later and can fail.
			listener.OnInitialized(controller, controller);
		}

		/// <summary>For a test's own call only: the store reports the product as paid.</summary>
		public static PurchaseProcessingResult PayForTest(string productId)
		{
			return listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = controller.products.WithID(productId) });
		}
	}
}
