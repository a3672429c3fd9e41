/// <summary>Selects a node of the main tree on the window's thread.</summary>
public delegate void SelectMainTreeNode(HN_TreeNode node);
