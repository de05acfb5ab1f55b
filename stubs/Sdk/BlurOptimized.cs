// Stand-in for the Standard Assets image effect (UnityStandardAssets.ImageEffects.BlurOptimized): a behaviour that keeps its settings.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects;
public class BlurOptimized : MonoBehaviour { }
