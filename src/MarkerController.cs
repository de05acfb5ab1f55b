using UnityEngine;

/// <summary>
/// Air strike marker: flies on from its launch point, dropping under gravity, until it meets
/// something; it sticks there and calls the plane to that spot.
/// </summary>
public class MarkerController : MonoBehaviour {

    public float speed = 150f;
    public float lifeTime = 10f;

    private Vector3 step;
    private bool isFlying;

    public void Launch(Vector3 from, Vector3 to)
    {
        transform.position = from;
        transform.LookAt(to);
        step = (to - from).normalized * speed;
        isFlying = true;
        CancelInvoke();
        gameObject.SetActive(true);
        Invoke("Lost", lifeTime);
    }

    void FixedUpdate()
    {
        if (Time.timeScale == 0 || !isFlying) return;

        step += Physics.gravity * Time.fixedDeltaTime;
        Vector3 delta = step * Time.fixedDeltaTime;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, delta, out hit, delta.magnitude, WorldManager.TargetLayerMask & ~(1 << 8)))
        {
            isFlying = false;
            CancelInvoke();
            transform.position = hit.point;
            MarkerManager manager = GetComponentInParent<MarkerManager>();
            manager.StartPlane(hit.point, gameObject);
        }
        else
        {
            transform.position += delta;
        }
    }

    void Lost()
    {
        isFlying = false;
        gameObject.SetActive(false);
    }
}
