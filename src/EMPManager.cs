/*
 * Fires EMP pulses taken from a group of three objects built in Start from the "Weapons/EMP"
 * resource. When Get returns nothing, the shot is skipped.
 */
using UnityEngine;
using Dordevel;

public class EMPManager : MonoBehaviour
{
    private GOStack pulses;

    void Start()
    {
        pulses = new GOStack(Resources.Load("Weapons/EMP") as GameObject, 3, gameObject);
    }

    public void Shot(Vector3 from)
    {
        GameObject pulse = pulses.Get();
        if (pulse != null)
        {
            pulse.GetComponent<EMController>().Launch(from);
        }
    }
}
