// Plain stand-in for Unity IAP (UnityEngine.Purchasing): a billing stand-in whose store lists the
// configured products and answers every purchase unpaid, through IStoreListener.OnPurchaseFailed
// (ProcessPurchase is never called). Only the members IAPManager uses.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable = 0
	}

	public enum PurchaseProcessingResult
	{
		Complete = 0
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	public enum InitializationFailureReason
	{
		NoProductsAvailable
	}

	/// <summary>
	/// Store names used as keys in IDs.
	/// </summary>
	public class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public class MacAppStore
	{
		public const string Name = "MacAppStore";
	}

	public class WinRT
	{
		public const string Name = "WinRT";
	}

	/// <summary>
	/// A product's id in each named store, as store name and id pairs.
	/// </summary>
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> idsByStore = new Dictionary<string, string>();

		/// <summary>
		/// Gives the product the id in each of the stores.
		/// </summary>
		public void Add(string id, params string[] stores)
		{
			foreach (var store in stores)
			{
				idsByStore[store] = id;
			}
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return idsByStore.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	/// <summary>
	/// A product's ids.
	/// </summary>
	public class ProductDefinition
	{
		public ProductDefinition(string id, string storeSpecificId)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
		}

		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
	}

	/// <summary>
	/// A product the store offers, with the receipt of its purchase (null while not bought).
	/// </summary>
	public class Product
	{
		public Product(ProductDefinition definition, string receipt)
		{
			this.definition = definition;
			this.receipt = receipt;
		}

		public ProductDefinition definition { get; private set; }

		/// <summary>
		/// Every product the store lists can be bought.
		/// </summary>
		public bool availableToPurchase { get { return true; } }

		public string receipt { get; private set; }
	}

	/// <summary>
	/// The products the store lists.
	/// </summary>
	public class ProductCollection
	{
		readonly List<Product> all;

		internal ProductCollection(List<Product> all)
		{
			this.all = all;
		}

		/// <summary>
		/// The product with this id, or null when the store does not list it.
		/// </summary>
		public Product WithID(string id)
		{
			return all.Find(x => x.definition.id == id);
		}
	}

	/// <summary>
	/// What ProcessPurchase receives for a paid purchase.
	/// </summary>
	public class PurchaseEventArgs
	{
		/// <summary>
		/// Only a test makes one, to hand ProcessPurchase a paid purchase itself; the store never does.
		/// </summary>
		public PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; private set; }
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	/// <summary>
	/// The game's receiver of store results.
	/// </summary>
	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	/// <summary>
	/// The store module of this stand-in.
	/// </summary>
	public class StandardPurchasingModule : AbstractPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance()
		{
			return instance;
		}
	}

	/// <summary>
	/// Collects the products to offer before UnityPurchasing.Initialize.
	/// </summary>
	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

		ConfigurationBuilder()
		{
		}

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		/// <summary>
		/// Adds a product; the stand-in store is none of the named stores, so its store-specific id
		/// is the product id. A repeated id replaces the earlier definition.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			Products.RemoveAll(x => x.id == id);
			Products.Add(new ProductDefinition(id, id));
			return this;
		}
	}

	/// <summary>
	/// Starts the store and reports to the listener at once.
	/// </summary>
	public static class UnityPurchasing
	{
		/// <summary>
		/// Calls OnInitialized with a store listing the builder's products, or OnInitializeFailed
		/// when the builder has none.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (builder.Products.Count == 0)
			{
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			var products = builder.Products.ConvertAll(x => new Product(x, null));
			listener.OnInitialized(new UnpaidStore(listener, new ProductCollection(products)), new NoExtensions());
		}

		/// <summary>
		/// A store where no payment goes through: every purchase ends in OnPurchaseFailed.
		/// </summary>
		class UnpaidStore : IStoreController
		{
			readonly IStoreListener listener;

			public UnpaidStore(IStoreListener listener, ProductCollection products)
			{
				this.listener = listener;
				this.products = products;
			}

			public ProductCollection products { get; private set; }

			public void InitiatePurchase(Product product)
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}

		class NoExtensions : IExtensionProvider
		{
		}
	}
}
