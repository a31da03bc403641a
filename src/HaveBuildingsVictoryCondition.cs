/*
 * Tracks how many buildings of one type the given side has and reports progress toward a target
 * count. The constructor subscribes to the level's deploy and destroy events to keep a list of
 * matching buildings, and Destroy must be called to unsubscribe. Buildings flagged IsOrphaned stay
 * in the list but are not counted.
 */
using UnityEngine;

using System.Collections.Generic;

// Implementation of a victory condition that tracks how many buildings of a given type exist
public class HaveBuildingsVictoryCondition : VictoryCondition
{
	readonly Level m_level;
	readonly UnitType m_buildingTypeToHave;
	readonly int m_buildingCountToHave;
	readonly List<BuildingUnit> m_buildings = new List<BuildingUnit>();
	
	public HaveBuildingsVictoryCondition (Side side, UnitType buildingType, int buildingCount, Level level, UILabel backgroundLabel)
		: base (side, backgroundLabel)
	{
		m_buildingTypeToHave = buildingType;
		m_buildingCountToHave = buildingCount;
		m_level = level;
		CreateIconLabel (buildingType, side);
		level.OnUnitDeployed += OnUnitDeployed;
		level.OnUnitDestroyed += OnUnitDestroyed;
	}

	public override float FractionComplete
	{
		// No clamp is applied here: 4 counted buildings against a target of 3 give 1.33, and
		// ProgressMessage then gives "-1".
		get { return (float)NumberComplete / m_buildingCountToHave; }
	}
	public override string ProgressMessage
	{
		get { return (m_buildingCountToHave - NumberComplete).ToString (); }
	}
	public override Vector3 FocalPoint
	{
		get
		{
			Unit focalUnit = null;
			// Takes the last deployed unit of the type, from any side, or the zero vector when
			// there is none.
			foreach (Unit unit in m_level.PlayerDeployedUnits)
			{
				if (unit.Type == m_buildingTypeToHave)
				{
					focalUnit = unit;
				}
			}
			return focalUnit != null ? focalUnit.Position : Vector3.zero;
		}
	}
	public override void Destroy ()
	{
		m_level.OnUnitDeployed -= OnUnitDeployed;
		m_level.OnUnitDestroyed -= OnUnitDestroyed;
		base.Destroy ();
	}

	int NumberComplete
	{
		get
		{
			int complete = 0;
			foreach (BuildingUnit building in m_buildings)
			{
				if (building.IsOrphaned == false)
				{
					complete++;
				}
			}
			return complete;
		}
	}
	bool OnUnitDeployed (Unit unit)
	{
		// While the condition is disabled, deploys are ignored, so buildings placed then are never
		// counted.
		if (!Enabled)
		{
			return true;
		}
		
		if (unit.Type == m_buildingTypeToHave && unit.Side == m_side)
		{
			m_buildings.Add (unit as BuildingUnit);
		}
		
		return true;
	}

	bool OnUnitDestroyed (Unit unit)
	{
		if (!Enabled)
		{
			return true;
		}
		
		if (unit.Type == m_buildingTypeToHave && unit.Side == m_side)
		{
			m_buildings.Remove (unit as BuildingUnit);
		}
		
		return true;
	}
}
