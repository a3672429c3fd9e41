/*
 * Carries the requested picker image width, height and element type. Built without arguments it
 * defaults to 500 by 500 and Symbol. Disposal releases nothing.
 */
using System;

namespace Kernel.dotnet.ConstructionPicker
{
    public class HN_PickerSelectionSettings : IDisposable
    {
        public HN_PickerSelectionSettings()
        {
            _size_x = 500;
            _size_y = 500;
            _type = eElementType.Symbol;
        }
        /// <summary>
        /// x and y are stored as given, with no check against zero or negative sizes.
        /// </summary>
        public HN_PickerSelectionSettings(int x, int y, eElementType t)
        {
            _size_x = x;
            _size_y = y;
            _type = t;
        }

        public int SizeX
        {
            get { return _size_x; }
            set { _size_x = value; }
        }
        public int SizeY
        {
            get { return _size_y; }
            set { _size_y = value; }
        }
        public eElementType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        protected virtual void Dispose(bool b)
        {

        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private int _size_x, _size_y;
        private eElementType _type;
    }
}
