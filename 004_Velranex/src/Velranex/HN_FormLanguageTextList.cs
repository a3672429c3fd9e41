/*
 * Holds a manager's form language texts under type 31 and can drop those that sit in restricted
 * groups. BlockAccessToGroups checks every text against every group of that type and removes and
 * disposes a text at the first restricted group that contains it. Disposing the list empties it
 * through Clear(true).
 */
namespace Velranex
{
    public class HN_FormLanguageTextList : HN_List
    {
        public HN_FormLanguageTextList(HN_Manager manager)
            : base((VELRANEX_pt_type)31, manager)
        {
        }

        public HN_FormLanguageText op_Subscript(int index)
        {
            // The cast throws if the entry at this index is not a form language text.
            return (HN_FormLanguageText)fList[index];
        }

        public override void BlockAccess()
        {
            base.BlockAccess();
        }

        public override void BlockAccessToGroups()
        {
            HN_GroupList content = HN_GroupList.GetContent(base.Manager, base.TypeObject);
            // Walks backward so that removing the current text never shifts an entry that is still
            // waiting to be checked.
            for (int i = Count - 1; i >= 0; i--)
            {
                HN_FormLanguageText hN_FormLanguageText = (HN_FormLanguageText)fList[i];
                if (hN_FormLanguageText == null)
                {
                    continue;
                }
                for (int contentIndex = content.Count - 1; contentIndex >= 0; contentIndex--)
                {
                    if (HPermissionManagement.Base.HPermissionRepository.Default.HasGroupRestriction((int)base.TypeObject, content.op_Subscript(contentIndex).Code) && content.op_Subscript(contentIndex).Contains(hN_FormLanguageText, false))
                    {
                        fList.Remove(hN_FormLanguageText);
                        hN_FormLanguageText.Dispose();
                        // Stops scanning groups because the text is now disposed and out of the
                        // list.
                        break;
                    }
                }
            }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    DisposeUnmanaged();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        private void DisposeManaged()
        {
            Clear(true);
        }

        private void DisposeUnmanaged()
        {
        }
    }
}
