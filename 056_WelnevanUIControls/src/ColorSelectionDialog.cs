using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Globalization;
namespace Welnevan.UIControls
{
    /// <summary>
    /// Dialogfenster zum Auswählen von Farben nach RAL
    /// </summary>
    public class ColorSelectionDialog : Form
    {
        /// <summary>
        /// One catalogue colour. Red, Green and Blue go to Color.FromArgb, so each must lie in
        /// 0..255 or building the Color throws ArgumentException. default(OwnColor) has a null Id
        /// and Name and is black (0, 0, 0).
        /// </summary>
        private struct OwnColor
        {
            private readonly string mId;
            private readonly string mName;
            private readonly int mRed;
            private readonly int mGreen;
            private readonly int mBlue;

            #region Properties
            public string Id
            {
                get { return mId; }
            }
            public string Name
            {
                get { return mName; }
            }
            public int Red
            {
                get { return mRed; }
            }
            public int Green
            {
                get { return mGreen; }
            }
            public int Blue
            {
                get { return mBlue; }
            }
            #endregion

            /// <summary>
            /// Erzeugt eine neue OwnColor.
            /// </summary>
            /// <param name="pId">Id der Farbe</param>
            /// <param name="pName">Name der Farbe</param>
            /// <param name="pRed">Wert für Rot</param>
            /// <param name="pGreen">Wert für Grün</param>
            /// <param name="pBlue">Wert für Blau</param>
            #region Constructors
            public OwnColor(string pId,
                                   string pName,
                                   int pRed,
                                   int pGreen,
                                   int pBlue)
            {
                mId = pId;
                mName = pName;
                mRed = pRed;
                mGreen = pGreen;
                mBlue = pBlue;
            }
            public OwnColor(OwnColor pColor) : this(pColor.Id, pColor.Name, pColor.Red, pColor.Green, pColor.Blue)
            {
            }
            #endregion
        }

        /// <summary>
        /// One colour group. ColorIds holds the ids read from the XML, and Colors is filled later
        /// through AddColor in the same order. The struct holds its lists by reference, so a copy
        /// made by assignment or foreach shares them; only the copy constructor makes new lists.
        /// </summary>
        private struct ColorGroup
        {
            private readonly string mId;
            private readonly string mName;
            private readonly string mIconImage;
            private readonly int mIconR;
            private readonly int mIconG;
            private readonly int mIconB;
            private List<string> mColorIds;
            private List<OwnColor> mColors;

            #region Properties
            public string Id
            {
                get { return mId; }
            }
            public string Name
            {
                get { return mName; }
            }
            public string IconImage
            {
                get { return mIconImage; }
            }
            public int IconR
            {
                get { return mIconR; }
            }
            public int IconG
            {
                get { return mIconG; }
            }
            public int IconB
            {
                get { return mIconB; }
            }
            /// <summary>
            /// Returns a new list each time, so callers cannot change the group through it;
            /// AddColor is the only way to add a colour.
            /// </summary>
            public List<OwnColor> Colors
            {
                get { return new List<OwnColor>(mColors); }
            }
            public List<string> ColorIds
            {
                get { return new List<string>(mColorIds); }
            }
            /// <summary>
            /// Gibt die Anzahl an gespeicherten Farben aus (zum übergeben an die Listensteuerung).
            /// </summary>
            public int ColorListSize
            {
                // Reads the stored list directly, so a default ColorGroup, whose lists are null,
                // throws here.
                get { return mColors.Count; }
            }
            #endregion

            /// <summary>
            /// Erzeugt einenen ColorGroup aus den Parametern.
            /// </summary>
            /// <param name="pId">Id der Gruppe</param>
            /// <param name="pName">Name der Gruppe</param>
            /// <param name="pIconImage">Iconname der Gruppe</param>
            /// <param name="pIconR">Rotwert des Icons</param>
            /// <param name="pIconG">Gruenwert des Icons</param>
            /// <param name="pIconB">Blauwert des Icons</param>
            /// <param name="pColorIds">Liste mit den Ids der Farben in der Gruppe</param>
            #region Constructors
            public ColorGroup(string pId,
                                     string pName,
                                     string pIconImage,
                                     int pIconR,
                                     int pIconG,
                                     int pIconB,
                                     IList<string> pColorIds)
            {
                mId = pId;
                mName = pName;
                mIconImage = pIconImage;
                mIconR = pIconR;
                mIconG = pIconG;
                mIconB = pIconB;
                mColors = new List<OwnColor>();
                mColorIds = new List<string>();
                // The ids are copied, so the caller may clear and reuse its list afterwards.
                mColorIds.AddRange(pColorIds);
            }
            /// <summary>
            /// Deep copy. The ColorIds and Colors getters of a default ColorGroup pass null to the
            /// List constructor, so copying one throws ArgumentNullException.
            /// </summary>
            public ColorGroup(ColorGroup pGroup) : this(pGroup.Id,
                                                                  pGroup.Name,
                                                                  pGroup.IconImage,
                                                                  pGroup.IconR,
                                                                  pGroup.IconG,
                                                                  pGroup.IconB,
                                                                  pGroup.ColorIds)
            {
                // The chained constructor already created an empty list; this replaces it with a
                // copy of the source colours.
                mColors = new List<OwnColor>();
                mColors.AddRange(pGroup.Colors);
            }
            /// <summary>
            /// Gibt eine Farbe bestimmten Index aus.
            /// </summary>
            /// <param name="pIndex">Index der auszugebenden Farbe</param>
            /// <returns>OwnColor</returns>
            internal OwnColor GetColor(int pIndex)
            {
                // An index out of range gives a default OwnColor instead of throwing.
                if (0 <= pIndex && pIndex < mColors.Count)
                {
                    return new OwnColor(mColors[pIndex]);
                }
                else
                {
                    return new OwnColor();
                }
            }
            #endregion

            /// <summary>
            /// Fügt eine neue Farbe zur Gruppe hinzu.
            /// </summary>
            /// <param name="pColor">OwnColor</param>
            public void AddColor(OwnColor pColor)
            {
                mColors.Add(new OwnColor(pColor));
            }
        }

        /// <summary>
        /// One colour system. Groups are stored as copies taken when added, so later changes to a
        /// group in mColorGroups are not seen here.
        /// </summary>
        private struct ColorSystem
        {
            private readonly string mId;
            private readonly string mName;
            private List<ColorGroup> mColorGroups;
            private List<string> mColorGroupIds;

            #region Properties
            public string Id
            {
                get { return mId; }
            }
            public string Name
            {
                get { return mName; }
            }
            public List<ColorGroup> ColorGroups
            {
                get { return new List<ColorGroup>(mColorGroups); }
            }
            public List<string> ColorGroupIds
            {
                get { return new List<string>(mColorGroupIds); }
            }
            /// <summary>
            /// Gibt die Anzahl an gespeicherten Farbgruppen aus (zum übergeben an die Listensteuerung).
            /// </summary>
            public int GroupListSize
            {
                get { return mColorGroups.Count; }
            }
            #endregion

            /// <summary>
            /// Erzeugt einenen ColorSystem aus den Parametern.
            /// </summary>
            /// <param name="pId">ID des Systems</param>
            /// <param name="pName">Name des Systems</param>
            /// <param name="pColorGroupIds">Liste der Farbgruppen im System</param>
            #region Constructors
            public ColorSystem(string pId,
                                      string pName,
                                      IList<string> pColorGroupIds)
            {
                mId = pId;
                mName = pName;
                mColorGroupIds = new List<string>();
                // Copied, so the caller may reuse its list.
                mColorGroupIds.AddRange(pColorGroupIds);
                mColorGroups = new List<ColorGroup>();
            }
            /// <summary>
            /// Gibt eine Gruppe bestimmten Index aus.
            /// </summary>
            /// <param name="pIndex">Index der auszugebenden Gruppe</param>
            /// <returns>ColorGroup</returns>
            internal ColorGroup GetColorGroup(int pIndex)
            {
                if (0 <= pIndex && pIndex < mColorGroups.Count)
                {
                    return new ColorGroup(mColorGroups[pIndex]);
                }
                else
                {
                    // An index out of range gives a default group whose lists are null; reading
                    // its Colors or ColorIds then throws.
                    return new ColorGroup();
                }
            }
            #endregion

            /// <summary>
            /// Gruppe zum System hinzufügen
            /// </summary>
            /// <param name="pGroup">ColorGroup mit Farbwert</param>
            internal void AddColorGroup(ColorGroup pGroup)
            {
                // Stores a snapshot, so the group must already hold its colours when it is added.
                mColorGroups.Add(new ColorGroup(pGroup));
            }
        }

        /// <summary>
        /// These keep their default values until btnSet_Click runs: ids and names are null and
        /// SelectedColor is black.
        /// </summary>
        private OwnColor mSelectedColor;
        private ColorGroup mSelectedColorGroup;
        private ColorSystem mSelectedColorSystem;

        #region Properties
        public string SelectedColorId
        {
            get { return mSelectedColor.Id; }
        }
        public string SelectedColorName
        {
            get { return mSelectedColor.Name; }
        }
        /// <summary>
        /// Color.FromArgb throws for any component outside 0..255.
        /// </summary>
        public Color SelectedColor
        {
            get { return Color.FromArgb(mSelectedColor.Red, mSelectedColor.Green, mSelectedColor.Blue); }
        }
        public string SelectedColorGroupId
        {
            get { return mSelectedColorGroup.Id; }
        }
        public string SelectedColorGroupName
        {
            get { return mSelectedColorGroup.Name; }
        }
        public string SelectedColorSystemId
        {
            get { return mSelectedColorSystem.Id; }
        }
        public string SelectedColorSystemName
        {
            get { return mSelectedColorSystem.Name; }
        }
        #endregion

        #region Variable declaration
        // Liste der eigenen Farben (werden später Zu ColorGroups zugeordnet)
        private List<OwnColor> mOwnColors = new List<OwnColor>();
        // Liste der Farbgruppen (werden später zu ColorSystems zugeordnet)
        private List<ColorGroup> mColorGroups = new List<ColorGroup>();
        private DataGridView mDgvColors1 = new DataGridView();
        private DataGridView mDgvColors2 = new DataGridView();
        // Liste der Farbsysteme
        private List<ColorSystem> mColorSystems = new List<ColorSystem>();
        #endregion

        /// <summary>
        /// Erzeugt ein neues ColorSelectionDialog aus XmlDocument.
        /// </summary>
        /// <param name="pDoc">ColorUI.xml</param>
        /// <param name="pTitle">Titel des Fensters</param>
        /// <param name="pRalSystem">Text über der ComboBox</param>
        /// <param name="pSet">Text für den Set-Button</param>
        /// <param name="pCancel">Text für den Cancel-Button</param>
        public ColorSelectionDialog(XmlDocument pDoc, string pTitle, string pRalSystem, string pSet, string pCancel)
        {
            InitializeComponent();
            #region Set the ColorSelectionDialog strings
            Text = pTitle;
            lblRalSystem.Text = pRalSystem;
            btnSet.Text = pSet;
            btnCancel.Text = pCancel;
            #endregion
            // The data must be read before sizing and filling the combo box. In FillComboBox,
            // setting SelectedIndex = 0 raises SelectedIndexChanged, which already builds the tabs
            // for the first system; InitializeControls then builds them again for the same system.
            SetData(pDoc);
            SetLengthOfControls();
            FillComboBox();
            InitializeControls();
        }

        /// <summary>
        /// Erzeugt ein neues ColorSelectionDialog aus einer XML-Datei.
        /// </summary>
        /// <param name="pFilePath">Pfad der XML-Datei</param>
        /// <param name="pTitle">Titel des Fensters</param>
        /// <param name="pRalSystem">Text über der ComboBox</param>
        /// <param name="pSet">Text für den Set-Button</param>
        /// <param name="pCancel">Text für den Cancel-Button</param>
        public ColorSelectionDialog(string pFilePath, string pTitle, string pRalSystem, string pSet, string pCancel)
            :   this(LoadXmlDocument(pFilePath), pTitle, pRalSystem, pSet, pCancel)
        {}

        /// <summary>
        /// Lädt XmlDocument aus Filestream.
        /// </summary>
        /// <param name="pFilePath">Pfad der XML-Datei</param>
        /// <returns>Geladenes XmlDocument</returns>
        private static XmlDocument LoadXmlDocument(string pFilePath)
        {
            // FileMode.Open requires the file to exist. Both streams are closed once Load returns,
            // and the document keeps its content in memory.
            using (FileStream fs = new FileStream(pFilePath, FileMode.Open))
            using (XmlReader r = XmlReader.Create(fs))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(r);
                return doc;
            }
        }
        /// <summary>
        /// Instanziert alle erforderlichen Klassen.
        /// </summary>
        /// <param name="pDoc">ColorSelectionDialog.XmlDocument</param>
        private void SetData(XmlDocument pDoc)
        {
            // The root needs ColorSystems, ColorGroups and Colors children; a missing one yields
            // null and the reader method throws NullReferenceException. Ids are resolved only
            // after all three sections are read, so their order in the XML does not matter.
            GetColorSystems(pDoc.DocumentElement.SelectSingleNode("ColorSystems"));
            GetColorGroups(pDoc.DocumentElement.SelectSingleNode("ColorGroups"));
            GetOwnColors(pDoc.DocumentElement.SelectSingleNode("Colors"));
            // Colours must go into the groups before the groups go into the systems, because
            // AddColorGroup stores copies.
            AddColorsToColorGroups();
            AddColorGroupsToColorSystems();
        }

        /// <summary>
        /// Erstellt Eintrag aus mColorSystems.
        /// </summary>
        /// <param name="pNode">Node ColorSystems</param>
        private void GetColorSystems(XmlNode pNode)
        {
            List<string> tIdList = new List<string>();
            foreach (XmlNode tSystem in pNode.SelectNodes("ColorSystem"))
            {
                // Reusing the list is possible because the ColorSystem constructor copies the ids.
                tIdList.Clear();
                foreach (XmlNode id in tSystem.SelectNodes("ColorGroup"))
                {
                    // The Id attribute is required; without it SelectSingleNode returns null and
                    // InnerText throws.
                    tIdList.Add(id.SelectSingleNode("attribute::Id").InnerText.Trim());
                }
                mColorSystems.Add(new ColorSystem(tSystem.SelectSingleNode("attribute::Id").InnerText.Trim(),
                                                         tSystem.SelectSingleNode("attribute::Name").InnerText.Trim(),
                                                         tIdList));
            }
        }

        /// <summary>
        /// Erstellt Eintrag aus mColorGroups.
        /// </summary>
        /// <param name="pNode">Node ColorGroups</param>
        private void GetColorGroups(XmlNode pNode)
        {
            List<string> tIdList = new List<string>();
            foreach (XmlNode tGroup in pNode.SelectNodes("ColorGroup"))
            {
                // Reusing the list is possible because the ColorGroup constructor copies the ids.
                tIdList.Clear();
                foreach (XmlNode id in tGroup.SelectNodes("ColorRef"))
                {
                    tIdList.Add(id.SelectSingleNode("attribute::Id").InnerText.Trim());
                }
                mColorGroups.Add(new ColorGroup(tGroup.SelectSingleNode("attribute::Id").InnerText.Trim(),
                                                       tGroup.SelectSingleNode("attribute::Name").InnerText.Trim(),
                                                       tGroup.SelectSingleNode("attribute::Icon_Image").InnerText.Trim(),
                                                       SelectIntAttribute(tGroup, "Icon_R"),
                                                       SelectIntAttribute(tGroup, "Icon_G"),
                                                       SelectIntAttribute(tGroup, "Icon_B"),
                                                       tIdList));
            }
        }
        /// <summary>
        /// Erstellt Eintrag aus mOwnColors.
        /// </summary>
        /// <param name="pNode">Node Colors</param>
        private void GetOwnColors(XmlNode pNode)
        {
            foreach (XmlNode tColor in pNode.SelectNodes("Color"))
            {
                mOwnColors.Add(new OwnColor(tColor.SelectSingleNode("attribute::Id").InnerText.Trim(),
                                                   tColor.SelectSingleNode("attribute::Name").InnerText.Trim(),
                                                   SelectIntAttribute(tColor, "Red"),
                                                   SelectIntAttribute(tColor, "Green"),
                                                   SelectIntAttribute(tColor, "Blue")));
            }
        }

        /// <summary>
        /// Fügt den ColorGroups die Farben anhand ihrer Liste ColorIds hinzu.
        /// </summary>
        private void AddColorsToColorGroups()
        {
            foreach (ColorGroup tGroup in mColorGroups)
            {
                foreach (string id in tGroup.ColorIds)
                {
                    // AddColor works on the foreach copy because the copy shares its colour list
                    // with the element in mColorGroups. An id missing from Colors adds a default
                    // OwnColor (null Id, black); for duplicate ids, Find returns the first match.
                    tGroup.AddColor(mOwnColors.Find(oc => oc.Id == id));
                }
            }
        }

        /// <summary>
        /// Fügt den ColorSystems die ColorGroups anhand ihrer Liste ColorGroupIds hinzu.
        /// </summary>
        private void AddColorGroupsToColorSystems()
        {
            foreach (ColorSystem tSystem in mColorSystems)
            {
                foreach (string id in tSystem.ColorGroupIds)
                {
                    // A group id missing from ColorGroups makes Find return a default group, and
                    // copying that in AddColorGroup throws ArgumentNullException.
                    tSystem.AddColorGroup(mColorGroups.Find(og => og.Id == id));
                }
            }
        }

        /// <summary>
        /// Konvertiert einen gegebenen String in einen Integerwert.
        /// </summary>
        /// <param name="pNode">Nodename</param>
        /// <param name="pName">Name eines Attributs des Seknoten ColorGroup</param>
        /// <returns>Integer</returns>
        private int SelectIntAttribute(XmlNode pNode, string pName)
        {
            // The invariant culture keeps parsing independent of the user's locale. A non-integer
            // value throws FormatException, one beyond int throws OverflowException, and a missing
            // attribute throws NullReferenceException.
            return int.Parse(pNode.SelectSingleNode("attribute::" + pName).InnerText.Trim(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Initialisiert die Steuerelementen des Dialogs.
        /// </summary>
        private void InitializeControls()
        {
            FillTabControl();
            CreateDataGridViews();
        }

        /// <summary>
        /// Anpassung der Steuerelementen des Dialogs.
        /// </summary>
        private void SetLengthOfControls()
        {
            // Only the system with the most groups counts; the size is set once and not changed
            // when another system is chosen.
            int tCount = 0;
            foreach (ColorSystem tSystem in mColorSystems)
            {
                if (tSystem.ColorGroups.Count > tCount)
                {
                    tCount = tSystem.ColorGroups.Count;
                }
            }
            // Nine tabs fit the designer width; each further group widens the form and the tab
            // control by 40 px. Example: 12 groups gives (12 - 9) * 40 = 120 px more.
            if (tCount > 9)
            {
                Size = new Size(Size.Width + ((tCount - 9) * 40), Size.Height);
                tbcColorGroup.Size = new Size(tbcColorGroup.Size.Width + ((tCount - 9) * 40), tbcColorGroup.Size.Height);
            }
        }
        /// <summary>
        /// Verteilung der RAL-Systeme auf die Combobox.
        /// </summary>
        private void FillComboBox()
        {
            foreach(ColorSystem tSystem in mColorSystems)

            {
                cbSystemList.Items.Add(tSystem.Name);
            }
            // Needs at least one ColorSystem, or this throws ArgumentOutOfRangeException. It also
            // raises SelectedIndexChanged.
            cbSystemList.SelectedIndex = 0;
        }

        /// <summary>
        /// Verteilung der Farbgruppen auf die Tabpages.
        /// </summary>
        private void FillTabControl()
        {
            // With owner drawing, the tabs are painted by tbcColorGroup_DrawItem as colour
            // swatches instead of text.
            tbcColorGroup.DrawMode = TabDrawMode.OwnerDrawFixed;
            
            // From here on, mColorGroups holds the current system's groups, and tab i belongs to
            // mColorGroups[i]; DrawItem, CreateDataGridView and btnSet_Click all rely on this.
            mColorGroups = mColorSystems[cbSystemList.SelectedIndex].ColorGroups;
            
            GenerateTabPages();
        }

        /// <summary>
        /// Erstellt die einzelnen Tabpages der Tabcontrol. 
        /// </summary>
        private void GenerateTabPages()
        {
            if (tbcColorGroup.Controls.Count > 0)
            {
                tbcColorGroup.Controls.Clear();
            }
            // One page per group in group order, so TabCount equals mColorGroups.Count.
            for (int i = 0; i < mColorGroups.Count; i++)
            {
                tbcColorGroup.Controls.Add(CreateTabPage(i, mColorGroups[i].Name));
            }
        }

        /// <summary>
        /// Erstellt die Tabpage der Tabcontrol im DataGridView.
        /// </summary>
        /// <param name="pIndex">TabIndex</param>
        /// <param name="pToolTip">Tooltip des Tabs</param>
        /// <returns>TabPage</returns>
        private TabPage CreateTabPage(int pIndex, string pToolTip)
        {
            return new TabPage
            {
                Location = new Point(4, 22),
                Padding = new Padding(3),
                Size = new Size(437, 434),
                TabIndex = pIndex,
                BorderStyle = BorderStyle.None,
                Name = "tP" + pIndex,
                Text = "",
                UseVisualStyleBackColor = true
            };
        }
        
        /// <summary>
        /// Ruft CreateDataGridView solange auf bis alle Tabpages der Tabcontrol initialisiert sind.
        /// </summary>
        private void CreateDataGridViews()
        {
            // Each page gets a grid built from the group with the same index.
            for (int i = 0; i < tbcColorGroup.TabCount; i++)
            {
                CreateDataGridView(i);
            }
        }

        /// <summary>
        /// Erstellt die Datagridview für die Liste der Farben in den einzelnen Tabpages.
        /// </summary>
        /// <param name="pIndex">Welche Tabpage?</param>
        private void CreateDataGridView(int pIndex)
        {
            // Farbwerte aus mColorGroups holen und in Datagridview schreiben
            List<System.Drawing.Color> tColorList = new List<System.Drawing.Color>();
            ColorGroup tColorGroup = mColorGroups[pIndex];
            foreach (OwnColor itOwnColor in tColorGroup.Colors)
            {
                tColorList.Add(Color.FromArgb(itOwnColor.Red, itOwnColor.Green, itOwnColor.Blue));
            }
            
            // The colour list is in the same order as the rows added by FillDataGridView, so row i
            // shows Colors[i].
            ColorSelectionDataGridView dgvColorList = new ColorSelectionDataGridView(tColorList);
            InitializeDataGridView(dgvColorList);
            FillDataGridView(dgvColorList, pIndex);
            tbcColorGroup.TabPages[pIndex].Controls.Add(dgvColorList);
        }

        /// <summary>
        /// Initialisierung der DataGridViews.
        /// </summary>
        /// <param name="pDgvColors">Zu initialisierendes DataGridView</param>
        private void InitializeDataGridView(ColorSelectionDataGridView pDgvColors)
        {
            // Berechnung der Spaltenbreite (2 Spalten)
            double tSizeColumns = (tbcColorGroup.Controls[0].Width * 5) / 12;

            pDgvColors.AllowUserToAddRows = false;
            pDgvColors.AllowUserToDeleteRows = false;
            pDgvColors.AllowUserToResizeColumns = false;
            pDgvColors.AllowUserToResizeRows = false;
            pDgvColors.BackgroundColor = SystemColors.Menu;
            pDgvColors.CellBorderStyle = DataGridViewCellBorderStyle.None;
            pDgvColors.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            pDgvColors.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            pDgvColors.ColumnHeadersVisible = false;
            pDgvColors.Dock = DockStyle.Fill;
            pDgvColors.Location = new Point(0, 0);
            pDgvColors.Name = "dgvColors";
            pDgvColors.DefaultCellStyle.Font = new Font("Microsoft Sans Serif", 10f);
            pDgvColors.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            pDgvColors.ReadOnly = true;
            pDgvColors.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            pDgvColors.BorderStyle = BorderStyle.None;
            pDgvColors.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            pDgvColors.RowHeadersVisible = false;
            pDgvColors.RowHeadersWidth = 10;
            pDgvColors.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            pDgvColors.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            pDgvColors.ScrollBars = ScrollBars.Vertical;
            pDgvColors.Size = new Size(437, 422);
            pDgvColors.TabIndex = 0;
            // Column 0 stays empty and column 1 shows the colour Id.
            pDgvColors.ColumnCount = 2;
            // Col1 Farbe
            // Col2 Id
            foreach (DataGridViewColumn dC in pDgvColors.Columns)
            {
                // tSizeColumns is computed in integer arithmetic before it becomes a double. For a
                // page 437 wide: 437 * 5 / 12 = 182, so both columns take 364. Controls[0]
                // requires at least one tab page.
                dC.Width = Convert.ToInt32(tSizeColumns);
                dC.Name = "";
            }           
        }

        /// <summary>
        /// Befüllung der DataGridViews.
        /// </summary>
        /// <param name="pDgvColors">Zu befüllendes Datagridview</param>
        /// <param name="pIndex">Welche Tabpage?</param>
        private void FillDataGridView(ColorSelectionDataGridView pDgvColors, int pIndex)
        {
            // Hole OwnColors aus der ColorGroup im ColorSystem wo der TabPage-Index hinzeigt
            mOwnColors = mColorGroups[pIndex].Colors;
            
            // Schreibe die im Vorhinein gesammelten Farben in die Zeilen des DataGridViews
            foreach (OwnColor oC in mOwnColors)
            {
                // Rows follow the group's colour order; btnSet_Click maps the selected row index
                // back to Colors. mOwnColors now holds only this group's colours, not the whole
                // catalogue.
                pDgvColors.Rows.Add(new object[] { "", oC.Id });
            }
        }

        /// <summary>
        /// Löscht alle Eigenschaften der Tabpages.
        /// </summary>
        private void ClearTabPages()
        {
            // Every control on a page must be a ColorSelectionDataGridView, or the cast throws
            // InvalidCastException.
            foreach (TabPage tTabp in tbcColorGroup.TabPages)
            {
                foreach (var item in tTabp.Controls)
                {
                    ((ColorSelectionDataGridView)item).Dispose();
                }
                tTabp.Controls.Clear();
                tTabp.Dispose();
            }
            tbcColorGroup.Controls.Clear();
        }

        /// <summary>
        /// Handler für die Auswahl der Combobox.
        /// </summary>
        /// <param name="sender">Objekt</param>
        /// <param name="e">Ereignis</param>
        private void cbSystemList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The old pages and grids are disposed before the pages for the newly chosen system
            // are built.
            ClearTabPages();
            InitializeControls();
        }

        /// <summary>
        /// Zeichnet auf Basis des Standardslayouts die Tabpages der Tabcontrol.
        /// </summary>
        /// <param name="sender">Objekt</param>
        /// <param name="e">Ereignis</param>
        private void tbcColorGroup_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            Pen tPen = new Pen(Color.Black);
            // e.Index indexes mColorGroups, so the tabs must have been built from the current
            // mColorGroups. Icon values outside 0..255 throw ArgumentException.
            Brush tBrush = new SolidBrush(Color.FromArgb(mColorGroups[e.Index].IconR,
                                                               mColorGroups[e.Index].IconG, 
                                                               mColorGroups[e.Index].IconB));
            Rectangle tRec = e.Bounds;
            // Shrinks the swatch by 3 px on each side, 6 px in total per dimension.
            tRec.Inflate(-3, -3);
            e.Graphics.FillRectangle(tBrush, tRec);
            e.Graphics.DrawRectangle(tPen, tRec);
            tPen.Dispose();
            tBrush.Dispose();            
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Setzt die ausgewählten Farbwerte.
        /// </summary>
        /// <param name="sender">Objekt</param>
        /// <param name="e">Ereignis</param>
        private void btnSet_Click(object sender, EventArgs e)
        {
            DataGridView dgv = new DataGridView();
            // Setze das RAL-System
            mSelectedColorSystem = mColorSystems[cbSystemList.SelectedIndex];
            // Setze die Farbgruppe
            mSelectedColorGroup = mColorGroups[tbcColorGroup.SelectedIndex];
            // Setze die Farbe
            dgv = tbcColorGroup.SelectedTab.Controls[0] as DataGridView;
            // dgv is null when the first control on the page is not a DataGridView; the colour
            // then keeps its previous value.
            if (dgv != null && dgv.SelectedRows.Count > 0)
            {
                // Without a selected row the colour also keeps its previous value. With
                // FullRowSelect, the row index equals the colour index in the group.
                mSelectedColor = mSelectedColorGroup.Colors[dgv.SelectedRows[0].Index];
            }
            // Pages, grids and the tab control are disposed here, so the tabs cannot be rebuilt
            // afterwards.
            ClearTabPages();
            tbcColorGroup.Dispose();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Schließt den Dialog.
        /// </summary>
        /// <param name="sender">Objekt</param>
        /// <param name="e">Ereignis</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The designer gives btnCancel DialogResult.OK; setting Cancel here before Close makes
            // the caller see Cancel.
            DialogResult = DialogResult.Cancel;           
            Close();
        }

        /// <summary>
        /// Lokalisierung des ColorSelectionDialogs.
        /// </summary>
        /// <param name="pName">Titel des Fensters</param>
        /// <param name="pRALSystem">Text über der ComboBox</param>
        /// <param name="pClose">Text für den Set-Button</param>
        public void Localize(string pName, string pRALSystem, string pClose)
        {
            // Changes only the title, the label and the Set button; the Cancel text stays as it
            // is.
            Text = pName;
            lblRalSystem.Text = pRALSystem;
            btnSet.Text = pClose;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblRalSystem = new System.Windows.Forms.Label();
            this.cbSystemList = new System.Windows.Forms.ComboBox();
            this.btnSet = new System.Windows.Forms.Button();
            this.tbcColorGroup = new System.Windows.Forms.TabControl();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblRalSystem
            // 
            this.lblRalSystem.AutoSize = true;
            this.lblRalSystem.Location = new System.Drawing.Point(12, 23);
            this.lblRalSystem.Name = "lblRalSystem";
            this.lblRalSystem.Size = new System.Drawing.Size(68, 13);
            this.lblRalSystem.TabIndex = 1;
            this.lblRalSystem.Text = "RAL System:";
            // 
            // cbSystemList
            // 
            this.cbSystemList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSystemList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbSystemList.FormattingEnabled = true;
            this.cbSystemList.Location = new System.Drawing.Point(113, 20);
            this.cbSystemList.Name = "cbSystemList";
            this.cbSystemList.Size = new System.Drawing.Size(344, 23);
            this.cbSystemList.TabIndex = 2;
            this.cbSystemList.SelectedIndexChanged += new System.EventHandler(this.cbSystemList_SelectedIndexChanged);
            // 
            // btnSet
            // 
            this.btnSet.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSet.Location = new System.Drawing.Point(382, 541);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(75, 23);
            this.btnSet.TabIndex = 3;
            this.btnSet.Text = "Set";
            this.btnSet.UseVisualStyleBackColor = true;
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // tbcColorGroup
            // 
            this.tbcColorGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tbcColorGroup.ItemSize = new System.Drawing.Size(30, 30);
            this.tbcColorGroup.Location = new System.Drawing.Point(12, 58);
            this.tbcColorGroup.Name = "tbcColorGroup";
            this.tbcColorGroup.SelectedIndex = 0;
            this.tbcColorGroup.ShowToolTips = true;
            this.tbcColorGroup.Size = new System.Drawing.Size(445, 460);
            this.tbcColorGroup.TabIndex = 5;
            this.tbcColorGroup.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tbcColorGroup_DrawItem);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnCancel.Location = new System.Drawing.Point(301, 541);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ColorSelectionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(469, 576);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSet);
            this.Controls.Add(this.tbcColorGroup);
            this.Controls.Add(this.cbSystemList);
            this.Controls.Add(this.lblRalSystem);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColorSelectionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Color Selection";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblRalSystem;
        private System.Windows.Forms.ComboBox cbSystemList;
        private System.Windows.Forms.Button btnSet;
        private System.Windows.Forms.TabControl tbcColorGroup;
        private System.Windows.Forms.Button btnCancel;
        #endregion

    }
}
