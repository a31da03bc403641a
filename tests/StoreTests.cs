/*
 * Runs experience-pack purchases through the purchasing interface. A purchase stays pending until
 * the store completes it, cancels it, fails it or resets it. Each answer goes to the result
 * callback, and a completed purchase adds its experience to the active profile. Transactions are
 * recorded only while a profile is active.
 */
using System.Collections.Generic;
using Xunit;

public class StoreTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this list starts empty every time.
	/// </summary>
	List<string> m_results = new List<string>();

	void OnResult(TransactionResult result, string description)
	{
		// An empty description leaves a trailing space, as in "Cancelled ".
		m_results.Add(result + " " + description);
	}

	[Fact]
	public void ACompletedPurchaseAddsItsExperience()
	{
		ProfileTests.ClearProfiles();
		ProfileManager.CreateProfile("ALICE");
		ProfileManager.ActivateProfile("ALICE");
		new InGamePurchasingInterface();
		InGamePurchasingInterface.RequestProducts();
		InGamePurchasingInterface.BuyProduct("2000xp", OnResult);
		Assert.True(InGamePurchasingInterface.HasPendingTransaction);
		InGamePurchasingInterface.TransactionComplete("2000xp");
		// The completed 2000xp pack adds 2000 to a newly created profile.
		Assert.Equal(2000, ProfileManager.ActivePlayerProfile.Experience);
		Assert.Equal(new[] { "Completed 2000xp" }, m_results);
		Assert.False(InGamePurchasingInterface.HasPendingTransaction);
	}

	[Fact]
	public void PacksAreSortedAndOnlyTheStoresAnswerEndsAPurchase()
	{
		ProfileTests.ClearProfiles();
		new InGamePurchasingInterface();
		InGamePurchasingInterface.RequestProducts();
		Assert.Equal(new[] { "500xp", "2000xp", "5000xp", "10000xp", "20000xp", "30000xp" }, InGamePurchasingInterface.Products.ConvertAll(product => product.ID));
		// The pick is the smallest pack covering the requirement: 2001 needs 5000xp, 2000 is met
		// exactly by 2000xp, and 30001 is more than the largest pack offers.
		Assert.Equal("5000xp", InGamePurchasingInterface.ClosestProductForRequiredExperience(2001).ID);
		Assert.Equal("2000xp", InGamePurchasingInterface.ClosestProductForRequiredExperience(2000).ID);
		Assert.Null(InGamePurchasingInterface.ClosestProductForRequiredExperience(30001));
		// Buying is not possible here, with no active profile.
		Assert.False(InGamePurchasingInterface.CanBuyProductsNow());

		InGamePurchasingInterface.BuyProduct("500xp", OnResult);
		InGamePurchasingInterface.TransactionCancelled(string.Empty);
		InGamePurchasingInterface.BuyProduct("500xp", OnResult);
		InGamePurchasingInterface.TransactionFailed("declined");
		Assert.False(InGamePurchasingInterface.HasPendingTransaction);
		InGamePurchasingInterface.BuyProduct("500xp", OnResult);
		InGamePurchasingInterface.ResetTransaction();
		Assert.False(InGamePurchasingInterface.HasPendingTransaction);
		// After a reset the pending purchase is dropped without a callback, so a later completion
		// adds nothing to the results.
		InGamePurchasingInterface.TransactionComplete("500xp");
		Assert.Equal(new[] { "Cancelled ", "Failed declined" }, m_results);

		InGamePurchasingInterface.RecordTransaction("500xp");
		// With no active profile the transaction is not recorded. With BOB active it is.
		Assert.DoesNotContain("500xp", ProfileManager.ApplicationProfile.AppStoreTransactions);
		ProfileManager.CreateProfile("BOB");
		ProfileManager.ActivateProfile("BOB");
		InGamePurchasingInterface.RecordTransaction("500xp");
		Assert.Contains("500xp", ProfileManager.ApplicationProfile.AppStoreTransactions);
	}
}
