/*
 * Describes an immutable overlay line style with value equality over style, dash length and
 * thickness. Hashing uses the same three values. Floats compare with float.Equals, so two NaN
 * values count as equal.
 */
using System;
using Welnevan.H3D;
using Welnevan.NativeUtils;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.Appearance
{
    [Serializable]
    public class OverlayPen : IEquatable<OverlayPen>, IDuplicatable
    {
        public PenStyle PenStyle { get; private set; }

        public float DashLength { get; private set; }

        public float Thickness { get; private set; }

        public OverlayPen(float thickness, PenStyle penStyle, float dashLength)
        {
            PenStyle = penStyle;
            DashLength = dashLength;
            Thickness = thickness;
        }

        /// <summary>
        /// Builds a solid pen with a dash length of 0.
        /// </summary>
        public OverlayPen(float thickness)
            : this(thickness, PenStyle.Solid, 0f)
        {
        }

        /// <summary>
        /// Builds a dashed pen with the given dash length.
        /// </summary>
        public OverlayPen(float thickness, float dashLength)
            : this(thickness, PenStyle.Dashed, dashLength)
        {
        }

        /// <summary>
        /// Returns an equal new instance; the context is not used.
        /// </summary>
        public object Duplicate(DuplicationContext ctx)
        {
            return new OverlayPen(Thickness, PenStyle, DashLength);
        }

        public override int GetHashCode()
        {
            return HashCodeUtil.Hash((int)PenStyle,
                                     DashLength,
                                     Thickness);
        }

        public override bool Equals(object obj)
        {
            var op = obj as OverlayPen;
            return op != null && Equals(op);
        }

        public bool Equals(OverlayPen other)
        {
            return other != null && EqualsExactly(other);
        }

        private bool EqualsExactly(OverlayPen overlayPen)
        {
            return overlayPen.PenStyle == PenStyle
                   && overlayPen.DashLength.Equals(DashLength)
                   && overlayPen.Thickness.Equals(Thickness);
        }
    }
}
