/*
 * Tree node that wraps a native variable-expression pointer and hands out an editor dialog chosen
 * by that expression's type. GetExprDialog creates the dialog once, keeps it in m_pDlg, and on
 * every call re-initialises it with the current pointer. The Type property and the dialog choice
 * both ask the native library for the expression type, and a null pointer stands for the root
 * variable. Disposing the node first disposes its child nodes, then releases the cached dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

public partial class HN_VariableTreeNode:TreeNode,IDisposable {

    /// <summary>
    /// Dispose never frees this pointer, and ClearVarExpression only drops the reference. The node
    /// reads it but does not release it.
    /// </summary>
    private unsafe H_VariableExpression * frefVarExpr;
    /// <summary>
    /// Created lazily by GetExprDialog and disposed together with the node.
    /// </summary>
    private Velranex.IDlg_WU_VariableExpr m_pDlg;
    private bool m_bStrikeout;

    public unsafe HN_VariableTreeNode(H_VariableExpression * AVariableExpression) {
        Init(AVariableExpression);
        m_bStrikeout = false;

        BackColor=SystemColors.Window;
			ForeColor=SystemColors.WindowText;	
    }

    private void Dispose_uv() {

        HN_VariableTreeNode lv_fTraverseNode; 

        // Children are disposed depth-first through their own Dispose before the collection is
        // cleared, so a whole subtree is released from its root.
        foreach (HN_VariableTreeNode frefTraverseNode in Nodes) {
            lv_fTraverseNode = frefTraverseNode;
            if(lv_fTraverseNode!=null) {
                ((IDisposable)lv_fTraverseNode).Dispose();
            }
            lv_fTraverseNode = null;
        }
   
        Nodes.Clear();

        // Nulling the field after disposal means a later GetExprDialog call builds a fresh dialog.
        if(m_pDlg!=null) {
            IDisposable disposableDlg = m_pDlg as IDisposable;
            if(disposableDlg!=null) {
                disposableDlg.Dispose();
            }
			m_pDlg = null;
        }

        Dispose_uv_();
    }

	private void Dispose_uv_() {
	
	}

	public unsafe Velranex.IDlg_WU_VariableExpr GetExprDialog() {
			
			// A null expression pointer selects the root dialog. Any type missing from the switch
			// leaves m_pDlg null, so null is returned and the switch runs again on the next call.
			if(m_pDlg==null) {
                if (VariableExpression()==null) {
                    m_pDlg=new Velranex.Dlg_WU_RootVariable();
                }
                else {
					switch((E_ExpressionType)M_Libhwu.Expr_GetType((H_Expression*)VariableExpression())) 
					{
						case E_ExpressionType.ET_INT32: 
                            m_pDlg = new Velranex.Dlg_WU_Int32Variable();
							break;
						case E_ExpressionType.ET_DOUBLE:
                            m_pDlg = new Velranex.Dlg_WU_DoubleVariable();
							break;
						case E_ExpressionType.ET_ARTICLE:
                            m_pDlg = new Velranex.Dlg_WU_ArticleVariable();
						break;
						case E_ExpressionType.ET_BOOL:
                            m_pDlg = new Velranex.Dlg_WU_BoolVariable();
							break;
						case E_ExpressionType.ET_CHOICE:
                            m_pDlg = new Velranex.Dlg_WU_ChoiceVariable();
						break;
						case E_ExpressionType.ET_FIXED_GLAZING:
                            m_pDlg = new Velranex.Dlg_WU_FixedGlazingVariable();
						break;
						case E_ExpressionType.ET_DOUBLE_ARRAY:
                            m_pDlg = new Velranex.Dlg_WU_DoubleArrayVariable();
						break;
						case E_ExpressionType.ET_DATABASEOBJECT_TYPE_ID:
                            m_pDlg = new Velranex.Dlg_WU_DbTypIdVariable();
							break;
						case E_ExpressionType.ET_VE_LIST:
                            m_pDlg = new Velranex.Dlg_WU_VeListVariable();
							break;
						default: 
						break;
					}

                }
                
            }
				
				// Init runs on every call, including cached ones, so the dialog always points at
				// the node's current expression.
				if(m_pDlg!=null) {
					m_pDlg.Init(VariableExpression());
				}
	
			return m_pDlg;
   	}

	public unsafe H_VariableExpression * VariableExpression() {
		return frefVarExpr;
    }

    public unsafe void ClearVarExpression() {
        frefVarExpr = null;
    }

    /// <summary>
    /// A null pointer returns ET_NULL without calling into the native library.
    /// </summary>
    public unsafe E_ExpressionType Type {
		get { 
			if (frefVarExpr==null) {
				return E_ExpressionType.ET_NULL;
			}
			
            return (E_ExpressionType)(M_Libhwu.Expr_GetType((H_Expression*)frefVarExpr));			
		}
	}			

	public bool Strikeout {
		[return:MarshalAs(UnmanagedType.U1)]
		get { return m_bStrikeout; }
		[param:MarshalAs(UnmanagedType.U1)]
		set { m_bStrikeout=value; }
	}

	[System.Runtime.
		 ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose( [MarshalAs(UnmanagedType.U1)]
			bool disposing ) {
     
		// With disposing false only the empty hook runs, so children and the dialog are left
		// alone.
		if( disposing ) {
			Dispose_uv();
		} else {
			Dispose_uv_();
		}
	}

	public void Dispose() {
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
