/*
 * Defines the exception for a material name that cannot be resolved; the name is embedded in the
 * message, so "Oak" gives "Material <Oak> not found!".
 */
using System;
using Welnevan.MathF.Extrusion;
using Welnevan.ProductConfigurator.CommonTypes;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.RubyScripting.Typing;
using Welnevan.VisualModeler3;
using IronRuby.Builtins;

namespace Welnevan.ProductConfigurator.VisualModel.Types
{
    public class MaterialNotFoundException : Exception
    {
        public MaterialNotFoundException(string materialName) : base($"Material <{materialName}> not found!") { }
    }
}
