/*
 * Builds a castle scene of a sun, two lamps, two cameras and named trigger objects, then runs one
 * frame for each line read from standard input. A line that names a KeyCode counts as pressed for
 * that frame, and a line that names a scene object sends that object OnTriggerEnter with the
 * player collider. After PlayerLoop.Frame, a status line for the lights and the terrain is
 * printed. Awake and Start are sent once, before any line is read.
 */
using System;
using UnityEngine;

/// <summary>
/// Does Unity's part: builds the scene, sends Awake and Start, then runs a frame for each typed line,
/// in which a key that the line names is pressed, or a trigger that it names is entered.
/// </summary>
static class Castle
{
	static void Main( )
	{
		Light sun = new GameObject( "Sun" ).AddComponent<Light>( );
		CsLightParameters lampA = Lamp( "LampA", 1.0f );
		CsLightParameters lampB = Lamp( "LampB", 0.8f );
		lampB.GetComponent<Light>( ).enabled = false;

		GameObject mainCamera = new GameObject( "MainCamera" );
		mainCamera.AddComponent<Camera>( );
		mainCamera.AddComponent<SSAOEffect>( );
		CsLayersSet layers = mainCamera.AddComponent<CsLayersSet>( );
		// Single-layer masks run from 1 << 8 = 256 to 1 << 14 = 16384; the zone test expects each
		// one as the main camera's culling mask after its zone is entered.
		layers.outsideCastleSet = 1 << 8;
		layers.insideCustleFirstPartSet = 1 << 9;
		layers.insideCustleSecondPartSet = 1 << 10;
		layers.custleRoofSet = 1 << 11;
		layers.apartmentsSet = 1 << 12;
		layers.afterBrigeSet = 1 << 13;
		layers.towersSet = 1 << 14;
		// Layer 9 appears twice; the start-up test expects 9:30, the later entry's distance, in
		// the camera line.
		layers.layersSettings = new CsLayersSet.LayersDistance[ ]
		{
			new CsLayersSet.LayersDistance { layer = 9, distance = 80 },
			new CsLayersSet.LayersDistance { layer = 10, distance = 300 },
			new CsLayersSet.LayersDistance { layer = 9, distance = 30 }
		};
		layers.terrainToActivate = new GameObject( "Terrain" ).AddComponent<Terrain>( );
		layers.terrainToActivate.enabled = false;
		layers.sun = sun;

		GameObject lighterCamera = new GameObject( "LighterCamera" );
		lighterCamera.AddComponent<Camera>( );
		lighterCamera.AddComponent<CsRendererLighter>( );

		// Each trigger is named by its LayersSet identifier, so a typed line such as TOWERS finds
		// it by name.
		foreach ( CsLayersSet.LayersSet set in Enum.GetValues( typeof( CsLayersSet.LayersSet ) ) )
			Trigger( set.ToString( ) ).AddComponent<CsLayerSwitch>( ).layersON = set;
		LightTrigger( "LIGHTS_A_ON_B_OFF", new[ ] { lampA }, new[ ] { lampB } );
		LightTrigger( "LIGHTS_B_ON_A_OFF", new[ ] { lampB }, new[ ] { lampA } );
		LightTrigger( "LIGHTS_A_ON", new[ ] { lampA }, new CsLightParameters[ ] { } );
		Collider player = new GameObject( "Player" ).AddComponent<Collider>( );

		PlayerLoop.Send( "Awake" );
		PlayerLoop.Send( "Start" );
		string line;
		// quit is tested before each read, so once a frame calls Application.Quit no further line
		// is read.
		while ( !Application.quit && ( line = Console.ReadLine( ) ) != null )
		{
			// An empty line names no key and no object, so it only advances one frame.
			if ( Enum.IsDefined( typeof( KeyCode ), line ) )
				Input.keysDown.Add( Enum.Parse<KeyCode>( line ) );
			GameObject trigger = GameObject.scene.Find( g => g.name == line );
			if ( trigger != null )
				trigger.SendMessage( "OnTriggerEnter", player );
			PlayerLoop.Frame( );
			Console.WriteLine( Show( sun ) + Show( lampA.GetComponent<Light>( ) ) + Show( lampB.GetComponent<Light>( ) ) + "Terrain " + ( layers.terrainToActivate.enabled ? "on" : "off" ) );
		}
	}

	static CsLightParameters Lamp( string name, float intensity )
	{
		GameObject lamp = new GameObject( name );
		lamp.AddComponent<Light>( ).intensity = intensity;
		lamp.AddComponent<CsTriggerController>( );
		return lamp.AddComponent<CsLightParameters>( );
	}

	static GameObject Trigger( string name )
	{
		GameObject trigger = new GameObject( name );
		trigger.AddComponent<CsTriggerController>( );
		return trigger;
	}

	static void LightTrigger( string name, CsLightParameters[ ] on, CsLightParameters[ ] off )
	{
		CsLightSwitch lightSwitch = Trigger( name ).AddComponent<CsLightSwitch>( );
		lightSwitch.lightON = on;
		lightSwitch.lightOFF = off;
	}

	static string Show( Light light )
	{
		// For the sun at start this gives "Sun on 1 Auto, ".
		return light.gameObject.name + ( light.enabled ? " on " : " off " ) + light.intensity + " " + light.renderMode + ", ";
	}
}
