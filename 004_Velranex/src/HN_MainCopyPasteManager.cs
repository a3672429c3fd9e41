/*
 * Binds Ctrl+C, Ctrl+X and Ctrl+V on one tree view through an accelerator-keys manager and turns
 * each keypress into an event. Copy and cut collect the selected nodes with a recursive walk
 * before raising their events, while paste carries no nodes. The constructor subscribes its own
 * handlers, which forward to the main dialog's manager, so the shortcuts act even without outside
 * subscribers. SetTreeView must run first, because the Enabled setters do nothing while no tree
 * view is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Presentation.Winforms.Managers;

public class HN_MainCopyPasteManager : IDisposable
{
    public delegate void CopyEvent(List<HN_TreeNode> targetNodes);
    public delegate void CutEvent(List<HN_TreeNode> targetNodes);
    public delegate void PasteEvent();

    public event CopyEvent OnCopyShortcut;
    public event CutEvent OnCutShortcut;
    public event PasteEvent OnPasteShortcut;

    private HN_AcceleratorKeysManager _acceleratorKeysManager;
    private TreeView _treeView;
    private bool _copyEnabled;
    private bool _cutEnabled;
    private bool _pasteEnabled;

    public bool CopyEnabled
    {
        get { return _copyEnabled; }
        set
        {
            // An unchanged value or a missing tree view leaves the flag as it was and makes no
            // accelerator call, so setting true before SetTreeView has no effect.
            if (_copyEnabled != value && _treeView != null)
            {
                _copyEnabled = value;
                if (value)
                {
                    _acceleratorKeysManager.EnableAccelerator(_treeView, HN_Accelerators.Copy);
                }
                else
                {
                    _acceleratorKeysManager.DisableAccelerator(_treeView, HN_Accelerators.Copy);
                }
            }
        }
    }

    public bool PasteEnabled
    {
        get { return _pasteEnabled; }
        set
        {
            if (_pasteEnabled != value && _treeView != null)
            {
                _pasteEnabled = value;
                if (value)
                {
                    _acceleratorKeysManager.EnableAccelerator(_treeView, HN_Accelerators.Paste);
                }
                else
                {
                    _acceleratorKeysManager.DisableAccelerator(_treeView, HN_Accelerators.Paste);
                }
            }
        }
    }

    public bool CutEnabled
    {
        get { return _cutEnabled; }
        set
        {
            if (_cutEnabled != value && _treeView != null)
            {
                _cutEnabled = value;
                if (value)
                {
                    _acceleratorKeysManager.EnableAccelerator(_treeView, HN_Accelerators.Cut);
                }
                else
                {
                    _acceleratorKeysManager.DisableAccelerator(_treeView, HN_Accelerators.Cut);
                }
            }
        }
    }

    /// <summary>
    /// All three flags start false and there is no tree view, so the shortcuts stay inert until
    /// SetTreeView is called.
    /// </summary>
    public HN_MainCopyPasteManager()
    {
        this._acceleratorKeysManager = new HN_AcceleratorKeysManager();
        this._treeView = null;
        this._copyEnabled = false;
        this._cutEnabled = false;
        this._pasteEnabled = false;

        // These handlers route each shortcut to the main dialog's manager, and any outside
        // subscribers run alongside them.
        this.OnCopyShortcut += new CopyEvent(CopyEventAction);
        this.OnCutShortcut += new CutEvent(CutEventAction);
        this.OnPasteShortcut += new PasteEvent(PasteEventAction);
    }

    /// <summary>
    /// Both branches end in ReleaseResources, so the disposing flag does not change what gets
    /// released.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            ReleaseManaged();
        }
        else
        {
            ReleaseResources();
        }
    }

    private void ReleaseManaged()
    {
        ReleaseResources();
    }

    private void ReleaseResources()
    {
        IDisposable acceleratorKeysManager = _acceleratorKeysManager;
        if (acceleratorKeysManager != null)
        {
            acceleratorKeysManager.Dispose();
        }

        // With the field cleared, a second Dispose skips the call, but this object must not be
        // used after disposal.
        _acceleratorKeysManager = null;
    }

    /// <summary>
    /// The three key combinations are registered first and then enabled, so the setters reach
    /// EnableAccelerator only because the flags were still false.
    /// </summary>
    public void SetTreeView(TreeView treeView)
    {
        _treeView = treeView;
        _acceleratorKeysManager.AddNewAccelerator(treeView, HN_Accelerators.Copy, (Keys.Control | Keys.C), new Action(ActionCopy));
        _acceleratorKeysManager.AddNewAccelerator(treeView, HN_Accelerators.Cut, (Keys.Control | Keys.X), new Action(ActionCut));
        _acceleratorKeysManager.AddNewAccelerator(treeView, HN_Accelerators.Paste, (Keys.Control | Keys.V), new Action(ActionPaste));
        CopyEnabled = true;
        CutEnabled = true;
        PasteEnabled = true;
    }

    /// <summary>
    /// The accelerator manager decides how a key combination is judged.
    /// </summary>
    public bool ValidateKeyData(Keys keyData)
    {
        return _acceleratorKeysManager.ValidateKeyData(keyData);
    }

    private void ActionCopy()
    {
        if (_copyEnabled)
        {
            // Nodes are gathered at keypress time, so the list reflects the selection at that
            // moment.
            var checkedNodes = GetCheckedNodes(_treeView.Nodes);

            if (OnCopyShortcut != null)
            {
                OnCopyShortcut(checkedNodes);
            }
        }
    }

    private void ActionCut()
    {
        if (_cutEnabled)
        {
            var checkedNodes = GetCheckedNodes(_treeView.Nodes);

            if (OnCutShortcut != null)
            {
                OnCutShortcut(checkedNodes);
            }
        }
    }

    private void ActionPaste()
    {
        if (_pasteEnabled)
        {
            if (OnPasteShortcut != null)
            {
                OnPasteShortcut();
            }
        }
    }

    private void CopyEventAction(List<HN_TreeNode> targetNodes)
    {
        // CopyReference takes no nodes, so the list only decides whether the copy happens.
        if (targetNodes.Count > 0)
        {
            Velranex.Dlg_WF_Main.Manager.CopyReference();
        }
    }

    private void CutEventAction(List<HN_TreeNode> targetNodes)
    {
        // Unlike copy, cut forwards the list even when it is empty.
        Velranex.Dlg_WF_Main.Manager.Cut(targetNodes);
    }

    private void PasteEventAction()
    {
        Velranex.Dlg_WF_Main.Manager.PasteIntoSelection();
    }

    /// <summary>
    /// Each sibling level keeps either its Selected nodes or its IsSelected nodes, whichever group
    /// is larger, and a tie goes to Selected.
    /// </summary>
    private List<HN_TreeNode> GetCheckedNodes(TreeNodeCollection collection)
    {
        List<HN_TreeNode> result = new List<HN_TreeNode>();
        List<HN_TreeNode> selectedNodes = new List<HN_TreeNode>();
        List<HN_TreeNode> highlightedNodes = new List<HN_TreeNode>();

        foreach (TreeNode treeNode in collection)
        {
            // Every node in the tree must be an HN_TreeNode, or this cast throws.
            HN_TreeNode node = (HN_TreeNode)treeNode;

            if (node.Selected)
            {
                selectedNodes.Add(node);
            }
            if (node.IsSelected)
            {
                highlightedNodes.Add(node);
            }

            // Descendants are added before their own level's picks, so parents follow their
            // children in the result.
            result.AddRange(GetCheckedNodes(treeNode.Nodes));
        }

        // For example, a level with A Selected and B and C IsSelected gives 1 < 2, so B and C are
        // added and A is not.
        if (selectedNodes.Count >= highlightedNodes.Count)
        {
            result.AddRange(selectedNodes);
        }
        else
        {
            result.AddRange(highlightedNodes);
        }

        return result;
    }

    public void Dispose()
    {
        Dispose(true);
        // Finalization is not needed after an explicit Dispose.
        GC.SuppressFinalize(this);
    }
}
