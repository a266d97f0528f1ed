/*
 * Runs the scenes that Scenes.Start builds through the frame loop and checks the menu, ending,
 * title spin, player look and walking, and artifact collection. Each test restarts the static
 * world first, then uses Play to press keys, hold axes and run frames of 0.02 seconds. A level
 * asked for during a frame loads at that frame's end, so one Play.Press is enough to see the new
 * level's name.
 */
using UnityEngine;
using Xunit;

public class SceneTests
{
	[Fact]
	public void ClickInMenuLoadsItsLevel()
	{
		Scenes.Start( "Menu" );
		Play.Press( KeyCode.Mouse0 );
		Assert.Equal( "Launch", Application.loadedLevelName );
	}

	[Fact]
	public void ClickInEndingLoadsMenu()
	{
		Scenes.Start( "Wealth Ending" );
		Play.Press( KeyCode.Mouse0 );
		Assert.Equal( "Menu", Application.loadedLevelName );
	}

	[Fact]
	public void SpinTurnsWithTime()
	{
		// 90 degrees a second about y: after one second the title faces right
		Scenes.Start( "Menu" );
		// Fifty frames of 0.02 seconds make exactly one second of Time.time.
		Play.Frames( 50 );
		Play.Near( Vector3.right, Object.FindObjectOfType< Spin >().transform.forward );
	}
}

public class PlayerTests
{
	[Fact]
	public void LookWrapsYawAndHoldsPitch()
	{
		// 450 degrees of yaw wrap to 90; 225 of pitch are held at 90, straight up
		Scenes.Start( "Launch" );
		PlayerController player = Object.FindObjectOfType< PlayerController >();
		Input.axes[ "Mouse X" ] = 1.0f;
		Input.axes[ "Mouse Y" ] = 0.5f;
		Play.Frames( 225 );
		// The quaternion's w is the cosine of half the yaw. 90 degrees gives cos 45° ≈ 0.707,
		// while an unwrapped 450 would give cos 225° ≈ -0.707, so the sign shows that the yaw
		// wrapped.
		Assert.Equal( 0.707, player.verticalAxis.localRotation.w, 3 );
		Play.Near( Vector3.right, player.verticalAxis.forward );
		Play.Near( Vector3.up, player.horizontalAxis.forward );
	}

	[Fact]
	public void WalkFollowsYawOntoTheGround()
	{
		// Facing right, half a second forward and to the right, from above the ground
		Scenes.Start( "Launch" );
		PlayerController player = Object.FindObjectOfType< PlayerController >();
		// The player starts half a unit up and must end on the ground's top at y = 0.
		player.transform.position = new Vector3( 0.0f, 0.5f, 0.0f );
		Play.Turn( 1.0f );
		Input.axes[ "Vertical" ] = 1.0f;
		Input.axes[ "Horizontal" ] = 1.0f;
		// Yawed 90 degrees, forward is +x and right is -z, so x rises and z falls.
		Play.Frames( 25 );
		Play.Near( new Vector3( 1.5f, 0.0f, -1.0f ), player.transform.position );
	}

	[Fact]
	public void WalkStopsAtTheGroundsEdge()
	{
		// The ground ends at x = 4
		Scenes.Start( "Launch" );
		PlayerController player = Object.FindObjectOfType< PlayerController >();
		Play.Turn( 1.0f );
		Input.axes[ "Vertical" ] = 1.0f;
		Play.Frames( 100 );
		Play.Near( new Vector3( 3.96f, 0.0f, 0.0f ), player.transform.position );
	}
}

public class ArtifactTests
{
	[Fact]
	public void ClickCollectsTheArtifactAhead()
	{
		Scenes.Start( "Launch" );
		Play.Frames( 1 );
		// The first Artifact made is the Personal one, three units ahead of the starting view.
		Artifact personal = Object.FindObjectOfType< Artifact >();
		ArtifactCollector collector = Object.FindObjectOfType< ArtifactCollector >();
		// Restart clears lockCursor, so it is true here only because a behaviour set it during the
		// first frame.
		Assert.True( Screen.lockCursor );
		Play.Press( KeyCode.Mouse0 );

		// In its group's slot, small, facing back, with its physics off
		Assert.Same( personal, collector.artifacts[ 0 ] );
		Assert.Equal( 1, collector.collected );
		Assert.Same( collector.transform, personal.transform.parent );
		Play.Near( collector.collectedSlots[ 0 ], personal.transform.localPosition );
		Play.Near( personal.collectedScale, personal.transform.localScale );
		Play.Near( -Vector3.forward, personal.transform.localRotation * Vector3.forward );
		Assert.False( personal.GetComponent< Rigidbody >().useGravity );
		Assert.True( personal.GetComponent< Rigidbody >().isKinematic );
		Assert.True( personal.GetComponent< BoxCollider >().isTrigger );
	}

	[Fact]
	public void CollectingIntoAHeldGroupThrowsTheHeldOneOut()
	{
		Scenes.Start( "Launch" );
		Play.Frames( 1 );
		Artifact personal = Object.FindObjectOfType< Artifact >();
		Play.Press( KeyCode.Mouse0 );
		// A quarter turn left faces -x, towards the Cultural artifact, which is in group 0 like
		// the held Personal one.
		Play.Turn( -1.0f );
		Play.Press( KeyCode.Mouse0 );

		// Facing left, the throw starts half a unit ahead and to the right of the eye
		Assert.Equal( Artifact.ArtifactType.Cultural, Object.FindObjectOfType< ArtifactCollector >().artifacts[ 0 ].type );
		Assert.Null( personal.transform.parent );
		Play.Near( new Vector3( 0.5f, 0.5f, 0.5f ), personal.transform.localScale );
		// Facing -x, throwStart's 0.5 ahead and 0.5 right, plus throwOffset's 0.5 ahead, put the
		// artifact at the eye (0, 1.6, 0) plus (-1, 0, 0.5). throwSpeed (0, 2, 4) turns the same
		// way, to (-4, 2, 0).
		Play.Near( new Vector3( -1.0f, 1.6f, 0.5f ), personal.transform.position );
		Play.Near( new Vector3( -4.0f, 2.0f, 0.0f ), personal.GetComponent< Rigidbody >().velocity );
		Assert.True( personal.GetComponent< Rigidbody >().useGravity );
		Assert.False( personal.GetComponent< Rigidbody >().isKinematic );
		Assert.False( personal.GetComponent< BoxCollider >().isTrigger );
	}

	[Fact]
	public void ArtifactOutOfReachIsNotCollected()
	{
		// The Wealth artifact is six units behind
		Scenes.Start( "Launch" );
		// Two quarter turns face -z, towards the Wealth artifact.
		Play.Turn( 2.0f );
		Play.Press( KeyCode.Mouse0 );
		Assert.Equal( 0, Object.FindObjectOfType< ArtifactCollector >().collected );
	}
}
