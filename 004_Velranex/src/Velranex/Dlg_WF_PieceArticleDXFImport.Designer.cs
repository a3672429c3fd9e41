#pragma warning disable 1591

namespace Velranex
{
    public partial class Dlg_WF_PieceArticleDXFImport : System.Windows.Forms.Form
	{
        #region Private Fields

        private unsafe HP_PieceArticleRoot* m_pPtPieceArticle;
        private System.Windows.Forms.CheckBox[] m_CheckBoxFile = new System.Windows.Forms.CheckBox[6];
        private System.Windows.Forms.TextBox[] m_TextBoxFile = new System.Windows.Forms.TextBox[6];
        private System.Windows.Forms.Button[] m_ButtonSelectFile =new System.Windows.Forms.Button[6];

        #endregion Private Fields

        #region Protected Methods

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		#endregion Protected Methods

		#region Private Methods

		private void DisposeComponents()
		{
			System.ComponentModel.IContainer container = this.components;
			if (container != null)
			{
				container.Dispose();
			}
		}

        private void InitializePictureBoxes()
        {
            System.Windows.Forms.PictureBox[] pictureBoxes = new System.Windows.Forms.PictureBox[6] 
            { 
              this.pictureBox1, this.pictureBox2, this.pictureBox3, 
              this.pictureBox4, this.pictureBox5, this.pictureBox6
            };

            bool[] existsView = this.ExistsView();
            for(int i=0; i<6; ++i)
            {
                pictureBoxes[i].Visible = existsView[i] ? true : false;
            }
        }

        private void InitializeOpenFileDialog(int i)
        {
            this.m_OpenFileDialog.Filter = this.GetDXFFileFilter();

            this.m_OpenFileDialog.InitialDirectory = this.GetFolder();

            string sFile;
            if (System.IO.File.Exists(this.GetFolder() + "\\" + this.GetFile(i)))
            {
                sFile = this.GetFile(i).Trim();
            }
            else
            {
                sFile = this.GetDefaultFile(i);
            }
            this.m_OpenFileDialog.FileName = sFile;
        }


        private void InitializeFolderBrowserDialog()
        {
            string sFolder;
            if (System.IO.Directory.Exists(this.GetFolder()))
            {
                sFolder = this.GetFolder();
            }
            else
            {
                sFolder = System.Environment.CurrentDirectory;
            }

            this.m_FolderBrowserDialog.SelectedPath = sFolder;
        }

        private unsafe bool[] ExistsView()
        {
            bool[] existsViews = new bool[6]{ false, false, false, false, false, false};
            if(this.m_pPtPieceArticle!=null)
            {
                existsViews[0] = VelranexPiecePathView.GetVelranexFileStateOfView(this.m_pPtPieceArticle->pmkVelranexPiecePathData, 0);
                existsViews[1] = VelranexPiecePathView.GetVelranexFileStateOfView(this.m_pPtPieceArticle->pmkVelranexPiecePathData, 1);
                existsViews[2] = VelranexPiecePathView.GetVelranexFileStateOfView(this.m_pPtPieceArticle->pmkVelranexPiecePathData, 2);
                existsViews[3] = VelranexPiecePathView.GetVelranexFileStateOfView(this.m_pPtPieceArticle->pmkVelranexPiecePathData, 3);
                existsViews[4] = VelranexPiecePathView.GetVelranexFileStateOfView(this.m_pPtPieceArticle->pmkVelranexPiecePathData, 4);
                existsViews[5] = VelranexPiecePathView.GetVelranexFileStateOfView(this.m_pPtPieceArticle->pmkVelranexPiecePathData, 5);
            }
            return existsViews;
        }

        private void CheckAllFiles(bool b)
        {
            this.velranexCheckFront.Checked = b;
            this.velranexCheckBottom.Checked = b;
            this.velranexCheckTop.Checked = b;
            this.velranexCheckRight.Checked = b;
            this.velranexCheckBack.Checked = b;
            this.velranexCheckLeft.Checked = b;
        }


        private void UpdateControls(int i)
        {
            if (this.m_CheckBoxFile[i].Checked)
            {
                this.velranexTextBoxFolder.Enabled = true;

                this.m_TextBoxFile[i].Enabled = true;
                this.m_TextBoxFile[i].Text = this.GetDefaultFile(i);
                this.m_ButtonSelectFile[i].Enabled = true;
            }
            else
            {
                this.m_TextBoxFile[i].Enabled = false;

                this.m_ButtonSelectFile[i].Enabled = false;
            }
        }

        private void SelectFile(int i)
        {
            this.InitializeOpenFileDialog(i);
            System.Windows.Forms.DialogResult dialogResult = this.m_OpenFileDialog.ShowDialog();
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                string sFolder = System.IO.Path.GetDirectoryName(this.m_OpenFileDialog.FileName);
                this.SetFolder(sFolder);
                string sFile = System.IO.Path.GetFileName(this.m_OpenFileDialog.FileName);
                this.SetFile(i, sFile);
            }
        }

        private void SelectFolder()
        {
            this.InitializeFolderBrowserDialog();
            System.Windows.Forms.DialogResult dialogResult = this.m_FolderBrowserDialog.ShowDialog();
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                this.SetFolder(this.m_FolderBrowserDialog.SelectedPath);
            }
        }

        private void SetFolder(string sFolder)
        {
            this.velranexTextBoxFolder.Text = sFolder;
        }

        private void SetFile(int i, string sFile)
        {
            switch (i)
            {
                case 0:
                    this.velranexTextBoxFrontFile.Text = sFile;
                    break;
                case 1:
                    this.velranexTextBoxBackFile.Text = sFile;
                    break;
                case 2:
                    this.velranexTextBoxRightFile.Text = sFile;
                    break;
                case 3:
                    this.velranexTextBoxLeftFile.Text = sFile;
                    break;
                case 4:
                    this.velranexTextBoxTopFile.Text = sFile;
                    break;
                case 5:
                    this.velranexTextBoxBottomFile.Text = sFile;
                    break;
                default:
                    this.velranexTextBoxFrontFile.Text = sFile;
                    break;
            }
        }


        private void SetDefaultFile(int i)
        {
            switch (i)
            {
                case 0:
                    this.velranexTextBoxFrontFile.Text = this.GetDefaultFile(0);
                    break;
                case 1:
                    this.velranexTextBoxBackFile.Text = this.GetDefaultFile(1);
                    break;
                case 2:
                    this.velranexTextBoxRightFile.Text = this.GetDefaultFile(2);
                    break;
                case 3:
                    this.velranexTextBoxLeftFile.Text = this.GetDefaultFile(3);
                    break;
                case 4:
                    this.velranexTextBoxTopFile.Text = this.GetDefaultFile(4);
                    break;
                case 5:
                    this.velranexTextBoxBottomFile.Text = this.GetDefaultFile(5);
                    break;
                default:
                    this.velranexTextBoxFrontFile.Text = this.GetDefaultFile(i);
                    break;
            }
        }


        private void SetFolderFont()
        {
            if (System.IO.Directory.Exists(this.velranexTextBoxFolder.Text))
            {
                this.velranexTextBoxFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            }
            else
            {
                this.velranexTextBoxFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            }
        }

        private bool SetFileFont(System.Windows.Forms.TextBox TextBoxFile)
        {
            if (System.IO.Directory.Exists(this.velranexTextBoxFolder.Text) &&
               System.IO.File.Exists(this.velranexTextBoxFolder.Text + "\\" + TextBoxFile.Text))
            {
                TextBoxFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                return true;
            }
            else
            {
                TextBoxFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                return false;
            }
        }


        private string GetFolder()
        {
            string folder = this.velranexTextBoxFolder.Text;
            if (this.velranexTextBoxFolder.Text.EndsWith("\\"))
            {
                folder = this.velranexTextBoxFolder.Text.Remove(this.velranexTextBoxFolder.Text.Length - 1);
            }

            return folder;
        }

        private string GetFile(int i)
        {
            switch (i)
            {
                case 0: return this.velranexTextBoxFrontFile.Text;
                case 1: return this.velranexTextBoxBackFile.Text;
                case 2: return this.velranexTextBoxRightFile.Text;
                case 3: return this.velranexTextBoxLeftFile.Text;
                case 4: return this.velranexTextBoxTopFile.Text;
                case 5: return this.velranexTextBoxBottomFile.Text;
                default: return this.velranexTextBoxFrontFile.Text;
            }
        }

        private string GetDefaultFile(int i)
        {
            string sExt = ".dxf";

            switch (i)
            {
                case 0: return this.GetDefaultFileName() + this.GetDefaultFileNameExtension(0) + sExt;
                case 1: return this.GetDefaultFileName() + this.GetDefaultFileNameExtension(1) + sExt;
                case 2: return this.GetDefaultFileName() + this.GetDefaultFileNameExtension(2) + sExt;
                case 3: return this.GetDefaultFileName() + this.GetDefaultFileNameExtension(3) + sExt;
                case 4: return this.GetDefaultFileName() + this.GetDefaultFileNameExtension(4) + sExt;
                case 5: return this.GetDefaultFileName() + this.GetDefaultFileNameExtension(5) + sExt;
                default: return this.GetDefaultFileName() + this.GetDefaultFileNameExtension(i) + sExt;
            }
        }

        private string GetDefaultFileNameExtension(int i)
        {
            switch (i)
            {
                case 0: return "_Fnt";
                case 1: return "_Bck";
                case 2: return "_Rgt";
                case 3: return "_Lft";
                case 4: return "_Top";
                case 5: return "_Btm";
                default: return "_Fnt";
            }
        }


        private string GetMessageFileNotFound()
        {
            string message = "__File not found!";

            HN_Translation hN_Translation;
            hN_Translation = new HN_Translation("CIL_MSG");
            if (hN_Translation != null)
            {
                message = hN_Translation.TransStatic(104, "__File not found!");
                hN_Translation.Dispose();
            }

            return message;
        }

        private string GetDXFFileFilter()
        {
            string sFilter = "Dxf-files (*.dxf)|*.dxf|All files (*.*)|*.*";

            HN_Translation hN_Translation = new HN_Translation("CFGDATEI");
            if (hN_Translation != null)
            {
                sFilter = hN_Translation.TransStatic(20, "Dxf-files")
                          + " (*.dxf)|*.dxf|"
                          + hN_Translation.TransStatic(17, "All files")
                          + " (*.*)|*.*";

                hN_Translation.Dispose();
            }

            return sFilter;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WF_PieceArticleDXFImport));
            this.velranexButtonOK = new System.Windows.Forms.Button();
            this.velranexButtonCancel = new System.Windows.Forms.Button();
            this.velranexButtonCheckEMall = new System.Windows.Forms.Button();
            this.velranexCheckFront = new System.Windows.Forms.CheckBox();
            this.velranexCheckBottom = new System.Windows.Forms.CheckBox();
            this.velranexCheckTop = new System.Windows.Forms.CheckBox();
            this.velranexCheckLeft = new System.Windows.Forms.CheckBox();
            this.velranexCheckRight = new System.Windows.Forms.CheckBox();
            this.velranexCheckBack = new System.Windows.Forms.CheckBox();
            this.velranexTextBoxFolder = new System.Windows.Forms.TextBox();
            this.velranexTextBoxFrontFile = new System.Windows.Forms.TextBox();
            this.velranexTextBoxBottomFile = new System.Windows.Forms.TextBox();
            this.velranexTextBoxTopFile = new System.Windows.Forms.TextBox();
            this.velranexTextBoxLeftFile = new System.Windows.Forms.TextBox();
            this.velranexTextBoxRightFile = new System.Windows.Forms.TextBox();
            this.velranexTextBoxBackFile = new System.Windows.Forms.TextBox();
            this.velranexButtonFolder = new System.Windows.Forms.Button();
            this.velranexButtonCheckEMOut = new System.Windows.Forms.Button();
            this.PLN_Options = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupPanel1 = new System.Windows.Forms.GroupBox();
            this.velranexButtonBottom = new System.Windows.Forms.Button();
            this.velranexButtonTop = new System.Windows.Forms.Button();
            this.velranexButtonLeft = new System.Windows.Forms.Button();
            this.velranexButtonRight = new System.Windows.Forms.Button();
            this.velranexButtonBack = new System.Windows.Forms.Button();
            this.velranexButtonFront = new System.Windows.Forms.Button();
            this.LabelFolder = new System.Windows.Forms.Label();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.PLN_Options.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // velranexButtonOK
            // 
            this.velranexButtonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtonOK.BackColor = System.Drawing.Color.Transparent;
            this.velranexButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.velranexButtonOK.Location = new System.Drawing.Point(402, 6);
            this.velranexButtonOK.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexButtonOK.Name = "velranexButtonOK";
            this.velranexButtonOK.Size = new System.Drawing.Size(75, 23);
            this.velranexButtonOK.TabIndex = 2;
            this.velranexButtonOK.Text = "OK";
            this.velranexButtonOK.UseVisualStyleBackColor = false;
            this.velranexButtonOK.Click += new System.EventHandler(this.velranexButtonOK_Click);
            // 
            // velranexButtonCancel
            // 
            this.velranexButtonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtonCancel.BackColor = System.Drawing.Color.Transparent;
            this.velranexButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.velranexButtonCancel.Location = new System.Drawing.Point(483, 6);
            this.velranexButtonCancel.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexButtonCancel.Name = "velranexButtonCancel";
            this.velranexButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.velranexButtonCancel.TabIndex = 3;
            this.velranexButtonCancel.Text = "Cancel";
            this.velranexButtonCancel.UseVisualStyleBackColor = false;
            this.velranexButtonCancel.Click += new System.EventHandler(this.velranexButtonCancel_Click);
            // 
            // velranexButtonCheckEMall
            // 
            this.velranexButtonCheckEMall.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtonCheckEMall.BackColor = System.Drawing.Color.Transparent;
            this.velranexButtonCheckEMall.Image = ((System.Drawing.Image)(resources.GetObject("velranexButtonCheckEMall.Image")));
            this.velranexButtonCheckEMall.Location = new System.Drawing.Point(7, 43);
            this.velranexButtonCheckEMall.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexButtonCheckEMall.Name = "velranexButtonCheckEMall";
            this.velranexButtonCheckEMall.Size = new System.Drawing.Size(20, 20);
            this.velranexButtonCheckEMall.TabIndex = 4;
            this.velranexButtonCheckEMall.UseVisualStyleBackColor = false;
            this.velranexButtonCheckEMall.Click += new System.EventHandler(this.velranexButtonCheckEMall_Click);
            // 
            // velranexCheckFront
            // 
            this.velranexCheckFront.AutoSize = true;
            this.velranexCheckFront.BackColor = System.Drawing.Color.Transparent;
            this.velranexCheckFront.Location = new System.Drawing.Point(6, 74);
            this.velranexCheckFront.MaximumSize = new System.Drawing.Size(0, 20);
            this.velranexCheckFront.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexCheckFront.Name = "velranexCheckFront";
            this.velranexCheckFront.Size = new System.Drawing.Size(62, 20);
            this.velranexCheckFront.TabIndex = 6;
            this.velranexCheckFront.Text = "__Front";
            this.velranexCheckFront.UseVisualStyleBackColor = false;
            this.velranexCheckFront.CheckedChanged += new System.EventHandler(this.velranexCheckFront_Click);
            // 
            // velranexCheckBottom
            // 
            this.velranexCheckBottom.AutoSize = true;
            this.velranexCheckBottom.BackColor = System.Drawing.Color.Transparent;
            this.velranexCheckBottom.Location = new System.Drawing.Point(6, 239);
            this.velranexCheckBottom.MaximumSize = new System.Drawing.Size(0, 20);
            this.velranexCheckBottom.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexCheckBottom.Name = "velranexCheckBottom";
            this.velranexCheckBottom.Size = new System.Drawing.Size(71, 20);
            this.velranexCheckBottom.TabIndex = 7;
            this.velranexCheckBottom.Text = "__Bottom";
            this.velranexCheckBottom.UseVisualStyleBackColor = false;
            this.velranexCheckBottom.CheckedChanged += new System.EventHandler(this.velranexCheckBottom_Click);
            // 
            // velranexCheckTop
            // 
            this.velranexCheckTop.AutoSize = true;
            this.velranexCheckTop.BackColor = System.Drawing.Color.Transparent;
            this.velranexCheckTop.Location = new System.Drawing.Point(6, 206);
            this.velranexCheckTop.MaximumSize = new System.Drawing.Size(0, 20);
            this.velranexCheckTop.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexCheckTop.Name = "velranexCheckTop";
            this.velranexCheckTop.Size = new System.Drawing.Size(57, 20);
            this.velranexCheckTop.TabIndex = 8;
            this.velranexCheckTop.Text = "__Top";
            this.velranexCheckTop.UseVisualStyleBackColor = false;
            this.velranexCheckTop.CheckedChanged += new System.EventHandler(this.velranexCheckTop_Click);
            // 
            // velranexCheckLeft
            // 
            this.velranexCheckLeft.AutoSize = true;
            this.velranexCheckLeft.BackColor = System.Drawing.Color.Transparent;
            this.velranexCheckLeft.Location = new System.Drawing.Point(6, 173);
            this.velranexCheckLeft.MaximumSize = new System.Drawing.Size(0, 20);
            this.velranexCheckLeft.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexCheckLeft.Name = "velranexCheckLeft";
            this.velranexCheckLeft.Size = new System.Drawing.Size(56, 20);
            this.velranexCheckLeft.TabIndex = 9;
            this.velranexCheckLeft.Text = "__Left";
            this.velranexCheckLeft.UseVisualStyleBackColor = false;
            this.velranexCheckLeft.CheckedChanged += new System.EventHandler(this.velranexCheckLeft_Click);
            // 
            // velranexCheckRight
            // 
            this.velranexCheckRight.AutoSize = true;
            this.velranexCheckRight.BackColor = System.Drawing.Color.Transparent;
            this.velranexCheckRight.Location = new System.Drawing.Point(6, 140);
            this.velranexCheckRight.MaximumSize = new System.Drawing.Size(0, 20);
            this.velranexCheckRight.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexCheckRight.Name = "velranexCheckRight";
            this.velranexCheckRight.Size = new System.Drawing.Size(63, 20);
            this.velranexCheckRight.TabIndex = 10;
            this.velranexCheckRight.Text = "__Right";
            this.velranexCheckRight.UseVisualStyleBackColor = false;
            this.velranexCheckRight.CheckedChanged += new System.EventHandler(this.velranexCheckRight_Click);
            // 
            // velranexCheckBack
            // 
            this.velranexCheckBack.AutoSize = true;
            this.velranexCheckBack.BackColor = System.Drawing.Color.Transparent;
            this.velranexCheckBack.Location = new System.Drawing.Point(6, 107);
            this.velranexCheckBack.MaximumSize = new System.Drawing.Size(0, 20);
            this.velranexCheckBack.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexCheckBack.Name = "velranexCheckBack";
            this.velranexCheckBack.Size = new System.Drawing.Size(63, 20);
            this.velranexCheckBack.TabIndex = 11;
            this.velranexCheckBack.Text = "__Back";
            this.velranexCheckBack.UseVisualStyleBackColor = false;
            this.velranexCheckBack.CheckedChanged += new System.EventHandler(this.velranexCheckBack_Click);
            // 
            // velranexTextBoxFolder
            // 
            this.velranexTextBoxFolder.BackColor = System.Drawing.SystemColors.Window;
            this.velranexTextBoxFolder.Enabled = false;
            this.velranexTextBoxFolder.ForeColor = System.Drawing.SystemColors.WindowText;
            this.velranexTextBoxFolder.Location = new System.Drawing.Point(130, 10);
            this.velranexTextBoxFolder.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexTextBoxFolder.Name = "velranexTextBoxFolder";
            this.velranexTextBoxFolder.Size = new System.Drawing.Size(345, 20);
            this.velranexTextBoxFolder.TabIndex = 12;
            this.velranexTextBoxFolder.WordWrap = false;
            this.velranexTextBoxFolder.TextChanged += new System.EventHandler(this.velranexTextBoxPath_TextChanged);
            // 
            // velranexTextBoxFrontFile
            // 
            this.velranexTextBoxFrontFile.BackColor = System.Drawing.SystemColors.Window;
            this.velranexTextBoxFrontFile.Enabled = false;
            this.velranexTextBoxFrontFile.ForeColor = System.Drawing.SystemColors.WindowText;
            this.velranexTextBoxFrontFile.Location = new System.Drawing.Point(130, 73);
            this.velranexTextBoxFrontFile.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexTextBoxFrontFile.Name = "velranexTextBoxFrontFile";
            this.velranexTextBoxFrontFile.Size = new System.Drawing.Size(345, 20);
            this.velranexTextBoxFrontFile.TabIndex = 18;
            this.velranexTextBoxFrontFile.WordWrap = false;
            this.velranexTextBoxFrontFile.TextChanged += new System.EventHandler(this.velranexTextBoxFrontFile_TextChanged);
            // 
            // velranexTextBoxBottomFile
            // 
            this.velranexTextBoxBottomFile.BackColor = System.Drawing.SystemColors.Window;
            this.velranexTextBoxBottomFile.Enabled = false;
            this.velranexTextBoxBottomFile.ForeColor = System.Drawing.SystemColors.WindowText;
            this.velranexTextBoxBottomFile.Location = new System.Drawing.Point(130, 238);
            this.velranexTextBoxBottomFile.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexTextBoxBottomFile.Name = "velranexTextBoxBottomFile";
            this.velranexTextBoxBottomFile.Size = new System.Drawing.Size(345, 20);
            this.velranexTextBoxBottomFile.TabIndex = 19;
            this.velranexTextBoxBottomFile.WordWrap = false;
            this.velranexTextBoxBottomFile.TextChanged += new System.EventHandler(this.velranexTextBoxBottomFile_TextChanged);
            // 
            // velranexTextBoxTopFile
            // 
            this.velranexTextBoxTopFile.BackColor = System.Drawing.SystemColors.Window;
            this.velranexTextBoxTopFile.Enabled = false;
            this.velranexTextBoxTopFile.ForeColor = System.Drawing.SystemColors.WindowText;
            this.velranexTextBoxTopFile.Location = new System.Drawing.Point(130, 205);
            this.velranexTextBoxTopFile.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexTextBoxTopFile.Name = "velranexTextBoxTopFile";
            this.velranexTextBoxTopFile.Size = new System.Drawing.Size(345, 20);
            this.velranexTextBoxTopFile.TabIndex = 20;
            this.velranexTextBoxTopFile.WordWrap = false;
            this.velranexTextBoxTopFile.TextChanged += new System.EventHandler(this.velranexTextBoxTopFile_TextChanged);
            // 
            // velranexTextBoxLeftFile
            // 
            this.velranexTextBoxLeftFile.BackColor = System.Drawing.SystemColors.Window;
            this.velranexTextBoxLeftFile.Enabled = false;
            this.velranexTextBoxLeftFile.ForeColor = System.Drawing.SystemColors.WindowText;
            this.velranexTextBoxLeftFile.Location = new System.Drawing.Point(130, 173);
            this.velranexTextBoxLeftFile.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexTextBoxLeftFile.Name = "velranexTextBoxLeftFile";
            this.velranexTextBoxLeftFile.Size = new System.Drawing.Size(345, 20);
            this.velranexTextBoxLeftFile.TabIndex = 21;
            this.velranexTextBoxLeftFile.WordWrap = false;
            this.velranexTextBoxLeftFile.TextChanged += new System.EventHandler(this.velranexTextBoxLeftFile_TextChanged);
            // 
            // velranexTextBoxRightFile
            // 
            this.velranexTextBoxRightFile.BackColor = System.Drawing.SystemColors.Window;
            this.velranexTextBoxRightFile.Enabled = false;
            this.velranexTextBoxRightFile.ForeColor = System.Drawing.SystemColors.WindowText;
            this.velranexTextBoxRightFile.Location = new System.Drawing.Point(130, 139);
            this.velranexTextBoxRightFile.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexTextBoxRightFile.Name = "velranexTextBoxRightFile";
            this.velranexTextBoxRightFile.Size = new System.Drawing.Size(345, 20);
            this.velranexTextBoxRightFile.TabIndex = 22;
            this.velranexTextBoxRightFile.WordWrap = false;
            this.velranexTextBoxRightFile.TextChanged += new System.EventHandler(this.velranexTextBoxRightFile_TextChanged);
            // 
            // velranexTextBoxBackFile
            // 
            this.velranexTextBoxBackFile.BackColor = System.Drawing.SystemColors.Window;
            this.velranexTextBoxBackFile.Enabled = false;
            this.velranexTextBoxBackFile.ForeColor = System.Drawing.SystemColors.WindowText;
            this.velranexTextBoxBackFile.Location = new System.Drawing.Point(130, 106);
            this.velranexTextBoxBackFile.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexTextBoxBackFile.Name = "velranexTextBoxBackFile";
            this.velranexTextBoxBackFile.Size = new System.Drawing.Size(345, 20);
            this.velranexTextBoxBackFile.TabIndex = 23;
            this.velranexTextBoxBackFile.WordWrap = false;
            this.velranexTextBoxBackFile.TextChanged += new System.EventHandler(this.velranexTextBoxBackFile_TextChanged);
            // 
            // velranexButtonFolder
            // 
            this.velranexButtonFolder.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtonFolder.BackColor = System.Drawing.Color.Transparent;
            this.velranexButtonFolder.Image = ((System.Drawing.Image)(resources.GetObject("velranexButtonFolder.Image")));
            this.velranexButtonFolder.Location = new System.Drawing.Point(483, 10);
            this.velranexButtonFolder.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexButtonFolder.Name = "velranexButtonFolder";
            this.velranexButtonFolder.Size = new System.Drawing.Size(20, 20);
            this.velranexButtonFolder.TabIndex = 24;
            this.velranexButtonFolder.Text = "VelranexButtonFolder";
            this.velranexButtonFolder.UseVisualStyleBackColor = false;
            this.velranexButtonFolder.Click += new System.EventHandler(this.velranexButtonFolder_Click);
            // 
            // velranexButtonCheckEMOut
            // 
            this.velranexButtonCheckEMOut.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtonCheckEMOut.BackColor = System.Drawing.Color.Transparent;
            this.velranexButtonCheckEMOut.Image = ((System.Drawing.Image)(resources.GetObject("velranexButtonCheckEMOut.Image")));
            this.velranexButtonCheckEMOut.Location = new System.Drawing.Point(35, 43);
            this.velranexButtonCheckEMOut.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexButtonCheckEMOut.Name = "velranexButtonCheckEMOut";
            this.velranexButtonCheckEMOut.Size = new System.Drawing.Size(20, 20);
            this.velranexButtonCheckEMOut.TabIndex = 30;
            this.velranexButtonCheckEMOut.UseVisualStyleBackColor = false;
            this.velranexButtonCheckEMOut.Click += new System.EventHandler(this.velranexButtonCheckEMOut_Click);
            // 
            // PLN_Options
            // 
            this.PLN_Options.Controls.Add(this.panel1);
            this.PLN_Options.Controls.Add(this.groupPanel1);
            this.PLN_Options.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PLN_Options.Location = new System.Drawing.Point(0, 0);
            this.PLN_Options.MinimumSize = new System.Drawing.Size(0, 21);
            this.PLN_Options.Name = "PLN_Options";
            this.PLN_Options.Size = new System.Drawing.Size(570, 332);
            this.PLN_Options.TabIndex = 40;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.velranexButtonOK);
            this.panel1.Controls.Add(this.velranexButtonCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 297);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(570, 35);
            this.panel1.TabIndex = 56;
            // 
            // groupPanel1
            // 
            this.groupPanel1.Controls.Add(this.velranexButtonBottom);
            this.groupPanel1.Controls.Add(this.velranexButtonTop);
            this.groupPanel1.Controls.Add(this.velranexButtonLeft);
            this.groupPanel1.Controls.Add(this.velranexButtonRight);
            this.groupPanel1.Controls.Add(this.velranexButtonBack);
            this.groupPanel1.Controls.Add(this.velranexButtonFront);
            this.groupPanel1.Controls.Add(this.LabelFolder);
            this.groupPanel1.Controls.Add(this.pictureBox6);
            this.groupPanel1.Controls.Add(this.pictureBox5);
            this.groupPanel1.Controls.Add(this.pictureBox4);
            this.groupPanel1.Controls.Add(this.pictureBox3);
            this.groupPanel1.Controls.Add(this.pictureBox2);
            this.groupPanel1.Controls.Add(this.pictureBox1);
            this.groupPanel1.Controls.Add(this.velranexButtonCheckEMOut);
            this.groupPanel1.Controls.Add(this.velranexButtonCheckEMall);
            this.groupPanel1.Controls.Add(this.velranexCheckBack);
            this.groupPanel1.Controls.Add(this.velranexTextBoxFolder);
            this.groupPanel1.Controls.Add(this.velranexCheckRight);
            this.groupPanel1.Controls.Add(this.velranexCheckLeft);
            this.groupPanel1.Controls.Add(this.velranexCheckTop);
            this.groupPanel1.Controls.Add(this.velranexCheckBottom);
            this.groupPanel1.Controls.Add(this.velranexCheckFront);
            this.groupPanel1.Controls.Add(this.velranexTextBoxFrontFile);
            this.groupPanel1.Controls.Add(this.velranexTextBoxBottomFile);
            this.groupPanel1.Controls.Add(this.velranexTextBoxTopFile);
            this.groupPanel1.Controls.Add(this.velranexTextBoxLeftFile);
            this.groupPanel1.Controls.Add(this.velranexTextBoxRightFile);
            this.groupPanel1.Controls.Add(this.velranexTextBoxBackFile);
            this.groupPanel1.Controls.Add(this.velranexButtonFolder);
            this.groupPanel1.Location = new System.Drawing.Point(10, 11);
            this.groupPanel1.Name = "groupPanel1";
            this.groupPanel1.Size = new System.Drawing.Size(548, 278);
            this.groupPanel1.TabIndex = 55;
            this.groupPanel1.TabStop = false;
            // 
            // velranexButtonBottom
            // 
            this.velranexButtonBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtonBottom.BackColor = System.Drawing.Color.Transparent;
            this.velranexButtonBottom.Enabled = false;
            this.velranexButtonBottom.Image = ((System.Drawing.Image)(resources.GetObject("velranexButtonBottom.Image")));
            this.velranexButtonBottom.Location = new System.Drawing.Point(509, 238);
            this.velranexButtonBottom.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexButtonBottom.Name = "velranexButtonBottom";
            this.velranexButtonBottom.Size = new System.Drawing.Size(20, 20);
            this.velranexButtonBottom.TabIndex = 43;
            this.velranexButtonBottom.Text = "VelranexButtonBottom";
            this.velranexButtonBottom.UseVisualStyleBackColor = false;
            this.velranexButtonBottom.Click += new System.EventHandler(this.velranexButtonBottom_Click);
            // 
            // velranexButtonTop
            // 
            this.velranexButtonTop.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtonTop.BackColor = System.Drawing.Color.Transparent;
            this.velranexButtonTop.Enabled = false;
            this.velranexButtonTop.Image = ((System.Drawing.Image)(resources.GetObject("velranexButtonTop.Image")));
            this.velranexButtonTop.Location = new System.Drawing.Point(509, 206);
            this.velranexButtonTop.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexButtonTop.Name = "velranexButtonTop";
            this.velranexButtonTop.Size = new System.Drawing.Size(20, 20);
            this.velranexButtonTop.TabIndex = 42;
            this.velranexButtonTop.Text = "VelranexButtonTop";
            this.velranexButtonTop.UseVisualStyleBackColor = false;
            this.velranexButtonTop.Click += new System.EventHandler(this.velranexButtonTop_Click);
            // 
            // velranexButtonLeft
            // 
            this.velranexButtonLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtonLeft.BackColor = System.Drawing.Color.Transparent;
            this.velranexButtonLeft.Enabled = false;
            this.velranexButtonLeft.Image = ((System.Drawing.Image)(resources.GetObject("velranexButtonLeft.Image")));
            this.velranexButtonLeft.Location = new System.Drawing.Point(509, 173);
            this.velranexButtonLeft.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexButtonLeft.Name = "velranexButtonLeft";
            this.velranexButtonLeft.Size = new System.Drawing.Size(20, 20);
            this.velranexButtonLeft.TabIndex = 41;
            this.velranexButtonLeft.Text = "VelranexButtonLeft";
            this.velranexButtonLeft.UseVisualStyleBackColor = false;
            this.velranexButtonLeft.Click += new System.EventHandler(this.velranexButtonLeft_Click);
            // 
            // velranexButtonRight
            // 
            this.velranexButtonRight.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtonRight.BackColor = System.Drawing.Color.Transparent;
            this.velranexButtonRight.Enabled = false;
            this.velranexButtonRight.Image = ((System.Drawing.Image)(resources.GetObject("velranexButtonRight.Image")));
            this.velranexButtonRight.Location = new System.Drawing.Point(509, 140);
            this.velranexButtonRight.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexButtonRight.Name = "velranexButtonRight";
            this.velranexButtonRight.Size = new System.Drawing.Size(20, 20);
            this.velranexButtonRight.TabIndex = 40;
            this.velranexButtonRight.Text = "VelranexButtonRight";
            this.velranexButtonRight.UseVisualStyleBackColor = false;
            this.velranexButtonRight.Click += new System.EventHandler(this.velranexButtonRight_Click);
            // 
            // velranexButtonBack
            // 
            this.velranexButtonBack.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtonBack.BackColor = System.Drawing.Color.Transparent;
            this.velranexButtonBack.Enabled = false;
            this.velranexButtonBack.Image = ((System.Drawing.Image)(resources.GetObject("velranexButtonBack.Image")));
            this.velranexButtonBack.Location = new System.Drawing.Point(509, 106);
            this.velranexButtonBack.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexButtonBack.Name = "velranexButtonBack";
            this.velranexButtonBack.Size = new System.Drawing.Size(20, 20);
            this.velranexButtonBack.TabIndex = 39;
            this.velranexButtonBack.Text = "VelranexButtonBack";
            this.velranexButtonBack.UseVisualStyleBackColor = false;
            this.velranexButtonBack.Click += new System.EventHandler(this.velranexButtonBack_Click);
            // 
            // velranexButtonFront
            // 
            this.velranexButtonFront.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtonFront.BackColor = System.Drawing.Color.Transparent;
            this.velranexButtonFront.Enabled = false;
            this.velranexButtonFront.Image = ((System.Drawing.Image)(resources.GetObject("velranexButtonFront.Image")));
            this.velranexButtonFront.Location = new System.Drawing.Point(509, 73);
            this.velranexButtonFront.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexButtonFront.Name = "velranexButtonFront";
            this.velranexButtonFront.Size = new System.Drawing.Size(20, 20);
            this.velranexButtonFront.TabIndex = 38;
            this.velranexButtonFront.Text = "VelranexButtonFront";
            this.velranexButtonFront.UseVisualStyleBackColor = false;
            this.velranexButtonFront.Click += new System.EventHandler(this.velranexButtonFront_Click);
            // 
            // LabelFolder
            // 
            this.LabelFolder.Location = new System.Drawing.Point(7, 13);
            this.LabelFolder.Name = "LabelFolder";
            this.LabelFolder.Size = new System.Drawing.Size(119, 15);
            this.LabelFolder.TabIndex = 37;
            this.LabelFolder.Text = "__Folder:";
            // 
            // pictureBox6
            // 
            this.pictureBox6.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox6.Image")));
            this.pictureBox6.Location = new System.Drawing.Point(483, 238);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(20, 20);
            this.pictureBox6.TabIndex = 36;
            this.pictureBox6.TabStop = false;
            this.pictureBox6.Visible = false;
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
            this.pictureBox5.Location = new System.Drawing.Point(483, 205);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(20, 20);
            this.pictureBox5.TabIndex = 35;
            this.pictureBox5.TabStop = false;
            this.pictureBox5.Visible = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new System.Drawing.Point(483, 173);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(20, 20);
            this.pictureBox4.TabIndex = 34;
            this.pictureBox4.TabStop = false;
            this.pictureBox4.Visible = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(483, 140);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(20, 20);
            this.pictureBox3.TabIndex = 33;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Visible = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(483, 107);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(20, 20);
            this.pictureBox2.TabIndex = 32;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(483, 74);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.TabIndex = 31;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // Dlg_WF_PieceArticleDXFImport
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(570, 332);
            this.Controls.Add(this.PLN_Options);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Dlg_WF_PieceArticleDXFImport";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg_WF_PieceArticleDXFImport_FormClosing);
            this.Load += new System.EventHandler(this.Dlg_WF_PieceArticleDXFImport_Load);
            this.PLN_Options.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupPanel1.ResumeLayout(false);
            this.groupPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        private void velranexButtonFolder_Click(object sender, System.EventArgs e)
        {
            this.SelectFolder();
        }

        private void velranexTextBoxPath_TextChanged(object sender, System.EventArgs e)
        {
            this.SetFolderFont();
        }

        private void velranexButtonCheckEMall_Click(object sender, System.EventArgs e)
        {
            this.CheckAllFiles(true);
        }

        private void velranexButtonCheckEMOut_Click(object sender, System.EventArgs e)
        {
            this.CheckAllFiles(false);
        }


        private void velranexCheckFront_Click(object sender, System.EventArgs e)
        {
            this.UpdateControls(0);
        }

        private void velranexCheckBack_Click(object sender, System.EventArgs e)
        {
            this.UpdateControls(1);
        }

        private void velranexCheckRight_Click(object sender, System.EventArgs e)
        {
            this.UpdateControls(2);
        }

        private void velranexCheckLeft_Click(object sender, System.EventArgs e)
        {
            this.UpdateControls(3);
        }

        private void velranexCheckTop_Click(object sender, System.EventArgs e)
        {
            this.UpdateControls(4);
        }

        private void velranexCheckBottom_Click(object sender, System.EventArgs e)
        {
            this.UpdateControls(5);
        }


        private void velranexTextBoxFrontFile_TextChanged(object sender, System.EventArgs e)
        {
            this.SetFileFont(this.velranexTextBoxFrontFile);
        }

        private void velranexTextBoxBottomFile_TextChanged(object sender, System.EventArgs e)
        {
            this.SetFileFont(this.velranexTextBoxBottomFile);
        }

        private void velranexTextBoxTopFile_TextChanged(object sender, System.EventArgs e)
        {
            this.SetFileFont(this.velranexTextBoxTopFile);
        }

        private void velranexTextBoxLeftFile_TextChanged(object sender, System.EventArgs e)
        {
            this.SetFileFont(this.velranexTextBoxLeftFile);
        }

        private void velranexTextBoxRightFile_TextChanged(object sender, System.EventArgs e)
        {
            this.SetFileFont(this.velranexTextBoxRightFile);
        }

        private void velranexTextBoxBackFile_TextChanged(object sender, System.EventArgs e)
        {
            this.SetFileFont(this.velranexTextBoxBackFile);
        }


        private void velranexButtonFront_Click(object sender, System.EventArgs e)
        {
            this.SelectFile(0);
        }

        private void velranexButtonBack_Click(object sender, System.EventArgs e)
        {
            this.SelectFile(1);
        }

        private void velranexButtonRight_Click(object sender, System.EventArgs e)
        {
            this.SelectFile(2);
        }

        private void velranexButtonLeft_Click(object sender, System.EventArgs e)
        {
            this.SelectFile(3);
        }

        private void velranexButtonTop_Click(object sender, System.EventArgs e)
        {
            this.SelectFile(4);
        }

        private void velranexButtonBottom_Click(object sender, System.EventArgs e)
        {
            this.SelectFile(5);
        }

        private void velranexButtonCancel_Click(object sender, System.EventArgs e)
        {
            this.m_ExitWithCancel = true;
            this.Close();
        }

        private void Dlg_WF_PieceArticleDXFImport_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (!this.m_ExitWithCancel && this.m_iOutputState > 0)
            {
                e.Cancel = true;
            }
        }


        #endregion Private Methods

        #region Private Fields

        private int m_iOutputState;
		private bool m_ExitWithCancel;
		private System.Windows.Forms.Panel PLN_Options;
		private System.Windows.Forms.GroupBox groupPanel1;
		private System.Windows.Forms.Label LabelFolder;
		private System.Windows.Forms.TextBox velranexTextBoxFolder;
		private System.Windows.Forms.Button velranexButtonFolder;
        private System.Windows.Forms.CheckBox velranexCheckFront;
		private System.Windows.Forms.CheckBox velranexCheckBack;
		private System.Windows.Forms.CheckBox velranexCheckRight;
		private System.Windows.Forms.CheckBox velranexCheckLeft;
		private System.Windows.Forms.CheckBox velranexCheckTop;
		private System.Windows.Forms.CheckBox velranexCheckBottom;
		private System.Windows.Forms.TextBox velranexTextBoxFrontFile;
		private System.Windows.Forms.TextBox velranexTextBoxBackFile;
		private System.Windows.Forms.TextBox velranexTextBoxRightFile;
		private System.Windows.Forms.TextBox velranexTextBoxLeftFile;
		private System.Windows.Forms.TextBox velranexTextBoxTopFile;
		private System.Windows.Forms.TextBox velranexTextBoxBottomFile;

		private System.Windows.Forms.OpenFileDialog m_OpenFileDialog;
		private System.Windows.Forms.FolderBrowserDialog m_FolderBrowserDialog;

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.PictureBox pictureBox5;
		private System.Windows.Forms.PictureBox pictureBox6;
		private System.Windows.Forms.Button velranexButtonFront;
		private System.Windows.Forms.Button velranexButtonBack;
		private System.Windows.Forms.Button velranexButtonRight;
		private System.Windows.Forms.Button velranexButtonLeft;
		private System.Windows.Forms.Button velranexButtonTop;
		private System.Windows.Forms.Button velranexButtonBottom;
		private System.Windows.Forms.Button velranexButtonOK;
		private System.Windows.Forms.Button velranexButtonCancel;
		private System.Windows.Forms.Button velranexButtonCheckEMall;
		private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button velranexButtonCheckEMOut;
		private System.ComponentModel.IContainer components;

		#endregion Private Fields
	}
}
#pragma warning restore 1591
