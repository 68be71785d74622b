/*
 * Extension reporting whether a component is T or a subclass of T.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DG.Tweening
{
	public static class DOTweenAnimationExtensions
	{
		public static bool IsSameOrSubclassOf<T>(this Component t)
		{
			return t is T;
		}
	}
}
