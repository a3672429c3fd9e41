/*
 * Shows a Structure in two trees: its wireframe groups with their faces, edges and vertices, and
 * its building block chains with their blocks and connections. Choosing a node puts its object in
 * the property grid and drives the main form's tools. Group-tree picks are highlighted through
 * selectTool, while chain-tree picks set the scene Block that belongs to the chosen BuildingBlock
 * in blockEditTool. The BuildingBlock-to-Block map is read from the scene graph before the trees
 * are built, and Refresh rebuilds the map and both trees in the same order. Two buttons let the
 * user jump from an infill group to its parent face, or colour the edge and vertex nodes that
 * belong to a chosen face.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Framework3D;
using Framework3D.Geometry;
using Welnevan.ParametricBlocks;
using Welnevan.Wireframe;
using Kernel.dotnet.SceneGraph;
using RenviRen.Structure;
using Face = Framework3D.Geometry.HydroWireframeFace;


namespace FwkEditor3D.Forms.Utilities
{
    public partial class StructureExplorer : Form
    {
        /// <summary>
        /// These strings are the node texts; LabelElements is also how selection and expansion
        /// recognise the untagged container node that holds a group's elements.
        /// </summary>
        private const string LabelRootGroup = "RootGroup";
        private const string LabelElements = "Elements";
        private const string LabelFace = "Face";
        private const string LabelEdge = "Edge";
        private const string LabelVertex = "Vertex";
        private const string LabelSeparator = " - ";
        private const string LabelRootChain = "RootChain";
        private const string LabelChain = "Chain";
        private const string LabelBlock = "Block";
        private const string LabelConnection = "Connection";
        

        private Structure structure;
        /// <summary>
        /// Holds the nodes coloured by buttonLinkElements_Click so that ResetHighLigthedNodes can
        /// give them back the tree's colour.
        /// </summary>
        private List<TreeNode> highligthedNode = new List<TreeNode>();
        private MainForm mainForm;
        /// <summary>
        /// Keyed by the wireframe BuildingBlock held in each scene Block's WireframeRef, so a
        /// chain-tree pick can find the scene object to select.
        /// </summary>
        Dictionary<BuildingBlock, Block> BBlockToGraphBlock;
        
        

        /// <summary>
        /// The map is built from mainForm.Scene first, and InitializeComponent must run before both
        /// Populate calls because they fill controls it creates.
        /// </summary>
        public StructureExplorer(Structure st, MainForm main)
        {
            structure = st;
            mainForm = main;
            InitBuildingBlocktoGraphBlock();
            InitializeComponent();
            PopulateBlockChains();
            PopulateGroups();
        }

        private void InitBuildingBlocktoGraphBlock()
        {
            // Dictionary.Add throws if two scene Blocks refer to the same BuildingBlock, or if
            // WireframeRef is not a BuildingBlock, since the "as" cast then gives a null key.
            IEnumerable<Block> blocks = getChildrenBlock(mainForm.Scene.Root);
            BBlockToGraphBlock = new Dictionary<BuildingBlock, Block>();
            foreach (Block block in blocks)
            {
                BBlockToGraphBlock.Add(block.WireframeRef as BuildingBlock, block);
            }
        }

        /// <summary>
        /// Depth-first over the whole subtree, including the children of Blocks, so nested Blocks
        /// are listed too, each after its ancestors.
        /// </summary>
        private IEnumerable<Block> getChildrenBlock(GraphElement elm)
        {
            List<Block> blks = new List<Block>();
            foreach (GraphElement child in elm.Children)
            {
                if (child is Block)
                {
                    blks.Add(child as Block);
                }
                blks.AddRange(getChildrenBlock(child));
            }

            return blks;
        }

        private void PopulateGroups()
        {
            // The root node has no Tag, so selecting it only clears the highlight and empties the
            // property grid.
            TreeNode root = new TreeNode(LabelRootGroup);
            foreach (WireframeGroup g in structure.Wireframe.RootGroup.SubGroups)
            {
                GenerateGroupNode(g, root);
            }

            treeGroups.Nodes.Add(root);
            // Expands all group nodes but leaves every Elements node collapsed, and also leaves
            // everything under it.
            ExpandExcept(treeGroups.Nodes, LabelElements);
        }

        private void GenerateGroupNode(WireframeGroup group, TreeNode parent)
        {
            // The label is the short type name plus the group's IntID; for a group of type
            // A.B.MyGroup with IntID 7 it reads "MyGroup - 7".
            TreeNode node = new TreeNode(GetNameFromAssembly(group) + LabelSeparator + group.IntID);
            node.Tag = group;

            // Adding the Elements node before the subgroups makes it the first child of its group
            // node.
            GenerateElements(group, node);

            foreach (WireframeGroup subGroup in group.SubGroups)
            {
                GenerateGroupNode(subGroup, node);
            }

            parent.Nodes.Add(node);
        }

        private void GenerateElements(WireframeGroup group, TreeNode nodeParent)
        {
            // A group with no elements gets no Elements node at all.
            if (group.Elements.Count() <= 0)
            {
                return;
            }

            TreeNode elements = new TreeNode(LabelElements);
            // Children are added as faces, then edges, then vertices; buttonLinkElements_Click
            // searches this list by Tag.
            foreach (WireframeFace face in group.Faces)
            {
                TreeNode faceNode = new TreeNode(LabelFace + LabelSeparator + face.CustomId);
                faceNode.Tag = face;
                elements.Nodes.Add(faceNode);
            }

            foreach (WireframeEdge edge in group.AllEdges)
            {
                TreeNode edgeNode = new TreeNode(LabelEdge + LabelSeparator + edge.CustomId);
                edgeNode.Tag = edge;
                elements.Nodes.Add(edgeNode);
            }


            foreach (WireframeVertex vertex in group.Verts)
            {
                TreeNode vertexNode = new TreeNode(LabelVertex + LabelSeparator + vertex.CustomId);
                vertexNode.Tag = vertex;
                elements.Nodes.Add(vertexNode);
            }

            nodeParent.Nodes.Add(elements);
        }

        private void PopulateBlockChains()
        {
            // With no chains the chain box is hidden, and since it is docked at the bottom, the
            // property grid grows into the freed space.
            if (structure.Blocks.ChainCount > 0)
            {
                TreeNode root = new TreeNode(LabelRootChain);
                foreach (BuildingBlockChain chain in structure.Blocks.Chains)
                {
                    GenerateChainNode(chain, root);
                }

                treeBlockChains.Nodes.Add(root);
                treeBlockChains.ExpandAll();
                groupBoxChains.Visible = true;
            }
            else
            {
                groupBoxChains.Visible = false;
            }
        }

        private void GenerateChainNode(BuildingBlockChain chain, TreeNode parent)
        {
            // The chain node carries no Tag, so selecting it deselects the block and empties the
            // property grid.
            TreeNode node = new TreeNode(LabelChain);
            

            foreach (BuildingBlock block in chain.Blocks)
            {
                TreeNode blockNode = new TreeNode( "Block" + LabelSeparator +  GetNameFromAssembly(block));
                blockNode.Tag = block;
                node.Nodes.Add(blockNode);
            }

            foreach (Connection connection in chain.Connections)
            {
                TreeNode connectionNode = new TreeNode(LabelConnection);
                connectionNode.Tag = connection;
                node.Nodes.Add(connectionNode);
            }                      
                       

            parent.Nodes.Add(node);
        }

        /// <summary>
        /// Each pick first clears the select tool. For a BuildingBlock, the non-public instance
        /// property SelectedBlock of blockEditTool is set by reflection to the mapped scene Block.
        /// That lookup throws KeyNotFoundException if the block had no scene Block when the map was
        /// last built. Any other node deselects the block. The 3D panel is then redrawn.
        /// </summary>
        private void treeBlockChains_AfterSelect(object sender, TreeViewEventArgs e)
        {
            mainForm.selectTool.DeselectAll();
            if (e.Node.Tag is BuildingBlock)
            {
                BuildingBlock b = e.Node.Tag as BuildingBlock;
                var prop = mainForm.blockEditTool.GetType().GetProperty("SelectedBlock", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                prop.SetValue(mainForm.blockEditTool, BBlockToGraphBlock[b]);
            }
            else
            {
                mainForm.blockEditTool.DeselectBlock();
            }
            propertyGrid.SelectedObject = e.Node.Tag;
            mainForm.panel_3D1.Invalidate();
        }

        /// <summary>
        /// Clears any block selection and Lime colouring, hides both buttons, then gathers the
        /// scene elements to highlight for the chosen node.
        /// </summary>
        private void treeGroups_AfterSelect(object sender, TreeViewEventArgs e)
        {
            mainForm.blockEditTool.DeselectBlock();
            ResetHighLigthedNodes();

            if (buttonParentFace.Visible)
            {
                buttonParentFace.Visible = false;
            }

            if (buttonLinkElements.Visible)
            {
                buttonLinkElements.Visible = false;
            }

            List<GraphElement> graphElements = new List<GraphElement>();
            if (e.Node.Tag != null)
            {
                graphElements.AddRange(GetGraphElementsFromObject(e.Node.Tag));
                // The infill-group test comes before the face test, so only one of the two buttons
                // is ever shown.
                if (e.Node.Tag is HydroWireframeInfillGroup)
                {
                    buttonParentFace.Visible = true;
                }
                else if (e.Node.Tag is HydroWireframeFace)
                {
                    buttonLinkElements.Visible = true;
                }
            }
            else if (e.Node.Text == LabelElements)
            {
                // An untagged Elements node stands for all its children, so their scene elements
                // are highlighted together.
                foreach (TreeNode child in e.Node.Nodes)
                {
                    graphElements.AddRange(GetGraphElementsFromObject(child.Tag));
                }
            }

            // An empty list, as for the root node, clears the highlight instead of highlighting
            // nothing.
            if (graphElements.Count > 0)
                mainForm.selectTool.Highlight(graphElements);
            else
                mainForm.selectTool.DeselectAll();

            propertyGrid.SelectedObject = e.Node.Tag;
            mainForm.selectTool.OnApplyed();
        }

        /// <summary>
        /// Clears both tool selections and the grid, then rebuilds the map before the chain tree,
        /// which needs it for later selections. Layout is suspended while the nodes are swapped.
        /// </summary>
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            mainForm.blockEditTool.DeselectBlock();
            mainForm.selectTool.DeselectAll();
            mainForm.panel_3D1.Invalidate();
            treeGroups.SuspendLayout();
            treeBlockChains.SuspendLayout();
            propertyGrid.SelectedObject = null;
            treeGroups.Nodes.Clear();
            treeBlockChains.Nodes.Clear();
            InitBuildingBlocktoGraphBlock();
            PopulateBlockChains();
            PopulateGroups();
            treeGroups.ResumeLayout();
            treeBlockChains.ResumeLayout();
        }

        /// <summary>
        /// Clears the main form's selections when this window closes so nothing it chose stays
        /// highlighted in the 3D view.
        /// </summary>
        private void StructureExplorer_FormClosed(object sender, FormClosedEventArgs e)
        {
            mainForm.blockEditTool.DeselectBlock();
            mainForm.selectTool.DeselectAll();
            mainForm.panel_3D1.Invalidate();
        }

        private void buttonParentFace_Click(object sender, EventArgs e)
        {
            // Setting SelectedNode raises treeGroups_AfterSelect, which highlights the parent face
            // and shows the link button for it.
            Face parentFace = (treeGroups.SelectedNode.Tag as HydroWireframeInfillGroup).ParentFace;
            treeGroups.SelectedNode = FindbyTag(treeGroups.Nodes, parentFace);
        }

        private void buttonLinkElements_Click(object sender, EventArgs e)
        {
            Face fc = treeGroups.SelectedNode.Tag as Face;
            highligthedNode = new List<TreeNode>();
            foreach (WireframeEdge edge in fc.AllEdges)
            {
                // The search starts at the face's parent, the Elements node of the same group, so
                // only edges and vertices listed in that group are found.
                TreeNode node = FindbyTag(treeGroups.SelectedNode.Parent, edge);
                if (node != null)
                {
                    highligthedNode.Add(node);
                    // Nodes stay Lime until the next group-tree selection calls
                    // ResetHighLigthedNodes.
                    node.BackColor = Color.Lime;
                }
            }

            foreach (WireframeVertex vertex in fc.Verts)
            {
                TreeNode node = FindbyTag(treeGroups.SelectedNode.Parent, vertex);
                if (node != null)
                {
                    highligthedNode.Add(node);
                    node.BackColor = Color.Lime;
                }
            }
        }

        /// <summary>
        /// Pre-order depth-first search that returns the first node whose Tag matches, or null when
        /// none does.
        /// </summary>
        private TreeNode FindbyTag(TreeNodeCollection nodes, object find)
        {
            TreeNode ret = null;
            foreach (TreeNode node in nodes)
            {
                ret = FindbyTag(node, find);
                if (ret != null)
                    break;
            }

            return ret;
        }

        private TreeNode FindbyTag(TreeNode node, object find)
        {
            // Both sides are typed object, so == compares references: only the very same instance
            // matches.
            if (node.Tag != null && node.Tag == find)
                return node;


            return FindbyTag(node.Nodes, find);
        }

        private void ExpandExcept(TreeNodeCollection nodes, string except)
        {
            foreach (TreeNode node in nodes)
            {
                // A node whose text equals except is neither expanded nor searched further.
                if (node.Text != except)
                {
                    node.Expand();
                    ExpandExcept(node.Nodes, except);
                }
            }
        }

        private string GetNameFromAssembly(object obj)
        {
            // Takes the last dot-separated part of the full type name, for example
            // "Framework3D.Geometry.HydroWireframeFace" gives "HydroWireframeFace".
            return obj.GetType().ToString().Split('.').Last();
        }

        /// <summary>
        /// Maps a wireframe object to its scene graph objects: SceneEdge for an edge, SceneInfill
        /// for a face, SceneNode for a vertex. A group yields the results for each of its elements.
        /// Null and any other type, such as a chain or a connection, give an empty list.
        /// </summary>
        private List<GraphElement> GetGraphElementsFromObject(object we)
        {
            List<GraphElement> graphElements = new List<GraphElement>();

            if (we is WireframeEdge)
            {
                graphElements.Add((we as HydroWireframeEdge).SceneEdge);
            }
            else if (we is WireframeFace)
            {
                graphElements.Add((we as HydroWireframeFace).SceneInfill);
            }
            else if (we is WireframeVertex)
            {
                graphElements.Add((we as HydroWireframeVertex).SceneNode);
            }
            else if (we is WireframeGroup)
            {
                foreach (WireframeElement elements in (we as WireframeGroup).Elements)
                {
                    graphElements.AddRange(GetGraphElementsFromObject(elements));
                }
            }
            return graphElements;
        }

        private void ResetHighLigthedNodes()
        {
            foreach (TreeNode node in highligthedNode)
            {
                // Uses the tree's own BackColor so that coloured nodes look the same as the others
                // again.
                node.BackColor = treeGroups.BackColor;
            }

            highligthedNode.Clear();
        }
    }
}
