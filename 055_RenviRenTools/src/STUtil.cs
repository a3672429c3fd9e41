/*
 * Flag tests for SegmentTools: HasAny needs one shared bit and HasAll needs every bit of wut. With
 * wut None, HasAny is false and HasAll is true.
 */
using Welnevan.Commands;
using Welnevan.Wireframe;
using Welnevan.AppFwExt.ProjectFramework;
using RenviRen.Structure;
using RenviRen.Tools.GridManager;

namespace RenviRen.Tools
{
    internal static class STUtil
    {
        public static bool HasAny(this SegmentTools t, SegmentTools wut)
        {
            return (t & wut) != SegmentTools.None;
        }
        public static bool HasAll(this SegmentTools t, SegmentTools wut)
        {
            return (t & wut) == wut;
        }
    }
}
