/*
 * Counts down kills of one unit type until a target number is reached. The level's OnUnitKilled
 * event drives the count, and Destroy must be called to unsubscribe. The icon label shows the type
 * being hunted, drawn for the given side.
 */
using UnityEngine;

// Implementation of a victory condition that tracks how many units of a given type the given side has killed
public class KillUnitsVictoryCondition : VictoryCondition
{
	readonly Level m_level;
	readonly UnitType m_unitTypeToKill;
	readonly int m_unitCountToKillTotal;
	int m_unitsToKillRemaining;
	
	public KillUnitsVictoryCondition (Side side, UnitType unitType, int unitCount, Level level, UILabel backgroundLabel) : base (side, backgroundLabel)
	{
		CreateIconLabel (unitType, side);
		m_unitTypeToKill = unitType;
		m_unitCountToKillTotal = unitCount;
		m_unitsToKillRemaining = unitCount;
		m_level = level;
		level.OnUnitKilled += OnUnitKilled;
	}

	public override float FractionComplete
	{
		// Example: a target of 10 with 3 remaining gives 1 - 3/10 = 0.7.
		get { return 1f - (float)m_unitsToKillRemaining / m_unitCountToKillTotal; }
	}
	public override string ProgressMessage
	{
		get { return m_unitsToKillRemaining.ToString (); }
	}
	public override Vector3 FocalPoint
	{
		get
		{
			Unit focalUnit = null;
			foreach (Unit unit in m_level.UnitsKilledByPlayer)
			{
				if (unit.Type == m_unitTypeToKill)
				{
					focalUnit = unit;
				}
			}
			// Points at the last unit of the type the player killed, but only after the count
			// reaches zero.
			return ((m_unitsToKillRemaining == 0) && (focalUnit != null)) ? focalUnit.Position : Vector3.zero;
		}
	}

	public override void Destroy ()
	{
		m_level.OnUnitKilled -= OnUnitKilled;
		base.Destroy ();
	}

	bool OnUnitKilled (UnitType unitType, Side side)
	{
		if (!Enabled)
		{
			return true;
		}
		
		// Matches the exact type on any side other than m_side, and the count stops at zero.
		if (unitType == m_unitTypeToKill && side != m_side && m_unitsToKillRemaining > 0)
		{
			m_unitsToKillRemaining--;
		}
		return true;
	}
}
