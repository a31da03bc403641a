/*
 * Builds victory conditions on a battle level and feeds them deployments, kills, resource changes
 * and destructions. Each condition works from those level events: it reports its fraction
 * complete, the amount still needed as a progress message, and a focal point at the last relevant
 * unit. It counts only the enemy's losses, the side's own standing buildings and the events before
 * its Destroy() call.
 */
using UnityEngine;
using Xunit;

public class VictoryTests
{
	/// <summary>
	/// Building types become BuildingUnit and all others BattleUnit, placed at x on the ground line
	/// so focal points can be checked by x.
	/// </summary>
	static Unit Deploy(Level level, UnitType type, Side side, float x)
	{
		Vector3 position = new Vector3(x, 0f, 0f);
		Unit unit = Unit.IsBuildingUnit(type) ? (Unit)new BuildingUnit(type, side, position) : new BattleUnit(type, side, position);
		level.DeployUnit(unit);
		return unit;
	}

	[Fact]
	public void TheObjectivesAreMetFromTheBattlesEvents()
	{
		Level level = Scenes.Battle(0);
		UILabel background = new UILabel(10f, 10f, 50f, (Texture)null, false, level.UIManager);
		HaveBuildingsVictoryCondition haveBuildings = new HaveBuildingsVictoryCondition(Side.Left, UnitType.Dojo, 2, level, background);
		HaveResourceAmountVictoryCondition haveGold = new HaveResourceAmountVictoryCondition(Side.Left, ResourceType.Gold, 200, level);
		KillBattleUnitsVictoryCondition killBattleUnits = new KillBattleUnitsVictoryCondition(Side.Left, 2, level, background);
		KillBuildingsVictoryCondition killBuildings = new KillBuildingsVictoryCondition(Side.Left, 1, level, background);
		KillUnitsVictoryCondition killArchers = new KillUnitsVictoryCondition(Side.Left, UnitType.Archer, 1, level, background);
		foreach (string icon in new[] { "objective_left_Dojo", "objective_right_AnyUnit", "objective_right_AnyBuilding", "objective_left_Archer" })
		{
			// Each icon takes the background's X of 10. Kill goals show the enemy side in their
			// names, while the building goal shows the owning side.
			Assert.Equal(10f, Scenes.Shown(icon).X);
		}

		Deploy(level, UnitType.Dojo, Side.Left, 5f);
		Deploy(level, UnitType.Dojo, Side.Left, 6f);
		level.AddResource(Side.Left, ResourceType.Gold, 50);
		// 0.75 of the 200 target is 150, so the level starts this side with 100 gold before the
		// first 50 is added.
		Assert.Equal(0.75f, haveGold.FractionComplete);
		level.AddResource(Side.Left, ResourceType.Gold, 50);
		level.KillUnit(Deploy(level, UnitType.Samurai, Side.Right, 7f));
		level.KillUnit(Deploy(level, UnitType.Archer, Side.Right, 8f));
		// The samurai and archer count toward the battle-unit kills and the sawmill toward the
		// building kills, and the archer alone meets the archer goal.
		level.KillUnit(Deploy(level, UnitType.Sawmill, Side.Right, 9f));

		foreach (VictoryCondition condition in new VictoryCondition[] { haveBuildings, haveGold, killBattleUnits, killBuildings, killArchers })
		{
			Assert.Equal(1f, condition.FractionComplete);
		}
		// The progress message gives the amount still needed, which is zero once the goal is met.
		Assert.Equal("0", haveBuildings.ProgressMessage);
		Assert.Equal(6f, haveBuildings.FocalPoint.x);
		Assert.Equal(8f, killBattleUnits.FocalPoint.x);
		Assert.Equal(9f, killBuildings.FocalPoint.x);
		// Focal points follow the last matching event: the second dojo at 6, the archer at 8 (the
		// last battle unit killed) and the sawmill at 9.
		Assert.Equal(8f, killArchers.FocalPoint.x);
	}

	[Fact]
	public void OnlyTheEnemysLossesAndTheSidesStandingBuildingsCount()
	{
		Level level = Scenes.Battle(0);
		UILabel background = new UILabel(10f, 10f, 50f, (Texture)null, false, level.UIManager);
		HaveBuildingsVictoryCondition haveBuildings = new HaveBuildingsVictoryCondition(Side.Right, UnitType.Dojo, 2, level, background);
		KillBattleUnitsVictoryCondition killBattleUnits = new KillBattleUnitsVictoryCondition(Side.Right, 1, level, background);
		KillBuildingsVictoryCondition killBuildings = new KillBuildingsVictoryCondition(Side.Right, 1, level, background);
		KillUnitsVictoryCondition killYari = new KillUnitsVictoryCondition(Side.Right, UnitType.Yari, 1, level, background);
		HaveResourceAmountVictoryCondition haveWood = new HaveResourceAmountVictoryCondition(Side.Right, ResourceType.Wood, 50, level);
		// The right side already holds at least 50 wood, so this goal is met at once.
		Assert.Equal(1f, haveWood.FractionComplete);

		level.KillUnit(Deploy(level, UnitType.Yari, Side.Right, 1f));
		level.KillUnit(Deploy(level, UnitType.Dojo, Side.Right, 2f));
		BuildingUnit orphan = (BuildingUnit)Deploy(level, UnitType.Dojo, Side.Right, 3f);
		orphan.IsOrphaned = true;
		Deploy(level, UnitType.Dojo, Side.Left, 4f);
		Unit standing = Deploy(level, UnitType.Dojo, Side.Right, 5f);
		// The side's own killed dojo, its orphaned dojo and the left side's dojo are left out, so
		// only one of the two needed counts: 1/2 = 0.5.
		Assert.Equal(0.5f, haveBuildings.FractionComplete);
		level.DestroyUnit(standing);
		Assert.Equal(0f, haveBuildings.FractionComplete);
		// Killing the side's own Yari and dojo counts toward none of the kill goals.
		Assert.Equal(0f, killBattleUnits.FractionComplete + killBuildings.FractionComplete + killYari.FractionComplete);

		level.KillUnit(Deploy(level, UnitType.Yari, Side.Left, 6f));
		level.KillUnit(Deploy(level, UnitType.Yari, Side.Left, 7f));
		Assert.Equal("0", killYari.ProgressMessage);
		// Two enemy Yari meet both the Yari goal and the battle-unit goal, each with a target of
		// 1, so both show zero remaining.
		Assert.Equal("0", killBattleUnits.ProgressMessage);
		Assert.Equal(1f, killYari.FractionComplete);

		killBuildings.Destroy();
		haveBuildings.Destroy();
		Assert.Null(Scenes.Shown("objective_right_AnyBuilding"));
		Assert.Null(Scenes.Shown("objective_right_Dojo"));
		level.KillUnit(Deploy(level, UnitType.Dojo, Side.Left, 8f));
		Deploy(level, UnitType.Dojo, Side.Right, 9f);
		Assert.Equal(0f, killBuildings.FractionComplete);
		// Destroyed conditions remove their icons and stop following events, so neither the killed
		// enemy dojo nor the new dojo of their own moves them from 0.
		Assert.Equal(0f, haveBuildings.FractionComplete);
	}
}
