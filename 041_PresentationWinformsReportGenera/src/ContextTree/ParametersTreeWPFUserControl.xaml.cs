/*
 * Shows a hierarchy of report parameters in a WPF tree view and lets the user edit that hierarchy.
 * Generate turns a flat name-keyed dictionary into nested elements: roots have an empty
 * ParentName, and boolean elements hold their children in Items. GetData walks the tree back into
 * a dictionary. The context-menu handlers add, rename, cut and paste, delete, translate and
 * protect elements, and they act on the tree's SelectedItem. The right-click handler sets that
 * selection before the menu opens. Init should run before Generate so that the explorer, language
 * and display mode are known. Language and display mode are kept in fields and pushed down to
 * every element.
 */
namespace Presentation.Winforms.ReportGenerator.ContextTree
{
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Linq;
  using System.Windows;
  using System.Windows.Input;
  using System.Windows.Media;
  using System.Windows.Controls;
  using System.Windows.Media.Imaging;
  using Kernel.dotnet;
  using Kernel.dotnet.ReportGenerator;
  using Microsoft.VisualBasic;
  using System;

  /// <summary>
  /// Logique d'interaction pour ParametersTreeWPFUserControl.xaml
  /// </summary>
  public partial class ParametersTreeWPFUserControl : System.Windows.Controls.UserControl
  {
    #region P U B L I C   M E M B E R S
    /// <summary>
    /// In viewer mode every editing menu item is hidden; when this is true the protection toggle
    /// can still appear, but only for users with special rights and only when an element is
    /// selected.
    /// </summary>
    public bool AllowProtectedSet = false;

    /// <summary>
    /// Gets cut element
    /// </summary>
    public IParameterElement CutElement
    {
      get { return this._cutElement; }
      // Only one element carries the cut mark at a time: the previous element's IsCut is cleared
      // before the new one is stored and marked, and assigning null just clears the mark.
      private set
      {
        if (this._cutElement != null)
        {
          this._cutElement.IsCut = false;
        }

        this._cutElement = value;

        if (this._cutElement != null)
        {
          this._cutElement.IsCut = true;
        }
      }
    }

    /// <summary>
    /// Gets/sets Elements property;
    /// </summary>
    public ObservableCollection<IParameterElement> Elements { get; set; } = new ObservableCollection<IParameterElement>();
    #endregion P U B L I C   M E M B E R S

    /// <summary>
    /// Initializes a new instance of the <see cref="ParametersTreeWPFUserControl"/> class.
    /// </summary>
    public ParametersTreeWPFUserControl()
    {
      // The menu items that translate() labels are created here, so this call must come first.
      this.InitializeComponent();
      this.translate();
    }

    #region I N I T
    /// <summary>
    /// Initialize class and elements
    /// </summary>
    /// <param name="explorer">Text explorer</param>
    /// <param name="language">Specific language to translate parameters</param>
    /// <param name="displayMode">Display mode</param>
    public void Init(TextStructure explorer, eLanguageCode language, eDisplayMode displayMode)
    {
      // Only stores the values; nothing is built until Generate is called.
      this._explorer = explorer;
      this._language = language;
      this._displayMode= displayMode;
    }

    /// <summary>
    /// Generates tree view based on flat parameters list
    /// </summary>
    /// <param name="flatParameters">Flat parameters list</param>
    public void Generate(SortedDictionary<string, Parameter> flatParameters)
    {
      // The explorer's current language wins when Init was given an explorer; otherwise the
      // language stored by Init or a previous Generate is used.
      this.Generate(flatParameters, this._explorer != null ? this._explorer.CurrentLanguage : this._language, this._displayMode);
    }

    /// <summary>
    /// Generates tree view based on flat parameters list
    /// </summary>
    /// <param name="flatParameters">Flat parameters list</param>
    /// <param name="language">Language to translate parameters with</param>
    /// <param name="displayMode">Display mode</param>
    public void Generate(SortedDictionary<string, Parameter> flatParameters, eLanguageCode language, eDisplayMode displayMode)
    {
      // The tree is rebuilt from scratch, so any cut mark or selection held on the old elements no
      // longer refers to displayed items.
      this.Elements.Clear();
      this._language = language;
      this._displayMode = displayMode;
      this.getParametersTreeView(this.Elements, flatParameters, null, language);
    }

    /// <summary>
    /// Sets display mode
    /// </summary>
    /// <param name="viewerMode">Viewer mode or not</param>
    public void SetViewerModeAndLanguage(eDisplayMode viewerMode)
    {
      this.SetViewerModeAndLanguage(viewerMode, this._language);
    }

    /// <summary>
    /// Sets language
    /// </summary>
    /// <param name="language">Language</param>
    public void SetViewerModeAndLanguage(eLanguageCode language)
    {
      this.SetViewerModeAndLanguage(this._displayMode, language);
    }

    /// <summary>
    /// Sets viewer mode and language
    /// </summary>
    /// <param name="viewerMode">Viewer mode</param>
    /// <param name="language">Language</param>
    public void SetViewerModeAndLanguage(eDisplayMode viewerMode, eLanguageCode language)
    {
      // Nothing is done when neither value changes, which avoids walking the whole tree.
      if (this._language == language && this._displayMode == viewerMode)
      {
        return;
      }

      List<IParameterElement> flattenElements = new List<IParameterElement>();
      this._language = language;
      this._displayMode = viewerMode;
      // The fields are updated before the walk so that elements created later by Generate or by
      // the menu also see the new values; then every element at every depth gets the pair.
      this.getFlattenElements(flattenElements, null);

      foreach (IParameterElement element in flattenElements)
      {
        element.SetViewerModeAndLanguage(viewerMode, language);
      }
    }
    #endregion I N I T

    #region S U B S T I T U T E   P A R A M E T E R S
    /// <summary>
    /// Substitutes parameters
    /// </summary>
    /// <param name="parameters">Parameters</param>
    /// <param name="applyProtection">Applies protection-</param>
    /// <param name="isBasedValue">Applies based value</param>
    public void SubstituteParameters(SortedDictionary<string, Parameter> parameters, bool applyProtection, bool isBasedValue = true)
    {
      List<IParameterElement> flattenElements = new List<IParameterElement>();
      // The lookup runs over all depths, so a parameter is matched by name wherever it sits in the
      // tree; names in the dictionary with no matching element are ignored.
      this.getFlattenElements(flattenElements, null);
      foreach (KeyValuePair<string, Parameter> kvp in parameters)
      {
        // SingleOrDefault expects parameter names to be unique across the tree; it throws if two
        // elements share the name.
        IParameterElement elem = flattenElements.SingleOrDefault(pe => pe.ParameterName == kvp.Key);
        if (elem != null)
        {
          elem.OverrideValue(kvp.Value, applyProtection, isBasedValue);
        }
      }
    }
    #endregion S U B S T I T U T E   P A R A M E T E R S

    #region I S   P A R A M E T E R   N A M E   U S E D
    /// <summary>
    /// Determines whether parameter name is used
    /// </summary>
    /// <param name="name">Name</param>
    /// <returns>Result</returns>
    public bool IsParameterNameUsed(string name)
    {
      List<IParameterElement> flattenElements = new List<IParameterElement>();
      this.getFlattenElements(flattenElements, null);
      return flattenElements.FirstOrDefault(e => e.ParameterName == name) == null;
    }
    #endregion I S   P A R A M E T E R   N A M E   U S E D

    #region G E T   D A T A
    /// <summary>
    /// Gets data
    /// </summary>
    /// <returns>Sorted dictionary</returns>
    public SortedDictionary<string, Parameter> GetData()
    {
      // Data builds this dictionary recursively from the roots down.
      SortedDictionary<string, Parameter> data = new SortedDictionary<string, Parameter>();
      this.getData(data, null);
      return data;
    }

    /// <summary>
    /// Push data recursively
    /// </summary>
    /// <param name="data">Data</param>
    /// <param name="parent">Element's parent</param>
    private void getData(SortedDictionary<string, Parameter> data, ParameterElementBoolean parent)
    {
      // A null parent means the top level, Elements; otherwise the boolean's own children are
      // read.
      ObservableCollection<IParameterElement> parentCollection = parent == null ? Elements : parent.Items;
      for (int i = 0; i < parentCollection.Count; i++)
      {
        IParameterElement element = parentCollection.ElementAt(i);
        Parameter model = element.GenerateModel();
        if (parent == null)
        {
          // Only top-level models get their position stored; Generate later orders roots by
          // ParentIndex, so a tree written by GetData keeps its root order when rebuilt. Example:
          // roots A, B, C get 0, 1, 2.
          model.ParentIndex = i;
        }

        if (element is ParameterElementBoolean)
        {
          // Children are collected before their parent's own model is added; the dictionary is
          // sorted by name, so insertion order does not affect its contents.
          this.getData(data, element as ParameterElementBoolean);
        }

        // SortedDictionary.Add throws if two elements anywhere in the tree share a name.
        data.Add(model.Name, model);
      }
    }
    #endregion G E T   D A T A

    #region B U I L D   P A R A M E T E R S   T R E E
    /// <summary>
    /// Generates ObservableCollection version of flat list based on parameters
    /// </summary>
    /// <param name="root">Tree view parameter</param>
    /// <param name="flatParameters">Flat parameters list</param>
    /// <param name="parent">Current element's parent</param>
    /// <param name="language">Language</param>
    private void getParametersTreeView(ObservableCollection<IParameterElement> root, SortedDictionary<string, Parameter> flatParameters, ParameterElementBoolean parent, eLanguageCode language)
    {
      List<KeyValuePair<string, Parameter>> childrenParameters;
      if (parent == null)
      {
        // Roots are the parameters with no parent name, ordered by their stored ParentIndex rather
        // than by the dictionary's alphabetical key order. Example: Z with index 0 and A with
        // index 1 show as Z then A.
        childrenParameters =
          flatParameters.Where(fp => string.IsNullOrEmpty(fp.Value.ParentName)).OrderBy(fp => fp.Value.ParentIndex).ToList();
      }
      else
      {
        // The parent's model lists its children by name; the indexer throws KeyNotFoundException
        // if the parent or a listed child name is missing from the dictionary.
        Parameter model = flatParameters[parent.ParameterName];
        childrenParameters = new List<KeyValuePair<string, Parameter>>();
        foreach (string childName in model.ChildrenParametersNames)
        {
          // Children keep the order of ChildrenParametersNames, not the dictionary's sorted order.
          childrenParameters.Add(new KeyValuePair<string, Parameter>(childName, flatParameters[childName]));
        }
      }

      foreach (KeyValuePair<string, Parameter> kvp in childrenParameters)
      {
        IParameterElement element = ParameterElementFactory.CreateFrom(kvp.Value);
        // Parent links are set here because paste, delete and protection checks all navigate
        // upward through Parent.
        element.Parent = parent;
        element.SetViewerModeAndLanguage(this._displayMode, language);

        if (element is ParameterElementBoolean)
        {
          ParameterElementBoolean booleanElement = element as ParameterElementBoolean;
          // Booleans are the only nodes that get children, and their subtree is filled before the
          // element is added to its collection.
          this.getParametersTreeView(booleanElement.Items, flatParameters, booleanElement, language);
        }

        root.Add(element);
      }
    }

    /// <summary>
    /// Gets a list of flatten elements contained in main element collection
    /// </summary>
    /// <param name="flatten">Flatten list</param>
    /// <param name="parent">Element's parent</param>
    private void getFlattenElements(List<IParameterElement> flatten, ParameterElementBoolean parent)
    {
      // Depth-first, pre-order: each element comes before its descendants, and only boolean
      // elements are descended into.
      ObservableCollection<IParameterElement> collection = parent == null ? this.Elements : parent.Items;
      foreach (IParameterElement element in collection)
      {
        flatten.Add(element);
        if (element is ParameterElementBoolean)
        {
          this.getFlattenElements(flatten, element as ParameterElementBoolean);
        }
      }
    }
    #endregion

    #region E V E N T   H A N D L E R S
    #region D E L E G A T E S
    /// <summary>
    /// Name availability
    /// </summary>
    public event ReportTreeControl.NameAvailabilityEvent IsNameAvailable;
    public event ReportTreeControl.TranslationListEvent GetTranslationList;
    public event EventDelegates.ObjectEventHandler OnInsertParameter;
    public event EventDelegates.ObjectEventHandler OnSelectParameter;
    #endregion D E L E G A T E S

    #region G E N E R A L
    /// <summary>
    /// Handles treeview right button down
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Mouse event arguments</param>
    private void evTreeViewPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
      // The element under the cursor is selected before the context menu opens, because the menu
      // handlers act on SelectedItem rather than on the click position.
      TreeViewItem treeViewItem = visualUpwardSearch(e.OriginalSource as DependencyObject);
      if (treeViewItem != null)
      {
        treeViewItem.Focus();
        treeViewItem.IsSelected = true;
        e.Handled = true;
      }
      else
      {
        // A right click on empty space clears the selection, so evOpenContextMenu sees no selected
        // element and offers the top-level Add entry instead of before/after/in.
        if (this.tvParameters.SelectedItem != null)
        {
          TreeViewItem selectedItem = this.getSelectedTreeViewItem();
          if (selectedItem != null)
          {
            selectedItem.IsSelected = false;
          }
        }
      }
    }

    /// <summary>
    /// Retrieves upmost TreeViewItem
    /// </summary>
    /// <param name="source">Source dependency object</param>
    /// <returns>Result</returns>
    private static TreeViewItem visualUpwardSearch(DependencyObject source)
    {
      // Walks up the visual tree from the clicked visual (text, border, and so on) until it
      // reaches the TreeViewItem around it; returns null when the click was outside any item.
      while (source != null && !(source is TreeViewItem))
      {
        source = VisualTreeHelper.GetParent(source);
      }

      return source as TreeViewItem;
    }

    /// <summary>
    /// Gets selected tree view item
    /// </summary>
    /// <returns>Result</returns>
    private TreeViewItem getSelectedTreeViewItem()
    {
      // The tree view's own generator only knows top-level containers, so this succeeds only for a
      // selected root element.
      TreeViewItem item = (TreeViewItem)this.tvParameters.ItemContainerGenerator.ContainerFromItem(this.tvParameters.SelectedItem);
      if (item != null)
      {
        return item;
      }

      // For nested elements the search goes down level by level through each container's
      // generator.
      return this.containerFromItem(this.tvParameters.ItemContainerGenerator, this.tvParameters.Items, this.tvParameters.SelectedItem);
    }

    /// <summary>
    /// Gets container from item recursively
    /// </summary>
    /// <param name="parentItemContainerGenerator">Parent's item container generator</param>
    /// <param name="itemCollection">Item collection</param>
    /// <param name="item">Requested item</param>
    /// <returns>Result</returns>
    private TreeViewItem containerFromItem(ItemContainerGenerator parentItemContainerGenerator, ItemCollection itemCollection, object item)
    {
      // Depth-first over the items at this level: each container is asked for the target among its
      // direct children, and the search then recurses into that container.
      foreach (object i in itemCollection)
      {
        TreeViewItem currentContainer = (TreeViewItem)parentItemContainerGenerator.ContainerFromItem(i);
        // A container at this level may not have been generated yet. A collapsed or virtualized
        // branch can return null, and that branch is then skipped.
        if (currentContainer == null)
        {
          continue;
        }

        TreeViewItem retTreeViewItem = (TreeViewItem)currentContainer.ItemContainerGenerator.ContainerFromItem(item);
        if (retTreeViewItem != null)
        {
          return retTreeViewItem;
        }
        else
        {
          retTreeViewItem = this.containerFromItem(currentContainer.ItemContainerGenerator, currentContainer.Items, item);
          if (retTreeViewItem != null)
          {
            return retTreeViewItem;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Treeview double-click event handler
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    private void evTreeViewMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      // Only double clicks on the item's main label count; clicks on other parts of the item
      // template are ignored.
      if (e.OriginalSource is TextBlock)
      {
        IParameterElement parameterElement = this.tvParameters.SelectedItem as IParameterElement;
        TextBlock tb = (TextBlock)e.OriginalSource;
        if (tb == null || tb.Name != "tbMainLabel" || parameterElement == null)
        {
          return;
        }

        // In viewer mode, and for group elements, only selection is reported and no insert request
        // is raised; the insert event carries a freshly generated model, not the element itself.
        if (this._displayMode != eDisplayMode.Viewer &&
            parameterElement.GetParameterType() != Parameter.eParameterType.eptGroup)
        {
          this.OnInsertParameter?.Invoke(this, parameterElement.GenerateModel());
        }

        this.OnSelectParameter?.Invoke(this, parameterElement);
      }
    }
    #endregion G E N E R A L

    #region D E S I G N E R S
    /// <summary>
    /// Button click event handler for Choices options
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    private void evChoiceCodeChanged(object sender, RoutedEventArgs e)
    {
      // The button's Tag carries the choice element that the row is bound to.
      ParameterElementChoice parent = ((System.Windows.Controls.Button)sender).Tag as ParameterElementChoice;
      H_DbIdPtr dbIdPtr = H_DbIdPtr.Select(ePermanentData.DbIdChoice);
      // When Select returns null the choice is left unchanged.
      if (dbIdPtr != null)
      {
        parent.SetChoice(dbIdPtr.AsText(), -1, this._language, this._displayMode);
      }
    }

    /// <summary>
    /// Handles image loading
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Routed event arguments</param>
    private void evImageChange(object sender, RoutedEventArgs e)
    {
      // The button's Tag carries the image element whose bytes are replaced.
      ParameterElementImage parent = ((System.Windows.Controls.Button)sender).Tag as ParameterElementImage;
      var dialog = new System.Windows.Forms.OpenFileDialog { Filter = "Image files | *.jpg; *.jpeg; *.jpe; *.jfif; *.png|All files (*.*)|*.*" };
      if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        try
        {
          // The file is loaded and re-encoded in its own format so that Value holds the image
          // bytes; load or save errors are shown to the user and Value stays unchanged.
          System.Drawing.Image img = System.Drawing.Image.FromFile(dialog.FileName);
          using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
          {
            img.Save(ms, img.RawFormat);
            parent.Value = ms.ToArray();
          }
        }
        catch (System.Exception ex)
        {
          MessageBox.Show(ex.Message);
        }
      }
    }

    /// <summary>
    /// Resets image to default
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Routed event arguments</param>
    private void evImageReset(object sender, RoutedEventArgs e)
    {
      ParameterElementImage parent = ((System.Windows.Controls.Button)sender).Tag as ParameterElementImage;
      // Setting Value to null returns the element to its default image.
      parent.Value = null;
    }
    #endregion D E S I G N E R S

    #region C O N T E X T   M E N U
    private HN_Localization _loc = new HN_Localization("REPORT_GEN");
    /// <summary>
    /// Translates
    /// </summary>
    private void translate()
    {
      // Each header is looked up by numeric text id, and the string given with it is used as the
      // fallback text.
      this.miRename.Header = this._loc.Translate(761, "__Rename");
      this.miProtected.Header = this._loc.Translate(815, "__Is Protected");
      this.miAddBefore.Header = this._loc.Translate(816, "__Add before");
      this.miAddAfter.Header = this._loc.Translate(817, "__Add after");
      this.miPasteBefore.Header = this._loc.Translate(818, "__Paste before");
      this.miPasteAfter.Header = this._loc.Translate(819, "__Paste after");
      this.miCut.Header = this._loc.Translate(9, "__Cut");
      this.miDelete.Header = this._loc.Translate(35, "__Delete");
      this.miAdd.Header = this._loc.Translate(820, "__Add");
    }

    #region E V E N T   H A N D L E R S
    /// <summary>
    /// Opens context menu handler
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    private void evOpenContextMenu(object sender, ContextMenuEventArgs e)
    {
      // The selection was set by the right-click handler, so null here means the user clicked
      // empty space.
      IParameterElement parameterElement = this.tvParameters.SelectedItem as IParameterElement;

      if (this._displayMode == eDisplayMode.Viewer)
      {
        this.miHeader.Visibility = Visibility.Collapsed;
        this.miRename.Visibility = Visibility.Collapsed;
        this.miProtected.Visibility = Visibility.Collapsed;
        this.miCut.Visibility = Visibility.Collapsed;
        this.miAdd.Visibility = Visibility.Collapsed;
        this.miAddBefore.Visibility = Visibility.Collapsed;
        this.miAddAfter.Visibility = Visibility.Collapsed;
        this.miAddIn.Visibility = Visibility.Collapsed;
        this.miPasteBefore.Visibility = Visibility.Collapsed;
        this.miPasteAfter.Visibility = Visibility.Collapsed;
        this.miPasteIn.Visibility = Visibility.Collapsed;
        this.miDelete.Visibility = Visibility.Collapsed;
        this.miSeparator1.Visibility = Visibility.Collapsed;
        this.miSeparator2.Visibility = Visibility.Collapsed;
        this.miSeparator3.Visibility = Visibility.Collapsed;
        this.miSeparator4.Visibility = Visibility.Collapsed;
        if (this.AllowProtectedSet)
        {
          // The toggle is shown only for a selected element and a user with special rights, and
          // its check mark reflects the element's own IsProtected flag.
          this.miProtected.Visibility = parameterElement != null && HN_UserConfiguration.GetInstance().HasSpecialRights()
            ? Visibility.Visible
            : Visibility.Collapsed;
          this.miProtected.IsChecked = parameterElement != null ? parameterElement.IsProtected : false;
        }

        return;
      }

      // The header item shows the selected parameter's name and is hidden when nothing is
      // selected.
      this.miHeader.Visibility = parameterElement != null ? Visibility.Visible : Visibility.Collapsed;
      this.miHeader.Header = parameterElement != null ? parameterElement.ParameterName : null;
      this.miRename.Visibility = parameterElement != null ? Visibility.Visible : Visibility.Collapsed;
      this.miProtected.Visibility = Visibility.Collapsed;
      this.miCut.Visibility = parameterElement != null ? Visibility.Visible : Visibility.Collapsed;
      // Top-level Add is offered only when nothing is selected; before/after is offered only when
      // something is selected, and Add-in only for boolean elements, the only kind that holds
      // children.
      this.miAdd.Visibility = parameterElement == null ? Visibility.Visible : Visibility.Collapsed;
      this.miAddBefore.Visibility = parameterElement != null ? Visibility.Visible : Visibility.Collapsed;
      this.miAddAfter.Visibility = parameterElement != null ? Visibility.Visible : Visibility.Collapsed;
      this.miAddIn.Visibility = parameterElement != null && parameterElement is ParameterElementBoolean ? Visibility.Visible : Visibility.Collapsed;
      // Paste needs a pending cut, and an element cannot be pasted relative to itself.
      this.miPasteBefore.Visibility = this.CutElement != null && this.CutElement != parameterElement ? Visibility.Visible : Visibility.Collapsed;
      this.miPasteAfter.Visibility = this.CutElement != null && this.CutElement != parameterElement ? Visibility.Visible : Visibility.Collapsed;
      this.miPasteIn.Visibility = this.CutElement != null && this.CutElement != parameterElement && parameterElement is ParameterElementBoolean ? Visibility.Visible : Visibility.Collapsed;
      if (parameterElement != null)
      {
        // Only these two headers depend on the selected element, so only they are rebuilt on each
        // opening.
        this.miAddIn.Header = this._loc.Translate(812, "Add in '{0}'", parameterElement.TranslatedName);
        this.miPasteIn.Header = this._loc.Translate(813, "Paste in '{0}'", parameterElement.TranslatedName);
      }

      this.miDelete.Visibility = parameterElement != null ? Visibility.Visible : Visibility.Collapsed;
      this.miSeparator1.Visibility = parameterElement != null ? Visibility.Visible : Visibility.Collapsed;
      this.miSeparator2.Visibility = parameterElement != null ? Visibility.Visible : Visibility.Collapsed;
      this.miSeparator3.Visibility = parameterElement != null ? Visibility.Visible : Visibility.Collapsed;
      this.miSeparator4.Visibility = parameterElement != null ? Visibility.Visible : Visibility.Collapsed;

      if (parameterElement == null)
      {
        // The submenus are filled lazily; generateAddSubMenuItems returns at once if a submenu
        // already has items.
        this.generateAddSubMenuItems(this.miAdd);
      }
      else
      {
        this.generateAddSubMenuItems(this.miAddBefore);
        this.generateAddSubMenuItems(this.miAddAfter);
        this.generateAddSubMenuItems(this.miAddIn);
        // The translation entries are rebuilt on every opening because they show the selected
        // element's current translations.
        this.generateTranslateSubMenuItems(parameterElement);
      }
    }

    /// <summary>
    /// Generates translate parameter sub menu items
    /// </summary>
    /// <param name="element">Context menu target element</param>
    private void generateTranslateSubMenuItems(IParameterElement element)
    {
      // Without a handler for GetTranslationList, translations is null, and the menu just loses
      // its old translation entries.
      TranslationList translations = this.GetTranslationList?.Invoke();

      // Remove translations sub-menu items if exist
      int sep3Index = this.cmMain.Items.IndexOf(this.miSeparator3);
      // Removes everything between the two separators, so the entries from the previous opening
      // are gone. Example: separator 3 at index 5 and separator 4 at index 8 give two passes, each
      // removing whatever is now at index 6.
      for (int i = this.cmMain.Items.IndexOf(this.miSeparator4); i - sep3Index != 1; i--)
      {
        this.cmMain.Items.RemoveAt(sep3Index + 1);
      }

      // The old entries are removed before this check so that an empty list also clears the menu.
      if (translations == null || translations.Items.Count == 0)
      {
        return;
      }

      foreach (Translation translation in translations.Items)
      {
        MenuItem mi = new MenuItem();
        string languageName = this._loc.Translate(translation.LanguageTextID, translation.LanguageCode.ToString());
        // An entry shows the element's translation for its language, or a red "None" label when
        // that language has no translation.
        if (element.Translations.ContainsKey(translation.LanguageCode))
        {
          mi.Header = string.Format("{0}: {1}", languageName, element.Translations[translation.LanguageCode]);
        }
        else
        {
          mi.Header = string.Format("{0} ({1})", languageName, this._loc.Translate(501, "__None"));
        }

        // The Translation object is stored in Tag so that evMITranslate knows which language to
        // edit.
        mi.Tag = translation;
        mi.Click += this.evMITranslate;
        mi.Icon = new Image { Source = this.fromDrawingImage(translation.Icon) };
        if (!element.Translations.ContainsKey(translation.LanguageCode))
        {
          mi.Foreground = Brushes.Red;
        }

        // The entry for the current language goes right after separator 3, at the top of the
        // block; the other entries are added just before separator 4 and so keep their list order.
        if (translation.LanguageCode == this._language)
        {
          this.cmMain.Items.Insert(sep3Index + 1, mi);
        }
        else
        {
          this.cmMain.Items.Insert(this.cmMain.Items.IndexOf(this.miSeparator4), mi);
        }
      }
    }

    /// <summary>
    /// Generates 'Add' sub menu items
    /// </summary>
    /// <param name="parent">Parent context menu</param>
    private void generateAddSubMenuItems(MenuItem parent)
    {
      // The submenu is built only once; later openings reuse the same items and their handlers.
      if (parent.Items.Count != 0)
      {
        return;
      }

      List<Control> items = new List<Control>();
      // Each item's Tag holds the parameter type that evAddNewElement reads to create the element.
      items.Add(new MenuItem() { Header = "Group", Tag = Parameter.eParameterType.eptGroup });
      items.Add(new MenuItem() { Header = "Boolean", Tag = Parameter.eParameterType.eptBoolean });
      items.Add(new Separator());
      items.Add(new MenuItem() { Header = "String", Tag = Parameter.eParameterType.eptString });
      items.Add(new MenuItem() { Header = "Integer", Tag = Parameter.eParameterType.eptNumber });
      items.Add(new MenuItem() { Header = "Real", Tag = Parameter.eParameterType.eptDouble });
      items.Add(new Separator());
      items.Add(new MenuItem() { Header = "Choice", Tag = Parameter.eParameterType.eptChoice });
      items.Add(new MenuItem() { Header = "Image", Tag = Parameter.eParameterType.eptImage });
      items.Add(new MenuItem() { Header = "Text", Tag = Parameter.eParameterType.eptText });
      // Separators have no click handler; only menu items are wired.
      foreach (Control control in items)
      {
        if (control is MenuItem)
        {
          (control as MenuItem).Click += this.evAddNewElement;
        }
      }

      foreach (Control control in items)
      {
        parent.Items.Add(control);
      }
    }

    /// <summary>
    /// Converts <see cref="System.Drawing.Image"/> to <see cref="ImageSource"/>
    /// </summary>
    /// <param name="image">Image to convert from</param>
    /// <returns>Result</returns>
    private ImageSource fromDrawingImage(System.Drawing.Image image)
    {
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
      {
        BitmapImage bitmapimage = new BitmapImage();
        // Any source image is re-encoded as PNG into memory, and the stream is rewound because
        // Save leaves the position at its end.
        image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
        ms.Seek(0, System.IO.SeekOrigin.Begin);
        bitmapimage.BeginInit();
        // OnLoad makes the bitmap read the whole stream during EndInit, so it stays usable after
        // the using block disposes the stream.
        bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
        bitmapimage.StreamSource = ms;
        bitmapimage.EndInit();

        return bitmapimage;
      }
    }

    /// <summary>
    /// Context menu: Add new element
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    private void evAddNewElement(object sender, RoutedEventArgs e)
    {
      IParameterElement parameterElement = this.tvParameters.SelectedItem as IParameterElement;
      MenuItem mi = (MenuItem)sender;
      // The Tag set in generateAddSubMenuItems gives the type, and the clicked item's parent menu
      // tells where to insert.
      Parameter.eParameterType type = (Parameter.eParameterType)mi.Tag;
      MenuItem parent = mi.Parent as MenuItem;

      string paramName = this.askParameterName(null);
      // An empty result means the user cancelled or gave up in askParameterName; nothing is
      // created.
      if (string.IsNullOrEmpty(paramName))
      {
        return;
      }

      IParameterElement element = ParameterElementFactory.CreateFrom(paramName, type);

      // Context menu item -> Add
      if (parent == this.miAdd)
      {
        // A top-level addition leaves Parent null, which marks a root.
        this.Elements.Add(element);
      }
      else if (parent == this.miAddIn)
      {
        ParameterElementBoolean selectedBoolean = parameterElement as ParameterElementBoolean;
        element.Parent = selectedBoolean;
        // This branch is reached only from Add-in, which is visible only for a boolean selection.
        selectedBoolean.Items.Add(element);
      }
      else
      {
        ObservableCollection<IParameterElement> elementCollection = this.Elements;

        // The new element becomes a sibling of the selection, in whatever collection holds it: the
        // roots, or the parent boolean's Items.
        if (parameterElement.Parent != null)
        {
          elementCollection = parameterElement.Parent.Items;
          element.Parent = parameterElement.Parent;
        }

        if (parent == this.miAddBefore)
        {
          // Inserting at the selection's index pushes the selection down one place; the +1 below
          // puts the new element right after it. Example: selection at 2 gives index 2 before and
          // 3 after.
          elementCollection.Insert(elementCollection.IndexOf(parameterElement), element);
        }
        else if (parent == this.miAddAfter)
        {
          elementCollection.Insert(elementCollection.IndexOf(parameterElement) + 1, element);
        }
      }
    }

    /// <summary>
    /// Context menu: Translate parameter
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    private void evMITranslate(object sender, RoutedEventArgs e)
    {
      IParameterElement parameterElement = this.tvParameters.SelectedItem as IParameterElement;
      Translation translation = (Translation)(sender as MenuItem).Tag;

      // On recupere la valeur de la traduction
      // Si elle existe, on l'utilise
      // Sinon, on utilise le nom du parametre
      string translationValue = parameterElement.ParameterName;
      // The input box is prefilled with the existing translation for that language, or with the
      // parameter name when there is none.
      if (parameterElement.Translations.ContainsKey(translation.LanguageCode))
      {
        translationValue = parameterElement.Translations[translation.LanguageCode];
      }

      // Get language name
      string languageName = Kernel.dotnet.HN_Localization.Translate("REPORT_GEN", translation.LanguageTextID, string.Format("__{0}", translation.LanguageCode.ToString()));
      string value = Interaction.InputBox(this._loc.Translate(590, "__Change translation for '{0}'", languageName), this._loc.Translate(337, "__Translation"), translationValue);
      // An empty answer, including Cancel, leaves the translations unchanged.
      if (!string.IsNullOrEmpty(value))
      {
        parameterElement.Translations[translation.LanguageCode] = value;
        // Only a translation in the current display language clears the missing-translation mark.
        if (translation.LanguageCode == this._language)
        {
          parameterElement.MissingTranslation = false;
        }
      }
    }

    /// <summary>
    /// Context menu: Rename parameter
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    private void evMIRename(object sender, RoutedEventArgs e)
    {
      IParameterElement parameterElement = this.tvParameters.SelectedItem as IParameterElement;

      string oldName = parameterElement.ParameterName;
      // Passing the old name prefills the input box, and the same validity and availability checks
      // apply as for a new name.
      string result = this.askParameterName(oldName);
      if (!string.IsNullOrEmpty(result))
      {
        parameterElement.ParameterName = result;

        // An element without its own translation shows its name, so the displayed name follows the
        // rename.
        if (!parameterElement.IsTranslated)
        {
          parameterElement.TranslatedName = result;
        }

        // The explorer replaces the old name with the new one in the text controls; group elements
        // skip this.
        if (!(parameterElement is ParameterElementGroup))
        {
          // Group parameter is handled on underlying elements
          this._explorer.UpdateTextControlParametersName(oldName, result);
        }
      }
    }

    /// <summary>
    /// Context menu: Set/Reset protection
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    private void evMIProtected(object sender, RoutedEventArgs e)
    {
      IParameterElement parameterElement = this.tvParameters.SelectedItem as IParameterElement;
      MenuItem mi = (MenuItem)sender;

      // Protection inherited from a protected ancestor cannot be toggled here; the user is told
      // which ancestor protects the element.
      ParameterElementBoolean isProtectedBy = parameterElement.IsProtectedByParent();
      if (isProtectedBy != null)
      {
        System.Windows.Forms.MessageBox.Show(string.Format(this._loc.Translate(811, "__'{0}' is already protected through '{1}'"), parameterElement.ParameterName, isProtectedBy.ParameterName), this._loc.Translate(669, "__Parameter"));
      }
      else
      {
        // The check mark is updated directly because the menu item is not bound to the element.
        parameterElement.IsProtected = !parameterElement.IsProtected;
        mi.IsChecked = parameterElement.IsProtected;

        // Once a boolean is protected its own flag covers its subtree, so the children's own flags
        // are cleared; unprotecting also clears them.
        if (parameterElement is ParameterElementBoolean)
        {
          (parameterElement as ParameterElementBoolean).SetChildrenProtection(false);
        }
      }
    }

    /// <summary>
    /// Asks parameter name using input box
    /// </summary>
    /// <param name="input">Default input</param>
    /// <returns>Name</returns>
    private string askParameterName(string input)
    {
      bool error = false;
      // Client users must use names that start with an underscore, so their empty prompt is
      // prefilled with one.
      if (string.IsNullOrEmpty(input) && HN_UserConfiguration.GetInstance().IsClient())
      {
        input = "_";
      }

      do
      {
        // InputBox returns an empty string when the user cancels, which ends the loop and makes
        // the method return null.
        input = Interaction.InputBox(this._loc.Translate(672, "__Parameters's name"), this._loc.Translate(669, "__Parameter"), input);
        error = !string.IsNullOrEmpty(input);
        if (error)
        {
          // Each failed check shows a warning with OK and Cancel: OK loops back to the input box
          // with the rejected text prefilled; Cancel ends the loop with null.
          if (!Parameter.IsParameterNameValid(input))
          {
            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(this._loc.Translate(532, "__'{0}' is not valid: name must be A-Z, 0-9 or underscore, at least 3 characters and start with a letter or underscore", input), this._loc.Translate(669, "__Parameter"), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning);
            error = result == System.Windows.Forms.DialogResult.OK;
          }
          else if(HN_UserConfiguration.GetInstance().IsClient() && !input.StartsWith("_"))
          {
            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(this._loc.Translate(850, "__'{0}' is not valid: name must start by underscore", input), this._loc.Translate(669, "__Parameter"), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning);
            error = result == System.Windows.Forms.DialogResult.OK;
          }
          else if (this.IsNameAvailable?.Invoke(input) == false)
          {
            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(this._loc.Translate(671, "__'{0}' is already used by another script or parameter", input), this._loc.Translate(669, "__Parameter"), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning);
            error = result == System.Windows.Forms.DialogResult.OK;
          }
          else
          {
            // A name is returned only after it passes every check.
            return input;
          }
        }
      }
      while (error);

      return null;
    }

    /// <summary>
    /// Context menu: Cut
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    private void evMICut(object sender, RoutedEventArgs e)
    {
      IParameterElement parameterElement = this.tvParameters.SelectedItem as IParameterElement;
      // Cutting only marks the element; it stays in place until a paste moves it, and null here
      // only clears the mark.
      this.CutElement = parameterElement;
    }

    /// <summary>
    /// Pastes cut element
    /// </summary>
    /// <param name="mi">Context menu object</param>
    private void paste(MenuItem mi)
    {
      IParameterElement parameterElement = this.tvParameters.SelectedItem as IParameterElement;
      // Computed before the move: true when the element has no protection of its own and gets it
      // only from an ancestor, so it must not lose protection by being moved.
      bool needsToBeProtected = !this.CutElement.IsProtected && this.CutElement.IsProtectedByParent() != null;

      // An element cannot be placed inside its own subtree.
      for (IParameterElement ancestor = parameterElement.Parent; ancestor != null; ancestor = ancestor.Parent)
      {
        if (ancestor == this.CutElement)
        {
          return;
        }
      }

      // Remove on source
      if (this.CutElement.Parent == null)
      {
        // The element is taken out of its old collection first, so the IndexOf lookups below see
        // the target's position after the removal.
        this.Elements.Remove(this.CutElement);
      }
      else
      {
        this.CutElement.Parent.Items.Remove(this.CutElement);
      }

      if (mi == this.miPasteBefore)
      {
        if (parameterElement.Parent == null)
        {
          this.Elements.Insert(this.Elements.IndexOf(parameterElement), this.CutElement);
          // Parent is reset to match the new collection, because protection checks and later moves
          // follow Parent.
          this.CutElement.Parent = null;
        }
        else
        {
          parameterElement.Parent.Items.Insert(parameterElement.Parent.Items.IndexOf(parameterElement), this.CutElement);
          this.CutElement.Parent = parameterElement.Parent;
        }
      }
      else if (mi == this.miPasteAfter)
      {
        if (parameterElement.Parent == null)
        {
          this.Elements.Insert(this.Elements.IndexOf(parameterElement) + 1, this.CutElement);
          this.CutElement.Parent = null;
        }
        else
        {
          parameterElement.Parent.Items.Insert(parameterElement.Parent.Items.IndexOf(parameterElement) + 1, this.CutElement);
          this.CutElement.Parent = parameterElement.Parent;
        }
      }
      else
      {
        ParameterElementBoolean parentElement = parameterElement as ParameterElementBoolean;
        // Paste-in appends to the selected boolean's children; the menu item is visible only for
        // boolean selections.
        parentElement.Items.Add(this.CutElement);
        this.CutElement.Parent = parentElement;
      }

      // An element that relied on an old ancestor's protection gets its own flag, unless its new
      // ancestors already protect it.
      if (needsToBeProtected)
      {
        // Protect by parent(s)
        if (this.CutElement.IsProtectedByParent() == null)
        {
          this.CutElement.IsProtected = true;
        }
      }
      else
      {
        // Un-protect
        if (this.CutElement.IsProtectedByParent() != null)
        {
          this.CutElement.IsProtected = false;
          // Removes children protections if required
          if (this.CutElement is ParameterElementBoolean)
          {
            (this.CutElement as ParameterElementBoolean).SetChildrenProtection(false);
          }
        }
      }

      // The paste ends the cut; a second paste needs a new cut.
      this.CutElement = null;
    }

    /// <summary>
    /// Pastes cut element before selected parameter
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    private void evMIPasteBefore(object sender, RoutedEventArgs e)
    {
      this.paste(this.miPasteBefore);
    }

    /// <summary>
    /// Pastes cut element after selected parameter
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    private void evMIPasteAfter(object sender, RoutedEventArgs e)
    {
      this.paste(this.miPasteAfter);
    }

    /// <summary>
    /// Pastes cut element inside selected parameter
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    private void evMIPasteIn(object sender, RoutedEventArgs e)
    {
      this.paste(this.miPasteIn);
    }

    /// <summary>
    /// Deletes selected element
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    private void evMIDelete(object sender, RoutedEventArgs e)
    {
      IParameterElement parameterElement = this.tvParameters.SelectedItem as IParameterElement;

      // An element is deletable when :
      //  . User has special rights
      //  . Element is not protected
      //  . Element does not have protected child element(s)
      if (!HN_UserConfiguration.GetInstance().HasSpecialRights() && parameterElement.IsElementProtectedByChild() != null)
      {
        System.Windows.Forms.MessageBox.Show(this._loc.Translate(821, "__'{0}' is protected or contains protected element and cannot be deleted", parameterElement.ParameterName), this._loc.Translate(669, "__Parameter"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
      }
      else if (System.Windows.Forms.MessageBox.Show(this._loc.Translate(675, "__Do you want to remove '{0}' and all its children, if any ?", parameterElement.ParameterName), this._loc.Translate(669, "__Parameter"), System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.No)
      {
        // The cut mark is cleared so that a later paste cannot reinsert the deleted element.
        if (parameterElement == this.CutElement)
        {
          // Forget cut selection
          this.CutElement = null;
        }

        // Removing the element from its collection takes its whole subtree with it, since the
        // children live in its Items.
        if (parameterElement.Parent == null)
        {
          this.Elements.Remove(parameterElement);
        }
        else
        {
          parameterElement.Parent.Items.Remove(parameterElement);
        }
      }
    }

    /// <summary>
    /// Determines whether parameter name is used by other children
    /// </summary>
    /// <param name="element">Element where we look at</param>
    /// <param name="nameToSearch">Name to search</param>
    /// <returns>Result</returns>
    private bool isParameterNameInChildren(IParameterElement element, string nameToSearch)
    {
      // Depth-first over boolean subtrees: true as soon as any descendant has the name;
      // non-boolean elements have no children and give false.
      if (element is ParameterElementBoolean)
      {
        ParameterElementBoolean selectedBoolean = element as ParameterElementBoolean;
        foreach (IParameterElement childElement in selectedBoolean.Items)
        {
          if (childElement.ParameterName == nameToSearch)
          {
            return true;
          }
          else if (this.isParameterNameInChildren(childElement, nameToSearch))
          {
            return true;
          }
        }
      }

      return false;
    }
    #endregion E V E N T   H A N D L E R S
    #endregion C O N T E X T   M E N U

    /// <summary>
    /// References lock image tooltip
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    private void evLockImageTooltipOpening(object sender, System.Windows.Controls.ToolTipEventArgs e)
    {
      // The Tag carries the element; a boolean with at least one child gets the text that covers
      // its children, and any other element gets the single-parameter text.
      IParameterElement elem = (sender as Image).Tag as IParameterElement;
      if (elem != null && elem is ParameterElementBoolean && (elem as ParameterElementBoolean).Items.Count > 0)
      {
        (sender as Image).ToolTip =
          this._loc.Translate(826, "__This parameter and its children cannot be shown and modified by K users");
        return;
      }

      (sender as Image).ToolTip =
        this._loc.Translate(825, "__This parameter cannot be shown and modified by K users");
    }
    #endregion E V E N T   H A N D L E R S

    #region P R I V A T E   M E M B E R S
    /// <summary>
    /// Language
    /// </summary>
    private eLanguageCode _language;

    /// <summary>
    /// Viewer mode
    /// </summary>
    private eDisplayMode _displayMode;

    /// <summary>
    /// Cut element
    /// </summary>
    private IParameterElement _cutElement;

    /// <summary>
    /// Explorer
    /// </summary>
    private TextStructure _explorer;
    #endregion P R I V A T E   M E M B E R S
  }
}
