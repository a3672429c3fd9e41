using System.Collections.Generic;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    /// <summary>
    /// A window: a frame of Length by Height in the wall plane, its vents side by side, parted by
    /// vertical mullions.
    /// </summary>
    public partial class WindowModel
    {
        private List<int> _ventDistances;

        public unsafe double Length
        {
            get { return _nativeWindowModel->Length; }
            set { _nativeWindowModel->Length = value; }
        }

        public unsafe double Height
        {
            get { return _nativeWindowModel->Height; }
            set { _nativeWindowModel->Height = value; }
        }

        /// <summary>
        /// The gaps between the mullions that part the vents, from the left side; setting them sets
        /// the number of vents to one more.
        /// </summary>
        public List<int> VentDistances
        {
            get { return _ventDistances; }
            set
            {
                _ventDistances = value;
                if (value != null)
                {
                    NumberOfVents = value.Count + 1;
                }
            }
        }
    }
}
