/*
 * One outline element: the vertex where an edge starts, plus an optional arc that serves as that
 * edge in place of a straight segment to the next vertex. Clone and Offseted build new Arc objects
 * with Arc's copy constructor, so each result holds its own arc instance rather than the original
 * one.
 */
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace RenviRen.Tools.TemplateDefinitions.DDElements
{
    public class DDContourElement
    {
        private Vect2 mVertex;
        private Arc mArc;

        public Vect2 Vertex
        {
            get
            {
                return mVertex;
            }
            internal set
            {
                mVertex = value;
            }
        }

        internal Arc Arc
        {
            get
            {
                return mArc;
            }
            set
            {
                mArc = value;
            }
        }

        [System.Obsolete("For deserialization")]
        public DDContourElement()
        {}
        public DDContourElement(Vect2 pVertex)
        {
            mVertex = pVertex;
        }

        public DDContourElement Clone()
        {
            return new DDContourElement(mVertex)
                       {
                           mArc = mArc == null ? null : new Arc(mArc)
                       };
        }

        public DDContourElement Offseted(Vect2 pOffset)
        {
            DDContourElement res = new DDContourElement(mVertex + pOffset);
            if (mArc != null)
            {
                res.mArc = new Arc(mArc);
                // Only the center moves; radius and angles stay, so the whole arc translates by
                // the same offset as the vertex.
                res.mArc.Center += pOffset;
            }
            return res;
        }
    }
}
