// Stand-in for the Spine runtime: SkeletonAnimation only remembers the animation, speed and tint set on it.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
	public Spine.AnimationState state = new Spine.AnimationState();
	public float timeScale = 1;
	public Spine.Skeleton skeleton = new Spine.Skeleton();
}

namespace Spine
{
	public class AnimationState
	{
		public string animation;
		public bool loop;
		public void SetAnimation(int trackIndex, string animationName, bool loop) { animation = animationName; this.loop = loop; }
	}

	public class Skeleton { public float R = 1, G = 1, B = 1; }
}
