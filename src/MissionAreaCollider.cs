/*
 * Passes each layer 11 object that enters this box trigger to callbackOnEnter; nothing happens if
 * no callback is set.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class MissionAreaCollider : MonoBehaviour {

    public Action<GameObject> callbackOnEnter;

    private void OnTriggerEnter(Collider other)
    {

        if( other.gameObject.layer == 11 )
        {
            if (callbackOnEnter != null)
            {
                callbackOnEnter(other.gameObject);
            }
        }

    }

}
