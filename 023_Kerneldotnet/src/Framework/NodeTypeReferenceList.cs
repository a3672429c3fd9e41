/*
 * Adds lookup by name to the native node type list; the string indexer scans in order and returns
 * the first match, or null if none matches.
 */
using Welnevan.SerializationBase;
using System.Windows.Forms;
using Kernel.dotnet;
using Kernel.dotnet.Framework;

namespace Kernel.dotnet.Framework
{
    public class NodeTypeReferenceList : NativeNodeTypeList
    {
        unsafe public NodeTypeReferenceList(H_Parray* n): base(n) { }

        public virtual NodeTypeReferencePtr this[string index]
        {
            get
            {
                foreach (NodeTypeReferencePtr o in this)
                    if (o.Name == index) return o;

                return null;
            }
        }
    }
}
