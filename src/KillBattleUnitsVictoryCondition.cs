/*
 * Counts down enemy battle units killed until a target number is reached. The level's OnUnitKilled
 * event drives the count, and Destroy must be called to unsubscribe. A battle-unit death on any
 * side other than m_side counts, whoever made the kill.
 */
using UnityEngine;

// Implementation of a victory condition that tracks how many battle units the given side has killed
public class KillBattleUnitsVictoryCondition : VictoryCondition
{
	readonly Level m_level;
	readonly int m_battleUnitCountToKillTotal;
	int m_battleUnitCountToKillRemaining;

	public KillBattleUnitsVictoryCondition (Side side, int battleUnitCount, Level level, UILabel backgroundLabel)
		: base (side, backgroundLabel)
	{
		m_battleUnitCountToKillTotal = battleUnitCount;
		m_battleUnitCountToKillRemaining = battleUnitCount;
		m_level = level;
		CreateIconLabel (ManagedTextureID.objective_right_AnyUnit);
		level.OnUnitKilled += OnUnitKilled;
	}

	public override float FractionComplete
	{
		// Example: a target of 5 with 2 remaining gives 1 - 2/5 = 0.6.
		get { return 1f - (float)m_battleUnitCountToKillRemaining / m_battleUnitCountToKillTotal; }
	}
	public override string ProgressMessage
	{
		get { return m_battleUnitCountToKillRemaining.ToString (); }
	}
	public override Vector3 FocalPoint
	{
		get
		{
			Unit focalUnit = null;
			foreach (Unit unit in m_level.UnitsKilledByPlayer)
			{
				if (unit is BattleUnit)
				{
					focalUnit = unit;
				}
			}
			// Points at the last battle unit in UnitsKilledByPlayer only once the count reaches
			// zero; until then it gives the zero vector.
			Vector3 point =((m_battleUnitCountToKillRemaining != 0) || (focalUnit == null)) ? Vector3.zero : focalUnit.Position;
			Debug.Log("KillBattleUnitsVictoryCondition::FocalPoint = " + point);
			return point;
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
		if (m_side != side && m_battleUnitCountToKillRemaining > 0 && Unit.IsBattleUnit (unitType))
		{
			m_battleUnitCountToKillRemaining--;
		}
		
		return true;
	}
}
