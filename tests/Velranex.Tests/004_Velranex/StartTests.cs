/*
 * Holds the start tests and the helpers the other main window tests use to drive the real window.
 * RunSteps pumps the Windows Forms message loop with a timer that records and closes message boxes
 * and hands one step at a time to the shown form. RunMainWindow wraps it around Program.Initialize
 * and CreateMainWindow and puts the process-wide block factory back afterwards. FindItem walks the
 * ribbon for a named button, and WhenShown answers a modal dialog that a step opens. The tests
 * cover the licence check, the ribbon and tree at opening, refresh, permissions, the glass table,
 * the compare view and the machining editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using HPermissionManagement.Base;
using Xunit;

namespace Velranex.Tests.VelranexPart
{
    public class StartTests : IDisposable
    {
        // The start installs the 3-D framework's block factory for the whole process; the other
        // parts' tests keep the library's own.
        private readonly global::Welnevan.ParametricBlocks.IParametricBlocksFactory m_BlockFactory = global::Welnevan.ParametricBlocks.ParametricBlocksFactory.Instance;

        /// <summary>
        /// xUnit makes a new instance and disposes it for each test, so every test ends with the
        /// factory this instance captured.
        /// </summary>
        public void Dispose()
        {
            global::Welnevan.ParametricBlocks.ParametricBlocksFactory.Instance = m_BlockFactory;
        }

        /// <summary>The text of a message box (Mono's own message box form keeps it in a field).</summary>
        internal static string MessageText(Form box)
        {
            // Reflection reads a non-public field by name; a form without it gives its Text, which
            // for a message box is the caption.
            FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return text == null ? box.Text : (string)text.GetValue(box);
        }

        /// <summary>
        /// Runs the message loop until the steps are done: a message box that any step (or the
        /// window's opening) shows is recorded and closed first, then the next step runs.
        /// </summary>
        internal static List<string> RunSteps(Action start, Func<Form> window, params Action[] steps)
        {
            List<string> messages = new List<string>();
            Exception failure = null;
            int next = 0;
            bool busy = false;
            // A Windows Forms timer ticks on the UI thread from the message loop every 100
            // milliseconds, and it keeps ticking inside the nested loop of a modal box.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Message boxes are found by the form's type name and handled one per tick,
                    // before any step runs, so a step held up by a box finishes before the next
                    // step starts.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (box != null)
                    {
                        messages.Add(MessageText(box));
                        box.Close();
                        return;
                    }
                    Form shown = window();
                    // Waits while a step is still running, while the window does not exist yet, or
                    // while it is not yet shown.
                    if (busy || shown == null || !shown.Visible)
                    {
                        return;
                    }
                    // After the last step, or once a step has thrown, the timer stops, and closing
                    // the window lets a start that runs it as the main form return.
                    if (next >= steps.Length || failure != null)
                    {
                        timer.Stop();
                        shown.Close();
                        return;
                    }
                    // The step runs from the message queue, not inside this tick: a message box
                    // it shows is then answered by the next ticks.
                    busy = true;
                    // next is advanced before the step is queued, so each step runs once even
                    // though it finishes on a later tick.
                    Action step = steps[next++];
                    shown.BeginInvoke(() =>
                    {
                        try
                        {
                            step();
                        }
                        catch (Exception ex)
                        {
                            // The exception is kept rather than thrown on the message loop; busy
                            // is cleared either way, so the next tick can stop and close the
                            // window.
                            failure = ex;
                        }
                        busy = false;
                    });
                };
                timer.Start();
                // start blocks in the message loop until the window closes; the timer is disposed
                // only after it returns.
                start();
            }
            if (failure != null)
            {
                // Rethrown after the loop with its original stack trace, so the test fails at the
                // step's own line.
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
            return messages;
        }

        /// <summary>
        /// Opens the main window as the start does once the licence check has passed; the block
        /// factory the start installs is put back afterwards.
        /// </summary>
        internal static List<string> RunMainWindow(params Action<Dlg_WF_Main>[] steps)
        {
            // Saved before Program.Initialize, which installs its own factory, and put back in
            // finally even when a step fails.
            global::Welnevan.ParametricBlocks.IParametricBlocksFactory blockFactory = global::Welnevan.ParametricBlocks.ParametricBlocksFactory.Instance;
            try
            {
                Program.Initialize();
                Dlg_WF_Main window = Program.CreateMainWindow();
                // Each step is bound to the window and becomes one RunSteps step, so steps run on
                // separate ticks with the message loop running between them.
                return RunSteps(() => Application.Run(window), () => window, steps.Select(step => (Action)(() => step(window))).ToArray());
            }
            finally
            {
                global::Welnevan.ParametricBlocks.ParametricBlocksFactory.Instance = blockFactory;
            }
        }

        internal static ButtonItem FindItem(Dlg_WF_Main window, string name)
        {
            // Items are collected from each RibbonBar inside the ribbon's RibbonPanels; the stack
            // then visits every item and its SubItems depth first.
            RibbonControl ribbon = (RibbonControl)window.Controls.Find("_RB_Control", true).Single();
            IEnumerable<BaseItem> items = ribbon.Controls.OfType<RibbonPanel>().SelectMany(p => p.Controls.OfType<RibbonBar>()).SelectMany(b => b.Items.Cast<BaseItem>());
            Stack<BaseItem> open = new Stack<BaseItem>(items);
            while (open.Count > 0)
            {
                BaseItem item = open.Pop();
                if (item.Name == name)
                {
                    // The cast throws when the named item is not a ButtonItem; a name found
                    // nowhere gives null.
                    return (ButtonItem)item;
                }
                foreach (BaseItem sub in item.SubItems)
                {
                    open.Push(sub);
                }
            }
            return null;
        }

        [Fact]
        public void WithoutALicenceTheStartEndsAtTheLicenceCheck()
        {
            List<Form> seen = new List<Form>();
            string state = null;
            bool shouldExit = false;
            Form check = null;
            // Program.Main is the start here, and the licence dialog, looked up on each tick and
            // kept in check, is the window the step waits for.
            RunSteps(Program.Main,
                () => check = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is Dlg_WF_CheckLicense),
                () =>
                {
                    seen.AddRange(Application.OpenForms.Cast<Form>());
                    state = check.Controls.Find("lState", true).Single().Text;
                    shouldExit = ((Dlg_WF_CheckLicense)check).ShouldExitProgram();
                    ((Button)check.Controls.Find("btn_Exit", true).Single()).PerformClick();
                });

            // Only the licence dialog was open while the step ran, and after Exit no main window
            // is left.
            Assert.Equal(new[] { typeof(Dlg_WF_CheckLicense) }, seen.Select(f => f.GetType()));
            Assert.Equal("__The license is not activated", state);
            Assert.True(shouldExit);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is Dlg_WF_Main);
        }

        [Fact]
        public void TheMainWindowOpensWithItsRibbonAndATreeEntryForEachKindOfThePermanentData()
        {
            string[] tabs = null;
            int treeNodes = -1;
            List<string> messages = RunMainWindow(window =>
            {
                RibbonControl ribbon = (RibbonControl)window.Controls.Find("_RB_Control", true).Single();
                tabs = ribbon.Items.OfType<RibbonTabItem>().Select(t => t.Name).ToArray();
                // Only the tree's top level is counted: one main group per kind of the permanent
                // data.
                treeNodes = ((TreeView)window.Controls.Find("TrwGroup", true).Single()).Nodes.Count;
            });

            Assert.Contains("_RB_Tab_Job", tabs);
            Assert.Contains("_RB_Tab_PermanentData", tabs);
            // The kernel has its permanent data open: the tree shows the main group of each kind.
            Assert.Equal(new HN_PermanentDataListItem().Count, treeNodes);
            Assert.Empty(messages);
            // The start made the program the 3-D framework's interface to the construction engine.
            Assert.IsType<HN_InheritedInterfCom>(Framework3D.AmadeusInterface.InterfClass.amadeusInterface);
        }

        [Fact]
        public void TheRibbonsRefreshButtonRebuildsTheTree()
        {
            // A job made, the tree is built again from the permanent data: the same kinds, the job
            // still among the jobs and chosen.
            int before = -1, after = -1;
            HN_EditedObject job = null, selected = null;
            RunMainWindow(window =>
            {
                FindItem(window, "_RB_Btn_PermanentData_Job").RaiseClick();
                before = window.TreeViewGroup.Nodes.Count;
                FindItem(window, "MI_New").RaiseClick();
                job = Dlg_WF_Main.Manager.CurrentEditedObject;
                FindItem(window, "MI_RefreshBrowser_RB").RaiseClick();
                after = window.TreeViewGroup.Nodes.Count;
                selected = ((HN_TreeNode)window.TreeViewGroup.SelectedNode).ItemData;
            });

            Assert.Equal(before, after);
            // Same requires the very object, not an equal one, to be chosen after the rebuild.
            Assert.Same(job, selected);
        }

        [Fact]
        public void ARibbonButtonTheRoleDeniesIsDisabledWhenTheWindowOpens()
        {
            // Stored before the window opens, the permission lists MI_RefreshBrowser_RB, which the
            // test expects disabled while an unlisted item stays enabled.
            HPermissionRepository.Default.Store(new HPermission
            {
                MenuItemPermissions = new List<HMenuItemPermission> { new HMenuItemPermission("MI_RefreshBrowser_RB", "Refresh") },
            });
            try
            {
                bool denied = true, other = false;
                RunMainWindow(window =>
                {
                    denied = FindItem(window, "MI_RefreshBrowser_RB").Enabled;
                    other = FindItem(window, "MI_CheckPermanentData").Enabled;
                });

                Assert.False(denied);
                Assert.True(other);
            }
            finally
            {
                // An empty HPermission is stored again so the denial does not reach later tests.
                HPermissionRepository.Default.Store(new HPermission());
            }
        }

        [Fact]
        public void ThePermissionEditorListsTheProgramsOwnDialogs()
        {
            List<string> names = null;
            // The repository is read inside a step, while the window is open.
            RunMainWindow(window => names = HApplicationDialogRepository.Default.GetAll().Select(d => d.Name).ToList());

            Assert.Contains("Static Global Config", names);
            Assert.Contains("Role", names);
            Assert.Contains("Order", names);
            Assert.Contains("Job", names);
        }

        /// <summary>Runs the action once on the first form of the type that shows (a modal dialog a step opens).</summary>
        internal static Timer WhenShown<T>(Action<T> action, Func<T, bool> ready = null) where T : Form
        {
            // Polls every 100 milliseconds on the UI thread; the timer keeps ticking inside a
            // modal dialog's own loop, so the action can work on the dialog.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (ready == null || ready(f)));
                if (form != null)
                {
                    // Stopped before the action, so the action runs at most once.
                    timer.Stop();
                    action(form);
                }
            };
            timer.Start();
            // The caller disposes the timer, which also ends the polling when the form never
            // shows.
            return timer;
        }

        [Fact]
        public void TheGlassCommandOpensTheGlassTable()
        {
            bool opened = false;
            using (WhenShown<HDialogs.GlassPanelTable.Dlg_WF_GlassPanelTable>(table =>
            {
                opened = table.Controls.Find("tCompositions", true).Length == 1;
                // Setting DialogResult on a modal form closes it, so the ribbon command returns
                // and the steps go on.
                table.DialogResult = DialogResult.Cancel;
            }))
            {
                RunMainWindow(window => FindItem(window, "_RB_Btn_PermanentData_Glass").RaiseClick());
            }

            Assert.True(opened);
        }

        [Fact]
        public unsafe void TheCompareViewOfTwoRecordsThatDifferShowsTheDifferenceAndTakesItOver()
        {
            // Two layers of the permanent data; the integrated one has colour 5.
            HN_Mappers.HN_Layer_Mapper mapper = new HN_Mappers.HN_Layer_Mapper();
            // Two zero-filled 256-byte buffers make two layers that start alike; only the
            // integrated one then gets colour 5.
            IntPtr current = Marshal.AllocHGlobal(256), integrated = Marshal.AllocHGlobal(256);
            for (int i = 0; i < 256; i++)
            {
                Marshal.WriteByte(current, i, 0);
                Marshal.WriteByte(integrated, i, 0);
            }
            // Child 2 of the layer's node tree is the colour leaf; replaced and written back with
            // ToObject, it changes the integrated layer only.
            HMerge.Base.ICompositeNode colour5 = mapper.ToNodes((HN_Mappers.H_Layer*)integrated);
            colour5.Children[2] = new HMerge.Base.LeafNode("HN_Layer_Mapper.Color", "Color", "5", new IntPtr(5));
            mapper.ToObject(colour5, (HN_Mappers.HP_Layer*)integrated);

            string shown = null;
            bool merged = false;
            using (WhenShown<Dlg_WF_MergePermanentData>(view =>
            {
                // The view is answered from WhenShown: the differences label is read, then take
                // over all and OK are pressed.
                shown = view.Controls.Find("LBL_Differences", true).Single().Text;
                ((Button)view.Controls.Find("BT_TakeOverAll", true).Single()).PerformClick();
                ((Button)view.Controls.Find("BT_Ok", true).Single()).PerformClick();
            }))
            {
                RunMainWindow(window => merged = HN_DataIntegrator.Compare(window, "Layer", current, integrated, "Layer"));
            }

            // One differing field is expected, and after taking it over, the current layer reads
            // colour 5 too.
            Assert.StartsWith("1 ", shown);
            Assert.True(merged);
            Assert.Equal("5", ((HMerge.Base.ILeafNode)mapper.ToNodes((HN_Mappers.H_Layer*)current).Children[2]).Value);
        }

        [Fact]
        public void ADrillingAddedInTheMachiningEditorOfAPieceArticleKeepsTheDescriptionItsPropertiesGet()
        {
            HN_EditedObject article = null;
            object shown = null;
            object[] kept = null;
            int other = -1;
            // Looked up afresh on each call, since the panel's editor changes with New and with
            // selection.
            DataGridView Treatments() => (DataGridView)Dlg_WF_Main.Manager.PanelEditListContainer.Controls.Find("dataGridViewDefinitionTreatments", true).Single();
            RunMainWindow(window =>
            {
                // New among the piece articles shows the new article's editor, whose IPA tab holds the machining editor.
                FindItem(window, "_RB_Btn_PermanentData_PieceArticles").RaiseClick();
                FindItem(window, "MI_New").RaiseClick();
                article = Dlg_WF_Main.Manager.CurrentEditedObject;
                Dlg_WF_Main.Manager.PanelEditListContainer.Controls.Find("TXT_Description", true).Single().Text = "Hinge";
                ((ToolStrip)Dlg_WF_Main.Manager.PanelEditListContainer.Controls.Find("toolStripDefinitionTreatments", true).Single()).Items["toolStripDefinitionTreatmentDrilling"].PerformClick();
            }, window =>
            {
                // This second step runs on a later tick, after the message loop has handled the
                // drilling click, and the property grid is expected to show the new treatment.
                shown = ((PropertyGrid)Dlg_WF_Main.Manager.PanelEditListContainer.Controls.Find("propertyGridTreatment", true).Single()).SelectedObject;
                ((HN_IPATreatmentProperties)shown).Description = "Hole 8";
                // A second new article has no treatment; the first shown again has its own.
                FindItem(window, "MI_New").RaiseClick();
                other = Treatments().Rows.Count;
                // SelectNodeFromObject shows the first article again; its grid rows are flattened
                // cell by cell into kept.
                Dlg_WF_Main.Manager.SelectNodeFromObject(article, true);
                kept = Treatments().Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value)).ToArray();
            });

            Assert.IsType<HN_IPATreatmentProperties_Drilling>(shown);
            Assert.Equal(0, other);
            // One row is expected: the treatment's kind, an empty second cell and the description
            // typed in the property grid.
            Assert.Equal(new object[] { "Drilling", null, "Hole 8" }, kept);
        }
    }
}
