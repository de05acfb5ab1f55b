// Stand-in for UnityEngine.Renderer, MeshRenderer, TrailRenderer and LineRenderer: components that keep their values.
namespace UnityEngine;
public class Renderer : Component
{
	public bool enabled = true;
	public bool receiveShadows = true;
	public int sortingOrder;
	public string sortingLayerName = "Default";
	private Material[] _materials = new Material[1];
	private bool _instanced;

	public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

	public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

	public Material sharedMaterial
	{
		get { return _materials.Length > 0 ? _materials[0] : null; }
		set
		{
			if (_materials.Length == 0) _materials = new Material[1];
			_materials[0] = value;
		}
	}

	public Material[] sharedMaterials
	{
		get { return (Material[])_materials.Clone(); }
		set { _materials = value != null ? (Material[])value.Clone() : new Material[0]; }
	}

	public Material material
	{
		get
		{
			Instance();
			if (_materials.Length == 0) _materials = new Material[] { new Material() };
			return _materials[0];
		}
		set
		{
			sharedMaterial = value;
			_instanced = true;
		}
	}

	public Material[] materials
	{
		get { Instance(); return (Material[])_materials.Clone(); }
		set { sharedMaterials = value; _instanced = true; }
	}

	private void Instance()
	{
		if (_instanced) return;
		_instanced = true;
		for (int i = 0; i < _materials.Length; i++)
		{
			Material src = _materials[i];
			Material copy = src != null ? new Material(src) : new Material();
			copy.name = (src != null ? src.name : "Default-Material") + " (Instance)";
			_materials[i] = copy;
		}
	}
}

public class MeshRenderer : Renderer { }

public class SpriteRenderer : Renderer
{
	public Sprite sprite;
	public Color color = Color.white;
	public bool flipX;
	public bool flipY;
}

public class TrailRenderer : Renderer
{
	public float time = 5f;
	public float widthMultiplier = 1f;
	public float startWidth = 1f;
	public float endWidth = 1f;
	public Color startColor = Color.white;
	public Color endColor = Color.white;
	public float minVertexDistance = 0.1f;
	public bool autodestruct;
	public bool emitting = true;

	public int positionCount { get { return 0; } }
	public void Clear() { }
}

public class LineRenderer : Renderer
{
	public bool useWorldSpace = true;
	public float widthMultiplier = 1f;
	public float startWidth = 1f;
	public float endWidth = 1f;
	public Color startColor = Color.white;
	public Color endColor = Color.white;
	public bool loop;
	private Vector3[] _positions = new Vector3[2];

	public int positionCount
	{
		get { return _positions.Length; }
		set { System.Array.Resize(ref _positions, value < 0 ? 0 : value); }
	}

	public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
	public Vector3 GetPosition(int index) { return _positions[index]; }

	public void SetPositions(Vector3[] positions)
	{
		if (positions == null) return;
		if (positions.Length > _positions.Length) _positions = new Vector3[positions.Length];
		System.Array.Copy(positions, _positions, positions.Length);
	}

	public int GetPositions(Vector3[] positions)
	{
		int n = System.Math.Min(positions.Length, _positions.Length);
		System.Array.Copy(_positions, positions, n);
		return n;
	}
}
