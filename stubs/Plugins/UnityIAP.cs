// Stand-in for Unity IAP (not Unity IAP): a billing stand-in that never takes payment. Initialize
// answers OnInitialized at once; every InitiatePurchase answers OnPurchaseFailed (PaymentDeclined, or
// ProductUnavailable for a product not registered). Only a caller of the listener's own ProcessPurchase
// (a test) can hand a purchase in.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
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
		void RestoreTransactions(Action<bool> callback);
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
		public string id { get; private set; }
		public ProductType type { get; private set; }
	}

	public class Product
	{
		public Product(ProductDefinition definition, string receipt) { this.definition = definition; this.receipt = receipt; }
		public ProductDefinition definition { get; private set; }
		public string receipt { get; private set; }
	}

	public class ProductCollection
	{
		private readonly List<Product> _All = new List<Product>();
		internal ProductCollection(IEnumerable<ProductDefinition> definitions) { foreach (ProductDefinition d in definitions) _All.Add(new Product(d, null)); }
		public Product WithID(string id) { return _All.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
		public Product purchasedProduct { get; private set; }
	}

	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		private static readonly StandardPurchasingModule _Instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() { return _Instance; }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> _Products = new List<ProductDefinition>();

		/// <summary>
		/// The modules are ignored here, unlike Unity IAP, which uses them to choose the store.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

		// A product id is registered once.
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			if (!_Products.Exists(p => p.id == id)) _Products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store(listener, new ProductCollection(builder._Products));
			// The listener gets the controller before Initialize returns, and OnInitializeFailed
			// is never called; in Unity IAP the answer comes later and can be a failure.
			listener.OnInitialized(store, store);
		}

		// No purchase is ever paid; restoring finds nothing.
		private class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			private readonly IStoreListener _Listener;
			private readonly ProductCollection _Products;

			public Store(IStoreListener listener, ProductCollection products) { _Listener = listener; _Products = products; }

			public ProductCollection products { get { return _Products; } }

			public void InitiatePurchase(Product product)
			{
				bool known = product != null && product.definition != null && _Products.WithID(product.definition.id) != null;
				_Listener.OnPurchaseFailed(product, known ? PurchaseFailureReason.PaymentDeclined : PurchaseFailureReason.ProductUnavailable);
			}

			public T GetExtension<T>() where T : IStoreExtension { return this is T ? (T)(object)this : default(T); }

			public void RestoreTransactions(Action<bool> callback) { if (callback != null) callback(true); }
		}
	}
}
