using UnityEngine;
using Xunit;
using static Artifact.ArtifactType;

public class RocketTests
{
	[Fact]
	public void LaunchCarriesTheCollectorOver()
	{
		// Collect the Personal artifact in "Launch", turn to the rocket and click
		Scenes.Start( "Launch" );
		Play.Frames( 1 );
		ArtifactCollector collector = Object.FindObjectOfType< ArtifactCollector >();
		GameObject oldPlayer = GameObject.FindGameObjectWithTag( "Player" );
		Rocket rocket = Object.FindObjectOfType< Rocket >();
		// This click collects the Personal artifact three units ahead.
		Play.Press( KeyCode.Mouse0 );
		// A quarter turn to the right faces the rocket at x = 6.
		Play.Turn( 1.0f );
		// One artifact is enough in Launch; the load runs at the end of this frame.
		Play.Press( KeyCode.Mouse0 );

		// The old collector, still holding it, sits where the new level's collector was, on the new player's camera
		Assert.Equal( "Personal", Application.loadedLevelName );
		// The new level's own collector is gone, and only the kept one is tagged.
		Assert.Equal( new[] { collector.gameObject }, GameObject.FindGameObjectsWithTag( "ArtifactCollector" ) );
		Assert.Equal( Personal, collector.artifacts[ 0 ].type );
		GameObject player = Assert.Single( GameObject.FindGameObjectsWithTag( "Player" ) );
		Assert.NotSame( oldPlayer, player );
		// Its parent is the new camera, whose parent is the horizontal axis.
		Assert.Same( player.GetComponent< PlayerController >().horizontalAxis, collector.transform.parent.parent );
		Play.Near( Vector3.zero, collector.transform.localPosition );
		Assert.NotSame( rocket, Object.FindObjectOfType< Rocket >() );
	}

	[Fact]
	public void TooFewArtifactsLaunchNothing()
	{
		Scenes.Start( "Launch" );
		Play.Turn( 1.0f );
		Play.Press( KeyCode.Mouse0 );
		Assert.Equal( "Launch", Application.loadedLevelName );
	}

	[Theory]
	[InlineData( Personal, Personal, "Personal Ending" )]
	[InlineData( Personal, Cultural, "Personal Cultural Ending" )]
	[InlineData( Personal, Wealth, "Wealth Personal Ending" )]
	[InlineData( Cultural, Cultural, "Cultural Ending" )]
	[InlineData( Cultural, Personal, "Personal Cultural Ending" )]
	[InlineData( Cultural, Wealth, "Cultural Wealth Ending" )]
	[InlineData( Wealth, Wealth, "Wealth Ending" )]
	[InlineData( Wealth, Personal, "Wealth Personal Ending" )]
	[InlineData( Wealth, Cultural, "Cultural Wealth Ending" )]
	public void TwoArtifactsLaunchToTheirPairsLevel( Artifact.ArtifactType first, Artifact.ArtifactType second, string levelName )
	{
		// A type level's rocket needs two; hold the pair, turn to the rocket and click
		Scenes.Start( "Cultural" );
		Play.Frames( 1 );
		ArtifactCollector collector = Object.FindObjectOfType< ArtifactCollector >();
		// The slots are filled by hand; the theory shows that the order of the two does not change
		// the level.
		collector.artifacts[ 0 ] = new GameObject( "First" ).AddComponent< Artifact >();
		collector.artifacts[ 0 ].type = first;
		collector.artifacts[ 1 ] = new GameObject( "Second" ).AddComponent< Artifact >();
		collector.artifacts[ 1 ].type = second;
		Play.Turn( 1.0f );
		Play.Press( KeyCode.Mouse0 );

		// The player is kept through the load
		Assert.Equal( levelName, Application.loadedLevelName );
		Assert.NotNull( Object.FindObjectOfType< PlayerController >() );
	}
}
