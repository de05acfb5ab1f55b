// Stand-in for UnityEngine.Renderer, MeshRenderer and TrailRenderer: components that keep their values.
namespace UnityEngine;
public class Renderer : Component
{
	private Material _material;
	private bool _instanced;

	public Material sharedMaterial
	{
		get { return _material; }
		set { _material = value; }
	}

	public Material material
	{
		get
		{
			if (!_instanced)
			{
				_instanced = true;
				Material copy = _material != null ? new Material(_material) : new Material();
				copy.name = (_material != null ? _material.name : "Default-Material") + " (Instance)";
				_material = copy;
			}
			return _material;
		}
	}
}

public class MeshRenderer : Renderer { }

public class TrailRenderer : Renderer
{
	public float time = 5f;
	public float widthMultiplier = 1f;

	// The stand-in draws no trail, so there are no points to clear.
	public void Clear() { }
}
