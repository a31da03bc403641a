/*
 * Sends metrics events only to the debug log, with a prefix.
 */
using UnityEngine;

public static class GameMetricsInterface
{
	public static void LogEvent(string eventName)
	{
		Debug.Log("Metrics event: " + eventName);
	}
}
