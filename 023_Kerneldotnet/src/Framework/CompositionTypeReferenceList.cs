/*
 * Extends the native composition type list with lookup by name: the string indexer scans the items
 * in order and returns the first whose Name equals the key, or null when none does.
 */
using Welnevan.SerializationBase;
using System.Windows.Forms;
using Kernel.dotnet;
using Kernel.dotnet.Framework;

namespace Kernel.dotnet.Framework
{
    public class CompositionTypeReferenceList : NativeCompositionTypeList
    {
        unsafe public CompositionTypeReferenceList(H_Parray* n) : base(n) { }

        public virtual CompositionTypeReferencePtr this[string index]
        {
            get
            {
                foreach (CompositionTypeReferencePtr o in this)
                    if (o.Name == index) return o;

                return null;
            }
        }
    }
}
