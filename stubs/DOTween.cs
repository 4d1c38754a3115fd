// Stand-in for the DOTween library (DG.Tweening): the tween shortcuts the game calls, run frame by frame by
// Player.Step.
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease
	{
		InOutFlash,
	}

	/// <summary>Goes from the value it finds when it starts to the end value, easing in and out.</summary>
	public class Tweener
	{
		readonly Component target;
		readonly Func<Vector3> get;
		readonly Action<Vector3> set;
		readonly Vector3 end;
		readonly float duration;
		Vector3 start;
		float elapsed = -1;

		internal Tweener(Component target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
		{
			this.target = target;
			this.get = get;
			this.set = set;
			this.end = end;
			this.duration = duration;
			Player.tweens.Add(this);
		}

		/// <summary>Every tween here eases in and out.</summary>
		public Tweener SetEase(Ease ease) => this;

		internal void Advance()
		{
			if (target.gameObject.destroyed)
			{
				Player.tweens.Remove(this);
				return;
			}
			if (elapsed < 0)
			{
				start = get();
				elapsed = 0;
			}
			elapsed += Player.frameTime;
			var part = Math.Min(elapsed / duration, 1);
			set(part < 1 ? start + (end - start) * (part * part * (3 - 2 * part)) : end);
			if (part >= 1)
			{
				Player.tweens.Remove(this);
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
			new(target, () => target.position, v => target.position = v, endValue, duration);

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
			new(target, () => new Vector3(target.localPosition.x, 0), v => target.localPosition.x = v.x, new Vector3(endValue, 0), duration);

		public static Tweener DOScale(this Transform target, float endValue, float duration) =>
			new(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration);

		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
			new(target, () => new Vector3(target.color.a, 0), v => target.color.a = v.x, new Vector3(endValue, 0), duration);
	}
}
