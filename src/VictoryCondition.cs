using System;
using UnityEngine;

/// <summary>
/// One objective of a side: how far it is, a message of what is left, and a point to look at.
/// Its icon is shown on the objective's background label.
/// </summary>
public abstract class VictoryCondition
{
	protected readonly Side m_side;
	readonly UILabel m_backgroundLabel;
	UILabel m_iconLabel;

	protected VictoryCondition(Side side, UILabel backgroundLabel)
	{
		m_side = side;
		m_backgroundLabel = backgroundLabel;
		Enabled = true;
	}

	protected VictoryCondition(Side side)
		: this(side, null)
	{
	}

	public bool Enabled { get; set; }

	public abstract float FractionComplete { get; }

	public abstract string ProgressMessage { get; }

	public abstract Vector3 FocalPoint { get; }

	public virtual void Destroy()
	{
		if (m_iconLabel != null)
		{
			m_iconLabel.Destroy();
		}
	}

	protected void CreateIconLabel(UnitType unitType, Side side)
	{
		string iconName = "objective_" + (side == Side.Left ? "left_" : "right_") + unitType;
		CreateIconLabel((ManagedTextureID)Enum.Parse(typeof(ManagedTextureID), iconName));
	}

	protected void CreateIconLabel(ManagedTextureID textureID)
	{
		m_iconLabel = new UILabel(m_backgroundLabel.X, m_backgroundLabel.Y, m_backgroundLabel.Depth - 1f, textureID, LevelBase.TheLevelBase.UIManager);
		m_iconLabel.Origin = m_backgroundLabel.Origin;
		m_iconLabel.Enabled = true;
	}
}
