/*
 * Adds name lookup to the native edge type list: the string indexer returns the first item with a
 * matching Name, or null. The new update() exposes the base update as a public method on this
 * type.
 */
using Welnevan.SerializationBase;
using System.Windows.Forms;
using Kernel.dotnet;
using Kernel.dotnet.Framework;

namespace Kernel.dotnet.Framework
{
    public class EdgeTypeReferenceList : NativeEdgeTypeList
    {
        unsafe public EdgeTypeReferenceList(H_Parray* n) : base(n) { }

        public virtual EdgeTypeReferencePtr this[string index]
        {
            get
            {
                foreach (EdgeTypeReferencePtr o in this)
                    if (o.Name == index) return o;

                return null;
            }
        }

        public new void update()
        {
            base.update();
        }
    }
}
