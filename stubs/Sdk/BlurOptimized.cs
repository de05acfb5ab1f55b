// Stand-in for the Standard Assets image effect (UnityStandardAssets.ImageEffects.BlurOptimized): a behaviour that keeps its settings.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects;
public class BlurOptimized : MonoBehaviour
{
	public enum BlurType { StandardGauss = 0, SgxGauss = 1 }

	[Range(0, 2)]
	public int downsample = 1;

	[Range(0.0f, 10.0f)]
	public float blurSize = 3.0f;

	[Range(1, 4)]
	public int blurIterations = 2;

	public BlurType blurType = BlurType.StandardGauss;
}
