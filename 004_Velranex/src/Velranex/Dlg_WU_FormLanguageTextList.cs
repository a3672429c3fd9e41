using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Presentation.Winforms.CustomControls;

namespace Velranex
{
    /// <summary>
    /// Etat du processus de sélection d'un ensemble de données
    /// </summary>
    public partial class Dlg_WU_FormLanguageTextList : System.Windows.Forms.UserControl, IDlg_WU_ManagedAncestorList, IDlg_WU_ManagedAncestor
    {


        private HN_Manager _manager;                                    // Gestionnaire global
        private string _sortedField;                                    // Champ de tri
        private int _lastRecord;                                        // Dernier enregistrement trouvé
        private int _savedLastRecord;                                   // Dernier enregistrement trouvé sauvegardé
        private VELRANEX_pt_type _dataType;                                  // Type de données code utilisateur
        private int _colorColumnIndex;                                  // Index de al colonne couleur
        private bool _isList;                                           // Est une liste
        private bool _isEvent;                                          // Doit exécuter la programmation sur événement
        /// <summary>
        /// While true, OnGridViewListSelectionChanged and CheckTreeViewCurrentObjectList do
        /// nothing. Most methods that change the selection save the flag, set it, then restore the
        /// saved value, so an outer suppression survives nested calls.
        /// </summary>
        private bool _noEventOnList;                                    // Pas de programmation sur événement tree liste
        private bool _doNotOverrideSplitContainerSize;                  // Ne pas modifier la dimension du split container
        private HN_TreeNode _currentNode;                               // Node courant
        private DevComponents.DotNetBar.ContextMenuBar _contextMenuBar; // Barre contextuelle
        private DevComponents.DotNetBar.ButtonItem _contextMenuButton;  // Button de la barre contextuelle
        /// <summary>
        /// Grid column order is Object 0 (hidden), TypeObject 1 (hidden), Image 2, Name 3 (header
        /// "Code"), Status 4, Description 5. Cells[0] always holds the edited object, and
        /// Columns[3] is the code column.
        /// </summary>
        private DataGridView _dataGridView;                             // DataGridView de la liste de l'ensemble global des données
        private Panel _splitContainer;                                  // panel conservant la dimension de la zone de travail
        private System.Drawing.Image _groupImage;                       // Image pour un groupe
        private System.Drawing.Image _permanentDataImage;               // Image donnée permanente
        private System.Drawing.Image _wysiwygReportImage;               // Image rapport de création
        private DataGridViewTextBoxColumn _objectDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn _typeObjectDataGridViewTextBoxColumn;
        private DataGridViewImageColumn _imageDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn _nameDataGridViewTextBoxColumn;
        private DataGridViewImageColumn _statusDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn _descriptionDataGridViewTextBoxColumn;
        private System.Drawing.Image _dataLockedImage;                  // Image d'une référence verrouillée
        public System.Data.DataColumn _dataColumn1;
        public System.Data.DataColumn _dataColumn2;
        public System.Data.DataColumn _dataColumn3;
        public System.Data.DataColumn _dataColumn4;
        public System.Data.DataColumn _dataColumn5;
        public System.Data.DataColumn _dataColumn6;
        public System.Windows.Forms.Panel _dataGridViewPanel;
        public System.Windows.Forms.Button _backButton;
        public System.Data.DataSet _dataSet;
        /// <summary>
        /// Table column order is Name 0, Description 1, Object 2, Image 3, TypeObject 4, Status 5.
        /// The 2 passed by DeleteRow and RefreshList therefore points at "Object", not at grid
        /// column 2.
        /// </summary>
        public System.Data.DataTable _table;
        public System.ComponentModel.IContainer _components = null;

        #region ------------------------------------------------------- Méthodes publiques -------------------------------------------------------
        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="manager">Gestionnaire global</param>
        public Dlg_WU_FormLanguageTextList(HN_Manager manager)
        {
            try
            {
                HN_Translation trans = new HN_Translation("WU_LSTGENE");
                _manager = manager;
                if (_manager != null) _splitContainer = _manager.PanelEditListContainer;
                MinimumSize = new Size(686, 566);
                Size = new Size(686, 566);
                _isList = false;                                    // N'est pas une liste
                _isEvent = true;                                    // Doit exécuter la programmation sur événement
                _doNotOverrideSplitContainerSize = false;           // NE PAS changer la taille du panel de gestion
                AutoScaleMode = AutoScaleMode.Dpi;                  // Met à l'échelle dynamique
                _sortedField = "";                                  // Pas de champ de tri                            
                _lastRecord = 0;                                    // Premier enregistrement trouvé
                _savedLastRecord = 0;                               // Premier enregistrement trouvé sauvegardé
                // The group and permanent-data icons are cloned; the report and locked icons are
                // used straight from the shared list.
                _groupImage = (System.Drawing.Image)_manager.PermanentDataIconList[_manager.PermanentData.IconByID(VELRANEX_pt_type.groupType)].Clone(); // Clone Image de groupe
                _permanentDataImage = (System.Drawing.Image)_manager.PermanentDataIconList[_manager.PermanentData.IconByID(VELRANEX_pt_type.WUDato_permanenteByID)].Clone(); // Clone Image de donnée permanente
                _wysiwygReportImage = _manager.PermanentDataIconList[40];  // Image de rapport de création
                _dataLockedImage = _manager.PermanentDataIconList[_manager.PermanentData.IconByID(_manager.DataTypeObjectComboIndex, true)]; // Image d'une référence verrouillée
                InitializeComponent();
                // Selection events stay off while the type is set and headers are translated, and
                // are enabled before translation events are wired.
                _noEventOnList = true;
                SetPermanentDataTypeDialog(VELRANEX_pt_type.WUDato_permanenteByID);      // Type de permanent documentation program
                Translate();
                _noEventOnList = false;
                trans.InitEventOnTranslationControlsWU(Controls);    // Translation sur Control
                // -1 lets OnTableCellPainting capture the column on the first paint.
                _colorColumnIndex = -1;
                trans.Dispose();
            }
            catch
            {
                // On any failure the partly built control is disposed before the exception is
                // rethrown.
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Raffraichit la grille de données 
        /// </summary>
        public virtual void RefreshGrid()
        {
            // Columns[3] is the Code column. SetSortStatement toggles direction, so each refresh
            // flips the Code sort.
            SetSortStatement(_dataGridView.Columns[3]);
        }
        /// <summary>
        /// Recherche un enregistrement sur le code  dans la vue
        /// </summary>
        /// <param name="code">Code</param>
        /// <param name="isStartBeging">Recherche en début de chaîne</param>
        /// <param name="isCompleteCode">Vrai la recherche est faite sur le code entier, paramètre inutilisé pour le dialogue</param>
        /// <param name="isSearchByCode">Va chercher sur le code</param>
        /// <returns>Vrai recherche trouvée</returns>
        public virtual bool FindRecord(string code, bool isStartBeging, bool isCompleteCode, bool isSearchByCode)
        {
            return FindRecordInList(code, isStartBeging, GetDataSet(), GetListView(), isCompleteCode, true, isSearchByCode);
        }
        /// <summary>
        /// Supprime la ligne dans le tableau
        /// </summary>
        /// <param name="selectedObject">Object sélectionné</param>
        public virtual void DeleteRow(HN_EditedObject selectedObject)
        {
            // Column 2 of the table is "Object".
            DeleteCurrentRow(_table, selectedObject, 2);
        }
        /// <summary>
        /// Rafraichi les données dans le tableau
        /// </summary>
        /// <param name="selectedObject">Object sélectionné</param>
        /// <param name="dataRow">Ligne contenant les données</param>
        public virtual unsafe void RefreshDataObject(DataRow dataRow, HN_EditedObject selectedObject)
        {
            // Status is null when not locked; the column's NullValue is null, so the cell stays
            // empty.
            if (selectedObject.GetLockData() != null) dataRow["Status"] = _manager.PermanentDataIconList[43]; // Image cadenas
            else dataRow["Status"] = null;
            if (selectedObject.TypeObject != VELRANEX_pt_type.groupType)
            {
                HN_FormLanguageText formLanguageText = (HN_FormLanguageText)selectedObject;
                // TypeObject is the first sort key, so "1" for groups and "2" for other entries
                // keep groups grouped at the top. Any non-group object is cast to
                // HN_FormLanguageText.
                dataRow["TypeObject"] = "2";                        // Type d'objet 2=donnée permanente
                // A WYSIWYG report keeps its own icon whether locked or not. Other entries show
                // the locked image when locked.
                if (formLanguageText.IsWYSIWYGReport) dataRow["Image"] = _wysiwygReportImage;
                else dataRow["Image"] = selectedObject.GetLockData() != null ? _dataLockedImage : ImagePermanentData;
                dataRow["Name"] = selectedObject.Code;
                dataRow["Description"] = selectedObject.Description;
                dataRow["Object"] = selectedObject;
            }
            else
            {
                HN_Group group = (HN_Group)selectedObject;
                dataRow["TypeObject"] = "1";                        // Type d'objet 1=groupe
                dataRow["Image"] = ImageGroup;
                dataRow["Name"] = group.Code;
                dataRow["Description"] = group.Description;
                dataRow["Object"] = group;
            }
        }
        /// <summary>
        /// Rafraichi la liste
        /// </summary>
        /// <param name="selectedObject">Object sélectionné</param>
        public virtual void RefreshList(HN_EditedObject selectedObject)
        {
            RefreshDataInList(_table, selectedObject, 2);
        }
        /// <summary>
        /// Insère un objet dans la liste
        /// </summary>
        /// <param name="currentObject"></param>
        public virtual void InsertObject(HN_EditedObject currentObject)
        {
            DataRow dataRow = _table.NewRow();
            // Fields are filled before Add, so the row enters the sorted view with its sort keys
            // already set.
            RefreshDataObject(dataRow, currentObject);
            _table.Rows.Add(dataRow);
        }
        /// <summary>
        /// Contrôle et sélectionne le premier item dans la grille des données
        /// </summary>
        public virtual void CheckFirstRow()
        {
            if (GetDataSet().Tables[0].DefaultView.Count > 0)
            {
                GetListView().Rows[0].Selected = true;              // Sélectionne première ligne
                GetListView().FirstDisplayedScrollingRowIndex = 0;  // S'ASSURE QUE LA LIGNE SOIT VISIBLE
                // Invoked directly because the handler ignores its arguments. It does nothing
                // while events are suppressed.
                OnGridViewListSelectionChanged(null, null);         // Appelle programmation sur changement
            }
        }
        /// <summary>
        /// Déselectionne les item dans le DataGridView
        /// </summary>
        public virtual void UnSelectRows()
        {
            // The prior value is restored rather than cleared, so callers that already suppressed
            // events keep that state.
            bool bCurrentEvent = _noEventOnList;                    // Sauvegarde place événement
            _noEventOnList = true;                                  // Pas d'événement
            _dataGridView.ClearSelection();                         // Clear toutes les sélections
            _noEventOnList = bCurrentEvent;                         // Restaure place événement
        }
        /// <summary>
        /// Permet d'éditer une référence à l'aide de la touche Enter
        /// </summary>
        /// <param name="aCode">Code pour l'édition</param>
        public virtual void EditByEnter(string aCode)
        {
            // The bound is Rows.Count, but names are read from the view. Index i in the view is
            // grid row i, since the grid is bound to that view.
            int item, nbItem = _dataSet.Tables[0].Rows.Count;       // Désélectionner d'abord tous les items déjà sélectionnés
            UnSelectRows();                                         // Déselectionne toutes les rangées
            for (item = 0; item < nbItem; item++)                   // Test tous les éléments
            {
                string anElement = (string)_dataSet.Tables[0].DefaultView[item]["Name"];
                // Exact, case-sensitive match on Name. With no match the selection stays cleared
                // and nothing is edited.
                if (aCode == anElement) break;                      // L'élément correspondant est trouvé
            }
            if (item < nbItem)                                      // L'élément à charger a été trouvé
            {
                _dataGridView.Rows[item].Selected = true;
                _manager.EditCurrentObject();                       // Edition de l'ojet courant
            }
        }
        /// <summary>
        /// Permet d'éditer une référence à l'aide de la touche Enter
        /// </summary>
        public virtual void EditByEnter()
        {
            HN_Translation trans = new HN_Translation("WU_LSTGENE");

            if (_dataGridView.SelectedRows.Count <= 0)
            {
                MessageBox.Show(trans.TransStatic(1004, "__No reference was selected."), trans.TransStatic(1005, "__Edit impossible"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                trans.Dispose();
                return;
            }
            OnEditMenuItemClick(null, null);
            trans.Dispose();
        }
        /// <summary>
        /// Retourne le nombre d'éléments sélectionnés dans la liste
        /// </summary>
        /// <returns>No d'éléments sélectionnés</returns>
        public virtual int SelectedRowCount()
        {
            return _dataGridView.SelectedRows.Count;
        }
        /// <summary>
        /// Retourne les rangées sélectionnées
        /// </summary>
        /// <returns>Objet sélectionné</returns>
        public virtual DataGridViewSelectedRowCollection SelectedRow()
        {
            return _dataGridView.SelectedRows;
        }
        /// <summary>
        /// Contrôle le menu en fonction de la sélection d'objets
        /// </summary>
        public virtual void CheckMenuInSelection()
        {
            CheckMenu();
        }
        /// <summary>
        /// Retourne le jeu de données courant
        /// </summary>
        public virtual DataSet GetDataSet()
        {
            return _dataSet;
        }
        /// <summary>
        /// Retourne la vue de l'ensemble des données
        /// </summary>
        public virtual DataGridView GetListView()
        {
            return _dataGridView;
        }

        /// <summary>
        /// Retourne ou positionne le node courant
        /// </summary>
        public virtual HN_TreeNode CurrentNode
        {
            get { return _currentNode; }
            set { _currentNode = value; }
        }
        /// <summary>
        /// Contrôle du deep control dans la liste
        /// </summary>
        /// <param name="dataGridView">Vu de DataGrid</param>
        public virtual void CheckTreeViewCurrentObjectList(DataGridView dataGridView)
        {
            if (_noEventOnList == false && dataGridView.SelectedRows.Count == 1)
            {
                HN_EditedObject currentObject = dataGridView.SelectedRows[0].Cells[0].Value as HN_EditedObject;
                if (currentObject != null) _manager.SelectNodeFromObject(currentObject, true);
            }
        }
        /// <summary>
        /// Recherche un item qui commence par le texte de la zone searchData 
        /// dans la liste des objets, change la sélection en consequente
        /// </summary>
        /// <param name="aCode">Code</param>
        /// <param name="List">Liste</param>
        /// <param name="imageList">Liste d'images</param>
        public virtual void E_SearchData_TextChanged(string aCode, BindingList<VelranexAutoCompleteTextBoxItem> List, ImageList imageList)
        {
            string token, description;                              // Token et description
            int item, firstSelectedRow = -1;                        // Premier rangée de l'objet selectionné
            int imageIndex;                                         // Image à ajouter 
            bool noEventOnList;                                     // Liste modifiée

            // Empty text only clears the selection. It returns before the manager check and adds
            // no items.
            if (aCode == "")                                        // Aucun changement
            {
                UnSelectRows();                                     // Déselectionne toutes les rangées
                return;
            }
            if (_manager == null) return;                           // Gestioinnaire inconnu
            UnSelectRows();                                         // Déselectionne toutes les rangées
            // Each non-empty call appends one image, and every item added in this call points to
            // it by index.
            imageList.Images.Add(_manager.PermanentDataIconList[_manager.PermanentData.IconByID(_dataType)]); // Ajoute l'image de type courant
            imageIndex = imageList.Images.Count - 1;
            noEventOnList = _noEventOnList;                         // Sauvegarde état courant
            _noEventOnList = true;                                  // Pas d'événement sur la liste
            firstSelectedRow = -1;                                  // Index de l'élément de la liste sélectionné
            int nbItem = _dataSet.Tables[0].Rows.Count;             // Nb de lignes dans la grille
            for (item = 0; item < nbItem; item++)                   // Test tous les éléments
            {
                description = "";
                token = (string)_dataSet.Tables[0].DefaultView[item]["Name"]; // On retourne le token commençant l'item
                string anDescription = (string)_dataSet.Tables[0].DefaultView[item]["Description"]; // On retourne la description de l'item
                // The code matches anywhere in Name or Description, ignoring case with the
                // invariant culture. Name is tested first, and Description is only looked at when
                // Name does not match.
                if (token.IndexOf(aCode, StringComparison.InvariantCultureIgnoreCase) == -1)
                {
                    if (anDescription.IndexOf(aCode, StringComparison.InvariantCultureIgnoreCase) == -1) continue;
                    description = anDescription;
                }
                _dataGridView.Rows[item].Selected = true;
                // A code hit gives "FRM_01 " (trailing space). A description hit on "tit" gives
                // "FRM_01 Title".
                description = token + " " + description;
                VelranexAutoCompleteTextBoxItem autoCompleteTextBoxItem = new VelranexAutoCompleteTextBoxItem(token, description, imageIndex, false);
                // Items are appended to the caller's list; it is not cleared here.
                List.Add(autoCompleteTextBoxItem);
                if (firstSelectedRow == -1) firstSelectedRow = item;    // Index 1ere element sélectionné
            }
            if (_dataGridView.SelectedRows.Count > 0)               // Au moins 1 élément trouvé
                _dataGridView.FirstDisplayedScrollingRowIndex = firstSelectedRow; // S'assure que la ligne soit visible
            _noEventOnList = noEventOnList;                         // Restaure état
        }
        /// <summary>
        /// Supprimer la ligne courante du tableau
        /// </summary>
        /// <param name="selectedObject">Token</param>
        /// <param name="table">Contenu du tableau</param>
        /// <param name="column">Colonne du token</param>
        public virtual void DeleteCurrentRow(DataTable table, HN_EditedObject selectedObject, int column)
        {
            int element;                                // Numéro de l'élément du tableau
            DataRow aRow = null;

            // Removing a bound row can raise SelectionChanged; events are held off until the
            // removal is done.
            bool noEventOnList = _noEventOnList;        // Sauvegarde place événement
            _noEventOnList = true;                      // Pas d'événement
            int nbRow = table.DefaultView.Count;        // Nombre de lignes
            // The loop is bounded by the view count but indexes table rows in storage order. With
            // no filter both counts are equal. A match is by == on the object, and if nothing
            // matches, nothing is removed.
            for (element = 0; element < nbRow; element++)                                 // Recherche de l'objet dans le tableau
            {
                aRow = table.Rows[element];
                if (selectedObject == (HN_EditedObject)aRow[column]) break;             // Toruvé
            }
            if (element < nbRow) table.Rows.Remove(aRow);
            _noEventOnList = noEventOnList;                                               // Restore place événement
        }
        /// <summary>
        /// Rafraichi les données dans le tableau
        /// </summary>
        /// <param name="selectedObject">Token</param>
        /// <param name="table">Table</param>
        /// <param name="column">Colonne du token</param>
        public virtual void RefreshDataInList(DataTable table, HN_EditedObject selectedObject, int column)
        {
            int element;                                // Numéro de l'élément du tableau
            DataRow aRow = null;

            int nbRow = table.DefaultView.Count;        // Nombre de lignes
            // Same lookup as DeleteCurrentRow, in storage order by object. An object with no row
            // is ignored.
            for (element = 0; element < nbRow; element++)    // Recherche de l'objet dans le tableau
            {
                aRow = table.Rows[element];
                if (selectedObject == (HN_EditedObject)aRow[column]) break;         // Toruvé
            }
            if (element < nbRow) RefreshDataObject(aRow, selectedObject);
        }
        /// <summary>
        /// Retourne le type du processus en cours
        /// </summary>
        /// <returns>Type du processus en cours</returns>
        public virtual VELRANEX_pt_type GetPermanentDataTypeDialog() { return _dataType; }

        /// <summary>
        /// Recherche un enregistrement key pour la sélection multiple dans la vue
        /// </summary>
        /// <param name="code">Code</param>
        /// <param name="isStartBeging">Recherche en début de chaîne</param>
        /// <param name="isCompleteCode">Vrai la recherche est faite sur le code entier</param>
        /// <param name="isSearchByCode">Va chercher sur le code</param>
        /// <returns>Vrai recherche trouvée</returns>
        public virtual bool FindRecordForMultiSelection(string code, bool isStartBeging, bool isCompleteCode, bool isSearchByCode)
        {
            int element;                                                // Index d'élément dans le tableau
            string valSearch;                                           // Valeur recherchée de l'élément
            string prefix = _manager.PermanentData.PrefixSeparatorByID(_dataType) + "*";

            // The prefix is the type's separator followed by "*". If the separator were "." and
            // code "ABC.*", the index is 3 and code becomes "ABC.", which keeps the separator and
            // drops the star. A prefix at position 0 is left as typed.
            int indexWildCard = code.IndexOf(prefix);                   // Recherche une wildcharacter de type prefix séparator
            if (indexWildCard > 0) code = code.Substring(0, indexWildCard + 1); // Supprime le * de la chaîne de recherche
            bool found = FindRecordInList(code, isStartBeging, GetDataSet(), GetListView(), isCompleteCode, true, isSearchByCode);
            if (found)
            {
                int element1 = SaveLastRecord;
                int nbElement = GetDataSet().Tables[0].DefaultView.Count;
                int codelength = code.Length;
                // Grid events, manager object events and the grid itself are switched off during
                // the bulk selection, so each added row does not re-sync the tree.
                _noEventOnList = true;
                bool doNotModyCurrentObj = _manager.EventOnCurrentObject;
                _manager.EventOnCurrentObject = false;
                _manager.CursorWait();                                  // Curseur de type attente
                _dataGridView.Enabled = false;                          // Désactive la liste
                // Tree selections are cleared first, so only the rows matched here remain
                // selected.
                _manager.UnselectNodesSelection(_manager.TreeViewGroup.Nodes); // Désélectionne tous les nodes sélectionnés
                // The scan starts just after the record found by FindRecordInList. It stops at the
                // first value that compares greater, so it relies on the view being sorted
                // ascending on the searched field.
                for (element = SaveLastRecord + 1; element < nbElement; element++)  // Boucle après l'élément sélectionné
                {
                    if (isSearchByCode)
                    {
                        HN_EditedObject dateRtObj = (HN_EditedObject)_dataGridView.Rows[element].Cells[0].Value;
                        valSearch = dateRtObj.Code;
                    }
                    else
                    {
                        if (GetDataSet().Tables[0].Columns[SortedFied].DataType == typeof(DateTime))
                        {
                            DateTime valDate = (DateTime)GetDataSet().Tables[0].DefaultView[element][SortedFied];
                            // Date columns give an empty value, which compares lower than any
                            // non-empty code. Such rows are never selected and never end the scan.
                            valSearch = ""; // Pas de recherche sur une date
                        }
                        else valSearch = (string)GetDataSet().Tables[0].DefaultView[element][SortedFied];
                    }
                    valSearch = valSearch.Trim();                  // Supprime les espaces
                    if (valSearch != null)
                    {
                        // Only the first code.Length characters take part, culture-sensitive and
                        // case-sensitive. Code "ABC." matches "ABC.X1" but not "abc.x1".
                        int stat = string.Compare(valSearch, 0, code, 0, codelength);
                        if (stat == 0) _dataGridView.Rows[element].Selected = true;
                        else
                            if (stat > 0) break;                    // Plus de string trouvb
                    }
                }
                _dataGridView.Enabled = true;                       // Active la liste
                _noEventOnList = false;                             // Pas d'événement
                _manager.CursorDefault();                           // Curseur par défaut
                if (element1 > -1) _dataGridView.FirstDisplayedScrollingRowIndex = element1;  // S'assurer que la ligne soit visible
                _manager.EventOnCurrentObject = doNotModyCurrentObj; // Restore changement état objet courant
                if (_manager.TreeViewGroup.SelectedNode != null) _manager.TreeViewGroup.SelectedNode.EnsureVisible();
            }
            else UnSelectRows();
            return found;
        }
        public virtual void InitSelected(HN_TreeNodeList list)
        {
            int i, j;
            HN_TreeNode node;
            DataGridViewSelectedRowCollection selectedRows = _dataGridView.SelectedRows; // Sélection actuelle

            for (i = 0; i < selectedRows.Count; i++)
            {
                HN_EditedObject editedObject = (HN_EditedObject)selectedRows[i].Cells[0].Value;
                // Only the first tree node of each object whose parent is the current node is
                // pushed. Setting j to Count ends the inner loop, and objects with no such node
                // add nothing.
                for (j = 0; j < editedObject.TreeNodeList.Count; j++)    // Cherche le node ayant un parent courant
                {
                    node = editedObject.TreeNodeList[j];
                    if (node.Parent == _currentNode)
                    {
                        list.push_back(node);
                        j = editedObject.TreeNodeList.Count;
                    }
                }
            }
        }
        public virtual bool FindRowObject(HN_EditedObject currentObject, DataGridView dataGridView)
        {
            int recordNb;
            if (currentObject == null) return false;
            bool noEventOnListSaved = _noEventOnList;
            _noEventOnList = true;
            int nbElement = dataGridView.Rows.Count;            // Nb d'éléments dans la grille
            for (recordNb = 0; recordNb < nbElement; recordNb++)
            {
                // The loop does not stop at a match. Each match clears the selection first, so if
                // the object appears twice, the later row ends up selected.
                if (currentObject != (HN_EditedObject)dataGridView.Rows[recordNb].Cells[0].Value) continue;// Pas l'objet courant
                UnSelectRows();
                dataGridView.Rows[recordNb].Selected = true;
                dataGridView.FirstDisplayedScrollingRowIndex = recordNb;  // S'assurer que la ligne soit visible
            }
            _noEventOnList = noEventOnListSaved;
            return true;                                        // Vrai objet trouvé
        }
        #endregion
        #region ------------------------------------------------------- Propriétés publiques -------------------------------------------------------
        /// <summary>
        /// Retourne l'image de groupe
        /// </summary>
        public Image ImageGroup
        {
            get { return _groupImage; }
        }
        /// <summary>
        /// Retourne l'image indicateur de la donnée permanente
        /// </summary>
        public Image ImagePermanentData
        {
            get { return _permanentDataImage; }
        }
        /// <summary>
        /// Retourne l'image indicateur du report création
        /// </summary>
        public Image WYSIWYGReportImage
        {
            get { return _wysiwygReportImage; }
        }
        /// <summary>
        /// Retourne ou positionne le dernier enregistrement trouvée sauvegardé
        /// </summary>
        public int SaveLastRecord
        {
            get { return _savedLastRecord; }
            set { _savedLastRecord = value; }
        }
        /// <summary>
        /// Retourne ou positionne le dernier enregistrement trouvé
        /// </summary>
        public int LastRecord
        {
            get { return _lastRecord; }
            set { _lastRecord = value; }
        }
        /// <summary>
        /// Retourne ou positionne le champ de tri
        /// </summary>
        public string SortedFied
        {
            get { return _sortedField; }
            set { _sortedField = value; }
        }
        /// <summary>
        /// Insertion du dialogue dans le splitContainer de droite
        /// </summary>
        public virtual void InsertFormInPanel()
        {
            Panel newSplitContainer = _manager.PanelEditListContainer;
            // When the target panel has changed, the old panel is emptied so this control is not
            // left in two places.
            if (newSplitContainer != _splitContainer && _splitContainer != null) _splitContainer.Controls.Clear();
            _splitContainer = newSplitContainer;
            if (_splitContainer != null)
            {
                // Events are off while the control is re-parented, since rebinding can raise
                // SelectionChanged.
                _noEventOnList = true;                          // Événement sur la liste désactivée
                _splitContainer.Controls.Clear();               // Enlève tous les controles de la zone donnée initiale
                _splitContainer.Controls.Add(this);             // Ajout dialogue de gestion des données dans la zone donnée initiale
                _noEventOnList = false;                         // Événement sur la liste activée
                // Size is copied only when overriding is allowed; Dock Fill applies either way.
                if (_doNotOverrideSplitContainerSize == false) Size = _splitContainer.Size;  // Change la dimension du dialogue à l'aide de la dimension du container
                Dock = DockStyle.Fill;                          // Dimension du panel en remplissage automatique
            }
        }
        /// <summary>
        /// Redimensionne le panel gérant le dialog dans la partie droite
        /// </summary>
        public virtual void ResizePanel()
        {
            int x;
            if (_splitContainer != null && _isEvent == true)
            {
                if (_manager != null)
                {
                    // The flag is cleared while the size changes so a nested call returns at once;
                    // it is set back before Invalidate.
                    _isEvent = false;
                    if (_manager.SplitContainerGeneral.Panel1Collapsed == false)
                    {
                        // With a main window 1400 wide and a split container 500 wide, x = 1400 -
                        // 694 - 500 = 206. No change is made unless x is positive and the
                        // container starts further right than x.
                        int dec = -694 - _manager.SplitContainerGeneral.Size.Width;
                        x = _manager.DlgMain.Size.Width + dec;
                        if (x > 0)
                        {
                            if (_manager.SplitContainerGeneral.Location.X > x)
                            {
                                Point oldLocation = _manager.SplitContainerGeneral.Location;
                                oldLocation.X = x;
                                _manager.PanelTreeView.Width = x;
                                Size oldMaximumSize = _manager.PanelTreeView.MaximumSize;
                                oldMaximumSize.Width = x;
                            }
                        }
                    }
                    Size = _splitContainer.Size;
                    _isEvent = true;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Reconstruit un jeu de données selon les critères courants
        /// </summary>
        /// <param name="currentList">Liste des types courants en sélection</param>
        public virtual void RebuildList(HN_List currentList)
        {
            ;
        }
        /// <summary>
        /// Active le champ devant recevoir le focus
        /// </summary>
        public virtual void SetInputFocus()
        {
            ;
        }
        /// <summary>
        /// Forcer contrôle de la validité des données saisie
        /// </summary>
        /// <returns>Vrai la valeur est valide</returns>
        public virtual bool CheckValidityOfDialogInputData()
        {
            return true;                                            // Valeur valide
        }
        /// <summary>
        /// Positionne le type du processus en cours
        /// </summary>
        /// <param name="dataType">Type du processus en cours</param>
        public virtual void SetPermanentDataTypeDialog(VELRANEX_pt_type dataType) { _dataType = dataType; }
        /// <summary>
        /// Sauvegarde des données saisies précédemment
        /// </summary>
        /// <param name="state">Etat initial</param>
        public virtual void SaveBackupState(EvnoroComponents.PermanentDataTabControl.BackupState state) { ; }
        #endregion
        #region ------------------------------------------------------- Propriétés -------------------------------------------------------
        /// <summary>
        /// Est une liste
        /// </summary>
        public virtual bool IsList
        {
            get { return _isList; }
            set { _isList = value; }
        }
        /// <summary>
        /// Ne pas modifier la dimension du split container
        /// </summary>
        public virtual bool NoOverrideSplitContainerSize
        {
            get { return _doNotOverrideSplitContainerSize; }
            set
            {
                // Ne pas modifier la dimension du split container
                _doNotOverrideSplitContainerSize = value;
                // Dropping the minimum size to zero lets the docked control shrink with its
                // container. Setting false restores neither MinimumSize nor Dock.
                if (value == true)
                {
                    MinimumSize = new Size(0, 0);               // Initialiser size minimum dynamique
                    Dock = DockStyle.Fill;                      // Dimension du people en remplissage automatique
                }
            }
        }
        /// <summary>
        /// Retourne ou positionne la programmation de l'événement sur la liste
        /// </summary>
        public virtual bool NoEventOnList
        {
            get { return _noEventOnList; }
            set { _noEventOnList = value; }
        }
        /// <summary>
        /// retourne ou positionne le panel gérant le dialog dans la partie droite
        /// </summary>
        public virtual Panel SpliterContainer
        {
            get { return _splitContainer; }
            set { _splitContainer = value; }
        }
        /// <summary>
        /// Gestionnaire global
        /// </summary>
        public virtual HN_Manager Manager
        {
            get { return _manager; }
            set { _manager = value; }
        }
        /// <summary>
        /// Retourne le resultat du contrôle de non insertion du dilogue dans le panel
        /// </summary>
        public virtual bool IsFormInPanel
        {
            get
            {
                bool state = false;
                if (_splitContainer != null)
                {
                    _splitContainer.Controls.IndexOf(this);
                    // -1 means this control is not a child of the panel.
                    state = _splitContainer.Controls.IndexOf(this) != -1;
                }
                return state;
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        public void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WU_FormLanguageTextList));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this._dataColumn6 = new System.Data.DataColumn();
            this._dataSet = new System.Data.DataSet();
            this._table = new System.Data.DataTable();
            this._dataColumn2 = new System.Data.DataColumn();
            this._dataColumn3 = new System.Data.DataColumn();
            this._dataColumn1 = new System.Data.DataColumn();
            this._dataColumn4 = new System.Data.DataColumn();
            this._dataColumn5 = new System.Data.DataColumn();
            this._dataGridViewPanel = new System.Windows.Forms.Panel();
            this._contextMenuBar = new DevComponents.DotNetBar.ContextMenuBar();
            this._contextMenuButton = new DevComponents.DotNetBar.ButtonItem();
            this._dataGridView = new System.Windows.Forms.DataGridView();
            this._objectDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._typeObjectDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._imageDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this._nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._statusDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this._descriptionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._backButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._dataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._table)).BeginInit();
            this._dataGridViewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._contextMenuBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _dataColumn6
            // 
            this._dataColumn6.ColumnMapping = System.Data.MappingType.Hidden;
            this._dataColumn6.ColumnName = "Object";
            this._dataColumn6.DataType = typeof(object);
            // 
            // _dataSet
            // 
            this._dataSet.DataSetName = "dataSet";
            this._dataSet.Tables.AddRange(new System.Data.DataTable[] {
            this._table});
            // 
            // _table
            // 
            this._table.Columns.AddRange(new System.Data.DataColumn[] {
            this._dataColumn2,
            this._dataColumn3,
            this._dataColumn6,
            this._dataColumn1,
            this._dataColumn4,
            this._dataColumn5});
            this._table.TableName = "Table";
            // 
            // _dataColumn2
            // 
            this._dataColumn2.ColumnName = "Name";
            // 
            // _dataColumn3
            // 
            this._dataColumn3.ColumnName = "Description";
            // 
            // _dataColumn1
            // 
            this._dataColumn1.ColumnName = "Image";
            this._dataColumn1.DataType = typeof(object);
            // 
            // _dataColumn4
            // 
            this._dataColumn4.ColumnName = "TypeObject";
            // 
            // _dataColumn5
            // 
            this._dataColumn5.ColumnName = "Status";
            this._dataColumn5.DataType = typeof(object);
            // 
            // _dataGridViewPanel
            // 
            this._dataGridViewPanel.Controls.Add(this._contextMenuBar);
            this._dataGridViewPanel.Controls.Add(this._backButton);
            this._dataGridViewPanel.Controls.Add(this._dataGridView);
            this._dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridViewPanel.Location = new System.Drawing.Point(0, 0);
            this._dataGridViewPanel.Name = "_dataGridViewPanel";
            this._dataGridViewPanel.Size = new System.Drawing.Size(670, 598);
            this._dataGridViewPanel.TabIndex = 1;
            // 
            // _contextMenuBar
            // 
            this._contextMenuBar.DockSide = DevComponents.DotNetBar.eDockSide.Document;
            this._contextMenuBar.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._contextMenuBar.IsMaximized = false;
            this._contextMenuBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this._contextMenuButton});
            this._contextMenuBar.Location = new System.Drawing.Point(368, 122);
            this._contextMenuBar.Name = "_contextMenuBar";
            this._contextMenuBar.Size = new System.Drawing.Size(146, 27);
            this._contextMenuBar.Stretch = true;
            this._contextMenuBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._contextMenuBar.TabIndex = 2;
            this._contextMenuBar.TabStop = false;
            this._contextMenuBar.Text = "contextMenuBar1";
            // 
            // _contextMenuButton
            // 
            this._contextMenuButton.AutoExpandOnClick = true;
            this._contextMenuButton.Name = "_contextMenuButton";
            this._contextMenuButton.Text = "Context Menu";
            // 
            // _dataGridView
            // 
            this._dataGridView.AllowUserToAddRows = false;
            this._dataGridView.AllowUserToDeleteRows = false;
            this._dataGridView.AllowUserToResizeRows = false;
            this._dataGridView.AutoGenerateColumns = false;
            this._dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._dataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this._dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._dataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this._dataGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._objectDataGridViewTextBoxColumn,
            this._typeObjectDataGridViewTextBoxColumn,
            this._imageDataGridViewTextBoxColumn,
            this._nameDataGridViewTextBoxColumn,
            this._statusDataGridViewTextBoxColumn,
            this._descriptionDataGridViewTextBoxColumn});
            this._contextMenuBar.SetContextMenuEx(this._dataGridView, this._contextMenuButton);
            this._dataGridView.DataMember = "Table";
            this._dataGridView.DataSource = this._dataSet;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dataGridView.DefaultCellStyle = dataGridViewCellStyle4;
            this._dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView.GridColor = System.Drawing.SystemColors.WindowText;
            this._dataGridView.Location = new System.Drawing.Point(0, 0);
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.ReadOnly = true;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this._dataGridView.RowHeadersVisible = false;
            this._dataGridView.RowHeadersWidth = 20;
            this._dataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._dataGridView.RowTemplate.DividerHeight = 1;
            this._dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dataGridView.Size = new System.Drawing.Size(670, 598);
            this._dataGridView.TabIndex = 1;
            this._dataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.OnTableCellPainting);
            this._dataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.OnTableColumnHeaderMouseClick);
            this._dataGridView.SelectionChanged += new System.EventHandler(this.OnGridViewListSelectionChanged);
            this._dataGridView.DoubleClick += new System.EventHandler(this.OnEditMenuItemDoubleClick);
            this._dataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTableKeyDown);
            this._dataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTableMouseDown);
            // 
            // _objectDataGridViewTextBoxColumn
            // 
            this._objectDataGridViewTextBoxColumn.DataPropertyName = "Object";
            this._objectDataGridViewTextBoxColumn.HeaderText = "Object";
            this._objectDataGridViewTextBoxColumn.Name = "_objectDataGridViewTextBoxColumn";
            this._objectDataGridViewTextBoxColumn.ReadOnly = true;
            this._objectDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this._objectDataGridViewTextBoxColumn.Visible = false;
            // 
            // _typeObjectDataGridViewTextBoxColumn
            // 
            this._typeObjectDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this._typeObjectDataGridViewTextBoxColumn.DataPropertyName = "TypeObject";
            this._typeObjectDataGridViewTextBoxColumn.HeaderText = "TypeObject";
            this._typeObjectDataGridViewTextBoxColumn.Name = "_typeObjectDataGridViewTextBoxColumn";
            this._typeObjectDataGridViewTextBoxColumn.ReadOnly = true;
            this._typeObjectDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this._typeObjectDataGridViewTextBoxColumn.Visible = false;
            this._typeObjectDataGridViewTextBoxColumn.Width = 5;
            // 
            // _imageDataGridViewTextBoxColumn
            // 
            this._imageDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this._imageDataGridViewTextBoxColumn.DataPropertyName = "Image";
            this._imageDataGridViewTextBoxColumn.FillWeight = 28.57143F;
            this._imageDataGridViewTextBoxColumn.HeaderText = "...";
            this._imageDataGridViewTextBoxColumn.Name = "_imageDataGridViewTextBoxColumn";
            this._imageDataGridViewTextBoxColumn.ReadOnly = true;
            this._imageDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this._imageDataGridViewTextBoxColumn.ToolTipText = "Back to parent";
            this._imageDataGridViewTextBoxColumn.Width = 20;
            // 
            // _nameDataGridViewTextBoxColumn
            // 
            this._nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this._nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this._nameDataGridViewTextBoxColumn.FillWeight = 128.5948F;
            this._nameDataGridViewTextBoxColumn.HeaderText = "Code";
            this._nameDataGridViewTextBoxColumn.Name = "_nameDataGridViewTextBoxColumn";
            this._nameDataGridViewTextBoxColumn.ReadOnly = true;
            this._nameDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this._nameDataGridViewTextBoxColumn.Width = 200;
            // 
            // _statusDataGridViewTextBoxColumn
            // 
            this._statusDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this._statusDataGridViewTextBoxColumn.DataPropertyName = "Status";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.NullValue = null;
            this._statusDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
            this._statusDataGridViewTextBoxColumn.HeaderText = "Status";
            this._statusDataGridViewTextBoxColumn.MinimumWidth = 20;
            this._statusDataGridViewTextBoxColumn.Name = "_statusDataGridViewTextBoxColumn";
            this._statusDataGridViewTextBoxColumn.ReadOnly = true;
            this._statusDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._statusDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this._statusDataGridViewTextBoxColumn.Width = 50;
            // 
            // _descriptionDataGridViewTextBoxColumn
            // 
            this._descriptionDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._descriptionDataGridViewTextBoxColumn.DataPropertyName = "Description";
            this._descriptionDataGridViewTextBoxColumn.FillWeight = 6.303665F;
            this._descriptionDataGridViewTextBoxColumn.HeaderText = "Description";
            this._descriptionDataGridViewTextBoxColumn.Name = "_descriptionDataGridViewTextBoxColumn";
            this._descriptionDataGridViewTextBoxColumn.ReadOnly = true;
            this._descriptionDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // _backButton
            // 
            this._backButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this._backButton.Image = ((System.Drawing.Image)(resources.GetObject("_backButton.Image")));
            this._backButton.Location = new System.Drawing.Point(0, 0);
            this._backButton.Name = "_backButton";
            this._backButton.Size = new System.Drawing.Size(20, 20);
            this._backButton.TabIndex = 0;
            this._backButton.Click += new System.EventHandler(this.OnBackButtonClick);
            // 
            // Dlg_WU_FormLanguageTextList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._dataGridViewPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(670, 598);
            this.Name = "Dlg_WU_FormLanguageTextList";
            this.Size = new System.Drawing.Size(670, 598);
            this.Load += new System.EventHandler(this.OnFormLoad);
            ((System.ComponentModel.ISupportInitialize)(this._dataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._table)).EndInit();
            this._dataGridViewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._contextMenuBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region ------------------------------------------------------- Méthodes privées -------------------------------------------------------
        // ------------------------------------------------ Traitement Evénements -----------------------------------
        /// <summary>
        /// Sélection sur la liste
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Catching null event</param>
        private void OnTableMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int rowIndex;
            rowIndex = GetListView().HitTest(e.X, e.Y).RowIndex;
            if (e.Button == MouseButtons.Right)
            {
                // Right-clicking outside any row keeps the selection and only refreshes the menu.
                if (rowIndex <= -1) CheckMenu();// Pas de row pour le click droit
                else
                {
                    // Right-clicking a row that is already selected keeps the whole
                    // multi-selection and only refreshes the menu. Right-clicking another row
                    // replaces the selection with that row.
                    if (GetListView().SelectedRows.Count > 0 && GetListView().Rows[rowIndex].Selected == true) CheckMenu();
                    else
                    {
                        UnSelectRows();
                        GetListView().Rows[rowIndex].Selected = true; // Sélectionne la row en cours
                    }
                }
            }
        }
        /// <summary>
        /// Click button retour en arrière
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Catching null event</param>
        private void OnBackButtonClick(object sender, System.EventArgs e)
        {
            HN_TreeNode currentNode;
            // For a group, the back target is the current node. Otherwise it is the current
            // object's node found among the current node's children.
            if (_manager.CurrentEditedObject.TypeObject == VELRANEX_pt_type.groupType) currentNode = _currentNode;
            else currentNode = _manager.SearchNode(_currentNode.Nodes, _manager.CurrentEditedObject);
            _manager.ClickOnPreviousNode(currentNode);          // Clique sur le précédent  
        }
        /// <summary>
        /// Activation du formulaire
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Catching null event</param>
        private void OnFormLoad(object sender, System.EventArgs e)
        {
            ;
        }
        /// <summary>
        /// Sélection sur la liste des formules alphanumérique
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Catching null event</param>
        private void OnGridViewListSelectionChanged(object sender, System.EventArgs e)
        {
            HN_TreeNode nodeSelected, aNode;
            int i;
            if (_noEventOnList == false)
            {
                // Setting the flag guards against re-entry while the tree is updated.
                // Multi-selection skips the tree sync but still refreshes the menu and config
                // button.
                _noEventOnList = true;
                if (_dataGridView.SelectedRows.Count == 1)
                {
                    HN_EditedObject currentObject = (HN_EditedObject)_dataGridView.SelectedRows[0].Cells[0].Value;
                    nodeSelected = null;
                    // Below the root, the row's object is matched against the current node's
                    // children; with no break, the last match wins. At the root, the object's
                    // first tree node is used.
                    if (_currentNode != _manager.RootGroup.TreeNodeList[0]) // Parent pas dans le premier object fictif
                    {
                        for (i = 0; i < _currentNode.Nodes.Count; i++) // Recherche le parent courant
                        {
                            aNode = (HN_TreeNode)_currentNode.Nodes[i];
                            if (aNode.ItemData == currentObject)
                            {
                                nodeSelected = aNode;
                            }
                        }
                    }
                    else
                    {
                        if (currentObject.TreeNodeList.Count > 0) nodeSelected = currentObject.TreeNodeList[0];
                    }
                    if (nodeSelected != null)
                    {
                        // Object events are muted while the tree selection and current object are
                        // set, so the tree handlers do not push a change back into this list.
                        bool aState = _manager.EventOnCurrentObject;
                        _manager.EventOnCurrentObject = false;
                        HN_TreeNode lastNodeSelected = (HN_TreeNode)_manager.TreeViewGroup.SelectedNode;
                        // The previous node is unselected by hand before SelectedNode is set, so
                        // two nodes never show as selected.
                        if (lastNodeSelected != null) lastNodeSelected.Selected = false;
                        _manager.CurrentEditedObject = nodeSelected.ItemData;
                        _manager.TreeViewGroup.SelectedNode = nodeSelected;
                        _manager.CheckPopUpMenu(nodeSelected);
                        _manager.EventOnCurrentObject = aState;
                    }
                }
                CheckMenu();
                _manager.ActiveConfigButton();
                _noEventOnList = false;
            }
        }
        /// <summary>
        /// Click sur le header d'une colonne de la liste
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Catching null event</param>
        private void OnTableColumnHeaderMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            HN_Translation trans = new HN_Translation("WU_LSTGENE");
            trans.HN_Translation_MouseDownHeaderColumn(sender, e);
            // Columns marked NotSortable (Object, TypeObject, Image) are ignored inside
            // SetSortStatement.
            SetSortStatement(_dataGridView.Columns[e.ColumnIndex]);
            if (trans != null) trans.Dispose();

        }
        /// <summary>
        /// Touche enfoncée après le focus sur la liste
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Catching event</param>
        private void OnTableKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Enter)
            {
                OnEditMenuItemClick(sender, null);
                // Stops the grid from moving down a row on Enter, so the row sent for edit stays
                // the one that was selected.
                e.SuppressKeyPress = true;
            }
        }
        /// <summary>
        /// Sélectionner les objets de cette liste qui correspondent à la sélection courante
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Catching null event</param>
        private void OnCheckSelectionToEditMenuItemClick(object sender, System.EventArgs e)
        {
            CheckSelection();
        }
        /// <summary>
        /// Travail pour menu Edit Project Double Click
        /// </summary>
        private void OnEditMenuItemDoDoubleClick()
        {
            EditObject();
        }
        /// <summary>
        /// Click sur le menu Edit suite à la fonction context menu de la grid
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void OnEditMenuItemDoubleClick(object sender, System.EventArgs e)
        {
            GetListView();
            Point point = Control.MousePosition;
            // Converted with this control's origin. The grid is docked at 0,0 inside a panel at
            // 0,0, so the point is the same in grid coordinates.
            Point ptConvert = this.PointToClient(point);                // Convertie la position de la sourie pour la wininodsVelranex
            int rowIndex = this.GetListView().HitTest(ptConvert.X, ptConvert.Y).RowIndex;
            // Double-clicks on a header or empty space give -1 and are ignored.
            if (rowIndex > -1) OnEditMenuItemClick(sender, e);
        }
        /// <summary>
        /// Click sur le menu Edit de la fonction context menu
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void OnEditMenuItemClick(object sender, System.EventArgs e)
        {
            MFCallBack callback = new MFCallBack(EditObject);   // Callback pour travail en fin de fonction
            // EditObject is posted to run after the current message finishes, so the click or key
            // selection has settled first. EditObject only acts on exactly one selected row.
            BeginInvoke(callback);                              // execution de callback
        }
        /// <summary>
        /// Copier l'objet sélectionné dans la mémoire tampon
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void OnCopyReferenceMenuItemClick(object sender, System.EventArgs e)
        {
            if (_dataGridView.SelectedRows.Count > 0)
            {
                // For the "not in any group" node, copy becomes a cut of the selected rows.
                if (_currentNode.ItemData == _manager.DataNotInAnyGroup) _manager.CutList(_currentNode, _dataGridView.SelectedRows);
                else _manager.CopyReferenceList(_currentNode, _dataGridView.SelectedRows);
                _manager.ActiveConfigButton();
            }
        }
        /// <summary>
        /// Couper l'objet sélectionné dans la mémoire tampon
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void OnCutObjectMenuItemClick(object sender, System.EventArgs e)
        {
            if (_dataGridView.SelectedRows.Count > 0)
            {
                _manager.CutList(_currentNode, _dataGridView.SelectedRows);
                _manager.ActiveConfigButton();
            }
        }
        /// <summary>
        /// Dessine la cellule ligne courante
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void OnTableCellPainting(object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
        {
            // The first column index above 0 that is painted, header cells included, is kept for
            // the control's lifetime. Columns 0 and 1 are hidden and never painted.
            if (_colorColumnIndex == -1 && e.ColumnIndex > 0) _colorColumnIndex = e.ColumnIndex;
            if (e.RowIndex > -1 && e.ColumnIndex == _colorColumnIndex)
            {
                HN_EditedObject editedObject = (HN_EditedObject)_dataGridView.Rows[e.RowIndex].Cells[0].Value;
                if (editedObject != null && editedObject.TypeObject == VELRANEX_pt_type.groupType)
                {
                    Color backColor = e.CellStyle.BackColor;
                    e.CellStyle.ForeColor = backColor;
                    backColor = e.CellStyle.SelectionBackColor;
                    e.CellStyle.SelectionForeColor = backColor; // Couleur identique
                }
            }
        }
        // ------------------------------------------------------------ Outils --------------------------------------------------------------
        /// <summary>
        /// Définit un tri au niveau de la grille
        /// </summary>
        /// <param name="newColumn">Colonne à trier</param>
        private void SetSortStatement(DataGridViewColumn newColumn)
        {
            bool lastStateNoEventOnList = _noEventOnList;           // Sauvegarde état programmation sélection  
            _noEventOnList = true;                                  // Désactive la programmation sur la grille

            if (newColumn.SortMode != DataGridViewColumnSortMode.NotSortable)
            {
                SortedFied = newColumn.DataPropertyName;
                LastRecord = 0;                                     // Premier enregistrement trouvé
                ((Dlg_WF_Main)_manager.DlgMain).DoNotSearch = false;// Permet la recherche
                HN_EditedObject selectedEditedObject = null;        // Aucun objet résultant
                if (_dataGridView.SelectedRows.Count >= 1) selectedEditedObject = (HN_EditedObject)_dataGridView.SelectedRows[0].Cells[0].Value;
                // An Ascending glyph switches to descending; None or Descending switches to
                // ascending. So the first click on a column sorts ascending, and each later call,
                // RefreshGrid included, flips the direction.
                if (newColumn.HeaderCell.SortGlyphDirection == SortOrder.Ascending)
                {
                    // Groups always sort above entries in either direction. TypeObject always
                    // sorts first and ascending, and groups hold "1" while entries hold "2". Only
                    // the chosen column follows the header glyph.
                    GetDataSet().Tables[0].DefaultView.Sort = "TypeObject" + ", " + newColumn.DataPropertyName + " DESC";
                    _dataGridView.DataSource = GetDataSet().Tables[0].DefaultView;
                    newColumn.HeaderCell.SortGlyphDirection = SortOrder.Descending;
                }
                else
                {
                    GetDataSet().Tables[0].DefaultView.Sort = "TypeObject" + ", " + newColumn.DataPropertyName + " ASC";
                    _dataGridView.DataSource = GetDataSet().Tables[0].DefaultView;
                    newColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                }
                // Re-sorting moves rows, so the first selected object is looked up again and
                // reselected in its new place.
                if (selectedEditedObject != null) FindRowObject(selectedEditedObject, _dataGridView);
                // Reset to -1 only after FindRowObject, so the search resumes from no record.
                // Earlier in this method it was set to 0.
                LastRecord = -1;                                         // Aucun enregistrement trouvé
            }
            _noEventOnList = lastStateNoEventOnList;                // Restaure état programmation sélection
        }
        /// <summary>
        /// Traduction des textes
        /// </summary>
        private void Translate()
        {
            HN_Translation trans = new HN_Translation("WU_LSTGENE");
            // The current header text is passed as the fallback when no translation exists.
            _nameDataGridViewTextBoxColumn.HeaderText = trans.TransColumnHeader(_nameDataGridViewTextBoxColumn, 6, _nameDataGridViewTextBoxColumn.HeaderText);
            _descriptionDataGridViewTextBoxColumn.HeaderText = trans.TransColumnHeader(_descriptionDataGridViewTextBoxColumn, 7, _descriptionDataGridViewTextBoxColumn.HeaderText);
            _imageDataGridViewTextBoxColumn.HeaderText = trans.TransStatic(5, _imageDataGridViewTextBoxColumn.HeaderText);
            _imageDataGridViewTextBoxColumn.ToolTipText = trans.TransStatic(1003, _imageDataGridViewTextBoxColumn.ToolTipText);
            if (trans != null) trans.Dispose();
        }
        /// <summary>
        /// Permet la sélection du node d'un objet de l'arborescence sélectionné dans la grille
        /// </summary>
        private void CheckTreeView()
        {
            if (_dataGridView.SelectedRows.Count == 1)
            {
                HN_EditedObject currentObject = _dataGridView.SelectedRows[0].Cells[0].Value as HN_EditedObject;
                // The tree is only re-synced when the row's object differs from the current one.
                // The current object is set in both cases.
                if (_manager.CurrentEditedObject != currentObject)
                {
                    HN_TreeNode lastNodeSelected = (HN_TreeNode)_manager.TreeViewGroup.SelectedNode;
                    if (lastNodeSelected != null) lastNodeSelected.Selected = false;
                    CheckTreeViewCurrentObjectList(_dataGridView);
                    _dataGridView.Focus();              // Focus sur la liste
                }
                _manager.CurrentEditedObject = currentObject;
            }
        }
        /// <summary>
        /// Sélectionner les objets de cette liste qui correspondent à la sélection courante
        /// </summary>
        private void CheckSelection()
        {
            _manager.CursorWait();                                      // Curseur de type attente
            _dataGridView.Enabled = false;
            bool doNotModyCurrentObj = _manager.EventOnCurrentObject;
            _manager.EventOnCurrentObject = false;

            DataGridViewSelectedRowCollection selectedRows = _dataGridView.SelectedRows; // Sélection actuelle
            if (GetDataSet().Tables[0].DefaultView.Count > 0 && selectedRows.Count > 0)
            {
                // Selected rows are walked from last to first.
                for (int i = selectedRows.Count - 1; i >= 0; i--)       // Des sommets vers le bas
                {
                    HN_EditedObject anObject = selectedRows[i].Cells[0].Value as HN_EditedObject;
                    if (anObject != null)
                    {
                        // Below the root group, every node of the object under the current node is
                        // checked. At the root group, only the object's first tree node is
                        // checked.
                        if (_currentNode.ItemData != _manager.RootGroup) // Pas sélectionné le node pseudo global group show
                        {
                            for (int node = 0; node < anObject.TreeNodeList.Count; node++)            // Cherche le node ayant un parent courant
                            {
                                HN_TreeNode logRtTreeNode = anObject.TreeNodeList[node];
                                if (logRtTreeNode.Parent == _currentNode) _manager.CheckUncheckNode(logRtTreeNode, true);// Contrôle uniquement les parents courants
                            }
                        }
                        else
                        {
                            var dataRtNode = anObject.TreeNodeList[0];
                            _manager.CheckUncheckNode(dataRtNode, true);// Contrôle uniquement les parents courants
                        }

                    }
                }
            }
            _dataGridView.Enabled = true;
            _manager.CursorDefault();                                   // Curseur par défaut
            _manager.EventOnCurrentObject = doNotModyCurrentObj;        // Restore changement état objet courant
        }
        /// <summary>
        /// Edite l'objet courant
        /// </summary>
        private void EditObject()
        {
            if (_dataGridView.SelectedRows.Count == 1)
            {
                CheckTreeViewCurrentObjectList(_dataGridView);
                _manager.EditCurrentObject();
            }
        }
        /// <summary>
        /// Ajuste les grandeurs des colonnes de la liste 
        /// </summary>
        private void AdjustDataGridSize()
        {
            if (GetListView() != null)
            {
                GetListView().AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells; // Toutes les colonnes s'adaptent au contenu
                // The last grid column (Description) takes the remaining width while the others
                // fit their content.
                _dataGridView.Columns[_dataGridView.ColumnCount - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill; // La dernière colonne remplit l'espace restant
            }
        }
        // Destruction du formulaire
        protected override void Dispose(
            bool disposing)
        {
            // base.Dispose runs on both paths, with the same disposing value.
            if (disposing)
            {
                if (_components != null)
                {
                    _components.Dispose();
                }

                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion

    }
}
