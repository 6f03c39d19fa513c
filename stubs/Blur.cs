// Stand-in for UnityStandardAssets.ImageEffects.Blur (Standard Assets image effect): keeps its settings; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Blur : MonoBehaviour
	{
		public int iterations = 3;
		public float blurSpread = 0.6f;
	}
}
