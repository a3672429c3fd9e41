using System;

namespace Velranex
{
    public partial class HN_PieceArticleTemplate: HN_PieceArticleRoot
    {
        // Object class that handles ccsentity (HPieceArticleTemplate) data
        // ------------------------------------------
        unsafe private HP_PieceArticleTemplate* m_pPieceArticleTemplate;
        
        public HN_PieceArticleTemplate(string aCode, string aDescription, VELRANEX_pt_type AType, HN_Manager aManager)
            :base(aCode, aDescription, AType, aManager)
        {
        }


        /// <summary>
        /// CloseVELRANEXObject runs only when disposing. The finally makes base.Dispose run even if
        /// closing throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    CloseVELRANEXObject();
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
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        //rechercher :Delete
        //----------------------------------------------------- -
        // CHD_PieceArticle Method 
        //----------------------------------------------------- -
        //----------------------------------------------------------------- -
        //  Cette fonction Detruit le PieceArticle courant
        //	<-	int	code retour
        public override int Delete()
        {
            return base.Delete();
        }
        // rechercher :CloseObjet
        //----------------------------------------------------------------- -
        //  Cette fonction ferme le pieceArticle courant
        public override void Close()
        {
            CloseVELRANEXObject();
            
            ResetDate();
            
            base.Close();
        }
        //----------------------------------------------------------------- -
        //  Cette fonction cree un nouveau pieceArticle
        //  <-	HControlPanel*	objet ControlPanel
        public override System.Windows.Forms.UserControl New()
        {
            // Always returns null, so no control panel is produced for a template.
            return null;
        }

        public override E_DB_ACCESS OpenAndReadObjectForEdit(/* sans L, en VSTF: bool */ bool viewMode)
        {
            E_DB_ACCESS setReadAccessReturn = E_DB_ACCESS.E_DB_ACCESS_OK;
            // In view mode with up-to-date data, nothing is reopened and OK is returned. Edit mode
            // always reopens with write access.
            if (!viewMode || !UpToDate)
            {
                // Ouverture en mode read / write
                setReadAccessReturn = OpenVELRANEXObjectFromDB(!viewMode);
                if (setReadAccessReturn == E_DB_ACCESS.E_DB_ACCESS_OK)
                {
                    ReadPropertyFromVELRANEXObject();

                    // Edit mode keeps the object open for saving, resets the date and adds a
                    // history entry only when a manager exists.
                    if (!viewMode)
                    {
                        ResetDate();
                        if (m_pManager != null)
                        {
                            AddMfcObjectInHistory();
                        }
                    }
                    else
                    {
                        // View mode closes the object as soon as its data is copied locally, then
                        // calls Update.
                        CloseVELRANEXObject();

                        Update();
                    }
                }
            }

            return setReadAccessReturn;
        }

        // rechercher :InitializeForm
        //----------------------------------------------------------------- -
        //  initialise le plan en relisant  les donnees objets
        public override void InitAndEnableLocalForm(/* sans L, en VSTF: bool */ bool enable)
        {
            // -- Ouvre la fenetre si necessaire 
            InitLocalForm();


            // The cast needs LocalForm to be a Dlg_WU_PieceArticleTabsCtrl, and the getter creates
            // one when missing.
            Dlg_WU_PieceArticleTabsCtrl theForm = (Dlg_WU_PieceArticleTabsCtrl)LocalForm;
            
            if (theForm.Enabled != enable)
                theForm.Enabled = enable;
            
            // Needs a non-null m_pManager. The tab index is restored only in RB tree view mode.
            if (m_pManager.TreeViewMode == E_TREE_VIEW_MODE.TREE_VIEW_MODE_RB_TREE)
            {
                theForm.CurrentTabIndex = m_pManager.CurrentTabIndexPieceArticleDialog;
            }
        }
        
        public override unsafe HP_VelranexPtObject* GetHPObject()
        {
            return (HP_VelranexPtObject*)m_pPieceArticleTemplate;
        }

        public override unsafe void SetHPObject(HP_VelranexPtObject* velranex)
        {
            // Stored unchecked. It must point to an HP_PieceArticleTemplate, since all native
            // accessors reinterpret it.
            m_pPieceArticleTemplate = (HP_PieceArticleTemplate*)velranex;
        }

        public override bool MustUseOriginalHPObject()
        {
            // Note: Normalement les HN_ObjectsAndCollection qui renvoient  true sont toujours 
            // des collections. Les collections ont le meme pointeur externe que leurs elements.
            // Ici par contre, l'element d'une collection est aussi une collection... donc on retombe 
            // sur l'autre cas particulier.
            return true;   // Note: le pointeur de la piece utilise est le meme que le pointeur VELRANEX
                            // a cause des 2 cas particuliers cites plus haut...
        }
        public override unsafe H_MemoryBufferWriter* GenerateMemoryBuffer(/* sans L, en VSTF: bool */ bool useCompare)
        {
            return GenerateNativeMemoryBuffer(useCompare);
        }

        public override unsafe E_DB_ACCESS OpenVELRANEXObjectFromMemory(H_Error* error)
        {
            return OpenNativeVELRANEXObjectFromMemory(error);
        }


        public override E_DB_ACCESS View()
        {
            // The default cursor is restored on both return paths.
            m_pManager.CursorWait();

            if (!UpToDate)
            {
                // Read-only open, skipped entirely when the local data is up to date. The close
                // below still runs.
                E_DB_ACCESS setReadAccessReturn = OpenVELRANEXObjectFromDB(false);
                if (setReadAccessReturn == E_DB_ACCESS.E_DB_ACCESS_OK)
                {
                    ReadPropertyFromVELRANEXObject();
                    
                    Update();
                }
                else
                {
                    m_pManager.CursorDefault();
                    return setReadAccessReturn;
                }
            }
            
            InitLocalForm();
            
            CloseVELRANEXObject();
            
            m_pManager.CursorDefault();
            return E_DB_ACCESS.E_DB_ACCESS_OK;
        }
                
        public override bool /* sans L, en VSTF: bool */ CheckValidityOfDialogInputData()
        {
            bool ibReturn = true;
            // Reads the field so validation never creates a form. Without a form it reports valid.
            if (m_LocalForm != null)
            {
                ibReturn = m_LocalForm.CheckValidityOfDialogInputData();
            }

            return ibReturn;
        }

        /// <summary>
        /// Returns 1 on a Yes answer and -1 otherwise, including when the open fails and
        /// bPassOverDbAccessAndSave is false.
        /// </summary>
        public override unsafe int EditPieceArticleIndependentForm(H_SpecificArticlePiece* /* papSpecificArticle */ pSpecificArticle, /* sans L, en VSTF: bool */ bool  bPassOverDbAccessAndSave)
        {
            int returnValue = -1;
            E_DB_ACCESS setReadAccessReturn = OpenVELRANEXObjectFromDB(true);
            // With bPassOverDbAccessAndSave set, the dialog is shown even if the open failed.
            if (bPassOverDbAccessAndSave || setReadAccessReturn == E_DB_ACCESS.E_DB_ACCESS_OK)
            {

                ReadPropertyFromVELRANEXObject();


                // -- cree fenetre
                Dlg_WF_PieceArticleTabsCtrl theForm = new Dlg_WF_PieceArticleTabsCtrl("ARTICLE");

                Dlg_WU_PieceArticleTabsCtrl theDialog = new Dlg_WU_PieceArticleTabsCtrl(this, m_pManager, pSpecificArticle);

                theDialog.NoOverrideSplitContainerSize = true;
                theForm.AddPieceArticleDlg(theDialog);

                // Controls are filled after ReadPropertyFromVELRANEXObject so they reflect the data
                // just read.
                theDialog.InitControlsFromObject();
                theDialog.EnabledDisabledControls(true);

                if (theForm.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                {
                    // The save to the database happens only when bPassOverDbAccessAndSave is false.
                    if (!bPassOverDbAccessAndSave)
                        SaveVELRANEXObjectToDB();
                    returnValue = 1;
                }

                if (theForm != null) theForm.Dispose();
                if (theDialog != null) theDialog.Dispose();
            }

            return returnValue;
        }

        public override unsafe int GetIpaTemplateVersion()
        {
            // Cast to the root pointer, the layout the shared native version accessor takes.
            return NativeModule.GetIpaTemplateVersion((HP_PieceArticleRoot*)m_pPieceArticleTemplate);
        }

        public override unsafe void SetIpaTemplateVersion(int value)
        {
            NativeModule.SetIpaTemplateVersion((HP_PieceArticleRoot*)m_pPieceArticleTemplate, value);
        }


        public override IDlg_WU_ManagedAncestor LocalForm
        {
            get
            {
                // Created lazily once with 0L and then reused.
                if (m_LocalForm == null)
                    m_LocalForm = new Dlg_WU_PieceArticleTabsCtrl(this, m_pManager, 0L);
                return m_LocalForm;
            }
        }
        public unsafe override HP_PieceArticleRoot* PPieceArticle
        {
            get
            {
                return (HP_PieceArticleRoot*)m_pPieceArticleTemplate;
            }
        }

        public unsafe int GetIpaIdCounter()
        {
            // Unlike the version, the id counter accessor takes the template pointer directly, so
            // it exists only on templates.
            return NativeModule.GetIpaIdCounter(m_pPieceArticleTemplate);
        }

        public unsafe void SetIpaIdCounter(int value)
        {
            NativeModule.SetIpaIdCounter(m_pPieceArticleTemplate, value);
        }
    }
}
