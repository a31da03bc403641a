/*
 * Wraps AppstoreInterface for buying experience packs. The product list comes from the fixed table
 * here, sorted by experience, and purchase state lives in static members shared by all callers.
 * BuyProduct stores the caller's callback and marks a transaction pending; the Transaction
 * methods, run when the store reports back, invoke that callback and clear the flag.
 * CanBuyProductsNow needs payments enabled, nothing pending, and RequestProducts to have run.
 */
using System.Collections.Generic;

public class InGamePurchasingInterface : AsynchronousInterface
{
	public delegate void OnTransactionResult (TransactionResult result, string description);
	
	/// <summary>
	/// The digits in each ID are its experience value, which is used for sorting and for crediting
	/// profiles.
	/// </summary>
	static readonly InGameProduct[] m_hardCodedProductList =
	{
		new InGameProduct ("500 EXP", "Increases your EXP by 500.", "$0.99", "500xp"),
		new InGameProduct ("2000 EXP", "Increases your EXP by 2000.", "$2.99", "2000xp"),
		new InGameProduct ("5000 EXP", "Increases your EXP by 5000.", "$5.99", "5000xp"),
		new InGameProduct ("10000 EXP", "Increases your EXP by 10000.", "$9.99", "10000xp"),
		new InGameProduct ("20000 EXP", "Increases your EXP by 20000.", "$18.99", "20000xp"),
		new InGameProduct ("30000 EXP", "Increases your EXP by 30000.", "$28.99", "30000xp")
	};

	public InGamePurchasingInterface ()
	{
		AppstoreInterface.Initialise ();
	}

	public static bool HasPendingTransaction { get; private set; }

	public static List<InGameProduct> Products
	{
		get; private set;
	}
	static bool ConnectionAvailable
	{
		get { return AppstoreInterface.NetworkAvailable (); }
	}

	/// <summary>
	/// Clears the pending flag and the callback, so a result that arrives later reaches no caller.
	/// </summary>
	public override void RemoveCallbacks ()
	{
		HasPendingTransaction = false;
		TransactionResultCallback = null;
	}

	public static void ResetTransaction ()
	{
		HasPendingTransaction = false;
		TransactionResultCallback = null;
	}
	
	public static bool CanBuyProductsNow ()
	{
		bool result = (CanMakePayments () && HasPendingTransaction == false && (Products != null && Products.Count > 0));
		return result;
	}

	public static bool CanMakePayments ()
	{
		return (AppstoreInterface.CanMakePayments ());
	}

	public static void RequestProducts ()
	{
		// Rebuilds the list on each call, so repeated calls do not duplicate entries.
		Products = new List<InGameProduct> ();
		int numCopy = m_hardCodedProductList.Length;
		for (int i = 0; i < numCopy; i++)
		{
			Products.Add (m_hardCodedProductList[i]);
		}
		Products.Sort (ProductSorter); // sorted by experienceValue ascending
	}

	/// <summary>
	/// Picks the smallest product not below the requirement; on a tie the earlier product is kept.
	/// Example: 2500 required gives the 5000 pack (difference 2500), and any requirement above
	/// 30000 gives null.
	/// </summary>
	public static InGameProduct ClosestProductForRequiredExperience (int experienceRequired)
	{
		int closestDifference = int.MaxValue;
		InGameProduct resultProduct = null;

		if (Products != null)
		{
			foreach (InGameProduct currentProduct in Products)
			{
				int productExperienceValue = InGameProduct.ExperienceValue (currentProduct.ID);
				if (productExperienceValue > 0)
				{
					int currentDifference = productExperienceValue - experienceRequired;
					if (currentDifference >= 0)
					{
						if (currentDifference < closestDifference)
						{
							closestDifference = currentDifference;
							resultProduct = currentProduct;
						}
					}
				}
			}
		}
		return resultProduct;
	}

	static OnTransactionResult TransactionResultCallback { get; set; }
	
	public static bool BuyProduct (string productsString, OnTransactionResult onResult)
	{
		// A second call before a result arrives replaces the earlier callback. The method returns
		// true whatever the store does.
		TransactionResultCallback = onResult;
		HasPendingTransaction = true;
		AppstoreInterface.BuyProduct (productsString);
		return true;
	}

	public static void ProductRequestError (string errorString)
	{
		HasPendingTransaction = false;
	}
			
	static InGameProduct ProductFromIdentifier (string id)
	{
		if (Products != null)
		{
			foreach (InGameProduct currentProduct in Products)
			{
				if (currentProduct.ID == id)
				{
					return currentProduct;
				}
			}
		}
		return null;
	}
	
	public static void TransactionComplete (string productIdentifier)
	{
		// Experience is credited before the callback runs, and the pending flag is cleared last.
		ProfileManager.AddPurchasedExperienceToProfiles (productIdentifier, InGameProduct.ExperienceValue (productIdentifier));
		if (TransactionResultCallback != null)
		{
			TransactionResultCallback (TransactionResult.Completed, productIdentifier);
		}
		HasPendingTransaction = false;
	}
	
	public static void TransactionCancelled (string errorString)
	{
		if (TransactionResultCallback != null)
		{
			TransactionResultCallback (TransactionResult.Cancelled, errorString);
		}
		HasPendingTransaction = false;
	}
	
	public static void TransactionFailed (string errorString)
	{
		if (TransactionResultCallback != null)
		{
			TransactionResultCallback (TransactionResult.Failed, errorString);
		}
		HasPendingTransaction = false;
	}

	public static void TransactionRemoved (string productsString)
	{
		HasPendingTransaction = false;
	}

	/// <summary>
	/// Orders products by experience, ascending; IDs with no digits count as 0 and sort first.
	/// </summary>
	static int ProductSorter(InGameProduct lhs, InGameProduct rhs)
	{
		int leftValue = InGameProduct.ExperienceValue (lhs.ID);
		int rightValue = InGameProduct.ExperienceValue (rhs.ID);
		if (leftValue == rightValue)
		{
			return 0;
		}
		else
		{
			return leftValue < rightValue ? -1 : 1;
		}
	}
	
	public static void ProductsRecieved (string productsString)
	{
	}
		
	public static void RecordTransaction (string productIdentifier)
	{
		// Records only when an active player profile exists, but the record goes to the
		// application profile.
		if (ProfileManager.ActivePlayerProfile != null)
		{
			ProfileManager.ApplicationProfile.RecordAppStoreTransaction (productIdentifier);
		}
	}
}
