/*
 * Counts down enemy buildings killed until a target number is reached. The level's OnUnitKilled
 * event drives the count, and Destroy must be called to unsubscribe. A building death on any side
 * other than m_side counts, whoever made the kill.
 */
using UnityEngine;

// Implementation of a victory condition that tracks how many buildings the given side has killed
public class KillBuildingsVictoryCondition : VictoryCondition
{
	readonly Level m_level;
	readonly int m_buildingCountToKillTotal;
	int m_buildingCountToKillRemaining;

	public KillBuildingsVictoryCondition (Side side, int buildingCount, Level level, UILabel backgroundLabel)
		: base (side, backgroundLabel)
	{
		m_buildingCountToKillTotal = buildingCount;
		m_buildingCountToKillRemaining = buildingCount;
		m_level = level;
		CreateIconLabel (ManagedTextureID.objective_right_AnyBuilding);
		level.OnUnitKilled += OnUnitKilled;
	}

	public override float FractionComplete
	{
		// Example: a target of 4 with 1 remaining gives 1 - 1/4 = 0.75.
		get { return 1f - (float)m_buildingCountToKillRemaining / m_buildingCountToKillTotal; }
	}
	public override string ProgressMessage
	{
		get { return m_buildingCountToKillRemaining.ToString (); }
	}
	public override Vector3 FocalPoint
	{
		get
		{
			Unit focalUnit = null;
			foreach (Unit unit in m_level.UnitsKilledByPlayer)
			{
				if (unit is BuildingUnit)
				{
					focalUnit = unit;
				}
			}
			// Points at the last building the player killed, but only after the count reaches
			// zero.
			return ((m_buildingCountToKillRemaining == 0) && (focalUnit != null)) ? focalUnit.Position : Vector3.zero;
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
		
		// The remaining count stops at zero, so extra kills leave FractionComplete at 1.
		if (m_side != side && m_buildingCountToKillRemaining > 0 && Unit.IsBuildingUnit (unitType))
		{
			m_buildingCountToKillRemaining--;
		}
		return true;
	}
}
