using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Main script of the battle scenes: keeps each side's resources and units bar, hands the battle's
/// units on to the objectives through its events, and runs the scene's multiplayer game mode.
/// </summary>
public class Level : LevelBase
{
	const Side PlayerSide = Side.Left;

	public static Level TheLevel;
	static readonly System.Random ms_gameStateRandom = new System.Random(1);

	public readonly List<Unit> PlayerDeployedUnits = new List<Unit>();
	public readonly List<Unit> UnitsKilledByPlayer = new List<Unit>();
	readonly int[,] m_resources = new int[2, 4];
	readonly UnitsMenuBar[] m_unitsMenuBars = { new UnitsMenuBar(), new UnitsMenuBar() };
	MultiplayerGameMode m_multiplayerGameMode;

	public event Func<Unit, bool> OnUnitDeployed;
	public event Func<Unit, bool> OnUnitDestroyed;
	public event Func<UnitType, Side, bool> OnUnitKilled;

	public float GameplayTimer { get; private set; }

	/// <summary>
	/// From min up to, not including, max; one seeded sequence for the game state, so that every
	/// player of a game draws the same numbers.
	/// </summary>
	public static int GameStateRandom(int min, int max)
	{
		return ms_gameStateRandom.Next(min, max);
	}

	protected override void Awake()
	{
		base.Awake();
		TheLevel = this;
		GPSetup setup = (GPSetup)FindObjectOfType(typeof(GPSetup));
		int[] initialResources = { setup.PlayerInitialGold, setup.PlayerInitialWood, setup.PlayerInitialIron, setup.PlayerInitialHonour };
		for (int resource = 0; resource < initialResources.Length; resource++)
		{
			m_resources[0, resource] = initialResources[resource];
			m_resources[1, resource] = initialResources[resource];
		}
		m_multiplayerGameMode = GetComponent<MultiplayerGameMode>();
	}

	protected override void Start()
	{
		base.Start();
		if (m_multiplayerGameMode != null)
		{
			foreach (UnitsMenuBar unitsMenuBar in m_unitsMenuBars)
			{
				foreach (UnitType unitType in m_multiplayerGameMode.MultiplayerInitialUnitsInUnitsBar())
				{
					unitsMenuBar.AddUnit(unitType, 1f, 1f, BuildingUnit.GetBuildCost(unitType), false);
				}
				foreach (PowerType powerType in m_multiplayerGameMode.MultiplayerInitialPowersInUnitsBar())
				{
					unitsMenuBar.AddPower(powerType, 1f);
				}
			}
			m_multiplayerGameMode.MultiplayerModeStart();
		}
	}

	protected override void Update()
	{
		base.Update();
		GameplayTimer += Time.deltaTime;
		if (m_multiplayerGameMode != null)
		{
			m_multiplayerGameMode.MultiplayerModeUpdate();
		}
	}

	public UnitsMenuBar UnitsMenuBarForSide(Side side)
	{
		return m_unitsMenuBars[side == Side.Left ? 0 : 1];
	}

	public int GetResourceAmount(Side side, ResourceType resourceType)
	{
		return m_resources[side == Side.Left ? 0 : 1, (int)resourceType];
	}

	/// <summary>
	/// A side gains (or, with a negative amount, spends) some of a resource.
	/// </summary>
	public void AddResource(Side side, ResourceType resourceType, int amount)
	{
		m_resources[side == Side.Left ? 0 : 1, (int)resourceType] += amount;
	}

	public void DeployUnit(Unit unit)
	{
		if (unit.Side == PlayerSide)
		{
			PlayerDeployedUnits.Add(unit);
		}
		if (OnUnitDeployed != null)
		{
			OnUnitDeployed(unit);
		}
	}

	public void DestroyUnit(Unit unit)
	{
		PlayerDeployedUnits.Remove(unit);
		if (OnUnitDestroyed != null)
		{
			OnUnitDestroyed(unit);
		}
	}

	/// <summary>
	/// A unit killed in battle is destroyed too.
	/// </summary>
	public void KillUnit(Unit unit)
	{
		if (unit.Side != PlayerSide)
		{
			UnitsKilledByPlayer.Add(unit);
		}
		if (OnUnitKilled != null)
		{
			OnUnitKilled(unit.Type, unit.Side);
		}
		DestroyUnit(unit);
	}
}
