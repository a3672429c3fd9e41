/*
 * Supplies named preset materials as static properties, plus a case-insensitive lookup over them
 * by reflection. Each getter builds a new VisualMaterial on every call, so callers can modify the
 * result without affecting other users.
 */
using System;
using System.Linq;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.Appearance
{
    public static class Materials
    {
        /// <summary>
        /// Passed as the empty index argument list when reading a non-indexed property.
        /// </summary>
        private static readonly object[] EmptyObjectArray = new object[0];

        /// <summary>
        /// Lowercases both sides, so "red", "RED" and "Red" all find Red. Returns null for an
        /// unknown name, and a null name throws from ToLowerInvariant. Every public property of
        /// this static class is scanned, so a new preset property becomes findable without further
        /// changes.
        /// </summary>
        public static VisualMaterial FindByName(string name)
        {
            name = name.ToLowerInvariant();
            var property = typeof(Materials).GetProperties().FirstOrDefault(p => p.Name.ToLowerInvariant() == name);
            if (property == null)
            {
                return null;
            }
            return property.GetValue(null, EmptyObjectArray) as VisualMaterial;
        }

        /// <summary>
        /// Light grey diffuse of 0.9 with a non-zero emissive term, unlike the coloured presets,
        /// which use zero emissive.
        /// </summary>
        public static VisualMaterial Default
        {
            get
            {
                return new VisualMaterial
                {
                    Alpha = 1f,
                    DiffuseColor = new Vect3F(.9f, .9f, .9f),
                    EmissiveColor = new Vect3F(.25f),
                    SpecularColor = new Vect3F(.5f, .5f, .5f),
                    SpecularPower = 1 / 2f
                };
            }
        }

        /// <summary>
        /// 1 / 2f is float division, so SpecularPower is 0.5 here and in most presets; integer 1 /
        /// 2 would give 0.
        /// </summary>
        public static VisualMaterial Red
        {
            get
            {
                return new VisualMaterial
                {
                    Alpha = 1f,
                    DiffuseColor = new Vect3F(.8f, 0f, 0f),
                    EmissiveColor = Vect3F.Zero,
                    SpecularColor = new Vect3F(.3f, 0f, 0f),
                    SpecularPower = 1 / 2f
                };
            }
        }

        /// <summary>
        /// The diffuse has some green and blue mixed in, while the specular stays pure red.
        /// </summary>
        public static VisualMaterial LightRed
        {
            get
            {
                return new VisualMaterial
                {
                    Alpha = 1f,
                    DiffuseColor = new Vect3F(.9f, .6f, .5f),
                    EmissiveColor = Vect3F.Zero,
                    SpecularColor = new Vect3F(.3f, 0, 0f),
                    SpecularPower = 1 / 2f
                };
            }
        }

        public static VisualMaterial Blue
        {
            get
            {
                return new VisualMaterial
                {
                    Alpha = 1f,
                    DiffuseColor = new Vect3F(0f, 0f, .9f),
                    EmissiveColor = Vect3F.Zero,
                    SpecularColor = new Vect3F(0f, 0f, .5f),
                    SpecularPower = 1 / 2f
                };
            }
        }

        /// <summary>
        /// Half the diffuse of Blue, with SpecularPower 0.
        /// </summary>
        public static VisualMaterial DarkBlue
        {
            get
            {
                return new VisualMaterial
                {
                    Alpha = 1f,
                    DiffuseColor = new Vect3F(0f, 0f, .5f),
                    EmissiveColor = Vect3F.Zero,
                    SpecularColor = new Vect3F(0f, 0f, .3f),
                    SpecularPower = 0f
                };
            }
        }

        /// <summary>
        /// Channels are given on a 0 to 255 scale and divided by 255, giving about (0.40, 0.61,
        /// 0.94). The specular is half the diffuse colour.
        /// </summary>
        public static VisualMaterial CornflowerBlue
        {
            get
            {
                var cfblue = new Vect3F(101, 156, 239) / 255;

                return new VisualMaterial
                {
                    Alpha = 1f,
                    DiffuseColor = cfblue,
                    EmissiveColor = Vect3F.Zero,
                    SpecularColor = cfblue / 2,
                    SpecularPower = 1 / 2f
                };
            }
        }

        public static VisualMaterial Green
        {
            get
            {
                return new VisualMaterial
                {
                    Alpha = 1f,
                    DiffuseColor = new Vect3F(0f, .9f, 0f),
                    EmissiveColor = Vect3F.Zero,
                    SpecularColor = new Vect3F(0f, .5f, 0f),
                    SpecularPower = 1 / 2f
                };
            }
        }

        /// <summary>
        /// The green presets step the diffuse down: Green 0.9, MiddleGreen 0.75, DarkGreen 0.5.
        /// </summary>
        public static VisualMaterial MiddleGreen
        {
            get
            {
                return new VisualMaterial
                {
                    Alpha = 1f,
                    DiffuseColor = new Vect3F(0f, .75f, 0f),
                    EmissiveColor = Vect3F.Zero,
                    SpecularColor = new Vect3F(0f, .45f, 0f),
                    SpecularPower = 1 / 2f
                };
            }
        }

        public static VisualMaterial DarkGreen
        {
            get
            {
                return new VisualMaterial
                {
                    Alpha = 1f,
                    DiffuseColor = new Vect3F(0f, .5f, 0f),
                    EmissiveColor = Vect3F.Zero,
                    SpecularColor = new Vect3F(0f, .3f, 0f),
                    SpecularPower = 1 / 2f
                };
            }
        }

        public static VisualMaterial Yellow
        {
            get
            {
                return new VisualMaterial
                {
                    Alpha = 1f,
                    DiffuseColor = new Vect3F(.9f, .9f, 0f),
                    EmissiveColor = Vect3F.Zero,
                    SpecularColor = new Vect3F(.5f, .5f, 0f),
                    SpecularPower = 1 / 2f
                };
            }
        }

        /// <summary>
        /// Every colour is zero and the specular power is 0.
        /// </summary>
        public static VisualMaterial Black
        {
            get
            {
                return new VisualMaterial
                {
                    Alpha = 1f,
                    DiffuseColor = Vect3F.Zero,
                    EmissiveColor = Vect3F.Zero,
                    SpecularColor = Vect3F.Zero,
                    SpecularPower = 0f
                };
            }
        }
        /// <summary>
        /// Half-intensity diffuse with no specular.
        /// </summary>
        public static VisualMaterial Gray
        {
            get
            {
                return new VisualMaterial
                {
                    Alpha = 1f,
                    DiffuseColor = Vect3F.One * .5f,
                    EmissiveColor = Vect3F.Zero,
                    SpecularColor = Vect3F.Zero,
                    SpecularPower = 0f
                };
            }
        }

        /// <summary>
        /// Uses a texture from a fixed relative content path with MixColor off, and zeroes all
        /// colours.
        /// </summary>
        public static VisualMaterial Textured
        {
            get
            {
                return new VisualMaterial
                {
                    TextureData = new TextureData()
                    {
                        TextureUrl = "Content/TomWaiting.jpg",
                        MixColor = false
                    },

                    Alpha = 1f,
                    DiffuseColor = Vect3F.Zero,
                    EmissiveColor = Vect3F.Zero,
                    SpecularColor = Vect3F.Zero,
                    SpecularPower = 0f

                };
            }
        }

        /// <summary>
        /// Sets only diffuse and emissive. Alpha and the specular values stay at VisualMaterial's
        /// defaults, unlike the other presets, which set alpha to 1.
        /// </summary>
        public static VisualMaterial White
        {
            get
            {
                return new VisualMaterial
                {
                    DiffuseColor = Vect3F.One,
                    EmissiveColor = Vect3F.Zero
                };
            }
        }
    }
}
