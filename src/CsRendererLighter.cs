/*
 * Around each render of this camera, temporarily lowers the global pixel light, shadow cascade and
 * shadow distance settings. It then restores them, so other cameras keep the normal quality.
 */
using UnityEngine;

[RequireComponent( typeof(Camera) )]
public class CsRendererLighter : MonoBehaviour 
{
	int pixelLightCount;
	int shadowCascades;
	float shadowDistance;

	public bool pixelLight = true;
	public bool shadowCasc = true;
	public bool shadowDist = true;

	/// <summary>
	/// Saves each value even when its flag is off. This lets OnPostRender restore all three
	/// unconditionally.
	/// </summary>
	void OnPreRender( )
	{
		pixelLightCount = QualitySettings.pixelLightCount;
		if ( pixelLight )
			QualitySettings.pixelLightCount = 0;
		shadowCascades = QualitySettings.shadowCascades;
		if ( shadowCasc )
			QualitySettings.shadowCascades = 1;
		shadowDistance = QualitySettings.shadowDistance;
		if ( shadowDist )
			QualitySettings.shadowDistance = 0.0f;
	}

	void OnPostRender( )
	{
		QualitySettings.pixelLightCount = pixelLightCount;
		QualitySettings.shadowCascades = shadowCascades;
		QualitySettings.shadowDistance = shadowDistance;
	}
}
