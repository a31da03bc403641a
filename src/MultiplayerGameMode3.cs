/*
 * Runs a timed supply of unit and power buttons to the Left and Right menu bars in a multiplayer
 * match. MultiplayerModeStart resets both countdowns to zero and copies the master pools into two
 * per-side working pools, which every later update relies on. MultiplayerModeUpdate first
 * refreshes the target delays from gameplay time, then runs the unit cycle and the power cycle. In
 * each cycle, when the countdown expires it completes and forgets the old batch and draws a new
 * one per side; then it sets the live batch's progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MultiplayerGameMode3 : MultiplayerGameMode
{
	#region Public Members
	public int 								UnitSpawnSize; // How many spanw per tick
	/// <summary>
	/// Counted per side like UnitSpawnSize: each pass draws one power for Left and one for Right.
	/// </summary>
	public int 								PowerSpawnSize; // How many spawn per tick
	public float 							UnitSpawnFrequencyStart;
	public float 							UnitSpawnFrequencyEnd;
	public float 							UnitSpawnFrequencyPeriod;
	/// <summary>
	/// The power delay eases from PowerSpawnFrequencyStart to End over PowerSpawnFrequencyPeriod
	/// seconds of gameplay. A Period of 0, as the constructor leaves it, means End is used
	/// throughout.
	/// </summary>
	public float 							PowerSpawnFrequencyStart;
	public float 							PowerSpawnFrequencyEnd;
	public float 							PowerSpawnFrequencyPeriod;
	public float							GeneralSustainTime;
	public List<UnitType>					InitialUnitsInUnitsBar;
	public List<PowerType>					InitialPowersInUnitsBar;
	public List<UnitType>					UnitSpawnPool;
	public List<PowerType>					PowerSpawnPool;
	#endregion // Public Members
	
	#region Private Members
	private float							m_unitSpawnDelay;
	private float							m_powerSpawnDelay;
	/// <summary>
	/// Remaining seconds before the next power or unit batch; MultiplayerModeStart sets both to 0,
	/// so the first update spawns at once.
	/// </summary>
	private float 							m_currentPowerSpawnDelay;
	private float							m_currentUnitSpawnDelay;
	private readonly List<KeyValuePair<Side, UnitPowerButton>>	m_spawnedUnits;
	private readonly List<KeyValuePair<Side, UnitPowerButton>>	m_spawnedPowers;
	/// <summary>
	/// Indexed by side, 0 for Left and 1 otherwise; each holds the types not yet drawn in the
	/// current cycle.
	/// </summary>
	private readonly List<UnitType>[]		m_workingUnitSpawnPools;
	private readonly List<PowerType>[]		m_workingPowerSpawnPools;
	#endregion // Private Members
	
	#region Constructor
	public MultiplayerGameMode3()
	{
		UnitSpawnSize = 1;
		PowerSpawnSize = 1;
		UnitSpawnFrequencyStart = 20.0f;
		UnitSpawnFrequencyEnd = 20.0f;
		PowerSpawnFrequencyStart = 15.0f;
		PowerSpawnFrequencyEnd = 15.0f;
		GeneralSustainTime = 10.0f;
		InitialUnitsInUnitsBar = new List<UnitType> { UnitType.Archer, UnitType.Samurai };
		InitialPowersInUnitsBar = new List<PowerType> { PowerType.RainOfSteel, PowerType.Reinforce };
		UnitSpawnPool = new List<UnitType> { UnitType.Archer, UnitType.Samurai, UnitType.Yari, UnitType.Cavalry };
		PowerSpawnPool = new List<PowerType> { PowerType.RainOfSteel, PowerType.Reinforce, PowerType.SlayThemAll, PowerType.Sustain };
		m_spawnedUnits = new List<KeyValuePair<Side, UnitPowerButton>>();
		m_spawnedPowers = new List<KeyValuePair<Side, UnitPowerButton>>();
		// Slot count comes from the number of PlayerID values, but only slots 0 and 1 are indexed.
		m_workingUnitSpawnPools = new List<UnitType>[Enum.GetValues(typeof(PlayerID)).Length];
		m_workingPowerSpawnPools = new List<PowerType>[Enum.GetValues(typeof(PlayerID)).Length];
	}
	#endregion // Constructor
	
	#region MultiplayerGameMode Interface Methods
	public override void MultiplayerModeStart()
	{
		m_currentUnitSpawnDelay = 0.0f;
		m_currentPowerSpawnDelay = 0.0f;
		// Fresh copies: draws remove types from these lists, not from UnitSpawnPool or
		// PowerSpawnPool.
		m_workingUnitSpawnPools[0] = new List<UnitType>(UnitSpawnPool);
		m_workingUnitSpawnPools[1] = new List<UnitType>(UnitSpawnPool);
		m_workingPowerSpawnPools[0] = new List<PowerType>(PowerSpawnPool);
		m_workingPowerSpawnPools[1] = new List<PowerType>(PowerSpawnPool);
	}
	
	public override void MultiplayerModeUpdate()
	{
		// Delays are refreshed before the cycles run, so a batch spawned this frame resets its
		// countdown to the current value.
		UpdateSpawnFrequency();
		UpdateUnits();
		UpdatePowers();
	}
	
	private void UpdateSpawnFrequency()
	{
		float durationLeft = Mathf.Max(0.0f, UnitSpawnFrequencyPeriod - Level.TheLevel.GameplayTimer);
		m_unitSpawnDelay = (UnitSpawnFrequencyPeriod > 0.0f) ? Mathf.Lerp(UnitSpawnFrequencyStart, UnitSpawnFrequencyEnd, 1.0f - durationLeft / UnitSpawnFrequencyPeriod) : UnitSpawnFrequencyEnd;
		durationLeft = Mathf.Max(0.0f, PowerSpawnFrequencyPeriod - Level.TheLevel.GameplayTimer);
		// Example: Start 15, End 5, Period 40 and GameplayTimer 30 give durationLeft 10, t = 0.75
		// and a delay of 7.5 seconds.
		m_powerSpawnDelay = (PowerSpawnFrequencyPeriod > 0.0f) ? Mathf.Lerp(PowerSpawnFrequencyStart, PowerSpawnFrequencyEnd, 1.0f - durationLeft / PowerSpawnFrequencyPeriod) : PowerSpawnFrequencyEnd;
	}
	
	public override float MultiplayerGeneralSustainTime { get { return GeneralSustainTime; } }
	
	public override List<UnitType> MultiplayerInitialUnitsInUnitsBar()
	{
		return InitialUnitsInUnitsBar;
	}
	
	public override List<PowerType> MultiplayerInitialPowersInUnitsBar()
	{
		return InitialPowersInUnitsBar;
	}
	#endregion // MultiplayerGameMode Interface Methods
	
	#region Private Methods
	private void UpdateUnits()
	{
		// Spawn new
		m_currentUnitSpawnDelay -= Time.deltaTime;
		if (m_currentUnitSpawnDelay <= 0.0f)
		{
			// Clamped so a frame that overshoots zero carries no negative remainder; SpawnNextUnit
			// then resets it to the full delay.
			m_currentUnitSpawnDelay = 0.0f;
			// Set existing to complete
			foreach (KeyValuePair<Side, UnitPowerButton> spawnedUnit in m_spawnedUnits) {
				spawnedUnit.Value.FractionComplete = 1.0f;
				spawnedUnit.Value.RefreshProgressIndicator();
			}
			// Tracking is cleared after the old buttons are completed, so only the new batch is
			// animated.
			m_spawnedUnits.Clear();
			for (uint i = 0; i < UnitSpawnSize; ++i) {
				SpawnNextUnit(Side.Left);
				SpawnNextUnit(Side.Right);
			}
		}
		// Update current
		float fractionComplete = 1.0f - (m_currentUnitSpawnDelay / m_unitSpawnDelay);
		// Example: delay 20 with 15 seconds remaining sets each tracked button to 1 - 15/20 =
		// 0.25.
		foreach (KeyValuePair<Side, UnitPowerButton> spawnedUnit in m_spawnedUnits) {
			if (Level.TheLevel.UnitsMenuBarForSide(spawnedUnit.Key).Enabled) {
				spawnedUnit.Value.FractionComplete = fractionComplete;
				spawnedUnit.Value.RefreshProgressIndicator();
			}
		}
	}

	private void UpdatePowers()
	{
		// Spawn new
		m_currentPowerSpawnDelay -= Time.deltaTime;
		if (m_currentPowerSpawnDelay <= 0.0f)
		{
			m_currentPowerSpawnDelay = 0.0f;
			// Set existing to complete
			foreach (KeyValuePair<Side, UnitPowerButton> spawnedPower in m_spawnedPowers) {
				spawnedPower.Value.FractionComplete = 1.0f;
				spawnedPower.Value.RefreshProgressIndicator();
			}
			m_spawnedPowers.Clear();
			for (uint i = 0; i < PowerSpawnSize; ++i) {
				SpawnNextPower(Side.Left);
				SpawnNextPower(Side.Right);
			}
		}
		// Update current
		float fractionComplete = 1.0f - (m_currentPowerSpawnDelay / m_powerSpawnDelay);
		foreach (KeyValuePair<Side, UnitPowerButton> spawnedPower in m_spawnedPowers) {
			// Skipping a disabled bar leaves its buttons at their last fraction.
			if (Level.TheLevel.UnitsMenuBarForSide(spawnedPower.Key).Enabled) {
				spawnedPower.Value.FractionComplete = fractionComplete;
				spawnedPower.Value.RefreshProgressIndicator();
			}
		}
	}
	
	private void SpawnNextUnit(Side side)
	{
		List<UnitType> workingUnitPool = m_workingUnitSpawnPools[side == Side.Left ? 0 : 1];
		// Refills from UnitSpawnPool when the slot was never set or every type in it has been
		// drawn.
		if (workingUnitPool == null || workingUnitPool.Count == 0) {
			workingUnitPool = new List<UnitType>(UnitSpawnPool);
			m_workingUnitSpawnPools[side == Side.Left ? 0 : 1] = workingUnitPool;
		}
		if (workingUnitPool.Count > 0) {
			// Removing the drawn type means no type repeats within a side's cycle unless the
			// master pool lists it more than once, since Remove deletes only the first match.
			UnitType unitToSpawn = workingUnitPool[Level.GameStateRandom(0, workingUnitPool.Count)];
			UnitPowerButton unitButton = Level.TheLevel.UnitsMenuBarForSide(side).AddUnit(unitToSpawn, 0.0f, 1.0f, BuildingUnit.GetBuildCost(unitToSpawn), false);
			if (unitButton != null) {
				m_spawnedUnits.Add(new KeyValuePair<Side, UnitPowerButton>(side, unitButton));
			}
			workingUnitPool.Remove(unitToSpawn);
			// Reset timer
			m_currentUnitSpawnDelay = m_unitSpawnDelay;
		}
	}
	
	private void SpawnNextPower(Side side)
	{
		List<PowerType> workingPowerPool = m_workingPowerSpawnPools[side == Side.Left ? 0 : 1];
		if (workingPowerPool == null || workingPowerPool.Count == 0) {
			workingPowerPool = new List<PowerType>(PowerSpawnPool);
			m_workingPowerSpawnPools[side == Side.Left ? 0 : 1] = workingPowerPool;
		}
		// False only when PowerSpawnPool itself is empty. Then nothing spawns and the countdown
		// stays 0, so spawning is retried each frame.
		if (workingPowerPool.Count > 0) {
			PowerType powerToSpawn = workingPowerPool[Level.GameStateRandom(0, workingPowerPool.Count)];
			UnitPowerButton powerButton = Level.TheLevel.UnitsMenuBarForSide(side).AddPower(powerToSpawn, 0.0f);
			// A null button is not tracked, but the power is still used up and the countdown
			// reset.
			if (powerButton != null) {
				m_spawnedPowers.Add(new KeyValuePair<Side, UnitPowerButton>(side, powerButton));
			}
			workingPowerPool.Remove(powerToSpawn);
			// Reset timer
			m_currentPowerSpawnDelay = m_powerSpawnDelay;
		}
	}
	#endregion // Private Methods
}
