/*
 * Drives the main camera's per-area visibility and on-screen quality controls. Trigger objects
 * call SetLayersSet to swap the culling mask, far clip distance and sun lighting mode for the area
 * the player enters. Start applies the initial set and per-layer cull distances. Update handles
 * keys for toggling SSAO and stepping quality level. Each key press restarts the WaitAndStop timer
 * that keeps the status label visible.
 */
using UnityEngine;
using System.Collections;

[RequireComponent( typeof(Camera) )]

public class CsLayersSet : MonoBehaviour 
{
	public LayerMask outsideCastleSet;
	public LayerMask insideCustleFirstPartSet;
	public LayerMask insideCustleSecondPartSet;
	public LayerMask custleRoofSet;
	public LayerMask apartmentsSet;
	public LayerMask afterBrigeSet;
	public LayerMask towersSet;

	/// <summary>
	/// Per-layer cull distances that Start copies into the camera.
	/// </summary>
	public LayersDistance[ ] layersSettings;

	public Terrain terrainToActivate;

	SSAOEffect ssao;

	public Light sun;

	[System.Serializable]
	public class LayersDistance
	{
		public string name;
		public int layer;
		public float distance;
	}

	public enum LayersSet
	{
		OUTSIDE_CUSTLE,
		INSIDE_CUSTLE_FIRST_PART,
		INSIDE_CUSTLE_SECOND_PART,
		CUSTLE_ROOF,
		APARTMENTS,
		AFTER_BRIGE,
		TOWERS
	}

	public LayersSet currentSet = LayersSet.INSIDE_CUSTLE_FIRST_PART;

	bool showGUI = true;
	public float TimeToShowGUI = 15.0f;

	void Start( )
	{
		terrainToActivate.enabled = true;

		SetLayersSet( currentSet );

		// Unity has 32 layers; entries not listed stay 0, which makes that layer use the far clip
		// plane.
		float[ ] distances = new float[32];
		foreach( LayersDistance layer in layersSettings )
		{
			distances[layer.layer] = layer.distance;
		}

		GetComponent<Camera>().layerCullDistances = distances;

		// Read after SetLayersSet, so Update and OnGUI depend on this camera having an SSAOEffect.
		ssao = gameObject.GetComponent<SSAOEffect>();

		StartCoroutine( WaitAndStop( ) );
	}

	void Update( )
	{
		if ( Input.GetKeyDown( KeyCode.C ) )
		{
			ssao.enabled = !ssao.enabled;
			// Stopping the running timer first keeps an older one from hiding the label before the
			// new 15 seconds have passed.
			StopAllCoroutines();
			StartCoroutine( WaitAndStop( ) );
		}

		if ( Input.GetKeyDown( KeyCode.PageDown ) )
		{
			QualitySettings.DecreaseLevel();
			StopAllCoroutines();
			StartCoroutine( WaitAndStop( ) );
		}
		if ( Input.GetKeyDown( KeyCode.PageUp ) )
		{
			QualitySettings.IncreaseLevel();
			StopAllCoroutines();
			StartCoroutine( WaitAndStop( ) );
		}

		if ( Input.GetKeyDown( KeyCode.Escape ) )
		{
			Application.Quit( );
		}
	}

	/// <summary>
	/// Shows the status label for TimeToShowGUI seconds, then hides it.
	/// </summary>
	IEnumerator WaitAndStop( )
	{
		showGUI = true;
		yield return new WaitForSeconds( TimeToShowGUI );
		showGUI = false;
	}

	void OnGUI( )
	{
		if ( !showGUI )
			return;

		GUI.Label( new Rect( 10, 10, 500, 30 ), "Current Quality Level : " + QualitySettings.currentLevel + "   SSAO : " + ssao.enabled );
	}

	/// <summary>
	/// Records the set, then picks the mask and far clip for it. Indoor areas use shorter far
	/// planes (200 or 500) than outdoor ones (2000).
	/// </summary>
	public void SetLayersSet( LayersSet layersSet )
	{
		currentSet = layersSet;

		switch( layersSet )
		{
		case LayersSet.APARTMENTS:
			GetComponent<Camera>().cullingMask = apartmentsSet;
			GetComponent<Camera>().farClipPlane = 200;
			// With only one pixel light allowed, the sun is lit per vertex here. Otherwise
			// renderMode is left as the previous set made it. For example, entering TOWERS after
			// APARTMENTS under a different level keeps ForceVertex.
			if ( QualitySettings.pixelLightCount == 1 )
				sun.renderMode = LightRenderMode.ForceVertex;
			break;
		case LayersSet.AFTER_BRIGE:
			GetComponent<Camera>().cullingMask = afterBrigeSet;
			GetComponent<Camera>().farClipPlane = 2000;
			// Every other set resets the sun to Auto, undoing ForceVertex.
			sun.renderMode = LightRenderMode.Auto;
			break;
		case LayersSet.CUSTLE_ROOF:
			GetComponent<Camera>().cullingMask = custleRoofSet;
			GetComponent<Camera>().farClipPlane = 2000;
			sun.renderMode = LightRenderMode.Auto;
			break;
		case LayersSet.INSIDE_CUSTLE_FIRST_PART:
			GetComponent<Camera>().cullingMask = insideCustleFirstPartSet;
			GetComponent<Camera>().farClipPlane = 500;
			sun.renderMode = LightRenderMode.Auto;
			break;
		case LayersSet.INSIDE_CUSTLE_SECOND_PART:
			GetComponent<Camera>().cullingMask = insideCustleSecondPartSet;
			GetComponent<Camera>().farClipPlane = 500;
			sun.renderMode = LightRenderMode.Auto;
			break;
		case LayersSet.OUTSIDE_CUSTLE:
			GetComponent<Camera>().cullingMask = outsideCastleSet;
			GetComponent<Camera>().farClipPlane = 2000;
			sun.renderMode = LightRenderMode.Auto;
			break;
		case LayersSet.TOWERS:
			GetComponent<Camera>().cullingMask = towersSet;
			GetComponent<Camera>().farClipPlane = 200;
			if ( QualitySettings.pixelLightCount == 1 )
				sun.renderMode = LightRenderMode.ForceVertex;
			break;
		}
	}
}
