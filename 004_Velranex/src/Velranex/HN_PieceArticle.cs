using System;

namespace Velranex
{
    public partial class HN_PieceArticle: HN_PieceArticleRoot
    {
        // Object class that handles ccsentity (HPieceArticle) data
        // ------------------------------------------
        unsafe private HP_PieceArticle* m_pPieceArticle;
        

        public HN_PieceArticle(string /* sans L, en VSTF: const wchar_t* */ aCode, string /* sans L, en VSTF: const wchar_t* */ aDescription, VELRANEX_pt_type AType, HN_Manager aManager)
            :base(aCode, aDescription, AType, aManager)
        {
        }

        /// <summary>
        /// CloseVELRANEXObject runs only when disposing. The finally makes base.Dispose run even if
        /// closing the native object throws.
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
                // On the finalizer path the native object is left alone and only the base cleanup
                // runs.
                try
                {
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        
        //----------------------------------------------------- -
        // CHD_PieceArticle Method 
        //----------------------------------------------------- -
        //----------------------------------------------------------------- -
        //  Cette fonction Detruit le PieceArticle courant
        public override int Delete()
        {
            return base.Delete();
        }
        // rechercher :CloseObjet
        //----------------------------------------------------------------- -
        //  Cette fonction ferme le pieceArticle courant
        public override void Close()
        {
            // The native object is closed and the date reset before the base close runs.
            CloseVELRANEXObject();
            
            ResetDate();
            
            base.Close();
        }
        //----------------------------------------------------------------- -
        //  Cette fonction cree un nouveau pieceArticle
        public override System.Windows.Forms.UserControl New() // retourne l'objet ControlPanel
        {
            // Always returns null, so callers must not expect a control panel from this type.
            return null;
        }

        //rechercher :OpenAndReadPieceArticleForEdit
        //----------------------------------------------------------------- -
        //  Cette fonction ouvre le pieceArticle en lecture pour permettre de generer le gabarit
        //  et le lit dans sa structure correspondante
        //  
        //  Note : Cette fonction ouvre l'objet en edition par defaut, en mode non bloquant si
        //  l'objet est deja edite par un autre utilisateur.
        //
        //  En mode View, l'objet est ouvert en lecture non verrouillante sur la base de donnee
        //  et ferme une fois les donnee copiees dans les structures locales.
        public override E_DB_ACCESS OpenAndReadObjectForEdit(/* sans L, en VSTF: bool */ bool viewMode)
        {
            E_DB_ACCESS setReadAccessReturn = E_DB_ACCESS.E_DB_ACCESS_OK;
            // In view mode with up-to-date local data, nothing is reopened and OK is returned.
            // Edit mode always reopens, with write access when viewMode is false.
            if (!viewMode || !UpToDate)
            {
                // Ouverture en mode read / write
                setReadAccessReturn = OpenVELRANEXObjectFromDB(!viewMode);
                if (setReadAccessReturn == E_DB_ACCESS.E_DB_ACCESS_OK)
                {
                    ReadPropertyFromVELRANEXObject();

                    // Edit mode keeps the database object open for a later save. It resets the
                    // date and adds a history entry, skipping the history when there is no
                    // manager.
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
                        // View mode only needs the copy, so the object is closed right after
                        // reading and Update is called.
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


            // The cast needs LocalForm to be a Dlg_WU_PieceArticleTabsCtrl. The getter below
            // creates one when none exists.
            Dlg_WU_PieceArticleTabsCtrl theForm = (Dlg_WU_PieceArticleTabsCtrl)LocalForm;
            
            // Enabled is assigned only when it differs from the requested state.
            if (theForm.Enabled != enable)
                theForm.Enabled = enable;

            theForm.EnabledDisabledControls(false);
            
            // Needs m_pManager to be non-null here. The saved tab is restored only in the RB tree
            // view mode.
            if (m_pManager.TreeViewMode == E_TREE_VIEW_MODE.TREE_VIEW_MODE_RB_TREE)
            {
                theForm.CurrentTabIndex = m_pManager.CurrentTabIndexPieceArticleDialog;
            }
        }
        
        public override unsafe HP_VelranexPtObject* GetHPObject()
        {
            return (HP_VelranexPtObject*)m_pPieceArticle;
        }
        /// <summary>
        /// The pointer is stored without a check. It must really point to an HP_PieceArticle,
        /// because every native accessor here reinterprets it.
        /// </summary>
        public override unsafe void SetHPObject(HP_VelranexPtObject* velranex)
        {
            m_pPieceArticle = (HP_PieceArticle*)velranex;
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
            // Every return path below restores the default cursor.
            m_pManager.CursorWait();

            if (!UpToDate)
            {
                // False opens read-only. When the local data is already up to date, no database
                // access happens.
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
            ((System.Windows.Forms.UserControl)LocalForm).Enabled = false;

            Dlg_WU_PieceArticleTabsCtrl theForm = (Dlg_WU_PieceArticleTabsCtrl)LocalForm;
            theForm.EnabledDisabledControls(false);
            
            // The object is closed even when it was not reopened above.
            CloseVELRANEXObject();
            
            m_pManager.CursorDefault();
            return E_DB_ACCESS.E_DB_ACCESS_OK;
        }
        
        
        public override bool /* sans L, en VSTF: bool */ CheckValidityOfDialogInputData()
        {
            bool ibReturn = true;
            // Uses the field, not the LocalForm property, so no form is created just to validate.
            // Without a form the data counts as valid.
            if (m_LocalForm != null)
            {
                ibReturn = m_LocalForm.CheckValidityOfDialogInputData();
            }

            return ibReturn;
        }

        /// <summary>
        /// Returns 1 when the dialog ends with Yes and -1 otherwise. It also returns -1 without
        /// showing anything when the open fails and bPassOverDbAccessAndSave is false.
        /// </summary>
        public override unsafe int EditPieceArticleIndependentForm(H_SpecificArticlePiece* /* papSpecificArticle */ pSpecificArticle, /* sans L, en VSTF: bool */ bool  bPassOverDbAccessAndSave)
        {
            int returnValue = -1;

            E_DB_ACCESS setReadAccessReturn = OpenVELRANEXObjectFromDB(true);
            // When bPassOverDbAccessAndSave is true, the dialog is shown even if the database open
            // failed.
            if (bPassOverDbAccessAndSave || setReadAccessReturn == E_DB_ACCESS.E_DB_ACCESS_OK)
            {

                ReadPropertyFromVELRANEXObject();


                // -- cree fenetre
                Dlg_WF_PieceArticleTabsCtrl theForm = new Dlg_WF_PieceArticleTabsCtrl("ARTICLE");

                Dlg_WU_PieceArticleTabsCtrl theDialog = new Dlg_WU_PieceArticleTabsCtrl(this, m_pManager, pSpecificArticle);

                // Set before the dialog is added to the hosting form.
                theDialog.NoOverrideSplitContainerSize = true;
                theForm.AddPieceArticleDlg(theDialog);

                // Runs after ReadPropertyFromVELRANEXObject so the controls show the freshly read data.
                theDialog.InitControlsFromObject();
                theDialog.EnabledDisabledControls(true);

                if (theForm.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                {
                    // The save to the database happens only when bPassOverDbAccessAndSave is false.
                    // Otherwise a Yes only changes the return value.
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
            // The version is read through the shared root layout, so the same native accessor
            // serves articles and templates.
            return NativeModule.GetIpaTemplateVersion((HP_PieceArticleRoot*)m_pPieceArticle);
        }

        public override unsafe void SetIpaTemplateVersion(int value)
        {
            NativeModule.SetIpaTemplateVersion((HP_PieceArticleRoot*)m_pPieceArticle, value);
        }

        public override IDlg_WU_ManagedAncestor LocalForm
        {
            get
            {
                // Created once on first access and reused afterwards. It gets 0L where the
                // independent form passes a specific article.
                if (m_LocalForm == null)
                    m_LocalForm = new Dlg_WU_PieceArticleTabsCtrl(this, m_pManager, 0L);
                return m_LocalForm;
            }
        }

        public unsafe override HP_PieceArticleRoot* PPieceArticle
        {
            get
            {
                return (HP_PieceArticleRoot*)m_pPieceArticle;
            }
        }
    }
}
