/*
 * Holds an element's name, identifier code, integer subtype and a pointer-sized handle as settable
 * properties. The class is marked serializable, and every backing field is tagged Skip.
 */
using Welnevan.Serialization.Attributes;
using System;

namespace Framework3D.VirtualDatabase
{
    /// <summary>
    /// Beschreibt das Element ansich.
    /// </summary>
    [Serializable]
    public class ElementType
    {
        [Skip]
        private string _Name;

        [Skip]
        private string _IDcode;

        [Skip]
        private int _SubType;

        [Skip]
        private IntPtr _pEndType;

        public ElementType(string name, string idcode, int type)
        {
            this._Name = name;
            this._IDcode = idcode;
            this._SubType = type;
            // EndType stays IntPtr.Zero until it is assigned through the property; nothing in this
            // class allocates, reads through or frees it.
            this._pEndType = IntPtr.Zero;
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string IDcode
        {
            get { return _IDcode; }
            set { _IDcode = value; }
        }
        public int subType
        {
            get { return _SubType; }
            set { _SubType = value; }
        }
        public IntPtr EndType
        {
            get { return _pEndType; }
            set { _pEndType = value; }
        }
    }

}
