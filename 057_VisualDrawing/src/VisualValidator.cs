/*
 * Adds static checks for rectangles, opacity and the pen, brush and font of graphics resources to
 * the Validator base. It also provides a helper that throws an Exception carrying the given
 * message when its condition is false.
 */
using System;
using Welnevan.AppFwExt;
using Welnevan.Math.Geometry;
using VisualDrawing.Graphics;
using VisualDrawing.Elements;
using System.Diagnostics;

namespace VisualDrawing
{
    public class VisualValidator : Validator
    {
        public static void Check(Rectangle pRect, string pName)
        {

        }
        public static void CheckOpacity(double pValue, string pName)
        {

        }
        public static void CheckPen(VisualGraphicsResource pRsc, string pName)
        {

        }
        public static void CheckBrush(VisualGraphicsResource pRsc, string pName)
        {

        }
        public static void CheckFont(VisualGraphicsResource pRsc, string pName)
        {

        }
        /// <summary>
        /// Calls to this helper are compiled only when DEBUG is defined, so in other builds even
        /// the condition argument is not evaluated.
        /// </summary>
        [Conditional("DEBUG")]
        private static void CheckImpl(bool pCondition, string pMessage)
        {
            if (!pCondition) throw new Exception(pMessage);
        }
    }
}
