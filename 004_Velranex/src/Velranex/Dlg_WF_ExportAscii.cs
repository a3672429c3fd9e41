/*
 * Dialog that lets the user pick a data type and a target file for an export, keeping the chosen
 * path split into a folder part and a file-name part. The path reaches those two fields either
 * from the browse button or from typing in the text box, and read-only properties expose them.
 * Apply queues BT_Apply_DoClick with BeginInvoke so it runs after the click event returns. On
 * closing, when the refresh flag is set, the saved data type is written back to the manager and
 * the tree reselects its first root node.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace Velranex
{
  /// <summary>
  /// Summary description for Dlg_WF_ExportAscii.
  /// </summary>
  public partial class Dlg_WF_ExportAscii : Form
  {
    /// <summary>
    /// Folder part, including its trailing backslash when split from a full path, so m_sPath +
    /// m_sFileName rebuilds the full text.
    /// </summary>
    string m_sPath;
    string m_sFileName;
    VELRANEX_pt_type m_CurrentObjectType;
    /// <summary>
    /// Written back to the manager on closing, but only when m_bRefreshBrowser is true.
    /// </summary>
    VELRANEX_pt_type m_SaveCurrentObjectType;
    bool m_bRefreshBrowser;
    /// <summary>
    /// Disposed and set to null in Dispose, so a second dispose skips it.
    /// </summary>
    HN_PermanentDataListItem m_pPermanentDataList= null;
    private HN_Manager m_Manager;

    private System.Windows.Forms.OpenFileDialog DLG_openFileDialog;
    private System.Windows.Forms.Button BT_SearchFile;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel PLN_Options;
    private EvnoroComponents.VelranexComboBox CB_PermanentDataType;
    private System.Windows.Forms.TextBox TBX_FolderFileName;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button BT_Exit;
    private System.Windows.Forms.Button BT_Apply;
    private System.Windows.Forms.ToolTip toolTip1;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// 
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
      // The finally block makes base.Dispose run even if disposing the list or the components
      // throws.
      try
      {
        if (disposing)
        {
          if(m_pPermanentDataList!=null)
          {
            m_pPermanentDataList.Dispose(); 
            m_pPermanentDataList = null;
          }

          if (components != null) 
          {
            components.Dispose();
          }
        }
      }
      finally
      {
        base.Dispose( disposing );
      }
    }

    public string Path
    {
      get
      {
        return m_sPath;
      }
      
    }

    public string FileName
    {
      get
      {
        return m_sFileName;
      }
    }

    public VELRANEX_pt_type CurrentObjectType
    {
      get
      {
        return m_CurrentObjectType;
      }
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WF_ExportAscii));
      this.DLG_openFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.BT_SearchFile = new System.Windows.Forms.Button();
      this.PLN_Options = new System.Windows.Forms.Panel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.BT_Exit = new System.Windows.Forms.Button();
      this.BT_Apply = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.TBX_FolderFileName = new System.Windows.Forms.TextBox();
      this.CB_PermanentDataType = new EvnoroComponents.VelranexComboBox();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.PLN_Options.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // DLG_openFileDialog
      // 
      this.DLG_openFileDialog.FileName = "openFileDialog1";
      // 
      // BT_SearchFile
      // 
      this.BT_SearchFile.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.BT_SearchFile.BackColor = System.Drawing.Color.Transparent;
      this.BT_SearchFile.Image = ((System.Drawing.Image)(resources.GetObject("BT_SearchFile.Image")));
      this.BT_SearchFile.Location = new System.Drawing.Point(488, 48);
      this.BT_SearchFile.Name = "BT_SearchFile";
      this.BT_SearchFile.Size = new System.Drawing.Size(20, 20);
      this.BT_SearchFile.TabIndex = 2;
      this.BT_SearchFile.UseVisualStyleBackColor = false;
      this.BT_SearchFile.Click += new System.EventHandler(this.BT_SearchFile_Click);
      // 
      // PLN_Options
      // 
      this.PLN_Options.Controls.Add(this.panel1);
      this.PLN_Options.Controls.Add(this.label1);
      this.PLN_Options.Controls.Add(this.label2);
      this.PLN_Options.Controls.Add(this.TBX_FolderFileName);
      this.PLN_Options.Controls.Add(this.CB_PermanentDataType);
      this.PLN_Options.Controls.Add(this.BT_SearchFile);
      this.PLN_Options.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PLN_Options.Location = new System.Drawing.Point(0, 0);
      this.PLN_Options.MinimumSize = new System.Drawing.Size(0, 21);
      this.PLN_Options.Name = "PLN_Options";
      this.PLN_Options.Size = new System.Drawing.Size(529, 132);
      this.PLN_Options.TabIndex = 39;
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.SystemColors.Control;
      this.panel1.Controls.Add(this.BT_Exit);
      this.panel1.Controls.Add(this.BT_Apply);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel1.Location = new System.Drawing.Point(0, 97);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(529, 35);
      this.panel1.TabIndex = 16;
      // 
      // BT_Exit
      // 
      this.BT_Exit.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.BT_Exit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BT_Exit.BackColor = System.Drawing.Color.Transparent;
      this.BT_Exit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.BT_Exit.Location = new System.Drawing.Point(448, 5);
      this.BT_Exit.Name = "BT_Exit";
      this.BT_Exit.Size = new System.Drawing.Size(75, 23);
      this.BT_Exit.TabIndex = 1;
      this.BT_Exit.Text = "Exit";
      this.BT_Exit.UseVisualStyleBackColor = false;
      // 
      // BT_Apply
      // 
      this.BT_Apply.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.BT_Apply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BT_Apply.BackColor = System.Drawing.Color.Transparent;
      this.BT_Apply.Location = new System.Drawing.Point(367, 5);
      this.BT_Apply.Name = "BT_Apply";
      this.BT_Apply.Size = new System.Drawing.Size(75, 23);
      this.BT_Apply.TabIndex = 0;
      this.BT_Apply.Text = "Apply";
      this.BT_Apply.UseVisualStyleBackColor = false;
      this.BT_Apply.Click += new System.EventHandler(this.BT_Apply_Click);
      // 
      // label1
      // 
      this.label1.BackColor = System.Drawing.Color.Transparent;
      this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
      this.label1.Location = new System.Drawing.Point(26, 51);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(100, 20);
      this.label1.TabIndex = 15;
      this.label1.Text = "File name:";
      this.label1.Click += new System.EventHandler(this.label1_Click);
      // 
      // label2
      // 
      this.label2.BackColor = System.Drawing.SystemColors.Window;
      this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
      this.label2.Location = new System.Drawing.Point(26, 22);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(100, 21);
      this.label2.TabIndex = 14;
      this.label2.Text = "Data type:";
      // 
      // TBX_FolderFileName
      // 
      this.TBX_FolderFileName.AllowDrop = true;
      this.TBX_FolderFileName.BackColor = System.Drawing.SystemColors.Window;
      this.TBX_FolderFileName.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBX_FolderFileName.Location = new System.Drawing.Point(132, 48);
      this.TBX_FolderFileName.MinimumSize = new System.Drawing.Size(4, 20);
      this.TBX_FolderFileName.Name = "TBX_FolderFileName";
      this.TBX_FolderFileName.Size = new System.Drawing.Size(350, 20);
      this.TBX_FolderFileName.TabIndex = 1;
      this.TBX_FolderFileName.WordWrap = false;
      this.TBX_FolderFileName.TextChanged += new System.EventHandler(this.TBX_FolderFileName_TextChanged);
      // 
      // CB_PermanentDataType
      // 
      this.CB_PermanentDataType.AutoSizeDropDown = true;
      this.CB_PermanentDataType.DisabledBackColor = System.Drawing.SystemColors.Window;
      this.CB_PermanentDataType.DisabledForeColor = System.Drawing.SystemColors.WindowText;
      this.CB_PermanentDataType.DisplayMember = "Text";
      this.CB_PermanentDataType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.CB_PermanentDataType.DropDownHeight = 200;
      this.CB_PermanentDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.CB_PermanentDataType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.CB_PermanentDataType.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
      this.CB_PermanentDataType.FormattingEnabled = true;
      this.CB_PermanentDataType.IntegralHeight = false;
      this.CB_PermanentDataType.IsStandalone = false;
      this.CB_PermanentDataType.ItemHeight = 14;
      this.CB_PermanentDataType.Location = new System.Drawing.Point(132, 22);
      this.CB_PermanentDataType.MaxDropDownItems = 15;
      this.CB_PermanentDataType.Name = "CB_PermanentDataType";
      this.CB_PermanentDataType.Size = new System.Drawing.Size(350, 20);
      this.CB_PermanentDataType.TabIndex = 0;
      this.CB_PermanentDataType.SelectedIndexChanged += new System.EventHandler(this.CB_PermanentDataType_SelectedIndexChanged);
      // 
      // Dlg_WF_ExportAscii
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.ClientSize = new System.Drawing.Size(529, 132);
      this.Controls.Add(this.PLN_Options);
      this.ForeColor = System.Drawing.SystemColors.WindowText;
      this.HelpButton = true;
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(545, 170);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(545, 170);
      this.Name = "Dlg_WF_ExportAscii";
      this.ShowInTaskbar = false;
      this.Text = "Load permanent data";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg_WF_ExportAscii_FormClosing);
      this.Load += new System.EventHandler(this.Dlg_WF_ExportAscii_Load);
      this.Shown += new System.EventHandler(this.Dlg_WF_ExportAscii_Shown);
      this.PLN_Options.ResumeLayout(false);
      this.PLN_Options.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion

    #region Private functions
    private void Translate()
    {
      // The "WF_LOAD_PD" translation is released by the explicit Dispose at the end of this
      // method, while the tooltip translation is released by its using block.
      HN_Translation m_translation = new HN_Translation("WF_LOAD_PD");
      label1.Text = m_translation.InitTranslateTransStatic(label1, 0, "__File name:");
      label2.Text = m_translation.InitTranslateTransStatic(label2, 1, "__Data type");
      BT_Exit.Text = m_translation.TransDefButton(9, "__Exit");
      BT_Apply.Text = m_translation.TransDefButton(6, "__Save");
      using (HN_Translation translation = new HN_Translation("TOOLTIP"))
      {
        this.toolTip1.SetToolTip(this.BT_SearchFile, translation.TransMess(8, "__Select file/folder"));
      }
      m_translation.Dispose();
    }
    #endregion

    #region Events processing
  /// <summary>
  /// Gives Apply the initial focus once the form is visible.
  /// </summary>
  private void Dlg_WF_ExportAscii_Shown(object sender, EventArgs e)
  {
    BT_Apply.Focus();
  }

    private void Dlg_WF_ExportAscii_FormClosing(object sender, FormClosingEventArgs e)
    {
      // The restore runs only when the refresh flag is set; it selects the first tree node of the
      // root group.
      if (m_bRefreshBrowser)
      {
        m_Manager.DataTypeObjectComboIndex = m_SaveCurrentObjectType;
        m_Manager.TreeViewGroup.SelectedNode = m_Manager.RootGroup.TreeNodeList[0];
      }
    }


    private void BT_SearchFile_Click(object sender, EventArgs e)
    {
      HN_Translation m_translation = new HN_Translation("WF_LOAD_PD");
      // Setting the text raises TextChanged, which splits it again into m_sPath and m_sFileName.
      TBX_FolderFileName.Text = m_sPath + m_sFileName;

        int iSearchFile;
        int iLoc;
        String sMyFile;
        String sFilter;
        String sDialogTitle;

        // Initialize the filter and the dialog box.
        sFilter = m_translation.TransStatic(4, "__All files (*.*)") + "|*.*";
        sDialogTitle = m_translation.TransStatic(5, "__Export file");

        DLG_openFileDialog.InitialDirectory = m_sPath;
        if (m_sFileName.Trim() != "")
        {
          DLG_openFileDialog.FileName = m_sFileName; // File name
        }
        else
        {
          DLG_openFileDialog.FileName = "";
        }
        DLG_openFileDialog.Filter = sFilter;
        DLG_openFileDialog.FilterIndex = 1;
        DLG_openFileDialog.Title = sDialogTitle;
        DLG_openFileDialog.RestoreDirectory = true;

        // Lets the user enter a file that does not exist yet, as a new export target requires.
        DLG_openFileDialog.CheckFileExists = false;

        if (DLG_openFileDialog.ShowDialog() != DialogResult.Cancel)
        {
          sMyFile = DLG_openFileDialog.FileName; // full path
          m_sFileName = sMyFile;
          // For example, "C:\data\out.txt" gives iLoc 7, so the path becomes "C:\data\" and the
          // file name becomes "out.txt".
          iLoc = sMyFile.LastIndexOf ("\\");
          if (iLoc >= 0)
          {
              iSearchFile = iLoc + 1 ; // Folder
              m_sPath = m_sFileName.Substring (0, iSearchFile);
              m_sFileName = m_sFileName.Substring (iSearchFile) ; // File name
          }
          else // Only file
          {
              // With no backslash, the whole text is kept as the path and the file name is left
              // empty, so concatenating them still reproduces the text.
              m_sPath = m_sFileName ;
              m_sFileName = "" ;
          }

          // Setting the text raises TextChanged, which repeats the same split and leaves the
          // fields unchanged.
          TBX_FolderFileName.Text = m_sPath  + m_sFileName ;
        }

      BT_Apply.Focus();
      m_translation.Dispose();
    }
    private void TBX_FolderFileName_TextChanged(object sender, EventArgs e)
    {
      int iSearchFile;
      int iLoc;
      String sMyFile;

      // Applies the same last-backslash split as the browse handler on every edit, so the two
      // fields always match the text box.
      sMyFile = TBX_FolderFileName.Text;
      m_sFileName = sMyFile;
      iLoc = sMyFile.LastIndexOf("\\");
      if (iLoc >= 0)
      {
        iSearchFile = iLoc + 1; // Folder
        m_sPath = m_sFileName.Substring(0, iSearchFile);
        m_sFileName = m_sFileName.Substring(iSearchFile); // File name
      }
      else // Only file
      {
        m_sPath = m_sFileName;
        m_sFileName = "";
      }
    }

    private void BT_Apply_Click(object sender, EventArgs e)
    {
      MFCallBack mf;

      // BeginInvoke posts the call to this form's UI thread to run after the current click handler
      // has finished.
      mf = new MFCallBack(BT_Apply_DoClick);
      this.BeginInvoke(mf);
    }
    #endregion

    private void Dlg_WF_ExportAscii_Load(object sender, EventArgs e)
    {

    }

    private void label1_Click(object sender, EventArgs e)
    {

    }


  };
}
