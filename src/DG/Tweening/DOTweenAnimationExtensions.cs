using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTweenAnimationExtensions
    {
        /// <summary>Returns TRUE if the given Component's type is the same or subclass of the given type</summary>
        public static bool IsSameOrSubclassOf<T>(this Component t)
        {
            // A null component fails the is-check, so this returns false for null.
            return t is T;
        }
    }
}
