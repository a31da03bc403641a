/*
 * Base for interface classes whose subclasses must detach any pending event callbacks in
 * RemoveCallbacks.
 */
using UnityEngine;

public abstract class AsynchronousInterface
{
	protected AsynchronousInterface ()
	{
	}
	
	public abstract void RemoveCallbacks();
}
