// Stand-in for DOTween (DG.Tweening), which no registry serves: DOFade on a UI Image, moving its alpha in a
// straight line, stepped once a frame by the engine stand-in.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class DOTweenModuleUI
	{
		public static void DOFade(this Image target, float endValue, float duration)
		{
			float from = target.color.a, start = Engine.time;
			Engine.tweens.Add(() =>
			{
				float share = Math.Min(1, (Engine.time - start) / duration);
				target.color.a = from + (endValue - from) * share;
				return share >= 1;
			});
		}
	}
}
