/*
 * Part of the fixed-glazing dialog that owns a kernel copy of the edited article. The constructor
 * stores the manager, article and list and takes the copy through OrderFixedGlazing_Copy. Load
 * translates the texts, fills the fields from the article and its item, then updates the controls.
 * FormClosing assigns the copy back into the live item whenever the result is not Yes.
 * DestroyUnmanaged frees the copy and clears the pointer, so calling it again does nothing.
 */
using System;
using System.Windows.Forms;

namespace Velranex
{
  public partial class Dlg_WF_OrderFixedGlazing
  {
    /// <summary>
    /// A fixed glazing of an order: the dialog keeps a copy of the kernel's article, which is put
    /// back when the dialog is left without Ok.
    /// </summary>
    public unsafe Dlg_WF_OrderFixedGlazing(HN_Manager aManager, HN_OrderFixedGlazing aOrderFixedGlazing, HN_OrderArticleList aCurrentList)
    {
      this.InitializeComponent();
      this.m_Manager = aManager;
      this.m_pOrderFixedGlazing = aOrderFixedGlazing;
      this.m_pOrderArticleList = aCurrentList;
      // With 0 the quantity box is enabled in Load.
      this.m_bIsOrderAlreadyProcessed = 0;
      // The copy is owned by this dialog and freed only in DestroyUnmanaged.
      this.m_pOriginalArticleCopy = global::Module1.OrderFixedGlazing_Copy((H_OrderFixedGlazing*)aOrderFixedGlazing.Item);
    }

    /// <summary>Releases the copy of the article.</summary>
    private unsafe void DestroyUnmanaged()
    {
      // The null check together with the reset below makes a repeated call harmless.
      if (this.m_pOriginalArticleCopy != null)
      {
        global::Module1.OrderFixedGlazing_Delete(this.m_pOriginalArticleCopy);
        this.m_pOriginalArticleCopy = null;
      }
    }

    private unsafe void Dlg_WF_OrderFixedGlazing_Load(object sender, EventArgs e)
    {
      HN_Translation translation = new HN_Translation("WF_ORDGLAZ");
      this.Text = translation.TransStatic(0, this.Text);
      this.BT_Ok.Text = translation.TransDefButton(1, this.BT_Ok.Text);
      this.BT_Cancel.Text = translation.TransDefButton(2, this.BT_Cancel.Text);
      translation.InitEventOnTranslationControls(this.Controls);
      translation.Dispose();
      // The item pointer is read once and used for the width and both heights below.
      H_OrderArticle* item = this.m_pOrderFixedGlazing.Item;
      this.TXT_JobNumber.Text = this.m_pOrderFixedGlazing.JobNum;
      this.TXT_ItemNumber.Text = this.m_pOrderFixedGlazing.ItemNum;
      this.TXT_Description.Text = this.m_pOrderFixedGlazing.Description;
      this.TXT_Lettering.Text = this.m_pOrderFixedGlazing.Lettering;
      this.TXT_Width.Text = global::Module1.OrderArticle_Value(item, "Width").ToString();
      this.TXT_Height1.Text = global::Module1.oza(item).ToString();
      this.TXT_Height2.Text = global::Module1.ozb(item).ToString();
      // With the constructor's 0 this enables the box.
      this.TXT_QuantToOrder.Enabled = this.m_bIsOrderAlreadyProcessed == 0;
      this.UpdCtrlsWithType();
      this.UpdCtrlsWithGeomShapeType();
      this.UpdCtrls(1);
    }

    private void TXT_ItemNumber_TextChanged(object sender, EventArgs e)
    {
    }

    /// <summary>Without Ok the article gets its values back from the copy.</summary>
    private unsafe void Dlg_WF_OrderFixedGlazing_FormClosing(object sender, FormClosingEventArgs e)
    {
      // The copy is only assigned here, not freed, so it stays available until DestroyUnmanaged.
      if (base.DialogResult != DialogResult.Yes && this.m_pOriginalArticleCopy != null)
      {
        global::Module1.OrderFixedGlazing_Assign((H_OrderFixedGlazing*)this.m_pOrderFixedGlazing.Item, this.m_pOriginalArticleCopy);
      }
    }
  }
}
