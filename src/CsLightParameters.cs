/*
 * Stores the light's configured intensity on Awake so switches can fade back to that value.
 */
using UnityEngine;

[RequireComponent( typeof(Light) )]
[RequireComponent( typeof(CsTriggerController ) )]
public class CsLightParameters : MonoBehaviour
{
	public float intensity = 0.0f;

	void Awake( )
	{
		intensity = GetComponent<Light>().intensity;
	}
}
