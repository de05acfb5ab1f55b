/*
 * Spins the object by coeff degrees every rendered frame, around its local up or local right axis;
 * it does nothing while time scale is zero.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {

    public float coeff = 1f;
    public bool up = true;

    void Update () {
        if (Time.timeScale == 0) return;

        if (up)
        {
            transform.Rotate(Vector3.up * coeff);
        } else
        {
            transform.Rotate(Vector3.right * coeff);
        }
    }
}
