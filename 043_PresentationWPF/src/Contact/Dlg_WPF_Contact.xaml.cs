/*
 * A WPF window that shows one contact (the H_AddressPtr in hAddressPtr), lets the user edit it and
 * writes the edits back into that same object. On load, UpdateWindowDlg fills the combo boxes from
 * choice lists and copies every field into the controls; TranslateControls then sets the captions,
 * and Configration applies the edit mode and read-only rules. OK runs CheckWindowDlg, then
 * UpdateObjectDBFromTheDlg, and may call SaveToDB before closing with closeDlgStatus 1, while
 * Cancel closes with 2. A static copy of a contact is shared between dialog instances for copy and
 * paste. Choosing a country loads a postcode/city table from an Excel file, and that table drives
 * the suggestion lists under the zip and city boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Kernel.dotnet;
using Microsoft.Win32;
using Media = System.Windows.Media;

namespace Presentation.WPF.Contact
{
    /// <summary>
    /// Interaction logic for Dlg_WPF_Contact.xaml
    /// </summary>
    public partial class Dlg_WPF_Contact : Window
    {
        /************************* H_AddressPtr ************************/
        public H_AddressPtr hAddressPtr { get; set; }

        /// <summary>
        /// Only used as the object on which SelectAddress is called in Button_Click_4; the contact
        /// picked there comes back as a separate object and this instance is never shown.
        /// </summary>
        private H_AddressPtr hAddressPtrSelected = new H_AddressPtr();

        /**************************FROM SELECT POSTCODE**********************/
        private enum SearchType
        {
            /// <summary>
            /// Chooses which column FillAndSearchOfPostCode filters on: the postcode or the city of
            /// each PostCode entry.
            /// </summary>
            PostCode,
            City,
        }
        /// <summary>
        /// Postcode/city pairs for the selected country. CountryComboBox_SelectionChanged clears it
        /// on every change, and ReadPostCodeFormExcelFile replaces it as a whole. While it is
        /// empty, the zip and city boxes show no suggestions.
        /// </summary>
        private List<PostCode> cityPostCode = new List<PostCode>();

        /**************************** Dlg_WPF_Contact *****************************/
        public bool readOnly { get; set; }
        /// <summary>
        /// Compared with "CreateContact" in Configration and with "Edit" in both Configration and
        /// Button_Click_1, so it must be set before the window loads.
        /// </summary>
        public string editType { get; set; }

        /// <summary>
        /// Set to 1 once OK passes validation and to 2 by Cancel; closing the window any other way
        /// leaves the value the caller gave, 0 by default.
        /// </summary>
        public int closeDlgStatus { get; set; }

        #region Dlg_WPF_Contact Functions

        /// <summary>
        /// Builds only the XAML tree. All filling happens in Window_Loaded, so properties such as
        /// hAddressPtr, editType and readOnly can be set after construction and before the window
        /// is shown.
        /// </summary>
        public Dlg_WPF_Contact()
        {
            // Creates the named controls that every other method of this class uses.
            InitializeComponent();
        }

        /// <summary>
        /// translate Lables.
        /// </summary>
        private void TranslateControls()
        {
            // Every Translate call below passes a numeric text id and a default text from the
            // "ADREDBOX" section.
            HN_Localization hN_Localization = new HN_Localization("ADREDBOX");

            // The window title, the contacts label and the contacts group header all use text id
            // 505.
            _Window.Title                = hN_Localization.Translate(505, "__Contacts");
            SaveInObjectCheckBox.Content = hN_Localization.Translate(508, "__Save in Object");
            SaveInDBCheckBox.Content     = hN_Localization.Translate(509, "__Save in DB");
            _CopyButton.ToolTip          = hN_Localization.Translate(607, "__Copy");
            _PastButton.ToolTip          = hN_Localization.Translate(608, "__Paste");
            _SelectButton.ToolTip        = hN_Localization.Translate(609, "__Select");

            _ContactsLabel.Content = hN_Localization.Translate(505, "__Contacts");
            _ContactsGroupBox.Header  = hN_Localization.Translate(505, "__Contacts");
            _FormOfContactLabel.Content = hN_Localization.Translate(403, "__FormOfContact:");
            _NameLabel.Content          = hN_Localization.Translate(401, "__Name:");
            _FirstNameLabel.Content     = hN_Localization.Translate(402, "__FirstName:");
            _StreetLabel.Content        = hN_Localization.Translate(305, "__Street:");
            _StreetAddInfoLabel.Content = hN_Localization.Translate(600, "__StreetAddInfo:");
            _PostCode_cityLabel.Content = hN_Localization.Translate(307, "__Post code/city:");
            _PostCode_boxLabel.Content  = hN_Localization.Translate(4, "__Post code/box:");
            _CountryISOLabel.Content    = hN_Localization.Translate(5, "__Country/ISO code:");

            _ExtraInformationExpander.Header = hN_Localization.Translate(602, "__Extra information");
            _ContactTypeLabel.Content  = hN_Localization.Translate(201, "__ContactType:");
            _SupplierLabel.Content     = hN_Localization.Translate(202, "__Supplier:");
            // The colon is appended here, because the default text for id 116 has none while the
            // other labels carry theirs.
            DiscountLabel.Content      = hN_Localization.Translate(116, "__Discount") + ":";

            _ContactPersonGroupBox.Header = hN_Localization.Translate(502, "__Contact person");
            _FormOfContact1Label.Content    = hN_Localization.Translate(403, "__FormOfContact:");
            _Name1Label.Content             = hN_Localization.Translate(301, "__Name:");
            _FirstName1Label.Content        = hN_Localization.Translate(402, "__FirstName:");

            _Com_luGroupBox.Header       = hN_Localization.Translate(20, "__Com@lu");
            _SystemSupplierCheckBox.Content = hN_Localization.Translate(25, "__System Supplier");
            _ShipToIDLabel.Content       = hN_Localization.Translate(109, "__Deliv. Contact no:");
            _CustomerIDLabel.Content     = hN_Localization.Translate(108, "__Customer ID:");

            _TelecommunicationGroupBox.Header = hN_Localization.Translate(503, "__Telecommunication");
            _CountryCodeLabel.Content = hN_Localization.Translate(102, "__Country code:");
            _STDCodeLabel.Content     = hN_Localization.Translate(103, "__STD code:");
            _TelephoneLabel.Content   = hN_Localization.Translate(101, "__Telephone:");
            _MobileLabel.Content      = hN_Localization.Translate(107, "__Mobile:");
            _FaxLabel.Content         = hN_Localization.Translate(1, "__Fax:");
            _EmailLabel.Content       = hN_Localization.Translate(105, "__E-mail:");
            _Email2Label.Content      = hN_Localization.Translate(106, "__E-mail2:");
            _InternetLabel.Content    = hN_Localization.Translate(2, "__Internet:");

            _InformationGroupBox.Header = hN_Localization.Translate(110, "__Informations");
            _Information1Label.Content  = hN_Localization.Translate(111, "__Information 1:");
            _Information2Label.Content  = hN_Localization.Translate(112, "__Information 2:");
            _Information3Label.Content  = hN_Localization.Translate(113, "__Information 3:");
            _Information4Label.Content  = hN_Localization.Translate(114, "__Information 4:");
            _Information5Label.Content  = hN_Localization.Translate(115, "__Information 5:");

            _RemarksGroupBox.Header = hN_Localization.Translate(6, "__Remarks");
            _OkButton.Content       = hN_Localization.Translate(603, "__Ok");
            _CancelButton.Content   = hN_Localization.Translate(604, "__Cancel");
        }

        /// <summary>
        /// fill the dialog, translate it and apply the configuration when the window is loaded.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // With no contact assigned, the controls keep their XAML defaults and the combo boxes
            // stay unfilled; translation and configuration still run.
            if (hAddressPtr != null)
            {
                UpdateWindowDlg(hAddressPtr);
            }
            // Runs after UpdateWindowDlg and before Configration, because Configration reads field
            // contents that UpdateWindowDlg has just written (the extra-information fields and the
            // length of the Name1 text).
            TranslateControls();
            Configration();
        }

        /// <summary>
        /// Configration of the dialog.
        /// </summary>
        private void Configration()
        {
            ///edite 
            if (SaveInObjectCheckBox.IsChecked == false)
            {
                // Ensures that at least one of the two save targets is checked when the dialog
                // opens: if the object target is not checked, the database target is.
                SaveInDBCheckBox.IsChecked = true;
            }

            /// edit or create controller => disable save in check boxe.
            if (editType.Equals("CreateContact") || editType.Equals("Edit")) 
            {
                // In these two modes the save target chosen above can no longer be changed by the
                // user.
                SaveInObjectCheckBox.IsEnabled = false;
                SaveInDBCheckBox.IsEnabled    = false;
            }

            ///client reclamations: disable writing in client fields and save button.
            if (HN_UserConfiguration.GetInstance().IsClient() && hAddressPtr.DbId.AsText().Split('/').Length == 2 && !hAddressPtr.DbId.AsText().Split('/')[0].Equals("K"))
            {
                // Reached for a client user when the contact ID has exactly one '/' and its prefix
                // is not "K": the Wrap panel and OK are disabled, so the contact can only be
                // viewed. The expander state set here is recomputed a few lines below from the
                // field contents.
                _ExtraInformationExpander.IsExpanded = true;
                Wrap.IsEnabled                       = false;
                _OkButton.IsEnabled                  = false;
            }

            ///edite report and tools => readOnly
            if (readOnly)
            {
                // Same lock as the client case, but driven by the readOnly property set by the
                // caller.
                _ExtraInformationExpander.IsExpanded = true;
                Wrap.IsEnabled        = false;
                _OkButton.IsEnabled   = false;
            }

            /// apply expander settings 
            _ExtraInformationExpander.IsExpanded = EnableDisableExtraInofrmationExpander();

            /// focus on name position
            Name1TextBox.SelectionStart = Name1TextBox.Text.Length;
            // The caret was placed after the existing name text, so typing continues at its end
            // once focus is given.
            Name1TextBox.Focusable      = true;
            Name1TextBox.Focus();
        }

        /// <summary>
        /// check if exist data in group contact extra information
        /// </summary>
        private bool EnableDisableExtraInofrmationExpander()
        {
            // Reads the plain text of the whole remarks document, from start to end.
            TextRange textRange = new TextRange(RemRichTextBox.Document.ContentStart, RemRichTextBox.Document.ContentEnd); 
            string remText = textRange.Text;
            // An empty RichTextBox still yields a line break as its text. Removing '\r', '\n' and
            // the two marker characters makes such a document count as empty.
            string[] array = { "#", ">", "\n", "\r" };

            foreach (var item in array)
            {
                remText = remText.Replace(item, string.Empty);
            }

            /// check if exist data in group contact extra information 
            if (!Name2TextBox.Text.Equals("")
               || !FirstName2TextBox.Text.Equals("")
               || !ShipToIDTextBox.Text.Equals("")
               || !CustomerIdTextBox.Text.Equals("")
               || !CountryCodeTelTextBox.Text.Equals("")
               || !STDCodeTextBox.Text.Equals("")
               || !PhoneTextBox.Text.Equals("")
               || !MobilePhoneTextBox.Text.Equals("")
               || !FaxTextBox.Text.Equals("")
               || !EmailTextBox.Text.Equals("")
               || !Email2TextBox.Text.Equals("")
               || !InternetTextBox.Text.Equals("")
               || !Info1TextBox.Text.Equals("")
               || !Info2TextBox.Text.Equals("")
               || !Info3TextBox.Text.Equals("")
               || !Info4TextBox.Text.Equals("")
               || !Info5TextBox.Text.Equals("")
               || !SupplierTextBox.Text.Equals("")
               || !DiscountTextBox.Text.Equals("0")
               || !remText.Equals(""))
            {
                // Any non-empty extra field keeps the expander open. Discount counts only when it
                // differs from "0", the text UpdateWindowDlg writes for a discount of zero or
                // less.
                return true;
            }

            // All extra fields are empty, so the expander is collapsed.
            return false;
        }
        #endregion

        #region Buttons events

        /// <summary>
        /// Button Cancel to close the dlg window
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Status 2 tells the caller the dialog was cancelled; hAddressPtr has not been touched
            // by the dialog.
            closeDlgStatus = 2;
            Close();
        }

        /// <summary>
        /// reading post code forms excel file that contain postCode and corespond city.
        /// </summary>
        /// <param name="fileName"> 2 char iso type </param>
        /// <returns></returns>
        private bool ReadPostCodeFormExcelFile(string fileName) 
        {
            try
            {
                // Resolved against the process working directory, not the program folder. With
                // fileName "DE", for example, the file read is <working dir>\PostCode\DE.xlsx once
                // ".xlsx" is added below.
                string path = string.Format("{0}\\PostCode\\" + fileName, Directory.GetCurrentDirectory());

                HExcelIO.ExcelReader reader = new HExcelIO.ExcelReader();
                // Each parsed row comes back as a dictionary of cell values.
                List<Dictionary<string, string>> row = HExcelIO.ExcelReader.ParseFile(path + ".xlsx", false);
                // The first entry of a row becomes the postcode and the second the city, so column
                // order in the file matters. A row with fewer than two entries throws inside
                // ElementAt, the catch block runs, and cityPostCode keeps its earlier (already
                // cleared) contents.
                cityPostCode = (from Dictionary<string, string> x in row select new PostCode { postCode = x.ElementAt(0).Value, city = x.ElementAt(1).Value }).ToList();

                return true;
            }
            catch (Exception e)
            {
                // Any failure, for example a missing file for that country code, is shown to the
                // user and reported as false; no suggestions will appear.
                MessageBox.Show("Error: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Each country item carries its choice id in Uid. That id is mapped to an ISO code, which
        /// fills CountryCodeTextBox and names the postcode file to load.
        /// </summary>
        private void CountryComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string selectedCountry = "";
            if ((sender as ComboBox).SelectedItem != null) 
            {
                string uid = ((sender as ComboBox).SelectedItem as ComboBoxItem).Uid;
                // Convert.ToInt16 requires the Uid to be a number within the Int16 range;
                // FillChoicesInComboBoxFromChoicesList sets it from the choice id.
                selectedCountry = hAddressPtr.GetCountryCode("SYS/ISOCountry", System.Convert.ToInt16(uid));
                CountryCodeTextBox.Text = selectedCountry;
            }

            // Cleared before anything is loaded, so a failed or skipped load leaves no suggestions
            // from the previous country; this also happens when the selection becomes null.
            cityPostCode.Clear();

            // With no country selected, or an empty code returned, no file is read.
            if (!selectedCountry.Equals("")) 
            {
                ReadPostCodeFormExcelFile(selectedCountry);
            }
        }

        /// <summary>
        /// Fills comboxes with lists of values.
        /// </summary>
        /// <param name="dbId"></param>
        /// <param name="CB"></param>
        /// <param name="TextLanguage"></param>
        /// <returns></returns>
        private bool FillChoicesInComboBoxFromChoicesList(string dbId, ComboBox CB, int TextLanguage)
        {
            try
            {
                // Opens the choice list read-only. If it cannot be opened, the method falls
                // through and returns false without adding any items.
                HP_ChoicePtr hP_ChoicePtr = HP_ChoicePtr.Get(dbId, false, HBaseObjectPtr.OpenReadOnly);
                if (hP_ChoicePtr != null)
                {
                    Boolean succeed = true;
                    // Resets the list so that NextChoice starts at the first entry; the loop stops
                    // when NextChoice returns false.
                    hP_ChoicePtr.GetLanguageText().ResetList();

                    while (succeed)
                    {
                        string text = null,
                            longtext = null,
                            currencytext = null;
                        int id = -1;
                        // Fills text, longtext and id for the next entry in the requested
                        // language.
                        succeed = hP_ChoicePtr.GetLanguageText().NextChoice(ref text, ref longtext, ref id, TextLanguage);
                        if (succeed)
                        {
                            // An entry without a long text is shown with its short text.
                            if (longtext.Equals(""))
                            {
                                longtext = text;
                            }

                            // The text of the same id in language 1 is stored in
                            // ContentStringFormat of the item.
                            currencytext = hP_ChoicePtr.GetLanguageText().GetTextfromLanguageAndId(1, id);

                            // id starts at -1 before each NextChoice, so an entry for which no id
                            // was set is left out.
                            if (id != -1)
                            {
                                ComboBoxItem comboBoxItem = new ComboBoxItem
                                {
                                    Uid = id.ToString(),
                                    Content = longtext,
                                    ContentStringFormat = currencytext
                                }; ;

                                CB.Items.Add(comboBoxItem);
                            }
                        }
                    }

                    // Sorts the combo box view by the displayed text, so the order of the choice
                    // list does not matter. The Uid of each item still identifies the entry.
                    CB.Items.SortDescriptions.Add(new SortDescription("Content", ListSortDirection.Ascending));

                    // Releases the choice list after use on the success path.
                    hP_ChoicePtr.Release();

                    return true;
                }
                hP_ChoicePtr = null;
            }
            catch (Exception e)
            {
                MessageBox.Show("Error: " + e.Message);

                return false;
            }
            // Reached only when HP_ChoicePtr.Get returned null.
            return false;
        }
        
        /// <summary>
        /// static Address Copy to save betwen dialog open.
        /// </summary>
        private static H_AddressPtr hAddressPtrCopy = new H_AddressPtr();

        /// <summary>
        /// copy the contact with all stettings.
        /// </summary>
        private bool OnCopy()
        {
            // Copying stores the duplicate in the static field, so a dialog opened later can paste
            // it. Nothing in the window changes.
            if (hAddressPtr != null)
            {
                // The phone country code and area code are cleared on the duplicate. The copy is
                // given an empty ID so that pasting creates a new
                // contact.
                hAddressPtrCopy                 = hAddressPtr.Duplicate(hAddressPtr);
                hAddressPtrCopy.CountrySelection = "";
                hAddressPtrCopy.AreaCode        = "";
                H_DbIdPtr hDbIdPtr              = H_DbIdPtr.Create("");
                hAddressPtrCopy.DbId            = hDbIdPtr;

                return true;
            }
            return false;
        }

        /// <summary>
        /// paste the copied contact.
        /// </summary>
        private bool OnPast()
        {
            // hAddressPtrCopy starts as a new empty H_AddressPtr, so pasting before any copy fills
            // the controls from that empty object. Pasting changes only the controls; hAddressPtr
            // is written only when OK succeeds.
            if (hAddressPtrCopy != null)
            {
                UpdateWindowDlg(hAddressPtrCopy);
                return true;
            }
            return false;
        }

        #endregion

        #region Updating data between dialog and object.

        /// <summary>
        /// Sets the datas of the dialog in the object.
        /// </summary>
        private void UpdateObjectDBFromTheDlg()
        {
            // An ID text of exactly two characters is treated as a contact that has no number yet.
            // Only then is a new ID built from the fabricator letter and the typed ID text.
            string id = hAddressPtr.DbId.AsText();
            if (id.Length == 2)
            {
                // Forms the ID as prefix/ID; with prefix "K" and typed text "ABJ", for example,
                // the stored ID text is "K/ABJ".
                H_DbIdPtr hDbIdPtr = H_DbIdPtr.Create(FabricatorListComboBox.Text + "/" + IDTextBox.Text);
                hAddressPtr.DbId = hDbIdPtr;
            }

            // From here the plain text fields are copied unchanged into the object.
            hAddressPtr.Name1      = Name1TextBox.Text;
            hAddressPtr.FirstName1 = FirstName1TextBox.Text;
            hAddressPtr.Street     = StreetTextBox.Text;
            hAddressPtr.StreetAddInfo = StreetAddInfoTextBox.Text;

            /// edit city text
            hAddressPtr.City1      = City1TextBox.Text;
            // Country name and index are taken from the selected item only; with no selection, the
            // object keeps its previous values. Convert.ToByte throws OverflowException for a Uid
            // above 255.
            if((ComboBoxItem)CountryComboBox.SelectedItem != null)
            {
                hAddressPtr.Country  = System.Convert.ToString(((ComboBoxItem)CountryComboBox.SelectedItem).Content);
                hAddressPtr.CountryIndex  = System.Convert.ToByte(((ComboBoxItem)CountryComboBox.SelectedItem).Uid);
            }
         
            if ((ComboBoxItem)CountryComboBox.SelectedItem != null)
            {
                hAddressPtr.CountryIndex = System.Convert.ToByte(((ComboBoxItem)CountryComboBox.SelectedItem).Uid);
            }

            // Comes from the read-only text box that the country selection fills.
            hAddressPtr.CountryCode = CountryCodeTextBox.Text;

            /// edit contact type
            if ((ComboBoxItem)ContactTypeComboBox.SelectedItem != null)
            {
                // DataContext holds the int key from GetAddressTypesTypesWithTranslate, narrowed
                // to a byte for Type0.
                hAddressPtr.Type0      = System.Convert.ToByte(((ComboBoxItem)ContactTypeComboBox.SelectedItem).DataContext);
            }

            if((ComboBoxItem)Salutation1ComboBox.SelectedItem != null)
            {
                // For a salutation that UpdateWindowDlg added because it was missing from the
                // list, Uid is 255, so the object keeps index 255 together with its stored text.
                hAddressPtr.Salutation1 = System.Convert.ToString(((ComboBoxItem)Salutation1ComboBox.SelectedItem).Content);
                hAddressPtr.SalutationIndex1 = System.Convert.ToByte(((ComboBoxItem)Salutation1ComboBox.SelectedItem).Uid);
            }
          
            if ((ComboBoxItem)Salutation2ComboBox.SelectedItem != null)
            {
                hAddressPtr.Salutation2 = System.Convert.ToString(((ComboBoxItem)Salutation2ComboBox.SelectedItem).Content);
                hAddressPtr.SalutationIndex2 = System.Convert.ToByte(((ComboBoxItem)Salutation2ComboBox.SelectedItem).Uid);
            }
          
            // This text is empty whenever the contact type is not 4, 5 or 6, because
            // ContactTypeComboBox_SelectionChanged clears it.
            hAddressPtr.Supplier   = SupplierTextBox.Text;

            // CheckWindowDlg has already rejected values outside 0 up to (but not including) 100,
            // so the range test here keeps any value that passes.
            if (!DiscountTextBox.Text.Equals(""))
            {
                // Parsed with the current culture, the same culture double.TryParse used during
                // validation.
                double dis = System.Convert.ToDouble(DiscountTextBox.Text);
                if (dis >= 0 && dis <= 100)
                {
                    hAddressPtr.Discount = dis;
                }
            }
            else
            {
                // An empty discount box is stored as 0.
                hAddressPtr.Discount = 0;
            }

            hAddressPtr.Name2 = Name2TextBox.Text;
            hAddressPtr.FirstName2 = FirstName2TextBox.Text;
            hAddressPtr.ShipToId = ShipToIDTextBox.Text;
            // IsChecked is boxed as a nullable bool: true gives 1, and false or null give 0.
            hAddressPtr.IsComaluAddress = System.Convert.ToByte(_SystemSupplierCheckBox.IsChecked);
            hAddressPtr.CustomerId = CustomerIdTextBox.Text;

            hAddressPtr.Zip0 = Zip0TextBox.Text;
            hAddressPtr.Zip1 = Zip1TextBox.Text;
            hAddressPtr.PoBox = BoxTextBox.Text;
            hAddressPtr.CountrySelection = CountryCodeTelTextBox.Text;
            hAddressPtr.AreaCode = STDCodeTextBox.Text;
            hAddressPtr.Phone = PhoneTextBox.Text;
            hAddressPtr.MobilePhone = MobilePhoneTextBox.Text;
            hAddressPtr.Fax = FaxTextBox.Text;
            hAddressPtr.Email = EmailTextBox.Text;
            hAddressPtr.Email2 = Email2TextBox.Text;
            hAddressPtr.Internet = InternetTextBox.Text;
            hAddressPtr.Info1 = Info1TextBox.Text;
            hAddressPtr.Info2 = Info2TextBox.Text;
            hAddressPtr.Info3 = Info3TextBox.Text;
            hAddressPtr.Info4 = Info4TextBox.Text;
            hAddressPtr.Info5 = Info5TextBox.Text;

            /// zet remarks text in addresptr.
            TextRange textRange = new TextRange(RemRichTextBox.Document.ContentStart, RemRichTextBox.Document.ContentEnd); 
            // The remarks are stored as RTF markup. UpdateWindowDlg reads them back with the same
            // Encoding.Default conversion.
            MemoryStream memoryStream = new MemoryStream();
            textRange.Save(memoryStream, DataFormats.Rtf);
            // Encoding.Default maps bytes through the system default code page; a change to this
            // encoding must be mirrored in UpdateWindowDlg.
            string newRemarks = System.Text.Encoding.Default.GetString(memoryStream.ToArray());
            hAddressPtr.Rem = newRemarks;
        }

        /// <summary>
        /// Update the dlg's controls with a given h_AddressPtr
        /// </summary>
        private bool UpdateWindowDlg(H_AddressPtr h_AddressPtr)
        {
            if (h_AddressPtr != null)
            {
                // Names the choice list that fills both salutation combo boxes;
                // "SYS/FormOfContact" is used when the INI file has no entry.
                string translation = HN_ConfigurationFile.GetINIString("CONTACT", "CHOICE_FORM_OF_CONTACT", "SYS/FormOfContact");

                /// set icon
                Icon = HN_Utils.GetBrandIconAsImageSource();

                /// reset all Combo box items 
                FabricatorListComboBox.Items.Clear();
                // All combo boxes are emptied before they are refilled, because this method also
                // runs for paste and select on an open dialog.
                ContactTypeComboBox.Items.Clear();
                CountryComboBox.Items.Clear();
                Salutation1ComboBox.Items.Clear();
                Salutation2ComboBox.Items.Clear();

                /// fill Combo box items
                int ProgramLanguage = System.Convert.ToInt32(HN_UserConfiguration.GetInstance().GetProgramLanguage());
                // Country and salutation texts are fetched in the current program language.
                FillChoicesInComboBoxFromChoicesList("SYS/ISOCountry", CountryComboBox, ProgramLanguage);
                FillChoicesInComboBoxFromChoicesList(translation, Salutation1ComboBox, ProgramLanguage);
                FillChoicesInComboBoxFromChoicesList(translation, Salutation2ComboBox, ProgramLanguage);

                // An ID with exactly one '/' and a non-empty part after it, such as "K/ABJ", is an
                // existing contact: its ID is shown whole and locked, the fabricator combo is
                // hidden, and paste and select are turned off. Any other ID is handled as a new
                // contact.
                if (h_AddressPtr.DbId.AsText().Split('/').Length == 2 && h_AddressPtr.DbId.AsText().Split('/')[1].Length > 0)
                {
                    IDTextBox.Text       = h_AddressPtr.DbId.AsText();
                    // While disabled, CheckWindowDlg takes IDTextBox as the complete ID instead of
                    // prefixing the fabricator letter.
                    IDTextBox.IsEnabled = false;

                    Change_Com_luFields(h_AddressPtr.DbId.AsText().Split('/')[0]);

                    // Hidden keeps the space of the combo box in the layout.
                    FabricatorListComboBox.Visibility = Visibility.Hidden;
                    _PastButton.IsEnabled             = false;
                    _SelectButton.IsEnabled           = false;
                }
                else
                {
                    IDTextBox.IsEnabled   = true;
                    _PastButton.IsEnabled   = true;
                    _SelectButton.IsEnabled = true;

                    /// edite fabricator field
                    List<string> fabriicatorList = HN_UserConfiguration.GetInstance().GetLanguageItemFabricatorList();

                    // client => fabricator is K
                    if (HN_UserConfiguration.GetInstance().IsClient())
                    {
                        // A client user may only create contacts with prefix "K", so "K" is the
                        // only entry offered.
                        ComboBoxItem comboBoxItem = new ComboBoxItem
                        {
                            Content = "K"
                        };

                        FabricatorListComboBox.Items.Add(comboBoxItem);

                        // Setting Text on the combo box selects the item whose content matches.
                        FabricatorListComboBox.Text = "K";
                    }
                    else
                    {
                        foreach (string item in fabriicatorList)
                        {
                            ComboBoxItem comboBoxItem = new ComboBoxItem
                            {
                                Content = item
                            };

                            FabricatorListComboBox.Items.Add(comboBoxItem);
                        }
                        if (!h_AddressPtr.GetBrand().Equals(""))
                        {
                            // The first letter of the brand, upper-cased, picks the fabricator;
                            // brand "abc", for example, selects "A" if that entry exists.
                            FabricatorListComboBox.Text = h_AddressPtr.GetBrand().Substring(0, 1).ToUpper();
                        }
                    }

                }

                // Each contact type key is stored both as text in Uid and as a boxed int in
                // DataContext. The selection handler and UpdateObjectDBFromTheDlg read
                // DataContext.
                Dictionary<int, string> dic = h_AddressPtr.GetAddressTypesTypesWithTranslate();
                foreach (var item in dic)
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem
                    {
                        Uid = item.Key.ToString(),
                        Content = item.Value,
                        DataContext = item.Key
                    };
                    ContactTypeComboBox.Items.Add(comboBoxItem);
                }

                /// populate the dlg fields with the datas of the object
                Name1TextBox.Text = h_AddressPtr.Name1;
                // Name1 and FirstName1 also feed the automatic ID generation of the name
                // TextChanged handlers.
                FirstName1TextBox.Text = h_AddressPtr.FirstName1;

                ///
                bool contactFindSalutation1 = false;
                bool contactFindSalutation2 = false;


                // Salutation items are matched by id (Uid against SalutationIndex1), not by text,
                // so a contact saved in another language still finds its entry.
                foreach (ComboBoxItem item in Salutation1ComboBox.Items)
                {
                    if (item.Uid.Equals(System.Convert.ToString(h_AddressPtr.SalutationIndex1)))
                    {
                        Salutation1ComboBox.Text = item.Content.ToString();
                        contactFindSalutation1 = true;

                        break;
                    }
                }
                // A stored salutation text whose index is not in the list is kept as an extra item
                // with Uid 255, so it is shown and written back unchanged.
                if (!contactFindSalutation1 && !h_AddressPtr.Salutation1.Equals("")) 
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem
                    {
                        Uid = 255.ToString(),
                        Content = h_AddressPtr.Salutation1,
                        ContentStringFormat = h_AddressPtr.Salutation1,
                    }; ;

                    Salutation1ComboBox.Items.Add(comboBoxItem);
                    Salutation1ComboBox.Text = comboBoxItem.Content.ToString();
                }

                ///
                StreetTextBox.Text = h_AddressPtr.Street;
                StreetAddInfoTextBox.Text = h_AddressPtr.StreetAddInfo;

                /// edit city text
                Zip0TextBox.Text = h_AddressPtr.Zip0;
                City1TextBox.Text = h_AddressPtr.City1;
                Zip1TextBox.Text = h_AddressPtr.Zip1;
                BoxTextBox.Text = h_AddressPtr.PoBox;

                ///do change of my language
                foreach (ComboBoxItem item in CountryComboBox.Items)
                {
                    // For a new contact with no country text, only the country returned by
                    // GetCountry is looked for, and continue skips the index matching below for
                    // every item. All other contacts are matched by CountryIndex.
                    if (h_AddressPtr.Country.Equals("") && (h_AddressPtr.DbId.AsText().Split('/').Length != 2 || h_AddressPtr.DbId.AsText().Split('/')[1].Length <= 0))
                    {
                        if (item.Uid.Equals(h_AddressPtr.GetCountry().ToString()))
                        {
                            CountryComboBox.Text = item.Content.ToString();

                            break;
                        }

                        continue;
                    }

                    ///Object was loaded in another laguage than the usser
                    if (h_AddressPtr.Country.Equals("") && item.Uid.Equals(System.Convert.ToString(h_AddressPtr.CountryIndex)))
                    {
                        // Same result as the branch below: the item is selected by its index and
                        // shown in the user's language.
                        CountryComboBox.Text = item.Content.ToString();

                        break;
                    }

                    else if (item.Uid.Equals(System.Convert.ToString(h_AddressPtr.CountryIndex)))
                    {
                        CountryComboBox.Text = item.Content.ToString();

                        break;
                    }
                }
                // The ISO code can only change through the country selection.
                CountryCodeTextBox.IsEnabled = false;

                /// edit Contacttype 
                foreach (ComboBoxItem item in ContactTypeComboBox.Items)
                {
                    // Both sides are boxed ints, so Equals compares the values.
                    if (item.DataContext.Equals((int)h_AddressPtr.Type0))
                    {
                        ContactTypeComboBox.Text = item.Content.ToString();

                        break;
                    }
                }

                ///edit Supplier TextBox
                SupplierTextBox.Text = h_AddressPtr.Supplier;

                ///edit DiscountTextBox
                if (h_AddressPtr.Discount > 0)
                {
                    // Only positive discounts are shown as numbers; zero and negative values show
                    // "0", which EnableDisableExtraInofrmationExpander treats as empty.
                    DiscountTextBox.Text = h_AddressPtr.Discount.ToString();
                }
                else
                {
                    DiscountTextBox.Text = "0";
                }

                /// edit contact contact 
                foreach (ComboBoxItem item in Salutation2ComboBox.Items)
                {
                    // Second salutation, matched by id in the same way as the first.
                    if (item.Uid.Equals(System.Convert.ToString(h_AddressPtr.SalutationIndex2))) 
                    {
                        Salutation2ComboBox.Text = item.Content.ToString();
                        contactFindSalutation2 = true;

                        break;
                    }
                }
                // Same fallback as for the first salutation: a stored text with no matching index
                // is added with Uid 255.
                if (!contactFindSalutation2 && !h_AddressPtr.Salutation2.Equals("")) 
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem
                    {
                        Uid = 255.ToString(),
                        Content = h_AddressPtr.Salutation2,
                        ContentStringFormat = h_AddressPtr.Salutation2,
                    }; ;

                    Salutation2ComboBox.Items.Add(comboBoxItem);
                    Salutation2ComboBox.Text = comboBoxItem.Content.ToString();
                }

                ///
                Name2TextBox.Text = h_AddressPtr.Name2;
                FirstName2TextBox.Text = h_AddressPtr.FirstName2;

                /// informations group
                _SystemSupplierCheckBox.IsChecked = System.Convert.ToBoolean(h_AddressPtr.IsComaluAddress);
                ShipToIDTextBox.Text = h_AddressPtr.ShipToId;
                CustomerIdTextBox.Text = h_AddressPtr.CustomerId;
                CountryCodeTelTextBox.Text = h_AddressPtr.CountrySelection;
                STDCodeTextBox.Text = h_AddressPtr.AreaCode;
                PhoneTextBox.Text = h_AddressPtr.Phone;
                MobilePhoneTextBox.Text = h_AddressPtr.MobilePhone;
                FaxTextBox.Text = h_AddressPtr.Fax;
                EmailTextBox.Text = h_AddressPtr.Email;
                Email2TextBox.Text = h_AddressPtr.Email2;
                InternetTextBox.Text = h_AddressPtr.Internet;
                Info1TextBox.Text = h_AddressPtr.Info1;
                Info2TextBox.Text = h_AddressPtr.Info2;
                Info3TextBox.Text = h_AddressPtr.Info3;
                Info4TextBox.Text = h_AddressPtr.Info4;
                Info5TextBox.Text = h_AddressPtr.Info5;

                /// edit remarks text
                RemRichTextBox.Document.Blocks.Clear();
                // An empty Rem leaves the cleared document empty; otherwise the stored RTF is
                // loaded into the document.
                if(!h_AddressPtr.Rem.Equals(""))
                {
                    // Turns the string back into bytes with the same Encoding.Default that
                    // UpdateObjectDBFromTheDlg used when saving.
                    MemoryStream memoryStream = new MemoryStream(System.Text.Encoding.Default.GetBytes(h_AddressPtr.Rem));
                    new TextRange(RemRichTextBox.Document.ContentStart, RemRichTextBox.Document.ContentEnd).Load(memoryStream, DataFormats.Rtf);
                }
     
                /// and remove => and #
                TextRange textRange1 = new TextRange(RemRichTextBox.Document.ContentStart, RemRichTextBox.Document.ContentEnd);
                // Text longer than one character is rebuilt as plain text with every '#' and '>'
                // removed, so formatting loaded from the RTF is not kept in the box.
                string temp = textRange1.Text;
                if (temp.ToString().Length > 1)
                {
                    string[] array = { "#", ">" };
                    foreach (var item in array)
                    {
                        temp = temp.Replace(item, string.Empty);
                    }
                    // The document is replaced by the stripped plain text. CheckWindowDlg refuses
                    // these two characters when saving.
                    RemRichTextBox.Document.Blocks.Clear();
                    RemRichTextBox.AppendText(temp);
                }

                return true;
            }
            return false;
        }
        #endregion

        #region Get and Set SaveInObject and SaveInDB Chechkbox
        /// <summary>
        /// return if save in DB is checked.
        /// </summary>
        public bool IsSaveInDBChecked()
        {
            // Casts the nullable IsChecked; the cast throws only if the box reports null, which
            // happens only for a three-state check box.
            return (bool)SaveInDBCheckBox.IsChecked;
        }

        /// <summary>
        /// return if save in object is checked.
        /// </summary>
        public bool IsSaveInObjectChecked()
        {
            return (bool)SaveInObjectCheckBox.IsChecked;
        }

        /// <summary>
        /// set the value of SaveInObject.
        /// </summary>
        public void SetSaveInObject(bool value)
        {
            // Callers set this before showing the dialog; Configration then derives the state of
            // the database check box from it.
            SaveInObjectCheckBox.IsChecked = value;
        }

        /// <summary>
        /// SaveInDBCheckbox checke or uncheckd.
        /// </summary>
        private void _SaveInDB_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the database target unchecks the object target and shows the ID box,
            // because only a database save needs an ID.
            SaveInObjectCheckBox.IsChecked = false;
            IDTextBox.Visibility             = Visibility.Visible;
        }

        /// <summary>
        /// SaveInObjectCheckbox checke or uncheckd.
        /// </summary>
        private void _SaveInObject_Checked(object sender, RoutedEventArgs e)
        {
            // Saving only in the object needs no ID, so the ID box is hidden and the database
            // target is unchecked.
            SaveInDBCheckBox.IsChecked = false;
            IDTextBox.Visibility       = Visibility.Hidden;
        }
        #endregion

        /// <summary>
        /// OnButton_1 click
        /// chek all fields that for the date correct is.              
        /// set object and save object 
        /// close dlg 
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Nothing is written or closed while validation fails; CheckWindowDlg has already
            // shown the reason.
            if (CheckWindowDlg()) 
            {
                // The object is updated before the save question. Answering No or Cancel therefore
                // still leaves the edits in hAddressPtr and closeDlgStatus at 1; Cancel also keeps
                // the dialog open.
                UpdateObjectDBFromTheDlg();
                closeDlgStatus = 1;

                if (SaveInDBCheckBox.IsChecked == true && editType.Equals("Edit"))
                {
                    MessageBoxResult res = MessageBox.Show(this, HN_Localization.Translate("EDITOR", 702, "__Do you want to save the modifications?").ToString(), HN_Localization.Translate("IPA", 24, "__Save").ToString(), MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                    // No closes without writing to the database.
                    if (MessageBoxResult.No == res) 
                    {
                        Close();
                        return;
                    }
                    else if(MessageBoxResult.Cancel == res)
                    {
                        // Cancel returns to the dialog so the user can keep editing.
                        return;
                    }

                    // Yes writes to the database. A failure is reported, but the dialog still
                    // closes below.
                    bool succeed = hAddressPtr.SaveToDB();
                    if (!succeed) 
                    {
                        HN_Localization hN_Localization = new HN_Localization("ADREDBOX");
                        MessageBox.Show(hN_Localization.Translate(605, "__The Contact could not be saved"), "Contact");
                    }
                }

                // Every successful OK ends here. Only Edit with the database target checked saves
                // within this method; in all other cases the caller gets the updated hAddressPtr
                // and status 1.
                Close();
            }
        }

        /// <summary>
        /// generat autoID from first and lastname.
        /// </summary>
        private string GeneratAutoIDFromFirstAndLastName(string name, string lastname, int numberOfCharFromLastname)
        {
            // Builds the ID from at most numberOfCharFromLastname characters of the last name,
            // with spaces removed, followed by the first character of the first name. For name
            // "Jo", last name "Ab Cdefghijk" and 10, for example: "Ab Cdefghi" becomes
            // "AbCdefghi", then "AbCdefghiJ".
            string generatId = "";
            string nameLastname = "";
            // Truncation happens before spaces are removed, so spaces count toward the limit and
            // the result can be shorter than limit + 1.
            if (lastname.Length > numberOfCharFromLastname)
            {
                nameLastname = lastname.Substring(0, numberOfCharFromLastname);
            }
            else 
            {
                nameLastname = lastname;
            }

            ///remove the spaces
            string[] strings = nameLastname.Split(' ');
            // Joining the pieces split at ' ' removes every space; the case is left unchanged.
            string idString = "";
            foreach (var item in strings)
            {
                idString += item;
            }
            nameLastname = idString;

            // An empty first name adds nothing, so the ID is just the cleaned last name.
            if (name.Length > 0)
            {
                generatId = nameLastname + name[0];
            }
            else 
            {
                generatId = nameLastname;
            }

            return generatId;
        }

        private void Name1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only for a contact without a number (ID text of at most two characters): every edit
            // of the last name rebuilds the ID from both name boxes, with a limit of 10 last-name
            // characters.
            if (hAddressPtr.DbId.AsText().Length <= 2)
            {
                IDTextBox.Text = "";
                string generatId = GeneratAutoIDFromFirstAndLastName(FirstName1TextBox.Text, Name1TextBox.Text, 10);
                IDTextBox.Text = generatId;
            }
        }
        private void FirstName1_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (hAddressPtr.DbId.AsText().Length <= 2)
            {
                IDTextBox.Text = "";
                string generatId = GeneratAutoIDFromFirstAndLastName(FirstName1TextBox.Text, Name1TextBox.Text, 10);
                IDTextBox.Text = generatId;
            }
        }

        /// <summary>
        /// enable or disable period 'Com@lu'
        /// </summary>
        private void Change_Com_luFields(string type)
        {
            // Depends on the order of the children in _Com_luGrid: for "K", child 0 is hidden and
            // children 1 to 4 are shown.
            if (type.Equals("K"))  //customer 
            {
                _Com_luGrid.Children[0].Visibility = Visibility.Hidden;
                _Com_luGrid.Children[1].Visibility = Visibility.Visible;
                _Com_luGrid.Children[2].Visibility = Visibility.Visible;
                _Com_luGrid.Children[3].Visibility = Visibility.Visible;
                _Com_luGrid.Children[4].Visibility = Visibility.Visible;
            }
            else // supplyer , other
            {
                // Every other prefix, including an empty string, shows only child 0.
                _Com_luGrid.Children[0].Visibility = Visibility.Visible;
                _Com_luGrid.Children[1].Visibility = Visibility.Hidden;
                _Com_luGrid.Children[2].Visibility = Visibility.Hidden;
                _Com_luGrid.Children[3].Visibility = Visibility.Hidden;
                _Com_luGrid.Children[4].Visibility = Visibility.Hidden;
            }
        }

        private void FabricatorList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string text = "";
            // An ID text of "-/" skips all ID handling, but the Com@lu fields are still switched,
            // with an empty prefix.
            if (!hAddressPtr.DbId.AsText().Equals("-/") ) 
            {
                // For a new contact, the selected letter becomes the prefix and a suffix is
                // searched for so that the ID can be used.
                if (hAddressPtr.DbId.AsText().Length == 2)
                {
                    if ((sender as ComboBox).SelectedItem is ComboBoxItem)
                    {
                        text = ((sender as ComboBox).SelectedItem as ComboBoxItem).Content as string;

                        /// check id
                        string idNumber = "";
                        int counter = 0;
                        // The counter keeps rising while CheckAddressId returns true. If it
                        // returns true for "" and "1" and false for "2", for example, "2" is
                        // appended to the ID text.
                        while (hAddressPtr.CheckAddressId(text + "/" + IDTextBox.Text, idNumber))
                        {
                            counter++;
                            idNumber = System.Convert.ToString(counter);
                        }
                        IDTextBox.Text = IDTextBox.Text + idNumber;
                        IDTextBox.SelectionStart = IDTextBox.Text.Length;
                    }
                    else 
                    {
                        IDTextBox.Text = "";
                    }

                }
                else
                {
                    // An existing contact shows its full stored ID; the prefix passed below stays
                    // empty.
                    IDTextBox.Text = hAddressPtr.DbId.AsText();
                }
            }

            // With no item selected, or an ID of "-/", text is empty, so the non-customer layout
            // is shown.
            Change_Com_luFields(text);
        }

        /// <summary>
        /// copy the current contact.
        /// </summary>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            // The result of OnCopy is not shown to the user.
            OnCopy();
        }

        /// <summary>
        /// paste the copied contact.
        /// </summary>
        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            // Pasting fills only the controls; OK is still needed to write the pasted data into
            // hAddressPtr.
            OnPast();
        }

        /// <summary>
        /// changed only if make number is free. 
        /// </summary>
        private void IDTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // For a contact without a number, every edit of the ID is checked against the existing
            // IDs and gets the first numeric suffix for which CheckAddressId returns false.
            if(hAddressPtr.DbId.AsText().Length == 2)
            {
                string idNumber = "";
                int counter = 0;
                while (hAddressPtr.CheckAddressId(FabricatorListComboBox.Text + "/" + IDTextBox.Text, idNumber))
                {
                    counter++;
                    idNumber = System.Convert.ToString(counter);
                }
                // If the combined text is two characters or shorter, for example "K/" with an
                // empty box, the box is cleared rather than given a suffix.
                string id = FabricatorListComboBox.Text + "/" + IDTextBox.Text + idNumber;
                if (id.Length > 2)
                {
                    IDTextBox.Text = IDTextBox.Text + idNumber;
                }
                else 
                {
                    IDTextBox.Text = "";
                }
                // The caret moves to the end, because setting Text on the box moves the caret.
                IDTextBox.SelectionStart = IDTextBox.Text.Length;
            }
        }

        /// <summary>
        /// select a contact from the locale database.
        /// </summary>
        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            // The dialog is hidden while the address selection runs and is shown again modally at
            // the end, whether or not a contact was chosen.
            this.Hide();
            // This local variable hides the hAddressPtr property; this.hAddressPtr refers to the
            // contact of the dialog, which the selection does not replace.
            H_AddressPtr hAddressPtr = new H_AddressPtr();
            hAddressPtr = hAddressPtrSelected.SelectAddress();
            if (hAddressPtr != null && this.hAddressPtr != null) 
            {
                hAddressPtr.CountrySelection = "";
                hAddressPtr.AreaCode = "";

                ///KUNDENNR => K
                H_DbIdPtr hDbIdPtr = H_DbIdPtr.Create(hAddressPtr.DbId.AsText().Substring(0,1));
                // Only the first character of the selected ID is kept, so UpdateWindowDlg treats
                // the selected data as a new contact with that prefix. The phone country code and
                // area code were cleared above, as OnCopy does.
                hAddressPtr.DbId = hDbIdPtr;

                // Only the controls are refilled; the dialog's own object takes the data when OK
                // succeeds.
                if (hAddressPtr != null)
                    this.UpdateWindowDlg(hAddressPtr);
            }
            // Re-shows the window that was hidden above.
            this.ShowDialog();
        }

        /// <summary>
        /// copy category.
        /// </summary>
        private void ContactTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((sender as ComboBox).SelectedItem != null)
            {
                // DataContext holds the int key that UpdateWindowDlg stored; the cast needs
                // exactly that boxed int.
                int category = (int)((sender as ComboBox).SelectedItem as ComboBoxItem).DataContext;
                // Only types 4, 5 and 6 show the supplier field. Any other type empties it, so
                // UpdateObjectDBFromTheDlg stores an empty supplier.
                if (category == 4 || category == 5 || category == 6)
                {
                    SupplierTextBox.Visibility = Visibility.Visible;
                    _SupplierLabel.Visibility  = Visibility.Visible;
                }
                else
                {
                    SupplierTextBox.Text = "";
                    SupplierTextBox.Visibility = Visibility.Hidden;
                    _SupplierLabel.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// AddItemToListBox of post code or city.
        /// </summary>
        private void AddItemToListBox(string postCode, string city, ListBox result) 
        {
            /// TextBlock sample.
            TextBlock temp = new TextBlock();
            // The "postcode, city" text is later split at the first comma, and Substring(1) drops
            // the space that follows it.
            temp.Text = postCode + ", " + city;
            temp.Margin = new Thickness(2, 3, 2, 3);
            temp.Cursor = Cursors.Hand;

            /// add event handler
            temp.MouseLeftButtonUp += (sender, e) =>
            {
                // Setting the zip and city texts can start new searches through their TextChanged
                // handlers, so both suggestion lists are cleared and collapsed after the
                // assignments.
                Zip0TextBox.Text = (sender as TextBlock).Text.Split(',')[0];
                City1TextBox.Text = (sender as TextBlock).Text.Split(',')[1].Substring(1);

                /// close list.
                Border border = (Border)resultListBox.Parent;
                // Both lists close, whichever one the click came from.
                resultListBox.Items.Clear();
                border.Visibility = Visibility.Collapsed;

                Border border1 = (Border)resultListBoxZip.Parent;
                resultListBoxZip.Items.Clear();
                border1.Visibility = Visibility.Collapsed;
            };
            temp.MouseEnter += (sender, e) =>
            {
                TextBlock border = sender as TextBlock;
                // Highlight on hover; MouseLeave turns it back to transparent.
                border.Background = Media.Brushes.PeachPuff;
            };
            temp.MouseLeave += (sender, e) =>
            {
                TextBlock border = sender as TextBlock;
                border.Background = Media.Brushes.Transparent;
            };

            /// add all to the list.
            result.Items.Add(temp);
        }

        private void Zip0_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The zip box searches by postcode.
            FillAndSearchOfPostCode(sender, SearchType.PostCode);
        }

        private void City1_TextChanged(object sender, TextChangedEventArgs e)
        {
            FillAndSearchOfPostCode(sender, SearchType.City);
        }

        /// <summary>
        /// Fill the listBox with suggestino abount cit and postbox.
        /// </summary>
        private void FillAndSearchOfPostCode(object sender, SearchType type) 
        {
            // Both result lists sit inside a Border; collapsing the Border hides the list.
            Border border = resultListBox.Parent as Border;
            Border border1 = resultListBoxZip.Parent as Border;
            // Refers to the same list object as cityPostCode; nothing is copied.
            List<PostCode> cityPostCodes = cityPostCode;
            /// check if text is emty => hide listbox.
            string query = (sender as TextBox).Text;
            // An empty box hides and empties both suggestion lists.
            if (query.Length == 0)
            {
                resultListBox.Items.Clear();
                border.Visibility = Visibility.Collapsed;
                resultListBox.Visibility = Visibility.Collapsed;

                resultListBoxZip.Items.Clear();
                border1.Visibility = Visibility.Collapsed;
                resultListBoxZip.Visibility = Visibility.Collapsed;          
                return;

            }

            List<PostCode> data;
            // Only the list that belongs to the box being typed in is rebuilt; the other list
            // keeps its state.
            if (type == SearchType.PostCode) 
            {
                border1.Visibility = Visibility.Visible;
                resultListBoxZip.Visibility = Visibility.Visible;

                resultListBoxZip.Items.Clear();
                // Case-insensitive prefix match: the query "12" matches "12345" and "12000" but
                // not "31200".
                data = (from postCode in cityPostCodes
                        where postCode.postCode.ToLower().StartsWith(query.ToLower())
                        select postCode).ToList();

                if (data.Count > 0)
                {
                    foreach (var item in data)
                    {
                        AddItemToListBox(item.postCode, item.city, resultListBoxZip);
                    }
                }
                else
                {
                    // No match collapses the Border, which hides the list.
                    resultListBoxZip.Items.Clear();
                    border1.Visibility = Visibility.Collapsed;
                }
            }
            else 
            {
                border.Visibility = Visibility.Visible;
                resultListBox.Visibility = Visibility.Visible;

                resultListBox.Items.Clear();
                // Same prefix match on the city name; "ab" matches "Abc" but not "Cab".
                data = (from city in cityPostCodes
                        where city.city.ToLower().StartsWith(query.ToLower())
                        select city).ToList();

                if (data.Count > 0)
                {
                    foreach (var item in data)
                    {
                        AddItemToListBox(item.postCode, item.city, resultListBox);
                    }
                }
                else
                {
                    resultListBox.Items.Clear();
                    border.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Check if the remarks contain one of the given characters.
        /// </summary>
        private bool CheckRemRichTextBox(string[] listOfChar)
        {
            TextRange textRange = new TextRange(RemRichTextBox.Document.ContentStart, RemRichTextBox.Document.ContentEnd);
            string text = textRange.Text;
            // Text of one character or less is not checked.
            if (text.Length > 1)
            {
                foreach (var item in listOfChar)
                {
                    if (text.Contains(item))
                    {
                        // false means one of the characters was found; callers treat true as
                        // valid.
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Check all data if they are valit.
        /// </summary>
        private bool CheckWindowDlg()
        {
            // Captions come from "ADREDBOX" and error texts from "EDITFAIL".
            HN_Localization hN_Localization     = new HN_Localization("ADREDBOX");
            HN_Localization hN_LocalizationFail = new HN_Localization("EDITFAIL");

            /// remarks
            if (!CheckRemRichTextBox(new string[] { "#", ">" }))
            {
                MessageBox.Show(hN_LocalizationFail.Translate(606, "__Remark value should not contain '#' or '>'."), "Contact", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }

            /// object id
            if (!(bool)SaveInObjectCheckBox.IsChecked) 
            {
                // The ID is checked only when the contact is not saved in the object alone.
                H_DbIdPtr hDbIdPtr = null;

                // An enabled box holds only the number part, so the fabricator letter is put in
                // front. A disabled box already holds the full ID of an existing contact.
                if (IDTextBox.IsEnabled)
                {
                    hDbIdPtr = H_DbIdPtr.Create($"{FabricatorListComboBox.Text}/{IDTextBox.Text}");
                }
                else 
                {
                    hDbIdPtr = H_DbIdPtr.Create(IDTextBox.Text);
                }

                // An empty box fails even though the combined text would still contain the prefix
                // and '/'. The ID object is released on both paths.
                if (IDTextBox.Text.Equals("") || hDbIdPtr.HasInvalidCharachter())
                {
                    hDbIdPtr.Release();

                    MessageBox.Show(hN_LocalizationFail.Translate(11, "__The ID is empty or contains an invalid character."), "Contact", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return false;
                }
                    hDbIdPtr.Release();
            }
          
            
            /// chek discount
            if (!DiscountTextBox.Text.Equals(""))
            {
                // Parsed with the current culture: "99.5" passes where '.' is the decimal
                // separator, while "100", "-1" and "abc" are refused.
                if (double.TryParse(DiscountTextBox.Text, out double dDiscount))
                {
                    // The accepted range is 0 up to, but not including, 100.
                    if (dDiscount < 0 || dDiscount >= 100)
                    {
                        MessageBox.Show(hN_LocalizationFail.Translate(13, "__Discount value must be greater than zero in lower than 100."), "Contact", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return false;
                    }
                }

                else 
                {
                    MessageBox.Show(hN_LocalizationFail.Translate(13, "__Discount value must be greater than zero in lower than 100."), "Contact", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return false;
                }
            }

            // Saving only in the object shows an information message but still passes validation.
            if (SaveInObjectCheckBox.IsChecked == true)
            {
                MessageBox.Show(hN_Localization.Translate(507, "__CURRENTLY SAVED IN JOB"), "Contact", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                /// edit mode => no text.
                return true;
            }

            // All checks passed; an empty discount box is valid and is stored as 0.
            return true;
        }

        /// <summary>
        /// Select the item from post code or city list.
        /// </summary>
        private void resultListBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter applies the selected suggestion in the same way as a mouse click.
            if (e.Key == Key.Return && (sender as ListBox).SelectedItem != null) 
            {
              string resultString = ((sender as ListBox).SelectedItem as TextBlock).Text;
               // Same split as in the click handler: text before the first comma is the postcode,
               // and the rest without its leading space is the city.
               Zip0TextBox.Text = resultString.Split(',')[0];
               City1TextBox.Text = resultString.Split(',')[1].Substring(1);
              

                /// close list.
                Border border = (Border)resultListBox.Parent;
                resultListBox.Items.Clear();
                border.Visibility = Visibility.Collapsed;

                Border border1 = (Border)resultListBoxZip.Parent;
                resultListBoxZip.Items.Clear();
                border1.Visibility = Visibility.Collapsed;
            }
        }
    }
}
