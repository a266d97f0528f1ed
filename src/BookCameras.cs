/*
 * Positions page cameras at whole multiples of a per-page offset, so each camera frames one page
 * of the book.
 */
using UnityEngine;

public class BookCameras : MonoBehaviour
{
	public Transform camera1;
	public Transform camera2;
	public Transform camera3;
	public Transform camera4;
	public Vector3 pageOffset;
	public int pageCount;
	
	void Start ()
	{
	}

	void Update ()
	{
	}

	public void SetFirstPage( float argPage, bool argAnimating )
	{
		// If animating the page turn
		if ( argAnimating )
		{
			camera1.localPosition = pageOffset * argPage;
			// While a turn animates, camera two frames the fourth page; for example, page 2 gives
			// the offset times 5.
			camera2.localPosition = pageOffset * ( argPage + 3.0f );
			camera3.localPosition = pageOffset * ( argPage + 1.0f );
			camera4.localPosition = pageOffset * ( argPage + 2.0f );
		}
		else
		{
			camera1.localPosition = pageOffset * argPage;
			camera2.localPosition = pageOffset * ( argPage + 1.0f );
		}
	}
}
