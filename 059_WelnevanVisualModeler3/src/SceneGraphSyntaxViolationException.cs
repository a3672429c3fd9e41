/*
 * Thrown when the scene graph structure is invalid; the given message is prefixed with "Scene
 * graph syntax violated: ".
 */
using System;

namespace Welnevan.VisualModeler3
{
    public class SceneGraphSyntaxViolationException : Exception
    {
        internal SceneGraphSyntaxViolationException(string message) : base("Scene graph syntax violated: " + message)
        {
        }
    }
}
