/*
 * Applies the configured layer set to the scene's CsLayersSet camera whenever this object's
 * trigger is entered.
 */
using UnityEngine;

[RequireComponent ( typeof(CsTriggerController) )]
public class CsLayerSwitch : MonoBehaviour 
{
	public CsLayersSet.LayersSet layersON;

	CsLayersSet playerLayersSet;

	void Awake( )
	{
		playerLayersSet = FindObjectOfType( typeof( CsLayersSet ) ) as CsLayersSet;
	}
	
	void OnTriggerCall( )
	{
		playerLayersSet.SetLayersSet( layersON );
	}
}
