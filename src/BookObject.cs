using UnityEngine;

/// <summary>
/// A book built from four strip meshes hinged at the origin. Left and right lie flat; the two
/// middle strips are the sheet shown only while turning.
/// </summary>
public class BookObject : MonoBehaviour
{
	private Vector3[] _newVertices;
	private Vector2[] _newUV;
	private int[] _newTriangles;
	private float _x;
	private float _z;
	private float _distance;
	private float _ratio;
	private float _radians;
	private float _baseRadians;
	private float _radiansOffset;
	/// <summary>
	/// A float, so the division by segmentCount is not an integer division. It is cast back for
	/// indexing.
	/// </summary>
	private float _i;

	public BookCameras bookCameras;
	public int segmentCount;
	public MeshFilter leftPage;
	public MeshFilter rightPage;
	public MeshFilter middlePageLeft;
	public MeshFilter middlePageRight;

	public float pageWidth;
	public float pageHeight;
	public float bendAngle;

	private float _turn;
	private int _turnMode;
	private const int TURN_NONE = 0;
	private const int TURN_FORWARD = 1;
	private const int TURN_BACK = 2;
	public float turnSpeed;
	private float _halfPageHeight;
	/// <summary>
	/// Always even; it only ever moves by 2.
	/// </summary>
	private int _firstPage;

	private MeshRenderer _leftPageRenderer;
	private MeshRenderer _rightPageRenderer;
	private MeshRenderer _middlePageLeftRenderer;
	private MeshRenderer _middlePageRightRenderer;

	public Transform awayPosition;
	private Vector3 _upPosition;
	private Quaternion _upRotation;
	private int _position;
	private const int POSITION_UP = 0;
	private const int POSITION_LOWERING = 1;
	private const int POSITION_RAISING = 2;
	private const int POSITION_DOWN = 3;
	public float awaySpeed = 1.0f;
	private float _positionRatio;

	void Start ()
	{
		_halfPageHeight = pageHeight * 0.5f;

		// init arrays
		_newVertices = new Vector3[ ( segmentCount + 1 ) * 2 ];
		_newUV = new Vector2[ ( segmentCount + 1 ) * 2 ];
		_newTriangles = new int[ segmentCount * 6 ];

		// Position 0 lies flat to one side, 1 flat to the other, and 0.5 stands upright. Facing
		// chooses which end of the strip sits at the spine.
		CreateMesh( leftPage.mesh, 0.0f, true );
		CreateMesh( rightPage.mesh, 1.0f, false );
		CreateMesh( middlePageLeft.mesh, 0.5f, false );
		CreateMesh( middlePageRight.mesh, 0.5f, true );

		_turn = 0.0f;
		_turnMode = TURN_NONE;
		_firstPage = 0;

		// Get references to mesh renderers for page turning
		_leftPageRenderer = leftPage.GetComponent< MeshRenderer >();
		_rightPageRenderer = rightPage.GetComponent< MeshRenderer >();
		_middlePageLeftRenderer = middlePageLeft.GetComponent< MeshRenderer >();
		_middlePageRightRenderer = middlePageRight.GetComponent< MeshRenderer >();

		// Disable the page turning pages
		_middlePageLeftRenderer.enabled = false;
		_middlePageRightRenderer.enabled = false;

		// First pages are visible
		bookCameras.SetFirstPage( _firstPage, false );

		// Store the up position
		_upPosition = transform.localPosition;
		_upRotation = transform.localRotation;

		// Move the transform to the away position
		_position = POSITION_DOWN;
		transform.localPosition = awayPosition.position;
		transform.localRotation = awayPosition.rotation;
		_positionRatio = 0.0f;
	}

	void Update ()
	{
		UpdatePaging();
		UpdatePosition();
	}

	void UpdatePosition()
	{
		// Presses during a move are ignored. Neither branch sets the state the other tests, so one
		// press cannot toggle twice.
		if ( Input.GetKeyDown( KeyCode.Tab ) )
		{
			if ( _position == POSITION_DOWN )
			{
				_position = POSITION_RAISING;
				_positionRatio = 0.0f;
			}

			if ( _position == POSITION_UP )
			{
				_position = POSITION_LOWERING;
				_positionRatio = 1.0f;
			}
		}

		// Still raising
		if ( _position == POSITION_RAISING )
		{
			// 0 is away and 1 is up. At awaySpeed 1 the move takes one second. The ratio is
			// clamped to the exact end so the lerp lands on it.
			_positionRatio += Time.deltaTime * awaySpeed;
			if ( _positionRatio >= 1.0f )
			{
				_positionRatio = 1.0f;
				_position = POSITION_UP;
			}
		}

		// Still lowering
		if ( _position == POSITION_LOWERING )
		{
			_positionRatio -= Time.deltaTime * awaySpeed;
			if ( _positionRatio <= 0.0f )
			{
				_positionRatio = 0.0f;
				_position = POSITION_DOWN;
			}
		}

		// Runs every frame, so even at rest the book is pinned to an end pose.
		transform.localPosition = Vector3.Lerp( awayPosition.localPosition, _upPosition, _positionRatio );
		transform.localRotation = Quaternion.Slerp( awayPosition.localRotation, _upRotation, _positionRatio );
	}

	void UpdatePaging()
	{
		if ( _turnMode == TURN_NONE )
		{
			// For example, pageCount 6 lets _firstPage 0 and 2 turn forward, but not 4.
			if ( Input.GetKeyDown( KeyCode.E ) && _firstPage < ( bookCameras.pageCount - 2 ) )
			{
				_turnMode = TURN_FORWARD;
				// Forward runs _turn from 1 to 0 and back runs it from 0 to 1. _firstPage drops
				// before a back turn and rises after a forward turn, so the cameras always use the
				// lower spread while animating.
				_turn = 1.0f;
				// Enable the page turning pages
				_middlePageLeftRenderer.enabled = true;
				_middlePageRightRenderer.enabled = true;
				bookCameras.SetFirstPage( _firstPage, true );
			}
			else if ( Input.GetKeyDown( KeyCode.Q ) && _firstPage > 0 )
			{
				_turnMode = TURN_BACK;
				_turn = 0.0f;
				// Enable the page turning pages
				_middlePageLeftRenderer.enabled = true;
				_middlePageRightRenderer.enabled = true;
				_firstPage -= 2;
				bookCameras.SetFirstPage( _firstPage, true );
			}
		}

		switch ( _turnMode )
		{
		case TURN_BACK:
			_turn += turnSpeed * Time.deltaTime;
			// Flipped past the next sheet of paper
			if ( _turn >= 1.0f )
			{
				// Disable the page turning pages
				_middlePageLeftRenderer.enabled = false;
				_middlePageRightRenderer.enabled = false;
				
				_turnMode = TURN_NONE;
				// Update camera for flat pages
				bookCameras.SetFirstPage( _firstPage, false );
			}
			// Update mesh of page turning
			UpdateMesh( middlePageLeft.sharedMesh, _turn, false );
			UpdateMesh( middlePageRight.sharedMesh, _turn, true );
			break;
		case TURN_FORWARD:
			_turn -= turnSpeed * Time.deltaTime;
			// Flipped past the next sheet of paper
			if ( _turn <= 0.0f )
			{
				// Disable the page turning pages
				_middlePageLeftRenderer.enabled = false;
				_middlePageRightRenderer.enabled = false;

				_turnMode = TURN_NONE;
				_firstPage += 2;
				// Update camera for flat pages
				bookCameras.SetFirstPage( _firstPage, false );
			}
			// Update mesh for page turning
			UpdateMesh( middlePageLeft.sharedMesh, _turn, false );
			UpdateMesh( middlePageRight.sharedMesh, _turn, true );
			break;
		}
	}

	/// <summary>
	/// Builds the fixed topology and UVs. UpdateMesh fills in the real vertex positions. The
	/// scratch arrays are reused for every page.
	/// </summary>
	void CreateMesh( Mesh argMesh, float argPosition, bool argFacing )
	{
		// clear current mesh
		argMesh.Clear();

		// step through segments
		for ( int i = 0; i <= segmentCount; ++ i )
		{
			// add new vertices
			_newVertices [i * 2] = new Vector3();
			_newVertices [i * 2 + 1] = new Vector3();
			// add new uv coords
			_newUV [i * 2] = new Vector2( (float) i / segmentCount, 0.0f );
			_newUV [i * 2 + 1] = new Vector2( (float) i / segmentCount, 1.0f );
			// add new triangles
			if ( i < segmentCount )
			{
				// Even indices are bottom and odd are top. Each segment joins column i to column i
				// + 1.
				_newTriangles [i * 6] = i * 2;
				_newTriangles [i * 6 + 1] = i * 2 + 1;
				_newTriangles [i * 6 + 2] = ( i + 1 ) * 2 + 1;
				_newTriangles [i * 6 + 3] = i * 2;
				_newTriangles [i * 6 + 4] = ( i + 1 ) * 2 + 1;
				_newTriangles [i * 6 + 5] = ( i + 1 ) * 2;
			}
		}

		// assign arrays to mesh
		argMesh.vertices = _newVertices;
		argMesh.uv = _newUV;
		// Vertices are assigned before triangles because Unity checks the indices against the
		// current vertex count.
		argMesh.triangles = _newTriangles;

		// update vertices
		UpdateMesh( argMesh, argPosition, argFacing );
	}

	/// <summary>
	/// A vertex at distance d from the spine sits at angle base + bend. x = -d·cos and z = -d·sin,
	/// so position 0 gives angle 0 and position 1 gives angle π.
	/// </summary>
	void UpdateMesh( Mesh argMesh, float argPosition, bool argFacing )
	{
		// determine base angle of page
		_baseRadians = argPosition * Mathf.PI;

		// iterate through each segment
		for ( _i = 0.0f; _i <= segmentCount; ++ _i )
		{
			// determine ratio of current segment
			_ratio = _i / segmentCount;

			// get distance for fake vertices
			if ( argFacing )
			{
				// Reverses the strip so the far edge comes first.
				_distance = 1.0f - _ratio;
			}
			else
			{
				_distance = _ratio;
			}

			// determine angle offset for bend
			_radiansOffset = bendAngle * Mathf.Sin( _ratio * Mathf.PI ) / ( _distance != 0.0f ? _distance : 1.0f );
			// 1 − 2·position³. For example, 0.5 gives 0.75, and 1 gives −1, so the bend reverses
			// late in the turn.
			_radiansOffset *= Mathf.Lerp( 1.0f, -1.0f, argPosition * argPosition * argPosition );

			// determine distance of current fake vertex
			_distance *= pageWidth;

			// determine angle for vertices
			_radians = _baseRadians + _radiansOffset;

			// determine X and Z positions
			_x = -_distance * Mathf.Cos( _radians );
			_z = -_distance * Mathf.Sin( _radians );

			// finalise positions
			_newVertices [(int) _i * 2] = new Vector3( _x, -_halfPageHeight, _z );
			_newVertices [(int) _i * 2 + 1] = new Vector3( _x, _halfPageHeight, _z );
		}

		// save new positions to vertices
		argMesh.vertices = _newVertices;

		// recalculate mesh stuff
		argMesh.RecalculateBounds();
		argMesh.RecalculateNormals();
	}
}
