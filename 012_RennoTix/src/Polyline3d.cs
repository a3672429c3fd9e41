using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace RennoTix
{
    /// <summary>
    /// Closed outline of segments, each holding its start point and a bulge. Only the segment list
    /// is a direct data member; closed flag and layer come through their properties.
    /// </summary>
    [DataContract]
    public class Polyline3d
    {
        private bool m_IsClosed;
        private string m_LayerName;

        [DataMember]
        private List<Segment3d> m_Segments;

        public Polyline3d()
        {
            m_Segments = new List<Segment3d>();
            m_IsClosed = true;
            m_LayerName = "";
        }

        public Polyline3d Clone()
        {
            // Deep copy: every segment is cloned, so editing the clone never moves points of this
            // polyline.
            Polyline3d clone = new Polyline3d();

            for (int i = 0; i < Count(); i++)
            {
                clone.AddSegment(GetSegmentAt(i).Clone());
            }

            clone.m_LayerName = m_LayerName;
            clone.m_IsClosed = m_IsClosed;
            return clone;
        }

        public void AddSegment(Segment3d segment)
        {
            m_Segments.Add(segment);
        }

        public int Count()
        {
            return m_Segments.Count;
        }

        public Segment3d GetSegmentAt(int index)
        {
            return m_Segments.ElementAt(index);
        }

        public void RemoveSegmentAt(int index)
        {
            m_Segments.RemoveAt(index);
        }

        [DataMember]
        public bool IsClosed
        {
            get { return m_IsClosed; }
            set { m_IsClosed = value; }
        }

        [DataMember]
        public string LayerName
        {
            get { return m_LayerName; }
            set { m_LayerName = value; }
        }

        // Die beiden Enden des Polylines entfernen falls gleich sind sondern nur das Ende.
        public void NormalizeLoop()
        {
            // Drops trailing segments whose point repeats the first one, so a closed loop stores
            // its start only once. On an empty list GetSegmentAt(0) throws, and a list of all
            // equal points throws once it shrinks to nothing.
            while (GetSegmentAt(0).Point.IsEqual(GetSegmentAt(Count()-1).Point))
            {
                RemoveSegmentAt(Count() - 1);
            }
            // After trimming, the loop is always treated as closed, whatever it was before.
            m_IsClosed = true;

            // Falls zwei Punkte in Folge gleich sind, muss man einen davon weglassen.
            int s =0;
            // Count()-1 keeps s+1 in range. s only advances when no point was removed, so runs of
            // three or more equal points collapse to one.
            while (s < Count()-1)
            {

                if (GetSegmentAt(s).Point.IsEqual(GetSegmentAt(s+1).Point))
                {
                    RemoveSegmentAt(s);
                }
                else
                {
                    s++;
                }
            }
        }

        /// <summary>
        /// For an open polyline the last segment only carries the end point, so stepping wraps at
        /// Count()-2. With five segments, index 3 goes to 0 and index 4 is never reached.
        /// </summary>
        public int NextSegmentIndex(int index)
        {
            if (m_IsClosed == true)
            {
                if ( index < Count() -1)
                {
                    return index+1;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                if (index < Count() - 2)
                {
                    return index + 1;
                }
                else
                {
                    return 0;
                }
            }            
        }
        /// <summary>
        /// Mirror of NextSegmentIndex: index 0 steps back to Count()-1 when closed, or to Count()-2
        /// when open.
        /// </summary>
        public int PreviousSegmentIndex(int index)
        {
            if (m_IsClosed == true)
            {
                if (index >0)
                {
                    return index - 1;
                }
                else
                {
                    return Count() - 1;
                }
            }
            else
            {
                if (index > 0)
                {
                    return index - 1;
                }
                else
                {
                    return Count() - 2;
                }
            }
        }
        
        /// <summary>
        /// Splits an outline that touches itself at a repeated point into separate closed loops,
        /// recursing until no loop repeats a point. The shared edge run is dropped from both
        /// halves. If nothing repeats, the list holds only this polyline itself, not a copy.
        /// </summary>
        public List <Polyline3d> GetBoundaryAndHoles()
        {
            int startB = -1;
            int endB   = -1;
            int startH = -1;
            int endH = -1;
            List<Polyline3d> boundaryAndHoles = new List<Polyline3d>();

            int count = Count();
            // Wenn das Polygon nicht geschlossen ist, dann
            //wird der letzte Punkte bei der Überprüfung nicht berücksichtigt.
            if (IsClosed == false)
            {
                count--;
            }

            for (int i = 0; i < count; i++ )
            {
               Point3d pointA =  GetSegmentAt(i).Point;

               for ( int j = i+1; j < count; j++ )
               {
                   Point3d pointB = GetSegmentAt(j).Point;

                   if (pointA.IsEqual(pointB)) // Treffer doppelter Punkt.
                   {
                       
                       // Start with the single shared point at i and j, then widen both ranges
                       // while the outline runs back along itself.
                       startB = endB = i;
                       startH = endH = j;

                       // Suchen nach Folgepunkten
                       // Nächster Punkt im einen Polygon
                       int inx1 = NextSegmentIndex(i);
                       // Nächster Punkt im anderen Polygon.
                       int inx2 = PreviousSegmentIndex(j);
                       // Walks forward from i and backward from j while the points match, which
                       // finds a stretch traversed twice in opposite directions. This loop ends
                       // when a pair differs or the two indices meet or cross.
                       while (inx1 != inx2 && inx1 != startH && GetSegmentAt(inx1).Point.IsEqual(GetSegmentAt(inx2).Point))
                       {
                           // In Richtung vorwärts der I- Indexierung wandern
                           endB = inx1;
                           // In Richtung rückwärts der J- Indexierung wandern.
                           startH = inx2;

                           // Den nächsten Indexpaar abfragen.
                           inx1 = NextSegmentIndex(inx1);
                           inx2 = PreviousSegmentIndex(inx2);

                       }

                       // Suchen nach Vorgängerpunkten
                       //
                       inx1 = PreviousSegmentIndex(i);
                       inx2 = NextSegmentIndex(j);

                       // Same widening in the other direction: backward from i, forward from j.
                       while (inx1 != inx2 && inx1 != endH && GetSegmentAt(inx1).Point.IsEqual(GetSegmentAt(inx2).Point))
                       {
                           startB = inx1;
                           endH = inx2;
                           
                           // Den nächsten Indexpaar abfragen.
                           inx1 = PreviousSegmentIndex(inx1);
                           inx2 = NextSegmentIndex(inx2);

                       }

                       // Jetzt hat man zwei neue Grenzen für ein neues Polyline. Die Polylinien werden aufgebaut.
                       // Index i und j
                       Polyline3d part = new Polyline3d();
                       part.IsClosed = true;
                       part.LayerName = LayerName;
                       // The first piece runs from the end of the shared run at the i side up to
                       // the start of the j side, cloning each segment.
                       for ( int index = endB; index != startH; index = NextSegmentIndex(index))
                        {
                            part.AddSegment(GetSegmentAt(index).Clone());
                        }
                        part.NormalizeLoop();

                       // Rekursion
                        boundaryAndHoles = part.GetBoundaryAndHoles();

                        // Index j und I
                        List<Polyline3d> boundaryAndHolesAlt = new List<Polyline3d>();
                        part = new Polyline3d();
                        part.IsClosed = true;
                        part.LayerName = LayerName;
                        // The second piece covers the remaining arc, from the end of the j-side
                        // run around to the start of the i-side run.
                        for (int index = endH; index != startB; index = NextSegmentIndex(index))
                        {
                            part.AddSegment(GetSegmentAt(index).Clone());
                        }
                       part.NormalizeLoop();

                       // Rekursion
                       boundaryAndHolesAlt = part.GetBoundaryAndHoles();
                       foreach (Polyline3d item in boundaryAndHolesAlt)
                           {
                            boundaryAndHoles.Add(item);
                           }

                       // Äußere Schleife und innere Schleife beenden.
                       i = count;
                       j = count;
                   }
               }
            }

            if ( boundaryAndHoles.Count() == 0 )
            {
                boundaryAndHoles.Add(this);
            }

            return boundaryAndHoles;
        }


    }
}
