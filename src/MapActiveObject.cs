using UnityEngine;

// для обеспечения видимости объекта на миникарте

public class MapActiveObject : MonoBehaviour {

    public Transform Center;
    private Collider _collider;

    /// <summary>
    /// Hides Component.transform for this class and its subclasses, so code that goes through this
    /// type gets the Center transform whenever one is set.
    /// </summary>
    public Transform transform {
        get {
            if (Center != null) return Center.transform;
            return gameObject.transform;
        }
    }

    public Vector3 position {
        get {
            if (Center != null) return Center.transform.position;
            // Falls back from Center, to the collider's bounds centre (cached once found), and
            // finally to the pivot position.
            if (_collider != null) return _collider.bounds.center;
            if( _collider == null )
            {
                _collider = GetComponent<Collider>();
                if (_collider != null) return _collider.bounds.center;
            }
            return transform.position;
        }
    }
}
