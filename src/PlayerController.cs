/*
 * Mouse input turns a yaw pivot and a pitch pivot every frame, and each physics step moves the
 * body along the yaw pivot's facing and snaps it onto ground found below.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	public float horizontalSensitivity = 100.0f;
	public float verticalSensitivity = 100.0f;
	public float forwardSpeed = 3.0f;
	public float horizontalSpeed = 2.0f;
	public Transform verticalAxis;
	public Transform horizontalAxis;

	private float _theta;
	private float _phi;

	private Rigidbody _rigidbody;

	void Awake ()
	{
		DontDestroyOnLoad( transform.gameObject );
	}

	void Start ()
	{
		_phi = 0.0f;
		_theta = 0.0f;

		_rigidbody = GetComponent< Rigidbody >();
	}
	
	void Update ()
	{
		UpdateRotation();
	}

	void UpdateRotation()
	{
		_phi += Input.GetAxis( "Mouse Y" ) * verticalSensitivity * Time.deltaTime;
		_phi = Mathf.Clamp( _phi, -90.0f, 90.0f );
		
		_theta += Input.GetAxis( "Mouse X" ) * horizontalSensitivity * Time.deltaTime;
		// Wraps yaw into 0 to 360, so -10 becomes 350.
		while ( _theta < 0.0f )
			_theta += 360.0f;
		
		while ( _theta >= 360.0f )
			_theta -= 360.0f;
		
		horizontalAxis.localRotation = Quaternion.AngleAxis( _phi, Vector3.left );
		verticalAxis.localRotation = Quaternion.AngleAxis( _theta, Vector3.up );
	}
	
	void UpdatePosition()
	{
		// Starting one unit above the moved point, the two-unit downward ray can find ground up to
		// one unit above or below it.
		Vector3 newPos = _rigidbody.position + verticalAxis.forward * Input.GetAxis( "Vertical" ) * Time.deltaTime * forwardSpeed +
			verticalAxis.right * Input.GetAxis( "Horizontal" ) * Time.deltaTime * horizontalSpeed + Vector3.up;
		RaycastHit hit;
		// With no ground within reach, the body is not moved this step.
		if ( Physics.Raycast( newPos, Vector3.down, out hit, 2.0f, 0x0001 ) )
		{
			newPos = hit.point + Physics.gravity * Time.deltaTime * 0.00005f;
			_rigidbody.velocity = Vector3.zero;
			_rigidbody.MovePosition( newPos );
		}
	}

	void FixedUpdate()
	{
		UpdatePosition();
	}
}
