// Stand-in for Unity's Standard Assets image effects: BloomOptimized is a renderer effect, here a
// MonoBehaviour only, so that it can be turned on and off.
namespace UnityStandardAssets.ImageEffects
{
	public class BloomOptimized : UnityEngine.MonoBehaviour { }
}
