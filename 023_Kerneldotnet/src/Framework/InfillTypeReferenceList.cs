/*
 * A native-backed list of infill type references that adds lookup by name on top of
 * NativeObservableList.
 */
using System.Collections.Generic;

namespace Kernel.dotnet.Framework
{
    public class InfillTypeReferenceList : NativeObservableList
    {
        public unsafe InfillTypeReferenceList(H_Parray* n)
            : base(n) { }

        /// <summary>
        /// Scans in list order and returns the first item whose Name equals the key with ordinal,
        /// case-sensitive string equality. It returns null when nothing matches or the list is
        /// empty.
        /// </summary>
        public virtual unsafe InfillTypeReferencePtr this[string index]
        {
            get
            {
                using (List<InfillTypeReferencePtr>.Enumerator enumerator = GetEnumerator())
                {
                    if (enumerator.MoveNext())
                    {
                        do
                        {
                            var item = enumerator.Current;
                            if (item.Name == index)
                            {
                                return item;
                            }
                        } while (enumerator.MoveNext());
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Declared with new, so it hides the base method rather than overriding it.
        /// </summary>
        public new void update()
        {
            base.update();
        }
    }
}
