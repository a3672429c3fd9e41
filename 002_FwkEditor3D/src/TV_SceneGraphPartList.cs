using System.Windows.Forms;
using Framework3D.AfterExecution;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;

namespace FwkEditor3D
{
    /// <summary>
    /// The debug tree of the parts that the construction's execution put into the scene graph:
    /// one node per element under Root, named after its class.
    /// </summary>
    public class TV_SceneGraphPartList : UserControl
    {
        private readonly TreeView tree = new TreeView();
        private SG_Element root;

        public TV_SceneGraphPartList()
        {
            tree.Dock = DockStyle.Fill;
            Controls.Add(tree);
        }

        public WireframeModel Wireframe { get; set; }

        /// <summary>
        /// Setting it rebuilds the tree.
        /// </summary>
        public SG_Element Root
        {
            get { return root; }
            set
            {
                root = value;
                tree.BeginUpdate();
                tree.Nodes.Clear();
                if (root != null)
                {
                    tree.Nodes.Add(CreateNode(root));
                }
                tree.EndUpdate();
            }
        }

        private static TreeNode CreateNode(ICoreProjectElement element)
        {
            TreeNode node = new TreeNode(element.GetType().Name);
            node.Tag = element;
            foreach (ICoreProjectElement child in element.Children)
            {
                node.Nodes.Add(CreateNode(child));
            }
            return node;
        }
    }
}
