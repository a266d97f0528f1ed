// The start: does the engine's part. Loads "Menu", then plays one typed command a line and prints what changed.
using System;
using UnityEngine;

Scenes.Start( "Menu" );
string line;
while ( ( line = Console.ReadLine() ) != null )
{
	string[] words = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );

	// click: one frame with the left mouse button pressed
	if ( words.Length == 1 && words[ 0 ] == "click" )
	{
		Input.keysDown.Add( KeyCode.Mouse0 );
		Application.RunFrame();
	}
	// key NAME: one frame with that key pressed
	else if ( words.Length == 2 && words[ 0 ] == "key" && Enum.TryParse( words[ 1 ], out KeyCode key ) && Enum.IsDefined( key ) )
	{
		// Enum.TryParse also accepts a number such as "9"; the IsDefined check above turns away
		// those that name no key.
		Input.keysDown.Add( key );
		Application.RunFrame();
	}
	// axis NAME VALUE: hold the axis from now on
	else if ( words.Length > 2 && words[ 0 ] == "axis" && float.TryParse( words[ ^1 ], out float value ) )
	{
		// Axis names may hold spaces, as "Mouse X", so every word between the first and the last
		// makes the name.
		Input.axes[ string.Join( " ", words[ 1..^1 ] ) ] = value;
	}
	// frames N: run N frames
	else if ( words.Length == 2 && words[ 0 ] == "frames" && int.TryParse( words[ 1 ], out int count ) && count >= 0 )
	{
		for ( int i = 0; i < count; i++ )
		{
			Application.RunFrame();
		}
	}
	else
	{
		Console.WriteLine( "unknown command, skipped: " + line );
		continue;
	}
	Console.WriteLine( "[" + line.Trim() + "] " + Scenes.Status() );
}
