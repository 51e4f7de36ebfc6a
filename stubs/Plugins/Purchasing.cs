// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that declines every purchase (unpaid); only a test's
// own StoreAccount.MarkPaid call makes a product paid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum PurchaseProcessingResult
	{
		Complete
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	public enum InitializationFailureReason
	{
	}

	public class ProductDefinition
	{
		public string id;
	}

	public class Product
	{
		public ProductDefinition definition;
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IStoreExtension
	{
	}

	public interface IGooglePlayStoreExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		/// <summary>
		/// The module is ignored and no product is ever defined, so any product id can be bought
		/// here, while Unity IAP only sells products added to the builder.
		/// </summary>
		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>
		/// Calls OnInitialized at once, before Initialize returns, and never calls
		/// OnInitializeFailed, while Unity IAP finishes initialization asynchronously and can
		/// report a failure.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store { listener = listener };
			listener.OnInitialized(store, store);
		}
	}

	// The products that the player's account has paid for. Nothing but a test calls these.
	public static class StoreAccount
	{
		internal static HashSet<string> paid = new HashSet<string>();

		public static void MarkPaid(string productId)
		{
			paid.Add(productId);
		}

		public static void Clear()
		{
			paid.Clear();
		}
	}

	// The store behind Initialize: each answer comes on the next frame.
	class Store : IStoreController, IExtensionProvider, IGooglePlayStoreExtensions
	{
		public IStoreListener listener;

		public T GetExtension<T>() where T : IStoreExtension
		{
			return this is T extension ? extension : default(T);
		}

		// A paid product is delivered once; a restore delivers the paid products not yet delivered.
		public void InitiatePurchase(string productId)
		{
			Engine.Output("[Store] purchase " + productId);
			Engine.NextFrame(() =>
			{
				Product product = new Product { definition = new ProductDefinition { id = productId } };
				if (StoreAccount.paid.Remove(productId))
				{
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				}
				else
				{
					Engine.Output("[Store] " + productId + " declined (unpaid)");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			});
		}

		public void RestoreTransactions(Action<bool> callback)
		{
			Engine.Output("[Store] restore");
			Engine.NextFrame(() =>
			{
				foreach (string id in new List<string>(StoreAccount.paid))
				{
					StoreAccount.paid.Remove(id);
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = new Product { definition = new ProductDefinition { id = id } } });
				}
				callback(true);
			});
		}
	}
}
