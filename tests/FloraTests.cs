/*
 * Drives tree scenes frame by frame and reads the wind vector written into each tree's second
 * material. It checks that foliage keeps moving in the mild wind while trunks stay still, and that
 * one gust sets each tree's strength by its distance from the gust.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FloraTests
{
	static Material[] Materials(int tree)
	{
		// The tests take the order of the tagged objects to follow the order the trees were placed
		// in, so index 0 is the first position passed.
		return GameObject.FindGameObjectsWithTag("AnimatedFlora")[tree].transform.renderer.materials;
	}

	[Fact]
	public void FoliageMovesInTheMildWindAndTrunksStayStill()
	{
		Scenes.Trees(Flora.Wind.Mild, -30f, 0f, 30f);
		HashSet<float> winds = new HashSet<float>();
		for (int frame = 0; frame < 50; frame++)
		{
			Frame.Run(Scenes.FrameTime);
			for (int tree = 0; tree < 3; tree++)
			{
				Material[] materials = Materials(tree);
				float wind = materials[1].GetVector("_Wind").x;
				Assert.InRange(wind, 0.002f, 0.1f);
				Assert.Equal(1f - wind, materials[1].GetFloat("_WindEdgeFlutter"));
				Assert.Equal(0f, materials[0].GetFloat("_Animate"));
				Assert.Equal(1f, materials[1].GetFloat("_Animate"));
				winds.Add(wind);
			}
		}
		// Three trees over 50 frames give 150 samples, and more than ten distinct values shows the
		// wind keeps changing instead of holding one level.
		Assert.True(winds.Count > 10);
	}

	[Fact]
	public void AGustRisesAheadOfItAndDecaysBehindIt()
	{
		float[] treePositions = { -50f, -49f, -51f, -47f, -55f };
		Flora flora = Scenes.Trees(Flora.Wind.None, treePositions);
		flora.BreezeForceRange = Vector2.zero;
		flora.GustSpeedRange = Vector2.zero;
		flora.GustForceRange = new Vector2(1f, 1f);
		flora.GustAttackRange = new Vector2(2f, 2f);
		flora.GustDecayRange = new Vector2(4f, 4f);
		flora.GustFrequencyRange = Vector2.zero;
		Frame.Run(Scenes.FrameTime);
		// These match linear ramps from the peak tree at -50: -49 lies one unit ahead of a 2-unit
		// attack (1 - 1/2 = 0.5), -51 lies one unit behind a 4-unit decay (1 - 1/4 = 0.75), and
		// -47 and -55 fall outside both spans.
		float[] expected = { 1f, 0.5f, 0.75f, 0f, 0f };
		for (int tree = 0; tree < treePositions.Length; tree++)
		{
			Assert.Equal(expected[tree], Materials(tree)[1].GetVector("_Wind").x);
		}
		Assert.Equal(0.3f, Materials(3)[1].GetVector("_Wind").w);
		Assert.Equal(10f, Materials(0)[1].GetVector("_Wind").w);
	}
}
