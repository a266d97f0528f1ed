// The scenes of the game, built in code from the scripts' components (Unity's scene files are not written
// here), and the status line of what a player would see.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	// The artifact types, in the order of Artifact.ArtifactType, then the three pairs, as the rocket names its levels
	static readonly string[] Levels = { "Personal", "Cultural", "Wealth", "Personal Cultural", "Cultural Wealth", "Wealth Personal" };

	// Where the book is held up in front of the camera
	public static readonly Vector3 BookUp = new Vector3( 0.0f, -0.3f, 0.6f );

	/// <summary>
	/// Each call fills the scene table again and restarts, so every test begins from an empty
	/// world.
	/// </summary>
	public static void Start( string levelName )
	{
		// The menu leads to "Launch", whose rocket leads to a level for each type, whose rockets lead to the endings
		Application.scenes[ "Menu" ] = Menu;
		// Launch uses group 0 and needs one artifact; its rocket's names carry no suffix, so they
		// name the type levels below.
		Application.scenes[ "Launch" ] = () => Level( 0, 1, "" );
		foreach ( string name in Levels )
		{
			Application.scenes[ name + " Ending" ] = Ending;
		}
		for ( int i = 0; i < 3; i++ )
		{
			// Only the three single types get a level, in group 1 with two artifacts needed; the
			// pair names exist only as endings.
			Application.scenes[ Levels[ i ] ] = () => Level( 1, 2, " Ending" );
		}
		Application.Restart( levelName );
	}

	/// <summary>
	/// SetParent keeps the local values, so localPosition is relative to the parent, or to the
	/// world when the parent is null.
	/// </summary>
	static GameObject Add( string name, Transform parent, Vector3 localPosition )
	{
		GameObject obj = new GameObject( name );
		obj.transform.SetParent( parent );
		obj.transform.localPosition = localPosition;
		return obj;
	}

	static void Menu()
	{
		// A click starts the first level, under a spinning title
		Add( "Menu", null, Vector3.zero ).AddComponent< Menu >().levelName = "Launch";
		Add( "Title", null, Vector3.zero ).AddComponent< Spin >().spin = new Vector3( 0.0f, 90.0f, 0.0f );
	}

	static void Ending()
	{
		// A click goes back to the menu
		Add( "Ending", null, Vector3.zero ).AddComponent< Ending >();
	}

	static void Level( int group, int artifactsRequired, string levelSuffix )
	{
		// The ground: a flat box whose top is at y = 0, its edges four units from the player
		GameObject ground = Add( "Ground", null, new Vector3( 0.0f, -0.5f, 0.0f ) );
		// The collider is the unit cube under this scale, so a width of 8 puts its edges at x and
		// z = ±4.
		ground.transform.localScale = new Vector3( 8.0f, 1.0f, 8.0f );
		ground.AddComponent< BoxCollider >();

		// The player: yaw on the vertical axis, pitch on the horizontal axis at eye height, and the camera there
		GameObject player = Add( "Player", null, Vector3.zero );
		player.tag = "Player";
		player.AddComponent< Rigidbody >();
		PlayerController controller = player.AddComponent< PlayerController >();
		controller.verticalAxis = Add( "Vertical Axis", player.transform, Vector3.zero ).transform;
		// Eye height 1.6 matches the artifacts' height, so a level look meets them.
		controller.horizontalAxis = Add( "Horizontal Axis", controller.verticalAxis, new Vector3( 0.0f, 1.6f, 0.0f ) ).transform;
		Transform camera = Add( "Camera", controller.horizontalAxis, Vector3.zero ).transform;

		// The collector on the camera: two slots below and beside the view's centre, and where thrown artifacts start
		GameObject collector = Add( "Artifact Collector", camera, Vector3.zero );
		collector.tag = "ArtifactCollector";
		ArtifactCollector artifactCollector = collector.AddComponent< ArtifactCollector >();
		// The tests find Launch's artifact, of group 0, in slot 0.
		artifactCollector.collectedSlots = new Vector3[] { new Vector3( -0.4f, -0.3f, 0.8f ), new Vector3( 0.4f, -0.3f, 0.8f ) };
		// Facing left, this sits at (-0.5, 1.6, 0.5) in the world: half a unit to the right of the
		// eye and half a unit ahead.
		artifactCollector.throwStart = Add( "Throw Start", collector.transform, new Vector3( 0.5f, 0.0f, 0.5f ) ).transform;

		// One artifact of each type in the level's group, at eye height: ahead, to the left, and behind out of reach
		Vector3[] places = { new Vector3( 0.0f, 1.6f, 3.0f ), new Vector3( -3.0f, 1.6f, 0.0f ), new Vector3( 0.0f, 1.6f, -6.0f ) };
		// From the eye, the near faces of the boxes are 2.75 units away and the far one is 5.75,
		// which the tests treat as out of reach.
		for ( int i = 0; i < 3; i++ )
		{
			GameObject item = Add( Levels[ i ], null, places[ i ] );
			item.transform.localScale = new Vector3( 0.5f, 0.5f, 0.5f );
			item.AddComponent< BoxCollider >();
			item.AddComponent< Rigidbody >();
			Artifact artifact = item.AddComponent< Artifact >();
			// The cast ties i to ArtifactType, so Levels must keep that order for the object names
			// to match.
			artifact.type = (Artifact.ArtifactType) i;
			artifact.group = group;
			artifact.collectedScale = new Vector3( 0.2f, 0.2f, 0.2f );
			artifact.throwOffset = new Vector3( 0.0f, 0.0f, 0.5f );
			// This is in the view's space: thrown facing left, the tests expect a velocity of (-4,
			// 2, 0).
			artifact.throwSpeed = new Vector3( 0.0f, 2.0f, 4.0f );
		}

		// The rocket past the ground's edge, to the right, and the levels it leads to
		GameObject rocket = Add( "Rocket", null, new Vector3( 6.0f, 1.5f, 0.0f ) );
		// A centre at 1.5 and a height of 3 span y from 0 to 3; facing right, a level look from
		// the eye meets the near face at x = 5.5.
		rocket.transform.localScale = new Vector3( 1.0f, 3.0f, 1.0f );
		rocket.AddComponent< BoxCollider >();
		Rocket launcher = rocket.AddComponent< Rocket >();
		launcher.artifactsRequired = artifactsRequired;
		launcher.levelNamePersonal = Levels[ 0 ] + levelSuffix;
		launcher.levelNameCultural = Levels[ 1 ] + levelSuffix;
		launcher.levelNameWealth = Levels[ 2 ] + levelSuffix;
		launcher.levelNamePersonalCultural = Levels[ 3 ] + levelSuffix;
		launcher.levelNameCulturalWealth = Levels[ 4 ] + levelSuffix;
		launcher.levelNameWealthPersonal = Levels[ 5 ] + levelSuffix;

		// The book on the camera, its away position below it, and the cameras that show its pages
		GameObject book = Add( "Book", camera, BookUp );
		BookObject bookObject = book.AddComponent< BookObject >();
		bookObject.awayPosition = Add( "Book Away", camera, new Vector3( 0.0f, -1.0f, 0.3f ) ).transform;
		bookObject.segmentCount = 8;
		bookObject.pageWidth = 0.2f;
		bookObject.pageHeight = 0.3f;
		bookObject.bendAngle = 0.3f;
		bookObject.turnSpeed = 2.0f;
		BookCameras bookCameras = book.AddComponent< BookCameras >();
		bookCameras.camera1 = Add( "Page Camera 1", book.transform, Vector3.zero ).transform;
		bookCameras.camera2 = Add( "Page Camera 2", book.transform, Vector3.zero ).transform;
		bookCameras.camera3 = Add( "Page Camera 3", book.transform, Vector3.zero ).transform;
		bookCameras.camera4 = Add( "Page Camera 4", book.transform, Vector3.zero ).transform;
		bookCameras.pageOffset = Vector3.right;
		// With these values the tests see the first page camera at x 0, then 2, then 4: one turn
		// moves two pages, and the last spread starts at 4.
		bookCameras.pageCount = 6;
		bookObject.bookCameras = bookCameras;

		// The four pages, each a mesh to draw
		MeshFilter[] pages = new MeshFilter[ 4 ];
		for ( int i = 0; i < 4; i++ )
		{
			GameObject page = Add( "Page " + i, book.transform, Vector3.zero );
			page.AddComponent< MeshRenderer >();
			pages[ i ] = page.AddComponent< MeshFilter >();
		}
		bookObject.leftPage = pages[ 0 ];
		bookObject.rightPage = pages[ 1 ];
		bookObject.middlePageLeft = pages[ 2 ];
		bookObject.middlePageRight = pages[ 3 ];
	}

	public static string Status()
	{
		// The loaded level, then what each part in it shows once it has started
		string status = "level " + Application.loadedLevelName;
		Spin spin = Object.FindObjectOfType< Spin >();
		if ( spin != null )
		{
			status += " | title facing " + spin.transform.forward;
		}
		PlayerController player = Object.FindObjectOfType< PlayerController >();
		if ( player != null )
		{
			status += " | player at " + player.transform.position + " looking " + player.horizontalAxis.forward;
		}
		ArtifactCollector collector = Object.FindObjectOfType< ArtifactCollector >();
		if ( collector != null && collector.artifacts != null )
		{
			status += " | slots " + string.Join( ", ", collector.artifacts.Select( a => a == null ? "-" : a.type.ToString() ) ) + " | collected " + collector.collected;
		}
		BookObject book = Object.FindObjectOfType< BookObject >();
		// The vertices stay empty until the book has built its meshes.
		if ( book != null && book.leftPage.sharedMesh.vertices.Length > 0 )
		{
			Vector3 at = book.transform.localPosition;
			// These are exact comparisons, so any point between the two shows "moving".
			string where = at.Equals( BookUp ) ? "up" : ( at.Equals( book.awayPosition.localPosition ) ? "down" : "moving" );
			status += " | book " + where + ", first page " + book.bookCameras.camera1.localPosition.x;
		}
		return status;
	}
}
