/*
 * Forwards any collider entering this trigger as an OnTriggerCall message to components on this
 * object.
 */
using UnityEngine;

public class CsTriggerController : MonoBehaviour 
{
    void OnTriggerEnter(Collider other) 
	{
		gameObject.SendMessage( "OnTriggerCall" );
    }
}
