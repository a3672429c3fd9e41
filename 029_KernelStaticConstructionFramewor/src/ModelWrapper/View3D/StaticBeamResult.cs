/*
 * Holds result data for a beam: a begin vector, an end vector and a list of segments, each pairing
 * a position value with a dislocation vector.
 */
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D
{
    public class StaticBeamResultSegment
    {

        private double _position;

        private Vect3 _dislocation;

        public StaticBeamResultSegment(double position, Vect3 dislocation)
        {
            this._position = position;
            this._dislocation = dislocation;
        }
        /// <summary>
        /// The parameterless constructor leaves Position at 0 and Dislocation at its default value.
        /// </summary>
        public StaticBeamResultSegment()
        {
        }
        public double Position
        {
            get
            {
                return this._position;
            }
            set
            {
                this._position = value;
            }
        }

        public Vect3 Dislocation
        {
            get
            {
                return this._dislocation;
            }
            set
            {
                this._dislocation = value;
            }
        }
    }

    public class StaticBeamResult
    {
        private Vect3 _begin;

        private Vect3 _end;

        private List<StaticBeamResultSegment> _segments;

        /// <summary>
        /// Begin and End start at Vect3.Zero and Segments starts empty, so a new result is usable
        /// without setting any property.
        /// </summary>
        public StaticBeamResult()
        {
            this._begin = Vect3.Zero;
            this._end = Vect3.Zero;
            this._segments = new List<StaticBeamResultSegment>();
        }


        public Vect3 Begin
        {
            get
            {
                return this._begin;
            }
            set
            {
                this._begin = value;
            }
        }

        public Vect3 End
        {
            get
            {
                return this._end;
            }
            set
            {
                this._end = value;
            }
        }

        public List<StaticBeamResultSegment> Segments
        {
            get
            {
                return this._segments;
            }
            // The setter replaces the list object itself, so a list obtained earlier from Segments
            // no longer reflects later changes.
            set
            {
                this._segments = value;
            }
        }
    }
}
