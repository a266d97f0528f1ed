/*
 * Sets the rotation outright to spin times elapsed seconds, in Euler degrees.
 */
using UnityEngine;

public class Spin : MonoBehaviour
{
	public Vector3 spin;
	
	void Start ()
	{
	}

	void Update ()
	{
		transform.rotation = Quaternion.Euler( spin * Time.time );
	}
}
