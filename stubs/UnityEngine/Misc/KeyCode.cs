// Stand-in for UnityEngine.KeyCode: Unity's key numbers.
namespace UnityEngine;
public enum KeyCode
{
	Escape = 27
}
