/*
 * Models a support in the 3D view that is identified by an integer id, sits on a node, may be tied
 * to a beam, and carries a display type, a rotation, a native support type and six fixation flags.
 * DetachFromModel unlinks the support from its node's and beam's support lists and removes every
 * framework support that has the same id. StaticViewSupportFixation adds a fixation row id on top
 * of the same data.
 */
using Welnevan.Math.LinearAlgebra;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D
{
    public class StaticSupport
    {
        private StaticSupportDisplayType _type;
        private StaticNode _node;
        private StaticBeam _beam;
        private int _id;
        private Vect3 _rotation;

        // Store the real values of the support
        internal StaticCalcModule.ESupportType _nativeType;
        internal bool _fixedUX;
        internal bool _fixedUY;
        internal bool _fixedUZ;
        internal bool _fixedRX;
        internal bool _fixedRY;
        internal bool _fixedRZ;

        /// <summary>
        /// A new support starts with no node or beam, zero rotation, a fixed display and native
        /// type, and all six fixation flags false.
        /// </summary>
        public StaticSupport(int id)
        {
            this._id = id;
            this._node = null;
            this._beam = null;
            this._rotation = Vect3.Zero;
            this._type = StaticSupportDisplayType.SSDT_FIXED;
            this._nativeType = StaticCalcModule.ESupportType.SuportMomentFixed;
            this._fixedUX = false;
            this._fixedUY = false;
            this._fixedUZ = false;
            this._fixedRX = false;
            this._fixedRY = false;
            this._fixedRZ = false;
        }

        /// <summary>
        /// Node must be set before this is called, because _node is dereferenced without a null
        /// check, unlike _beam.
        /// </summary>
        public void DetachFromModel(Static3DFramework framework)
        {
            if( _node.ConnectedSupports.Contains( this ) )
                _node.ConnectedSupports.Remove( this );

            if( _beam != null && _beam.Supports.Contains( this ) )
                _beam.Supports.Remove( this );

            // Matches by id rather than by reference, so every entry with this id is removed; the
            // i-- keeps the loop from skipping the element that moves into the freed slot.
            for( int i = 0; i < framework.Supports.Count; ++i )
            {
                if( framework.Supports[i]._id == _id )
                {
                    framework.Supports.RemoveAt( i );
                    i--;
                }
            }
        }

        public StaticSupportDisplayType Type { get { return _type; } set { _type = value; } }
        public StaticNode Node { get { return _node; } set { _node = value; } }
        public StaticBeam ConnectedToBeam { get { return _beam; } set { _beam = value; } }
        public int ID { get { return _id; } }
        public Vect3 Rotation { get { return _rotation; } set { _rotation = value; } }
    }
    /// <summary>
    /// Same support data plus the id of the fixation row it belongs to.
    /// </summary>
    public class StaticViewSupportFixation : StaticSupport 
    {
        private int _fixationRowId;

        public StaticViewSupportFixation(int id, int fixationRowId) : base(id) { _fixationRowId = fixationRowId; }

        public int FixationRowId { get { return _fixationRowId; } set { _fixationRowId = value; } }
    }
}
