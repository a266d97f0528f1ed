using UnityEngine;

public class ArtifactCollector : MonoBehaviour
{
	/// <summary>
	/// Replaced in Start with one null entry per collected slot. An artifact's group is its index
	/// here.
	/// </summary>
	public Artifact[] artifacts;
	public Transform throwStart;
	public Vector3[] collectedSlots;
	
	void Start ()
	{
		// Initialise the artifacts array for collection tracking
		artifacts = new Artifact[ collectedSlots.Length ];

		// Lock the cursor to the windows centre
		Screen.lockCursor = true;
	}

	void Update ()
	{
	}

	// Count how many artifacts have been collected.
	public int collected
	{
		// Empty slots are null and are not counted.
		get
		{
			int total = 0;
			foreach ( Artifact a in artifacts )
			{
				if ( a != null )
				{
					total++;
				}
			}
			return total;
		}
	}
}
