using UnityEngine;

/// <summary>
/// A clickable pickup. The collector holds at most one artifact per group, so collecting a second
/// one of a group throws the held one back into the world.
/// </summary>
public class Artifact : MonoBehaviour
{
	public ArtifactType type;
	public enum ArtifactType
	{
		Personal,
		Cultural,
		Wealth
	}
	/// <summary>
	/// Indexes both the collector's artifacts and collectedSlots, so it must be below
	/// collectedSlots.Length.
	/// </summary>
	public int group;
	public Vector3 collectedScale;
	public Vector3 throwOffset;
	public Vector3 throwSpeed;
	
	private ArtifactCollector _collector;
	private Vector3 _worldScale;

	/**
	 * Function:	Start()
	 * Inputs:		None
	 * Outputs:		None
	 * 
	 * Description:	Called on the initialisation of the artifact.
	 */
	void Start ()
	{
		// Search for the artifact collector in the scene
		_collector = (GameObject.FindGameObjectWithTag( "ArtifactCollector" )).GetComponent< ArtifactCollector >();

		// Save the scale that the artifact has in the world on initialisation
		_worldScale = transform.localScale;
	}

	/**
	 * Function:	Update()
	 * Inputs:		None
	 * Outputs:		None
	 * 
	 * Description:	Called once every frame, checks for a raycast collision from the players view.
	 */
	void Update ()
	{
		RaycastHit hit;

		// Have we clicked on this artifact?
		if ( Input.GetMouseButtonDown( 0 ) && Physics.Raycast( _collector.transform.position, _collector.transform.forward, out hit, 5.0f ) )
		{
			// Every artifact runs this check on the same click, so only the one actually hit
			// reacts.
			if ( hit.collider.gameObject == gameObject )
			{
				// Get the current artifact in that group for the collector
				Artifact currentArtifact = _collector.artifacts[ group ];

				// Set that artifact free if it is not null
				if ( currentArtifact != null )
				{
					// Enable the original artifact's physics
					currentArtifact.GetComponent< Rigidbody >().useGravity = true;
					// The velocity set below only takes effect once the body is no longer
					// kinematic.
					currentArtifact.GetComponent< Rigidbody >().isKinematic = false;
					currentArtifact.GetComponent< BoxCollider >().isTrigger = false;

					// Restore the original artifact's scale so it appears in its original size in the world
					currentArtifact.transform.localScale = currentArtifact._worldScale;

					// Remove it from the collector
					currentArtifact.transform.SetParent( null );

					// Move it from the collector so it isn't inside the players camera
					currentArtifact.transform.position = _collector.throwStart.TransformPoint( throwOffset );

					// Set the velocity of the new free artifact so it is thrown
					currentArtifact.GetComponent< Rigidbody >().velocity = _collector.throwStart.TransformDirection( throwSpeed );
				}

				// Set the collectors current artifact to this artifact
				_collector.artifacts[ group ] = this;

				// Set the artifact to be a child object of the artifact collector
				transform.SetParent( _collector.transform );

				// Set the position of the artifact in the collector to its collected slot
				transform.localPosition = _collector.collectedSlots[ group ];

				// Set the rotation of the collected artifact to face back towards the player
				transform.localRotation = Quaternion.LookRotation( -Vector3.forward );

				// Set the scale of the collected slot so the artifact appears in the correct size
				transform.localScale = collectedScale;

				// Disable the artifact objects physics
				transform.GetComponent< Rigidbody >().useGravity = false;
				// Kinematic and trigger so the held artifact neither falls nor pushes against the
				// player.
				transform.GetComponent< Rigidbody >().isKinematic = true;
				transform.GetComponent< BoxCollider >().isTrigger = true;
			}
		}
	}
}
