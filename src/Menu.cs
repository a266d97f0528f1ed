/*
 * Loads the scene named in levelName on any left mouse click.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
	public string levelName;
	
	void Start ()
	{
	}
	
	void Update ()
	{
		if ( Input.GetMouseButtonDown( 0 ) )
		{
			Application.LoadLevel( levelName );
		}
	}
}
