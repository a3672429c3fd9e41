/*
 * Keeps three settings objects: the global one passed in, the current one (the first selected
 * profile's own settings or the global one) and a working copy that the view model edits. Apply
 * copies the working copy into the current object and assigns it to the previously selected
 * profiles, and Discard reloads the working copy from the current object. SaveChanges can commit
 * pending edits in article-list mode, calls ApplyChanges on each profile and copies the current
 * settings into the global object. A selection change can prompt to save before the current object
 * switches. Currency holds a name, a symbol and a decimal digit count.
 */
using System.Collections.Generic;
using System.Windows;

namespace Presentation.WPF.JobOptimization
{
    /// <summary>
    /// Control.
    /// </summary>
    public class IdealOrderLengthModel
    {
        /// <summary>
        /// Built on the working copy, so UI edits land there until Apply or Save copies them out.
        /// </summary>
        public IdealOrderLengthViewModel ViewModel { get; private set; }

        /// <summary>
        /// Read from the base object once, in the constructor; SaveChanges calls ApplyChanges on
        /// each entry.
        /// </summary>
        public List<Kernel.dotnet.HN_LengthPartPtr> Profiles { get; private set; }

        /*
         * m_pPrGrEigIdeal is the ProfileGroupIdealOrderLength object which we pass to the form.
         * m_pCurrPrGrEigIdeal is the one it represents the selected profile(s) or m_pPrGrEigIdeal, if none is selected.
         * m_CurrPrGrEigIdealCopy is a copy of m_pCurrPrGrEigIdeal where we modify the data. On apply its getting assigned to m_pCurrPrGrEigIdeal.
         */

        private bool m_bArtikelListe;
        private Kernel.dotnet.HN_ProfileGroupIdealOrderLengthPtr m_pPrGrEigIdeal;
        private Kernel.dotnet.HN_ProfileGroupIdealOrderLengthPtr m_pCurrPrGrEigIdeal;
        private Kernel.dotnet.HN_ProfileGroupIdealOrderLengthPtr m_CurrPrGrEigIdealCopy;
        /// <summary>
        /// SetSelectedConfig writes to its PreviouslySelectedProfiles, while selection handling
        /// reads its SelectedProfiles.
        /// </summary>
        private UC_ConfigurationProfileSelection _profilesCtrl;

        private string _transDoYouWantToSave;

        /// <summary>
        /// The working copy starts as a Clone of the base. If the first article has its own
        /// OptiProperties, these become the current object and are loaded into the copy, and
        /// otherwise the base stays current.
        /// </summary>
        public IdealOrderLengthModel(Kernel.dotnet.HN_ProfileGroupIdealOrderLengthPtr modelBase, bool bArtikelListe, UC_ConfigurationProfileSelection profilesCtrl)
        {
            this.Translate();

            this.m_pPrGrEigIdeal = modelBase;
            this.m_pCurrPrGrEigIdeal = modelBase;
            this.m_bArtikelListe = bArtikelListe;
            this.m_CurrPrGrEigIdealCopy = modelBase.Clone();
            this._profilesCtrl = profilesCtrl;

            this.Profiles = modelBase.GetArticleList();
            if (Profiles.Count > 0)
            {
                Kernel.dotnet.HN_ProfileGroupIdealOrderLengthPtr props = this.Profiles[0].OptiProperties;
                if (props != null)
                {
                    m_pCurrPrGrEigIdeal = props;
                    m_CurrPrGrEigIdealCopy.SetFrom(props);
                }
            }

            this.ViewModel = new IdealOrderLengthViewModel(m_CurrPrGrEigIdealCopy);
        }

        private void Translate()
        {
            Winforms.Translation.Translation translation = Winforms.Translation.Translation.amadeusTranslationInterface;
            translation.Begin("CONF_OPTI");
            this._transDoYouWantToSave = translation.TranslateMessage(113, "__Do you want to save your modifications ?");
            translation.End();
        }

        /// <summary>
        /// Order matters: the surcharge update runs on the current object, then pending edits are
        /// offered for saving in article-list mode only, then every profile applies its changes,
        /// and last the global object takes the current settings if they differ. Outside
        /// article-list mode, edits not yet applied are not written here.
        /// </summary>
        public void SaveChanges()
        {
            m_pCurrPrGrEigIdeal.UpdateaMinorQuantitySurcharge();

            if (m_bArtikelListe)
            {
                if (!m_CurrPrGrEigIdealCopy.IsEqualTo(m_pCurrPrGrEigIdeal)) // Did user change something?
                {
                    if (System.Windows.MessageBox.Show(this._transDoYouWantToSave, "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        m_pCurrPrGrEigIdeal.SetFrom(m_CurrPrGrEigIdealCopy);
                        SetSelectedConfig(m_pCurrPrGrEigIdeal);
                    }
                }
            }

            foreach (Kernel.dotnet.HN_LengthPartPtr profile in this.Profiles)
            {
                profile.ApplyChanges();
            }

            if (!m_pPrGrEigIdeal.IsEqualTo(m_pCurrPrGrEigIdeal))
            {
                m_pPrGrEigIdeal.SetFrom(m_pCurrPrGrEigIdeal);
                SetSelectedConfig(m_pPrGrEigIdeal);
            }

            OnChangeMode();
        }

        /// <summary>
        /// The current object and every previously selected profile end up with the working copy's
        /// values.
        /// </summary>
        public void ApplyChanges()
        {
            m_pCurrPrGrEigIdeal.SetFrom(m_CurrPrGrEigIdealCopy);
            SetSelectedConfig(m_pCurrPrGrEigIdeal);
        }

        public void DiscardChanges()
        {
            // Reset GUI controls to match m_pCurrPrGrEigIdeal.
            m_CurrPrGrEigIdealCopy.SetFrom(m_pCurrPrGrEigIdeal);
            // Makes the bound controls re-read the restored working copy.
            this.ViewModel.Refresh();
        }

        /// <summary>
        /// Every previously selected profile gets this same config object as its OptiProperties,
        /// and the selection control then recolours its entries.
        /// </summary>
        public void SetSelectedConfig(Kernel.dotnet.HN_ProfileGroupIdealOrderLengthPtr config)
        {
            foreach (Kernel.dotnet.HN_LengthPartPtr prof in _profilesCtrl.PreviouslySelectedProfiles)
            {
                prof.OptiProperties = config;
            }

            _profilesCtrl.RefreshConfColors();
        }

        public void ShowDlgInt32List()
        {
            this.m_CurrPrGrEigIdealCopy.ShowDlgInt32List();
        }

        /// <summary>
        /// The prompt runs before the switch, so accepted edits go through SetSelectedConfig to the
        /// previously selected profiles. An empty selection keeps the current object and the
        /// working copy as they are.
        /// </summary>
        public void ProfileSelectionChanged(bool askApplyChanges)
        {
            this.ViewModel.Refresh();

            if (askApplyChanges && !this.m_CurrPrGrEigIdealCopy.IsEqualTo(this.m_pCurrPrGrEigIdeal)) // Did user change something?
            {
                if (System.Windows.MessageBox.Show(this._transDoYouWantToSave, "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    this.m_pCurrPrGrEigIdeal.SetFrom(this.m_CurrPrGrEigIdealCopy);
                    this.SetSelectedConfig(this.m_pCurrPrGrEigIdeal);
                }
            }

            List<Kernel.dotnet.HN_LengthPartPtr> Profiles = this._profilesCtrl.SelectedProfiles;
            if (Profiles.Count > 0)
            {
                // A profile without settings of its own falls back to the global ones, as in the
                // constructor.
                this.m_pCurrPrGrEigIdeal = Profiles[0].OptiProperties ?? this.m_pPrGrEigIdeal;
                // The working copy now mirrors the newly current settings, so edits made before
                // the switch and not saved are dropped.
                this.m_CurrPrGrEigIdealCopy.SetFrom(this.m_pCurrPrGrEigIdeal);
            }

            this.ViewModel.Refresh();
        }

        public void OnChangeMode()
        {
            this.ViewModel.Refresh();
        }

        /// <summary>
        /// Resets the current object and the working copy to the global values and makes every
        /// selected profile refer to the global object itself.
        /// </summary>
        public void InitSelectedProfileFromGlobal()
        {
            this.m_pCurrPrGrEigIdeal.SetFrom(this.m_pPrGrEigIdeal);
            this.m_CurrPrGrEigIdealCopy.SetFrom(this.m_pCurrPrGrEigIdeal);

            List<Kernel.dotnet.HN_LengthPartPtr> profiles = this._profilesCtrl.SelectedProfiles;
            foreach (Kernel.dotnet.HN_LengthPartPtr prof in profiles)
            {
                prof.OptiProperties = this.m_pPrGrEigIdeal;
            }
            this._profilesCtrl.RefreshConfColors();

            this.ViewModel.Refresh();
            this.OnChangeMode();
        }
    }



    /// <summary>
    /// A plain data holder; NrDecimalDigits sets the decimal places of the dialog's surcharge
    /// boxes.
    /// </summary>
    public class Currency
    {
        public string Name { get; set; }

        public string Symbol { get; set; }

        public int NrDecimalDigits { get; set; }
    }
}
