// What the tests share: the stand-in's world is static, so they run one at a time, each from Scenes.Start.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

static class Play
{
	public static void Frames( int count )
	{
		for ( int i = 0; i < count; i++ )
		{
			Application.RunFrame();
		}
	}

	public static void Press( KeyCode key )
	{
		Input.keysDown.Add( key );
		Application.RunFrame();
	}

	// A quarter turn of the view for each unit, to the right
	public static void Turn( float quarters )
	{
		// At 1, the view turns 2 degrees a frame, so 45 frames make 90 degrees.
		Input.axes[ "Mouse X" ] = quarters;
		Frames( 45 );
		Input.axes[ "Mouse X" ] = 0.0f;
	}

	public static void Near( Vector3 expected, Vector3 actual )
	{
		// This compares the two-decimal text, so values that round alike pass.
		Assert.Equal( expected.ToString(), actual.ToString() );
	}
}
