/*
 * Animates every object tagged AnimatedFlora with wind by setting shader parameters on each tree's
 * foliage material every frame. Start takes either a preset from ms_windSettings or the inspector
 * values, builds one Breeze, and caches each tree, its foliage material and a random spot on the
 * breeze. Update advances the breeze, spawns a Gust at the left edge when its countdown runs out,
 * moves the gusts right and drops those past the right edge. Then SetTreeMaterialParameters gives
 * each tree the strongest force from the breeze or any gust.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class Flora : MonoBehaviour
{
	/// <summary>
	/// Steady, Mild and Fierce index entries 0, 1 and 2 of ms_windSettings, so both orders must
	/// match; None keeps the inspector values and has no entry.
	/// </summary>
	public enum Wind { Steady, Mild, Fierce, None }
	public class WindSettings
	{
		public float BreezeSpeed;
		public Vector2 BreezeForceRange;
		public Vector2 BreezeFrequencyRange;
		public Vector2 GustSpeedRange;
		public Vector2 GustForceRange;
		public Vector2 GustAttackRange;
		public Vector2 GustDecayRange;
		public Vector2 GustFrequencyRange;
		
		public WindSettings (float breezeSpeed, Vector2 breezeForceRange, Vector2 breezeFrequencyRange, Vector2 gustSpeedRange, Vector2 gustForceRange, Vector2 gustAttackRange, Vector2 gustDecayRange, Vector2 gustFrequencyRange)
		{
			BreezeSpeed = breezeSpeed;
			BreezeForceRange = breezeForceRange;
			BreezeFrequencyRange = breezeFrequencyRange;
			GustSpeedRange = gustSpeedRange;
			GustForceRange = gustForceRange;
			GustAttackRange = gustAttackRange;
			GustDecayRange = gustDecayRange;
			GustFrequencyRange = gustFrequencyRange;
		}
	}
	static readonly WindSettings[] ms_windSettings = 
	{
		new WindSettings (1f, new Vector2 (0.005f, 0.06f), new Vector2 (0.5f, 1f), new Vector2 (3f, 4f), new Vector2 (0.015f, 0.2f), new Vector2 (7f, 10f), new Vector2 (15f, 20f), new Vector2 (4f, 6f)),
		new WindSettings (1f, new Vector2 (0.002f, 0.03f), new Vector2 (0.5f, 1f), new Vector2 (3f, 5f), new Vector2 (0.01f, 0.1f), new Vector2 (7f, 10f), new Vector2 (15f, 20f), new Vector2 (7f, 9f)),
		new WindSettings (1f, new Vector2 (0.01f, 0.12f), new Vector2 (0.5f, 1f), new Vector2 (2f, 3f), new Vector2 (0.15f, 0.2f), new Vector2 (7f, 10f), new Vector2 (15f, 20f), new Vector2 (4f, 5f)),
	};

	public Wind WindType = Wind.None;

	public float BreezeSpeed = 1f;
	public Vector2 BreezeForceRange = new Vector2 (0.125f, 0.15f);
	public Vector2 BreezeFrequencyRange = new Vector2 (10f, 20f);
	public Vector2 GustSpeedRange = new Vector2 (4f, 8f);
	public Vector2 GustForceRange = new Vector2 (0.25f, 0.5f);
	public Vector2 GustAttackRange = new Vector2 (1f, 2f);
	public Vector2 GustDecayRange = new Vector2 (4f, 8f);
	public Vector2 GustFrequencyRange = new Vector2 (1f, 2f);
	
	float m_gustDelay;
	GameObject[] m_trees;
	/// <summary>
	/// Each tree's spot on the scrolling breeze, in [-49, 49]; it is unrelated to the tree's world
	/// position, which only gusts use.
	/// </summary>
	float[] m_treeBreezeOffsets;
	Material[] m_treeMaterials;
	Breeze m_breeze;
	readonly List<Gust> m_gusts = new List<Gust>();
	
	const float SceneLeft = -50f;
	const float SceneRight = 50f;
	
	void Start ()
	{
		if (WindType != Wind.None)
		{
			WindSettings windSettings = ms_windSettings[(int)WindType];
			BreezeSpeed = windSettings.BreezeSpeed;
			BreezeForceRange = windSettings.BreezeForceRange;
			BreezeFrequencyRange = windSettings.BreezeFrequencyRange;
			GustSpeedRange = windSettings.GustSpeedRange;
			GustForceRange = windSettings.GustForceRange;
			GustAttackRange = windSettings.GustAttackRange;
			GustDecayRange = windSettings.GustDecayRange;
			GustFrequencyRange = windSettings.GustFrequencyRange;
		}
		
		m_breeze = new Breeze (BreezeSpeed, BreezeForceRange, BreezeFrequencyRange);
		
		m_trees = GameObject.FindGameObjectsWithTag ("AnimatedFlora");
		m_treeBreezeOffsets = new float[m_trees.Length];
		m_treeMaterials = new Material[m_trees.Length];
		
		// Check materials for issues (disable trunk animation and find foliage materials)
		for (int i = 0; i < m_trees.Length; i++)
		{
			GameObject tree = m_trees[i];
			foreach (Material material in tree.transform.renderer.materials)
			{
				bool isTrunk = material.name.ToLower().Contains ("trunk") || material.name.ToLower().Contains ("bark");
				material.SetFloat ("_Animate", isTrunk ? 0 : 1);
				// Of a tree's non-trunk materials, the last one is kept; every tagged tree needs
				// at least one, because SetTreeMaterialParameters writes to this slot for each
				// tree.
				if (isTrunk == false)
				{
					m_treeMaterials[i] = material;
				}
			}
			m_treeBreezeOffsets[i] = VisualRandom (-49f, 49f);
		}
		
		m_gustDelay = VisualRandom (GustFrequencyRange.x, GustFrequencyRange.y);
	}

	void Update ()
	{
		float deltaTime = Time.deltaTime;
		
		m_breeze.Update (deltaTime);
		
		// Decide if and when to spawn (or re-spawn) gusts
		m_gustDelay -= deltaTime;
		// At most one gust spawns per frame. With the Steady preset's gaps of 4 to 6 s and speeds
		// of 3 to 4 units/s, a gust needs 25 to 33 s to cross the scene, so several are alive at
		// once.
		if (m_gustDelay <= 0f)
		{
			m_gusts.Add (new Gust (SceneLeft, VisualRandom (GustSpeedRange.x, GustSpeedRange.y),
				VisualRandom (GustForceRange.x, GustForceRange.y), VisualRandom (GustAttackRange.x, GustAttackRange.y), VisualRandom (GustDecayRange.x, GustDecayRange.y)));
			m_gustDelay = VisualRandom (GustFrequencyRange.x, GustFrequencyRange.y);
		}
		
		// Finished gusts are removed after the loop, since removing from m_gusts inside its own
		// foreach would throw.
		List<Gust> finishedGusts = new List<Gust> ();

		foreach (Gust gust in m_gusts)
		{
			if (gust.Update (deltaTime))
			{
				finishedGusts.Add (gust);
			}
		}
		foreach (Gust gust in finishedGusts)
		{
			m_gusts.Remove (gust);
			gust.Destroy ();
		}
		
		SetTreeMaterialParameters ();
	}
	
	void SetTreeMaterialParameters ()
	{
		int numGusts = m_gusts.Count;
		float timeParam = Time.time;
		for (int i = 0; i < m_trees.Length; i++)
		{
			// Forces are not summed: the tree takes the largest of the breeze force and each
			// gust's force.
			float maxForce = m_breeze.ForceAtPosition (m_treeBreezeOffsets[i]);

			for (int g = 0; g < numGusts; g++)
			{
				float gustForce = m_gusts[g].ForceOnTree (m_trees[i]);
				if (maxForce < gustForce)
				{
					maxForce = gustForce;
				}
			}
			
			Material mat = m_treeMaterials[i];
			// Example: maxForce 0.05 gives flutter 0.95, frequency scale 0.05 and _Wind (0.05, 0,
			// 0, 0.5), because 0.05 * 10 beats the 0.3 floor.
			mat.SetFloat ("_WindEdgeFlutter", 1f - maxForce);
			mat.SetFloat ("_MyTime", timeParam);
			mat.SetFloat ("_WindEdgeFlutterFreqScale", maxForce);
			mat.SetVector ("_Wind", new Vector4 (maxForce, 0f, 0f, Mathf.Max (0.3f, maxForce * 10f)));
		}
	}

	class Breeze
	{
		float m_breezeOffset;
		readonly float m_speed;
		readonly float[] m_breezePoints;
		float m_pointDistance;
		
		public Breeze (float speed, Vector2 breezeForceRange, Vector2 breezeFrequencyRange)
		{
			m_speed = speed;
			
			// A higher frequency gives more, closer samples over the 100-unit loop: (0.5, 1) gives
			// 1 + 200 * 1.5 = 301 points, spaced 100 / 300, about 0.333 apart.
			int numBreezePoints = (int)(1f + 200f * (breezeFrequencyRange.x + breezeFrequencyRange.y));
			m_breezePoints = new float[numBreezePoints];
			m_pointDistance = 100f / (numBreezePoints - 1);
			for (int i = 0; i < m_breezePoints.Length; i++)
			{
				m_breezePoints[i] = VisualRandom (breezeForceRange.x, breezeForceRange.y);
			}
		}

		public void Update (float deltaTime)
		{
			// The offset wraps into [0, 100), one full pass of the sample loop.
			m_breezeOffset = (m_breezeOffset + m_speed * deltaTime) % 100f;
		}
		
		/// <summary>
		/// Shifts the position by the offset, wraps it into [-50, 50), moves it to [0, 100), then
		/// blends the two nearest samples. Example: position 10 with offset 45 gives 55, which
		/// wraps to -45 and shifts to 5; at spacing 1/3 that lands about 15 samples in.
		/// </summary>
		public float ForceAtPosition (float position)
		{
			// Relative position
			float relativePos = position + m_breezeOffset;			
			// Allow position to cycle
			if (relativePos >= SceneRight)
			{
				relativePos -= 100f;
			}
			// Align to 0-100 range
			relativePos -= SceneLeft;
			
			// Find force
			int index = (int)(relativePos / m_pointDistance);
			float remainder = relativePos % m_pointDistance;
			return Mathf.Lerp (m_breezePoints[index], m_breezePoints[index + 1], remainder / m_pointDistance);
		}
	}
	
	class Gust
	{
		float m_position;
		float m_direction;
		float m_speed;
		float m_force;
		float m_attack;
		float m_decay;
		
		public Gust (float position, float speed, float force, float attack, float decay)
		{
			m_position = position;
			m_speed = speed;
			m_force = force;
			m_attack = attack;
			m_decay = decay;
		}

		public void Destroy ()
		{
		}
		
		/// <summary>
		/// Force peaks at the gust's position and falls linearly to zero m_attack units ahead and
		/// m_decay units behind. Example: with force 0.2, attack 8 and decay 16, a tree 4 ahead
		/// gets 0.1, a tree 8 behind gets 0.1, and a tree 9 ahead gets 0.
		/// </summary>
		public float ForceOnTree (GameObject tree)
		{
			float distance = tree.transform.position.x - m_position;
			if (distance < -m_decay || distance > m_attack)
				return 0;
			float max = distance > 0 ? m_attack : m_decay;
			float distAbs = Mathf.Abs (distance);
			float scale = 1 - (distAbs / max);
			return m_force * scale;
		}

		public bool Update (float timeDelta)
		{
			m_position += m_speed * timeDelta;
			// A gust is finished once it reaches SceneRight, 100 units after spawning at
			// SceneLeft.
			return m_position >= SceneRight;
		}
	}
	
	static float VisualRandom (float a, float b)
	{
		return LevelBase.VisualRandom (a, b);
	}
}
