/*
 * Cloud storage calls that do nothing here: it reports unavailable, writes and syncs are empty,
 * and reads return null.
 */
using UnityEngine;

public static class CloudInterface
{
	public static bool Available()
	{
		return false;
	}
	
	public static void Synchronise()
	{
	}
	
	public static void SetString(string key, string value)
	{
	}
	
	public static void Empty()
	{
	}
	
	public static string GetString(string key)
	{
		return null;
	}
}
