// Stand-in for the Unity engine: objects, components, transforms, input, time, the frame loop and level loads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Unity destroys at the end of the frame; this stub removes the objects at once.
		/// </summary>
		public static void Destroy( GameObject obj )
		{
			// Remove the object and its children from the scene at once
			GameObject.all.RemoveAll( o => o.transform.IsChildOf( obj.transform ) );
		}

		public static void DontDestroyOnLoad( GameObject obj )
		{
			obj.kept = true;
		}

		public static T FindObjectOfType< T >() where T : Component
		{
			return GameObject.all.SelectMany( o => o.components ).OfType< T >().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		// Every object in the scene, in the order they were made
		internal static List< GameObject > all = new List< GameObject >();
		internal List< Component > components = new List< Component >();
		internal bool kept;

		public string name;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject( string name )
		{
			this.name = name;
			all.Add( this );
			transform = AddComponent< Transform >();
		}

		public T AddComponent< T >() where T : Component, new()
		{
			// A behaviour wakes as it is added
			T component = new T();
			component.gameObject = this;
			components.Add( component );
			( component as MonoBehaviour )?.Send( "Awake" );
			return component;
		}

		public T GetComponent< T >() where T : Component
		{
			return components.OfType< T >().FirstOrDefault();
		}

		public static GameObject FindGameObjectWithTag( string tag )
		{
			return all.FirstOrDefault( o => o.tag == tag );
		}

		public static GameObject[] FindGameObjectsWithTag( string tag )
		{
			return all.Where( o => o.tag == tag ).ToArray();
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent< T >() where T : Component
		{
			return gameObject.GetComponent< T >();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		internal void Send( string message, params object[] args )
		{
			// Call the method of that name, if the script has one, public or not
			MethodInfo method = GetType().GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
			method?.Invoke( this, BindingFlags.DoNotWrapExceptions, null, args, null );
		}
	}

	public class Transform : Component
	{
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint( localPosition ); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint( value ); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse( parent.rotation ) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		internal Transform root { get { return parent == null ? this : parent.root; } }

		/// <summary>
		/// Unity's SetParent keeps the world position by default; this stub keeps the local one.
		/// </summary>
		public void SetParent( Transform newParent )
		{
			// The local values stay as they are
			parent = newParent;
		}

		internal bool IsChildOf( Transform ancestor )
		{
			return this == ancestor || ( parent != null && parent.IsChildOf( ancestor ) );
		}

		public Vector3 TransformPoint( Vector3 point )
		{
			// Scale, rotate and move into the parent's space, then on through the parents
			Vector3 p = localPosition + localRotation * new Vector3( point.x * localScale.x, point.y * localScale.y, point.z * localScale.z );
			return parent == null ? p : parent.TransformPoint( p );
		}

		internal Vector3 InverseTransformPoint( Vector3 point )
		{
			// Back out through the parents, then undo the move, rotation and scale
			Vector3 p = Quaternion.Inverse( localRotation ) * ( ( parent == null ? point : parent.InverseTransformPoint( point ) ) - localPosition );
			return new Vector3( p.x / localScale.x, p.y / localScale.y, p.z / localScale.z );
		}

		public Vector3 TransformDirection( Vector3 direction )
		{
			return rotation * direction;
		}
	}

	public static class Application
	{
		// The scenes that the host builds, by level name
		public static Dictionary< string, Action > scenes = new Dictionary< string, Action >();
		public static string loadedLevelName { get; private set; }
		private static string _levelToLoad;

		public static void LoadLevel( string name )
		{
			// Loaded at the end of the frame
			_levelToLoad = name;
		}

		public static void Restart( string name )
		{
			// Empty the world, the clock and the input, then load the level
			GameObject.all.Clear();
			Time.time = 0.0f;
			Input.keysDown.Clear();
			Input.axes.Clear();
			Screen.lockCursor = false;
			_levelToLoad = name;
			Load();
		}

		public static void RunFrame()
		{
			// Advance the clock, start what has not started, then run the physics step and the frame
			Time.time += Time.deltaTime;
			SendAll( "Start" );
			SendAll( "FixedUpdate" );
			SendAll( "Update" );

			// Keys are down for one frame only
			Input.keysDown.Clear();
			if ( _levelToLoad != null )
			{
				Load();
			}
		}

		private static void Load()
		{
			// Drop every object whose root was not kept, then build the level and tell every behaviour
			GameObject.all.RemoveAll( o => !o.transform.root.gameObject.kept );
			loadedLevelName = _levelToLoad;
			_levelToLoad = null;
			scenes[ loadedLevelName ]();
			SendAll( "OnLevelWasLoaded", scenes.Keys.ToList().IndexOf( loadedLevelName ) );
		}

		private static void SendAll( string message, params object[] args )
		{
			// Each behaviour still in the scene, in the order it was made; Start once only
			foreach ( MonoBehaviour behaviour in GameObject.all.SelectMany( o => o.components ).OfType< MonoBehaviour >().ToList() )
			{
				if ( GameObject.all.Contains( behaviour.gameObject ) && !( message == "Start" && behaviour.started ) )
				{
					behaviour.started |= message == "Start";
					behaviour.Send( message, args );
				}
			}
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed here; Unity's value varies each frame, and its FixedUpdate may run several times
		/// or not at all in a frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
	}

	public enum KeyCode
	{
		Tab,
		E,
		Q,
		Mouse0
	}

	public static class Input
	{
		// Set by the host: the keys pressed in this frame, and the axes held
		public static HashSet< KeyCode > keysDown = new HashSet< KeyCode >();
		public static Dictionary< string, float > axes = new Dictionary< string, float >();

		public static bool GetKeyDown( KeyCode key )
		{
			return keysDown.Contains( key );
		}

		public static bool GetMouseButtonDown( int button )
		{
			return keysDown.Contains( KeyCode.Mouse0 + button );
		}

		public static float GetAxis( string axisName )
		{
			// An axis that is not set gives 0 here; Unity throws for an axis that is not set up in
			// its input settings.
			return axes.TryGetValue( axisName, out float value ) ? value : 0.0f;
		}
	}

	public static class Screen
	{
		public static bool lockCursor;
	}

	public static class Debug
	{
		public static void Log( object message )
		{
			Console.WriteLine( message );
		}
	}
}
