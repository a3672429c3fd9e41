/*
 * Thrown when a material's parameter count does not match. The message names the primitive when
 * one is given, and is generic when the name is null.
 */
using System;

namespace Welnevan.VisualModeler3
{
    public class MaterialParameterCountMismatchException : Exception
    {
        internal MaterialParameterCountMismatchException(string primitiveName)
            : base(primitiveName == null
                ? "Material parameter count mismatch!"
                : "Material parameter count mismatch:" + primitiveName + "!")
        {
        }
    }
}
