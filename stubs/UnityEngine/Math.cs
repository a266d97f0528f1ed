// Stand-in for the Unity engine: vectors, rotations and maths with Unity's conventions.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2( float x, float y )
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3( float x, float y, float z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3( 0.0f, 0.0f, 0.0f ); } }
		public static Vector3 one { get { return new Vector3( 1.0f, 1.0f, 1.0f ); } }
		public static Vector3 up { get { return new Vector3( 0.0f, 1.0f, 0.0f ); } }
		public static Vector3 down { get { return new Vector3( 0.0f, -1.0f, 0.0f ); } }
		public static Vector3 left { get { return new Vector3( -1.0f, 0.0f, 0.0f ); } }
		public static Vector3 right { get { return new Vector3( 1.0f, 0.0f, 0.0f ); } }
		public static Vector3 forward { get { return new Vector3( 0.0f, 0.0f, 1.0f ); } }

		internal float this[ int i ] { get { return i == 0 ? x : ( i == 1 ? y : z ); } }

		/// <summary>
		/// A zero vector gives NaN here; Unity's normalized gives zero for very short vectors.
		/// </summary>
		internal Vector3 normalized { get { return this * ( 1.0f / MathF.Sqrt( x * x + y * y + z * z ) ); } }

		internal static Vector3 Cross( Vector3 a, Vector3 b )
		{
			return new Vector3( a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x );
		}

		public static Vector3 Lerp( Vector3 a, Vector3 b, float t )
		{
			// Weigh both ends, so that t = 0 and t = 1 give them exactly
			t = Mathf.Clamp( t, 0.0f, 1.0f );
			return a * ( 1.0f - t ) + b * t;
		}

		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator -( Vector3 a ) { return new Vector3( -a.x, -a.y, -a.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }

		public override string ToString()
		{
			// Two decimals, with no minus sign on what rounds to zero
			return string.Format( "({0:0.00;-0.00;0.00}, {1:0.00;-0.00;0.00}, {2:0.00;-0.00;0.00})", x, y, z );
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion( float x, float y, float z, float w )
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion( 0.0f, 0.0f, 0.0f, 1.0f ); } }

		public static Quaternion AngleAxis( float angle, Vector3 axis )
		{
			// Half the angle, in radians, about the axis made unit length
			float half = angle * Mathf.PI / 360.0f;
			Vector3 a = axis.normalized * Mathf.Sin( half );
			return new Quaternion( a.x, a.y, a.z, Mathf.Cos( half ) );
		}

		public static Quaternion Euler( Vector3 euler )
		{
			// Unity turns about z first, then x, then y
			return AngleAxis( euler.y, Vector3.up ) * AngleAxis( euler.x, Vector3.right ) * AngleAxis( euler.z, Vector3.forward );
		}

		/// <summary>
		/// A zero direction gives NaN here; Unity returns the identity.
		/// </summary>
		public static Quaternion LookRotation( Vector3 forward )
		{
			// With Vector3.up as up: the yaw towards the direction, then the pitch up or down to it
			Vector3 f = forward.normalized;
			return Euler( new Vector3( -MathF.Asin( f.y ), MathF.Atan2( f.x, f.z ), 0.0f ) * ( 180.0f / Mathf.PI ) );
		}

		public static Quaternion Inverse( Quaternion q )
		{
			return new Quaternion( -q.x, -q.y, -q.z, q.w );
		}

		public static Quaternion Slerp( Quaternion a, Quaternion b, float t )
		{
			// Take the shorter way round
			t = Mathf.Clamp( t, 0.0f, 1.0f );
			float cos = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			float sign = cos < 0.0f ? -1.0f : 1.0f;
			float angle = MathF.Acos( Mathf.Clamp( cos * sign, 0.0f, 1.0f ) );

			// Weigh both ends by the arc, or straight across where they nearly meet
			float wa = angle < 0.0001f ? 1.0f - t : MathF.Sin( ( 1.0f - t ) * angle ) / MathF.Sin( angle );
			float wb = ( angle < 0.0001f ? t : MathF.Sin( t * angle ) / MathF.Sin( angle ) ) * sign;
			return new Quaternion( a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb );
		}

		public static Quaternion operator *( Quaternion a, Quaternion b )
		{
			// b's rotation first, then a's
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}

		public static Vector3 operator *( Quaternion q, Vector3 v )
		{
			// Rotate the vector by the quaternion
			Vector3 u = new Vector3( q.x, q.y, q.z );
			Vector3 t = Vector3.Cross( u, v ) * 2.0f;
			return v + t * q.w + Vector3.Cross( u, t );
		}
	}

	public static class Mathf
	{
		public const float PI = MathF.PI;

		public static float Sin( float f ) { return MathF.Sin( f ); }
		public static float Cos( float f ) { return MathF.Cos( f ); }
		/// <summary>
		/// Math.Clamp throws when min is above max; Unity's Mathf.Clamp does not.
		/// </summary>
		public static float Clamp( float value, float min, float max ) { return Math.Clamp( value, min, max ); }

		public static float Lerp( float a, float b, float t )
		{
			// t is held within 0..1
			return a + ( b - a ) * Clamp( t, 0.0f, 1.0f );
		}
	}
}
