/*
 * Holds the Phong shading values as settable properties. Shininess, reflectivity and transparency
 * are single-float Transparency values, and the other entries are TechniqueBase values. Any entry
 * left unset stays null.
 */
using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// Phong shading: colours, and the shininess, reflectivity and transparency values.
    /// </summary>
    class Phong
    {
        public TechniqueBase Emission { get; set; }
        public TechniqueBase Ambient { get; set; }
        public TechniqueBase Diffuse { get; set; }
        public TechniqueBase Specular { get; set; }
        public Transparency Shininess { get; set; }
        public TechniqueBase Reflective { get; set; }
        public Transparency Reflectivity { get; set; }
        public TechniqueBase Transparent { get; set; }
        public Transparency Transparency { get; set; }
    }
}
