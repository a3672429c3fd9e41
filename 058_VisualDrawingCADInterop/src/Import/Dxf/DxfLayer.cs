/*
 * Holds a layer's name, identifier, hidden flag and frozen flag. The constructors set these once,
 * and the properties only read them; the two-argument constructor leaves both flags false.
 */
using System;

namespace VisualDrawing.CADInterop.Import.Dxf {
    [Obsolete("Use Dxf2.DxfImport2 instead")]
    class DxfLayer {
        public DxfLayer(string pName, Guid pId) {
            mName = pName;
            mId = pId;
        }

        /// <summary>
        /// Runs the name-and-id constructor first, then sets the two flags on top of it.
        /// </summary>
        public DxfLayer(string pName, Guid pId, bool pHidden, bool pFrozen)
            : this(pName, pId) {
            mHidden = pHidden;
            mFrozen = pFrozen;
        }


        private string mName = string.Empty;
        public string Name {
            get {
                return mName;
            }
        }

        private bool mHidden;

        private bool mFrozen;
        public bool Frozen {
            get {
                return mFrozen;
            }
        }

        public bool Hidden {
            get {
                return mHidden;
            }
        }



        private Guid mId = Guid.Empty;
        public Guid Id {
            get {
                return mId;
            }
        }
    }
}
