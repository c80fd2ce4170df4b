// A stand-in of the Unity engine: it renders nothing (a camera's render prints what it would draw
// with, GUI.Label prints its text) and holds only what src/ and example/Castle.cs call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// The first live component of the type in the scene, or null.
		/// </summary>
		public static Object FindObjectOfType( Type type )
		{
			return GameObject.scene.SelectMany( g => g.components ).FirstOrDefault( type.IsInstanceOfType );
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>( );
		internal List<Component> components = new List<Component>( );
		public string name;

		public GameObject( string name )
		{
			this.name = name;
			scene.Add( this );
		}

		public T AddComponent<T>( ) where T : Component, new( )
		{
			T component = new T( );
			component.gameObject = this;
			components.Add( component );
			return component;
		}

		public T GetComponent<T>( )
		{
			return components.OfType<T>( ).FirstOrDefault( );
		}

		/// <summary>
		/// Calls the named method, public or not, on each component that has it.
		/// </summary>
		public void SendMessage( string methodName, params object[ ] args )
		{
			foreach ( Component component in components )
			{
				MethodInfo method = component.GetType( ).GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
				if ( method != null )
					method.Invoke( component, args );
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public T GetComponent<T>( )
		{
			return gameObject.GetComponent<T>( );
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Each running coroutine with the frame time at which it goes on.
		/// </summary>
		Dictionary<IEnumerator, double> routines = new Dictionary<IEnumerator, double>( );

		/// <summary>
		/// Runs the routine at once up to its first yield, as Unity does.
		/// </summary>
		public void StartCoroutine( IEnumerator routine )
		{
			Step( routine );
		}

		public void StopAllCoroutines( )
		{
			routines.Clear( );
		}

		/// <summary>
		/// Once a frame: resumes the routines whose wait (a frame, or a WaitForSeconds) is over.
		/// </summary>
		internal void ResumeCoroutines( )
		{
			foreach ( KeyValuePair<IEnumerator, double> routine in routines.ToList( ) )
			{
				if ( routine.Value <= Time.time )
					Step( routine.Key );
			}
		}

		void Step( IEnumerator routine )
		{
			routines.Remove( routine );
			if ( routine.MoveNext( ) )
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines[routine] = Time.time + ( wait != null ? wait.seconds : Time.deltaTime );
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds( float seconds )
		{
			this.seconds = seconds;
		}
	}

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public float farClipPlane = 1000;
		public float[ ] layerCullDistances = new float[32];
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public LightRenderMode renderMode;
	}

	public enum LightRenderMode
	{
		Auto,
		ForceVertex
	}

	public class Terrain : Behaviour
	{
	}

	public class Collider : Component
	{
	}

	public struct LayerMask
	{
		int value;

		public static implicit operator int( LayerMask mask )
		{
			return mask.value;
		}

		public static implicit operator LayerMask( int value )
		{
			return new LayerMask { value = value };
		}
	}

	public struct Rect
	{
		public Rect( float x, float y, float width, float height )
		{
		}
	}

	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
	public class RequireComponent : Attribute
	{
		public RequireComponent( Type type )
		{
		}
	}

	public enum KeyCode
	{
		C,
		PageDown,
		PageUp,
		Escape
	}

	public static class Time
	{
		/// <summary>
		/// Each frame lasts a tenth of a second.
		/// </summary>
		public static readonly float deltaTime = 0.1f;

		internal static double time;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>( );

		public static bool GetKeyDown( KeyCode key )
		{
			return keysDown.Contains( key );
		}
	}

	public static class Application
	{
		internal static bool quit;

		public static void Quit( )
		{
			quit = true;
		}
	}

	public static class GUI
	{
		public static void Label( Rect position, string text )
		{
			Console.WriteLine( text );
		}
	}

	/// <summary>
	/// Quality levels by their pixel light count; PageDown from level 2 reaches one pixel light.
	/// </summary>
	public static class QualitySettings
	{
		static int[ ] levelPixelLights = { 0, 1, 2, 4 };

		public static int currentLevel = 2;
		public static int pixelLightCount = levelPixelLights[currentLevel];
		public static int shadowCascades = 4;
		public static float shadowDistance = 150.0f;

		public static void DecreaseLevel( )
		{
			SetLevel( currentLevel - 1 );
		}

		public static void IncreaseLevel( )
		{
			SetLevel( currentLevel + 1 );
		}

		static void SetLevel( int level )
		{
			currentLevel = Math.Clamp( level, 0, levelPixelLights.Length - 1 );
			pixelLightCount = levelPixelLights[currentLevel];
		}
	}

	internal static class PlayerLoop
	{
		internal static void Send( string message )
		{
			foreach ( GameObject gameObject in GameObject.scene )
				gameObject.SendMessage( message );
		}

		/// <summary>
		/// One frame as Unity's player loop runs it: Update, the coroutines, each enabled camera's
		/// render, then OnGUI.
		/// </summary>
		internal static void Frame( )
		{
			Time.time += Time.deltaTime;
			Send( "Update" );
			List<Component> live = GameObject.scene.SelectMany( g => g.components ).ToList( );
			foreach ( MonoBehaviour behaviour in live.OfType<MonoBehaviour>( ) )
				behaviour.ResumeCoroutines( );
			foreach ( Camera camera in live.OfType<Camera>( ).Where( c => c.enabled ) )
			{
				camera.gameObject.SendMessage( "OnPreRender" );
				Console.WriteLine( camera.gameObject.name + ": mask " + camera.cullingMask + ", far clip " + camera.farClipPlane + ", cull distances"
					+ string.Concat( Enumerable.Range( 0, 32 ).Where( l => camera.layerCullDistances[l] != 0 ).Select( l => " " + l + ":" + camera.layerCullDistances[l] ) )
					+ ", pixel lights " + QualitySettings.pixelLightCount + ", shadow cascades " + QualitySettings.shadowCascades + ", shadow distance " + QualitySettings.shadowDistance );
				camera.gameObject.SendMessage( "OnPostRender" );
			}
			Send( "OnGUI" );
			Input.keysDown.Clear( );
		}
	}
}
