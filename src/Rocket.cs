using UnityEngine;

/// <summary>
/// Clicking the rocket with enough artifacts loads a level chosen by the types of the first two
/// held artifacts.
/// </summary>
public class Rocket : MonoBehaviour
{
	public int artifactsRequired;
	public string levelNamePersonal;
	public string levelNameCultural;
	public string levelNameWealth;
	public string levelNamePersonalCultural;
	public string levelNameCulturalWealth;
	public string levelNameWealthPersonal;

	private ArtifactCollector _collector;

	/// <summary>
	/// Set only for a single-artifact load. It makes OnLevelWasLoaded carry the old collector into
	/// the new scene.
	/// </summary>
	private bool _waitingForLoad;
	private GameObject _oldCollector;
	private GameObject _oldPlayer;

	void Awake()
	{
		// Survives the load so OnLevelWasLoaded runs in the new scene. Start runs once, so
		// _collector stays the first one found.
		DontDestroyOnLoad( transform.gameObject );
		_waitingForLoad = false;
	}

	void Start ()
	{
		// search for the artifact collector in the scene
		_collector = (GameObject.FindGameObjectWithTag( "ArtifactCollector" )).GetComponent< ArtifactCollector >();

		_waitingForLoad = false;
	}

	void AddLevel( string argLevelName )
	{
		// If there is only one artifact required
		if ( artifactsRequired == 1 )
		{
			// Remember the old player and artifact collector
			_oldCollector = GameObject.FindGameObjectWithTag( "ArtifactCollector" );
			_oldPlayer = GameObject.FindGameObjectWithTag( "Player" );

			// Set to wait for level load to occur
			_waitingForLoad = true;

			Application.LoadLevel( argLevelName );
		}
		else
		{
			Application.LoadLevel( argLevelName );
		}
	}

	public void OnLevelWasLoaded(int iLevel)
	{
		if (_waitingForLoad)
		{
			Debug.Log ("on level was loaded");
			GameObject[] collectors = GameObject.FindGameObjectsWithTag( "ArtifactCollector" );
			Debug.Log ( collectors.Length );
			foreach ( GameObject newCollector in collectors )
			{
				// The first tagged collector that is not the old one is taken as the new scene's.
				if ( newCollector != _oldCollector )
				{
					Debug.Log ( "found" );
					Debug.Log ( newCollector );
					Debug.Log ( _oldPlayer );
					Debug.Log ( _oldCollector );
					// Copy the transform of this old collector
					_oldCollector.transform.SetParent( newCollector.transform.parent );
					_oldCollector.transform.localPosition = Vector3.zero;
					_oldCollector.transform.localRotation = Quaternion.identity;

					// Destroy game object
					Destroy( newCollector );
					break;
				}
			}
			// Destroy game object
			Destroy( _oldPlayer );

			// Destroy the rocket
			Destroy( gameObject );
		}
	}
	
	void Update ()
	{
		RaycastHit hit;
		
		// Have we clicked on this rocket?
		if ( Input.GetMouseButtonDown( 0 ) && Physics.Raycast( _collector.transform.position, _collector.transform.forward, out hit, 10.0f ) )
		{
			if ( hit.collider.gameObject == gameObject )
			{
				// Have we collected enough artifacts?
				if ( _collector.collected >= artifactsRequired )
				{
					// We have collected enough
					
					// Take the collected artifacts in slot order, whatever their groups
					Artifact[] held = System.Array.FindAll( _collector.artifacts, artifact => artifact != null );

					// Order does not matter. Cultural then Personal and Personal then Cultural
					// both load levelNamePersonalCultural. Two of the same type load that type's
					// single level.
					switch ( held[ 0 ].type )
					{
					case Artifact.ArtifactType.Personal:

						// Check if only one level required
						if ( artifactsRequired == 1 || held[ 1 ].type == Artifact.ArtifactType.Personal )
						{
							// Add Personal level
							AddLevel ( levelNamePersonal );
						}
						else if ( held[ 1 ].type == Artifact.ArtifactType.Cultural )
						{
							// Add Personal/Cultural level
							AddLevel ( levelNamePersonalCultural );
						}
						else
						{
							// Add Wealth/Personal level
							AddLevel ( levelNameWealthPersonal );
						}
						
						break;

					case Artifact.ArtifactType.Cultural:

						// Check if only one level required
						if ( artifactsRequired == 1 || held[ 1 ].type == Artifact.ArtifactType.Cultural )
						{
							// Add Cultural level
							AddLevel ( levelNameCultural );
						}
						else if ( held[ 1 ].type == Artifact.ArtifactType.Personal )
						{
							// Add Personal/Cultural level
							AddLevel ( levelNamePersonalCultural );
						}
						else
						{
							// Add Cultural/Wealth level
							AddLevel ( levelNameCulturalWealth );
						}
						
						break;

					case Artifact.ArtifactType.Wealth:

						// Check if only one level required
						if ( artifactsRequired == 1 || held[ 1 ].type == Artifact.ArtifactType.Wealth )
						{
							// Add Wealth level
							AddLevel ( levelNameWealth );
						}
						else if ( held[ 1 ].type == Artifact.ArtifactType.Personal )
						{
							// Add Wealth/Personal level
							AddLevel ( levelNameWealthPersonal );
						}
						else
						{
							// Add Cultural/Wealth level
							AddLevel ( levelNameCulturalWealth );
						}
						
						break;
					}
				}
			}
		}
	}
}
