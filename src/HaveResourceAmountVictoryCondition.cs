using UnityEngine;

// Implementation of a victory condition that tracks whether the given side holds an amount of a given resource
public class HaveResourceAmountVictoryCondition : VictoryCondition
{
	readonly ResourceType m_resourceType;
	readonly int m_resourceAmount;
	readonly Level m_level;

	/// <summary>
	/// Subscribes to no events; progress is read from the level on each call.
	/// </summary>
	public HaveResourceAmountVictoryCondition (Side side, ResourceType resourceType, int resourceAmount, Level level) : base (side)
	{
		m_resourceType = resourceType;
		m_resourceAmount = resourceAmount;
		m_level = level;
	}

	public override float FractionComplete
	{
		// Clamped at 1. For example, holding 150 of a required 100 gives 1.
		get { return Mathf.Min (1, (float)m_level.GetResourceAmount (m_side, m_resourceType) / m_resourceAmount); }
	}
	public override string ProgressMessage
	{
		get { return null; }
	}
	public override Vector3 FocalPoint
	{
		get { return Vector3.zero; }
	}
}
