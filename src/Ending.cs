/*
 * Returns to the menu scene when the left mouse button is clicked.
 */
using UnityEngine;

public class Ending : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
		if ( Input.GetMouseButtonDown( 0 ) )
		{
			Application.LoadLevel( "Menu" );
		}
	}
}
