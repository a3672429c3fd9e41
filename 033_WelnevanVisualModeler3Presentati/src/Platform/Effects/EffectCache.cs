/*
 * Loads compiled effects from resources embedded in this assembly and caches them at two levels.
 * GetEffect keeps one Effect per effect name and graphics device, and builds a missing or disposed
 * one from bytecode. GetEffectBytecode reads that bytecode once per effect name and keeps it for
 * the life of the process. Both dictionaries are static and each is guarded by a lock on itself.
 * GetEffect calls GetEffectBytecode while holding the effect lock, so whenever both locks are held
 * the effect lock was taken first.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Welnevan.Utils;
using System.IO;

namespace Welnevan.VisualModeler3.Presentation.Platform.Effects
{
    internal static class EffectCache
    {
        private static readonly Dictionary<String, byte[]> _bytecodeCache = new Dictionary<string, byte[]>();
        private static readonly Dictionary<EffectKey, Effect> _effectCache = new Dictionary<EffectKey, Effect>();

        /// <summary>
        /// Key for the effect cache. As a struct with default equality, two keys match only when
        /// the name is equal and the device is the same, so each device gets its own Effect
        /// instances.
        /// </summary>
        struct EffectKey
        {
            public string Name;
            public GraphicsDevice Device;
        }

        public static Effect GetEffect(string name, GraphicsDevice device)
        {
            lock (_effectCache)
            {
                var key = new EffectKey() { Name = name, Device = device };
                Effect effect;
                // A cached effect that has been disposed is rebuilt and replaces the entry instead
                // of being returned.
                if(!_effectCache.TryGetValue(key, out effect) || effect.IsDisposed)
                {
                    effect = new Effect(device, GetEffectBytecode(name, device.GraphicsProfile));
                    _effectCache[key] = effect;
                }

                return effect;
            }
        }

        public static byte[] GetEffectBytecode(string effectName, GraphicsProfile profile)
        {
            lock (_bytecodeCache)
            {
                byte[] bytecode;
                if (!_bytecodeCache.TryGetValue(effectName, out bytecode))
                {
                    // For an effect named Foo this gives
                    // Welnevan.VisualModeler3.Presentation.Xna.Effects.Foo.ogl.mgfxo, which is
                    // read from this assembly's manifest resources.
                    string resourceName = String.Format("Welnevan.VisualModeler3.Presentation.Xna.Effects.{0}.ogl.mgfxo", effectName);

                    using (Stream stream = typeof(EffectCache).Assembly.GetManifestResourceStream(resourceName))
                    {
                        bytecode = IOUtils.ConvertStreamToByteArray(stream);
                    }

                    _bytecodeCache[effectName] = bytecode;
                }

                return bytecode;
            }
        }
    }
}
