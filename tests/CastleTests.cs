/*
 * Runs the castle program as a separate dotnet process, types lines into it and matches what it
 * prints, one frame per line. A frame prints the MainCamera line, the LighterCamera line, the
 * quality readout while it shows, then the Sun status line. The last test instead drives
 * CsRendererLighter inside this process through SendMessage.
 */
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using Xunit;

public class CastleTests
{
	/// <summary>
	/// Runs the start on the typed input and returns the lines it prints that begin with what.
	/// </summary>
	static string[ ] Run( string what, string input )
	{
		ProcessStartInfo start = new ProcessStartInfo( "dotnet", typeof( CsLayersSet ).Assembly.Location );
		start.RedirectStandardInput = start.RedirectStandardOutput = true;
		using ( Process castle = Process.Start( start ) )
		{
			castle.StandardInput.Write( input + "\n" );
			// Closing input makes ReadLine return null after the last line, so the program ends
			// and ReadToEnd returns.
			castle.StandardInput.Close( );
			string[ ] output = castle.StandardOutput.ReadToEnd( ).Split( '\n' );
			castle.WaitForExit( );
			Assert.Equal( 0, castle.ExitCode );
			return output.Where( l => l.StartsWith( what ) ).ToArray( );
		}
	}

	[Fact]
	public void ZoneTriggersSetTheCameraMaskAndFarClip( )
	{
		string[ ] views = Run( "MainCamera", "OUTSIDE_CUSTLE\nINSIDE_CUSTLE_FIRST_PART\nINSIDE_CUSTLE_SECOND_PART\nCUSTLE_ROOF\nAPARTMENTS\nAFTER_BRIGE\nTOWERS" );
		// Substring(17) drops "MainCamera: mask " and the split drops the cull distances, leaving
		// for example "256, far clip 2000".
		Assert.Equal( new[ ] { "256, far clip 2000", "512, far clip 500", "1024, far clip 500", "2048, far clip 2000", "4096, far clip 200", "8192, far clip 2000", "16384, far clip 200" },
			views.Select( v => v.Split( ", cull" )[0].Substring( 17 ) ) );
	}

	[Fact]
	public void SunIsPerVertexOnlyInApartmentsAndTowersWithOnePixelLight( )
	{
		string[ ] lights = Run( "Sun", "TOWERS\nAPARTMENTS\nPageDown\nAPARTMENTS\nOUTSIDE_CUSTLE\nTOWERS\nINSIDE_CUSTLE_SECOND_PART\nPageDown\nTOWERS\nAPARTMENTS" );
		// Splitting "Sun on 1 Auto, ..." on spaces and commas puts the render mode at index 3.
		// ForceVertex is expected only when APARTMENTS or TOWERS is entered at one pixel light,
		// not in the PageDown frame itself.
		Assert.Equal( new[ ] { "Auto", "Auto", "Auto", "ForceVertex", "Auto", "ForceVertex", "Auto", "Auto", "Auto", "Auto" }, lights.Select( l => l.Split( ' ', ',' )[3] ) );
	}

	[Fact]
	public void StartEnablesTheTerrainAppliesTheFirstSetAndCullDistancesAndShowsTheReadout( )
	{
		// One line gives one frame: [0] main camera, [1] lighter camera, [2] readout, [3] status.
		string[ ] frame = Run( "", "" );
		Assert.Equal( "MainCamera: mask 512, far clip 500, cull distances 9:30 10:300, pixel lights 2, shadow cascades 4, shadow distance 150", frame[0] );
		Assert.Equal( "Current Quality Level : 2   SSAO : True", frame[2] );
		Assert.EndsWith( "Terrain on", frame[3] );
	}

	[Fact]
	public void KeyCTogglesSsao( )
	{
		Assert.Equal( new[ ] { "False", "True" }, Run( "Current", "C\nC" ).Select( l => l.Split( ' ' ).Last( ) ) );
	}

	[Fact]
	public void PageDownAndPageUpChangeTheQualityLevel( )
	{
		// Word 4 of "Current Quality Level : 2 ..." is the level.
		Assert.Equal( new[ ] { "1", "2", "3" }, Run( "Current", "PageDown\nPageUp\nPageUp" ).Select( l => l.Split( ' ' )[4] ) );
	}

	[Fact]
	public void EscapeQuits( )
	{
		// Only the Escape frame prints, so C is never read.
		Assert.Single( Run( "Sun", "Escape\nC" ) );
	}

	[Fact]
	public void ReadoutHidesAfterTimeToShowGuiAndAKeyRestartsIt( )
	{
		// The input yields 251 frames: 100 empty lines, PageUp, then 150 lines counting Run's own
		// newline.
		Assert.Equal( 250, Run( "Current", new string( '\n', 100 ) + "PageUp" + new string( '\n', 150 ) ).Length );
	}

	[Fact]
	public void LightTriggersFadeLampsToTheirIntensityAndAnEmptySwitchEnds( )
	{
		// This gives 24 frames, with LIGHTS_B_ON_A_OFF at index 0, LIGHTS_A_ON at 12, and empty
		// lines elsewhere.
		string[ ] lights = Run( "Sun", "LIGHTS_B_ON_A_OFF" + new string( '\n', 12 ) + "LIGHTS_A_ON" + new string( '\n', 11 ) );
		Assert.Contains( "LampA on 0.", lights[4] );
		Assert.Contains( "LampA off", lights[11] );
		Assert.Contains( "LampA on 0.", lights[13] );
		Assert.Contains( "LampA on 1 Auto, LampB on 0.8 ", lights[23] );
	}

	[Fact]
	public void LighterCameraRendersLighterAndPutsTheSettingsBack( )
	{
		string[ ] frames = Run( "", "\n" );
		// frames[1] is the first frame's lighter camera line; frames[4] is the second frame's main
		// camera line.
		Assert.EndsWith( "pixel lights 0, shadow cascades 1, shadow distance 0", frames[1] );
		Assert.EndsWith( "pixel lights 2, shadow cascades 4, shadow distance 150", frames[4] );
	}

	[Fact]
	public void LighterLeavesTheSettingsWhoseFlagsAreOff( )
	{
		GameObject camera = new GameObject( "Camera" );
		CsRendererLighter lighter = camera.AddComponent<CsRendererLighter>( );
		lighter.pixelLight = lighter.shadowDist = false;
		camera.SendMessage( "OnPreRender" );
		// With both flags off, only the cascade count drops; 2 and 150 are QualitySettings' start
		// values in this process.
		Assert.Equal( new object[ ] { 2, 1, 150.0f }, new object[ ] { QualitySettings.pixelLightCount, QualitySettings.shadowCascades, QualitySettings.shadowDistance } );
		camera.SendMessage( "OnPostRender" );
		Assert.Equal( 4, QualitySettings.shadowCascades );
	}
}
