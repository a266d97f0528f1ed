// Stand-in for the Unity engine: rays meet box colliders; rigidbodies hold their state, and nothing moves them.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 velocity;

		public Vector3 position { get { return transform.position; } }

		public void MovePosition( Vector3 newPosition )
		{
			// This moves at once; Unity's MovePosition takes effect in the next physics step.
			transform.position = newPosition;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		public static Vector3 gravity { get { return new Vector3( 0.0f, -9.81f, 0.0f ); } }

		public static bool Raycast( Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = ~0 )
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			float nearest = maxDistance;
			foreach ( BoxCollider box in GameObject.all.Where( o => ( layerMask & ( 1 << o.layer ) ) != 0 ).SelectMany( o => o.components ).OfType< BoxCollider >() )
			{
				// The ray in the box's own space, where the box is the unit cube about its centre
				Vector3 start = box.transform.InverseTransformPoint( origin );
				Vector3 step = box.transform.InverseTransformPoint( origin + direction ) - start;

				// Where the ray enters and leaves the box, along each axis in turn
				float enter = float.NegativeInfinity;
				float exit = float.PositiveInfinity;
				for ( int i = 0; i < 3; i++ )
				{
					float a = ( -0.5f - start[ i ] ) / step[ i ];
					float b = ( 0.5f - start[ i ] ) / step[ i ];
					enter = Math.Max( enter, Math.Min( a, b ) );
					exit = Math.Min( exit, Math.Max( a, b ) );
				}

				// Keep the nearest box that the ray enters from outside within the distance
				if ( enter >= 0.0f && enter <= exit && enter <= nearest )
				{
					nearest = enter;
					hitInfo.collider = box;
					hitInfo.point = origin + direction * enter;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
