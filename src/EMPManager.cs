using UnityEngine;
using Dordevel;

public class EMPManager : MonoBehaviour
{
    private GOStack bombs;

    void Start()
    {
        // Pool of three EMP objects. Get may return null when none is free, and the shot is then
        // dropped.
        bombs = new GOStack(Resources.Load("Weapons/EMP") as GameObject, 3, gameObject);
    }

    public void Shot(Vector3 from)
    {
        GameObject missile = bombs.Get();
        if (missile != null)
        {
            missile.GetComponent<EMController>().Launch(from);
        }
    }
}
