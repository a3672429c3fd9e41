using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// The classes an object type can have, one check box each, and the set of classes of a type
    /// reference that the dialog edits.
    /// </summary>
    public partial class Dlg_WF_TypeRefClass
    {
        public Dlg_WF_TypeRefClass()
        {
            InitializeComponent();
        }

        /// <summary>Lists the classes the kernel knows for the object type.</summary>
        private void SetObjectType(VELRANEX_pt_type objectType)
        {
            this.m_eObjectType = objectType;
            this.tv_list.Nodes.Clear();
            string[] classes = global::Module1.TypeReference_ClassNames((int)objectType);
            for (int i = 0; i < classes.Length; i++)
            {
                TreeNode node = new TreeNode(classes[i]);
                node.Tag = new HN_TypeClass(i + 1, classes[i]);
                this.tv_list.Nodes.Add(node);
            }
            this.UpdateChecked();
        }

        /// <summary>
        /// The set of classes: reading it gives a new set of the checked classes, writing it keeps a
        /// copy and checks its classes.
        /// </summary>
        public unsafe std.zz* TypeClass
        {
            get
            {
                std.zz* result = (std.zz*)global::Module1.@new(0x18);
                foreach (TreeNode node in this.tv_list.Nodes)
                {
                    if (node.Checked)
                    {
                        global::Module1.TypeClass_Add(result, ((HN_TypeClass)node.Tag).num);
                    }
                }
                return result;
            }
            set
            {
                this.ReleaseTypeClass();
                this.typeClass = null;
                if (value != null)
                {
                    this.typeClass = (std.zz*)global::Module1.@new(0x18);
                    global::Module1.TypeClass_Copy(this.typeClass, value);
                }
                this.UpdateChecked();
            }
        }

        private unsafe bool isTypeClass(int num)
        {
            return this.typeClass != null && global::Module1.TypeClass_Contains(this.typeClass, num);
        }
    }
}
