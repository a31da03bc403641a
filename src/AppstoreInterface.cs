/*
 * Purchase hooks that do nothing here: the network and payment checks report false, and the other
 * calls are empty.
 */
using UnityEngine;

public class AppstoreInterface
{
	public AppstoreInterface()
	{
	}
	
	public static bool NetworkAvailable()
	{
		return false;
	}
	
	public static void Initialise()
	{
	}

	public static bool CanMakePayments()
	{
		return false;
	}
	
	public static void RequestProducts()
	{
	}
	
	public static void BuyProduct(string productsString)
	{
	}
}
