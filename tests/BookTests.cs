using System.Linq;
using UnityEngine;
using Xunit;

public class BookTests
{
	[Fact]
	public void TabRaisesAndLowersTheBook()
	{
		// From the away position up over one second, and down again
		Scenes.Start( "Launch" );
		// One frame runs Start; by then the book is at its away position, though Scenes placed it
		// at BookUp.
		Play.Frames( 1 );
		BookObject book = Object.FindObjectOfType< BookObject >();
		Assert.Equal( book.awayPosition.localPosition, book.transform.localPosition );
		Play.Press( KeyCode.Tab );
		// 60 frames are 1.2 seconds, past the one second the move takes.
		Play.Frames( 60 );
		Assert.Equal( Scenes.BookUp, book.transform.localPosition );
		Play.Press( KeyCode.Tab );
		Play.Frames( 60 );
		Assert.Equal( book.awayPosition.localPosition, book.transform.localPosition );
	}

	[Fact]
	public void PagesTurnForward()
	{
		Scenes.Start( "Launch" );
		Play.Frames( 1 );
		BookObject book = Object.FindObjectOfType< BookObject >();
		MeshRenderer middle = book.middlePageLeft.GetComponent< MeshRenderer >();
		Vector3[] flat = book.middlePageLeft.sharedMesh.vertices;

		// E: during the turn the middle pages show and bend; after it they hide, and the cameras show pages 2 and 3
		Play.Press( KeyCode.E );
		// 10 frames are 0.2 seconds into the turn; 50 more make 1.2 seconds, after the turn has
		// ended.
		Play.Frames( 10 );
		Assert.True( middle.enabled );
		Assert.NotEqual( flat, book.middlePageLeft.sharedMesh.vertices );
		Play.Frames( 50 );
		Assert.False( middle.enabled );
		Assert.Equal( 2.0f, book.bookCameras.camera1.localPosition.x );
		Assert.Equal( 3.0f, book.bookCameras.camera2.localPosition.x );
	}

	[Fact]
	public void PagesStopAtEitherEnd()
	{
		// Six pages: E turns the first page to 2, 4 and no further; Q back to 2, 0 and no further
		Scenes.Start( "Launch" );
		Play.Frames( 1 );
		BookCameras cameras = Object.FindObjectOfType< BookCameras >();
		foreach ( ( KeyCode key, float page ) in new[] { ( KeyCode.E, 2.0f ), ( KeyCode.E, 4.0f ), ( KeyCode.E, 4.0f ), ( KeyCode.Q, 2.0f ), ( KeyCode.Q, 0.0f ), ( KeyCode.Q, 0.0f ) } )
		{
			Play.Press( key );
			// 60 frames let each turn finish before the check.
			Play.Frames( 60 );
			Assert.Equal( page, cameras.camera1.localPosition.x );
		}
	}

	[Fact]
	public void EachPageMeshKeepsItsOwnVertices()
	{
		// The book builds its four meshes from one array
		Scenes.Start( "Launch" );
		Play.Frames( 1 );
		BookObject book = Object.FindObjectOfType< BookObject >();
		MeshFilter[] pages = { book.leftPage, book.rightPage, book.middlePageLeft, book.middlePageRight };
		// This makes one string per mesh from its printed vertices; four different strings mean no
		// two meshes hold the same vertices.
		Assert.Equal( 4, pages.Select( p => string.Join( " ", p.sharedMesh.vertices ) ).Distinct().Count() );

		// Each page stands pageHeight tall, centred on the book
		Assert.All( pages, p => Assert.Equal( new[] { -0.15f, 0.15f }, p.sharedMesh.vertices.Select( v => v.y ).Distinct() ) );
	}
}
