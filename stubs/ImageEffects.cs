// Stand-in for Unity's image effects (a renderer, not rebuilt): the values that src/ sets, nothing drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class BloomAndFlares : MonoBehaviour
	{
		public float bloomIntensity;
	}

	public class SepiaTone : MonoBehaviour { }
}

namespace DG.Tweening
{
	// Stand-in for the DOTween namespace, which Ending.cs names and does not use.
	internal class Namespace { }
}
