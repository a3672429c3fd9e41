/*
 * Wraps a native one-pane model as a ShapeModel by casting its pointer to the base type;
 * SupportsFixations hides the base member with new and fills its own cached field through
 * GetSupportsFixations.
 */
using Kernel.dotnet;
using Kernel.dotnet.contract;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 486, DefaultLabel = "One Pane Model")]
    public class OnePaneModel : ShapeModel
    {
        private SupportsFixations _supportsFixations = null;

        public unsafe OnePaneModel(H_OnePaneModel* t)
            : base((H_ShapeModel*)t)
        {
        }

        public new SupportsFixations SupportsFixations
        {
            get { return GetSupportsFixations(ref _supportsFixations); }
        }

        private unsafe H_OnePaneModel* OnePaneModelPointer()
        {
            return (H_OnePaneModel*)this.pointer;
        }
    }
}
