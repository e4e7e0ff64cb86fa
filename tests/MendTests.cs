/*
 * Each test starts a round through Play's helpers, types lines at it and checks the objects that
 * result: the driver's IK goals, the title's pulse, the turns of the roadside trees, and where the
 * next button leads after level 20.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Parts of the scripts that were missing or broken, each seen from the example.</summary>
public class MendTests {
	[Fact]
	public void DriversIkGoalsFollowTheMarkers() {
		Drive(1);
		Animator animator = Get<Animator>("driver");
		Do("push Car -1 0 0", "wait 0.5");
		// Positions are compared as strings, so they only need to match to the precision that
		// Vector3.ToString prints.
		Assert.Equal(Find("rightHandTransform").transform.position.ToString(), animator.positions[AvatarIKGoal.RightHand].ToString());
		Assert.Equal(Find("leftLegTransform").transform.position.ToString(), animator.positions[AvatarIKGoal.LeftFoot].ToString());
		Assert.Equal(1f, animator.positionWeights[AvatarIKGoal.LeftHand]);
		Assert.False(Get<Renderer>("leftHandTransform").enabled);
	}

	[Fact]
	public void TitleScalePulses() {
		Begin();
		Do("wait 0.5");
		Assert.Equal(0.8f, Scale("title").x, 3);
		Do("wait 0.5");
		Assert.Equal(1f, Scale("title").x, 3);
	}

	[Fact]
	public void TickedTreesTurnAboutY() {
		Drive(1);
		RoadTreesControl trees = Get<RoadTreesControl>("RoadTreesControl");
		Vector3[] turns = trees.transform.Cast<Transform>().Select(t => t.localEulerAngles).ToArray();
		Assert.Equal((false, false), (trees.refresh, trees.randomTreeRotation));
		Assert.Contains(turns, e => e.y > 0.5f);
		Assert.All(turns, e => Assert.Equal((0f, 0f), (e.x, e.z)));
	}

	[Fact]
	public void NextAfterTheLastLevelOnlyLoadsTheLevelSelect() {
		Drive(20);
		Park();
		Do("wait 3.5", "click nextButton", "wait 1.1");
		// Level 20 is the last, so next loads the level select straight away and no loading
		// overlay appears.
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
		Assert.Null(Find("Loading(Clone)"));
	}
}
