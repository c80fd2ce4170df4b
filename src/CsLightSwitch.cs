/*
 * On a trigger message, fades one group of lights in and another out at the same time. Each light
 * changes by its stored intensity per second, so both fades take about one second.
 */
using UnityEngine;
using System.Collections;

[ RequireComponent ( typeof(CsTriggerController) ) ]
public class CsLightSwitch : MonoBehaviour 
{
	public CsLightParameters[ ] lightOFF;
	public CsLightParameters[ ] lightON;
	
	void OnTriggerCall( )
	{
		StartCoroutine( LightON( ) );
		StartCoroutine( LightOFF( ) );
	}
	
	/// <summary>
	/// Enables the lights, then raises them each frame. A target of 2 adds 2 × deltaTime per frame
	/// and passes 2 after roughly one second. Only the first light is tested; afterwards all are
	/// clamped to their exact targets.
	/// </summary>
	IEnumerator LightON( )
	{
		bool go = true;
		int count = lightON.Length;
		for( int i = 0; i < count; i++ )
		{
			lightON[i].GetComponent<Light>().enabled = true;
		}
		while ( go )
		{
			for( int i = 0; i < count; i++ )
			{
				lightON[i].GetComponent<Light>().intensity += lightON[i].intensity * Time.deltaTime;
			}
			yield return 0;
			if ( lightON.Length == 0 || lightON[0].GetComponent<Light>().intensity > lightON[0].intensity )
			{
				go = false;
			}
		}
		for( int i = 0; i < count; i++ )
		{
			lightON[i].GetComponent<Light>().intensity = lightON[i].intensity;
		}
	}
	
	/// <summary>
	/// Dims by stored intensity per second until the first light reaches zero, then disables every
	/// light in the group.
	/// </summary>
	IEnumerator LightOFF( )
	{
		bool go = true;
		int count = lightOFF.Length;
		while ( go )
		{
			for( int i = 0; i < count; i++ )
			{
				lightOFF[i].GetComponent<Light>().intensity -= lightOFF[i].intensity * Time.deltaTime;
			}
			yield return 0;
			if ( lightOFF.Length == 0 || lightOFF[0].GetComponent<Light>().intensity <= 0.0f )
			{
				go = false;
			}
		}
		for( int i = 0; i < count; i++ )
		{
			lightOFF[i].GetComponent<Light>().enabled = false;
		}
	}
}
