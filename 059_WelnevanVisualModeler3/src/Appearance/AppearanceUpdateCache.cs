/*
 * Keeps one value per modifier for an appearance update; the void variant ignores stores and
 * always answers null.
 */
using System.Collections.Generic;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.Appearance
{
    public class AppearanceUpdateCache
    {
        private readonly Dictionary<IAppearanceModifier, object> _valueCache = new Dictionary<IAppearanceModifier, object>();

        public virtual void StoreValue<T>(IAppearanceModifier modifier, T value) where T : class
        {
            // A second store for the same modifier overwrites the first.
            _valueCache[modifier] = value;
        }
        public virtual T GetValue<T>(IAppearanceModifier modifier) where T : class
        {
            object o;
            // A missing key leaves o null, so the result is null; a stored value of another type
            // makes the cast throw.
            _valueCache.TryGetValue(modifier, out o);
            return (T)o;
        }

    }

    internal class VoidAppearanceUpdateCache : AppearanceUpdateCache
    {
        public override void StoreValue<T>(IAppearanceModifier modifier, T value)
        {
        }
        public override T GetValue<T>(IAppearanceModifier modifier)
        {
            return null;
        }
    }
}
