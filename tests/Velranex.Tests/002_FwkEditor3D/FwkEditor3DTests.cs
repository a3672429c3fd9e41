/*
 * Drives the framework editor end to end. Each test starts the program's main window and places a
 * construction whose framework kind and one glass infill type are written into native data. It
 * then opens the editor through the tree's Framework command and runs its steps on the editor's
 * MainForm. RunEditorWindow does all of this from a 100 ms WinForms timer inside Application.Run,
 * so steps, message boxes and dialogs are handled on the UI thread between ticks. An exception
 * from a step is carried out of the loop and rethrown. Native binds static functions found by
 * reflection to the unsafe delegates, and DefineConstruction and ExcelHeaderDefinitionTests use
 * them to write that data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Framework3D.VirtualDatabase;
using FwkEditor3D;
using Xunit;

namespace Velranex.Tests.FwkEditor3DPart
{
    public class FwkEditor3DTests
    {
        /// <summary>Each test edits a construction of its own (the kernel keeps them for the run).</summary>
        private static int constructions;

        /// <summary>
        /// Opens the main window as the start does once the licence check has passed, puts a
        /// construction in its tree, runs the tree's Framework command on it and runs the steps on
        /// the framework editor that it opens, one per message; the editor then closes with OK.
        /// Message boxes are recorded and closed, and a dialog that a step opens is answered by
        /// the handler given for its type.
        /// </summary>
        private static List<string> RunEditor(Dictionary<Type, Action<Form>> dialogs, params Action<MainForm>[] steps)
        {
            // Conservatory is the framework kind used when the caller names none.
            return RunEditor(BuildingTypeEnum.Conservatory, dialogs, steps);
        }

        private static List<string> RunEditor(BuildingTypeEnum kind, Dictionary<Type, Action<Form>> dialogs, params Action<MainForm>[] steps)
        {
            // The start installs the framework's block factory for the whole process; the other
            // parts' tests keep the library's own.
            var blockFactory = global::Welnevan.ParametricBlocks.ParametricBlocksFactory.Instance;
            try
            {
                return RunEditorWindow(kind, dialogs, steps);
            }
            finally
            {
                // The factory is restored in finally, so a run that throws still leaves the next
                // test the factory it found.
                global::Welnevan.ParametricBlocks.ParametricBlocksFactory.Instance = blockFactory;
            }
        }

        private static List<string> RunEditorWindow(BuildingTypeEnum kind, Dictionary<Type, Action<Form>> dialogs, Action<MainForm>[] steps)
        {
            // Texts of the message boxes closed during the run, in the order they appeared.
            List<string> messages = new List<string>();
            // Set when the posted command or a posted step throws. The tick reads it to stop
            // issuing steps, and it is rethrown once Application.Run returns.
            Exception failure = null;
            Program.Initialize();
            Dlg_WF_Main window = Program.CreateMainWindow();
            // The counter is static and only ever incremented, so each call gets a fresh code
            // ("C1", then "C2", ...) and no two runs share a construction.
            HN_EditedObject constructionObject = new HN_EditedObject("C" + ++constructions, "Construction", VELRANEX_pt_type.VELRANEX_PT_CONSTRUCTION, Dlg_WF_Main.Manager);
            DefineConstruction(constructionObject, kind);
            HN_TreeNode construction = new HN_TreeNode(constructionObject);
            // started means the Framework command has been posted, busy means a posted step has
            // not finished yet, and next is the index of the step to run next.
            bool started = false, busy = false;
            int next = 0;
            // Each tick handles at most one thing (a message box, a dialog, the start, a step or
            // the shutdown) and then returns, so the checks below are in priority order.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // A snapshot is taken because closing a box or running a handler can change
                    // Application.OpenForms while it would be enumerated.
                    Form[] open = Application.OpenForms.Cast<Form>().ToArray();
                    // The message box form is recognised by its type's name, so no reference to
                    // its type is needed.
                    Form box = open.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (box != null)
                    {
                        // The private field msgbox_text is read when the type has one; otherwise
                        // the box's title is recorded.
                        FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        messages.Add(text == null ? box.Text : (string)text.GetValue(box));
                        box.Close();
                        return;
                    }
                    // Dialogs are answered before the editor branch and regardless of busy, so a
                    // dialog opened by a step that is still running gets served.
                    Form dialog = open.FirstOrDefault(f => f.Visible && dialogs != null && dialogs.ContainsKey(f.GetType()));
                    if (dialog != null)
                    {
                        dialogs[dialog.GetType()](dialog);
                        return;
                    }
                    // Only a visible editor counts here.
                    FwkEditor3DDlg editor = open.OfType<FwkEditor3DDlg>().FirstOrDefault(f => f.Visible);
                    // The start runs only once, and only after the main window has become visible.
                    if (!started && window.Visible)
                    {
                        started = true;
                        window.TreeViewGroup.Nodes.Add(construction);
                        window.TreeViewGroup.SelectedNode = construction;
                        // The click is posted rather than called, so this tick returns first and
                        // later ticks keep serving boxes and dialogs while the command runs. An
                        // exception from the click is kept in failure.
                        window.BeginInvoke(() =>
                        {
                            try
                            {
                                window.PopUpMenuList.SubItems["MI_Framework"].RaiseClick();
                            }
                            catch (Exception ex)
                            {
                                failure = ex;
                            }
                        });
                    }
                    else if (editor != null && !busy)
                    {
                        // Once every step has run, or one has failed, the editor gets the OK
                        // result. After a failure, any remaining steps are skipped.
                        if (next >= steps.Length || failure != null)
                        {
                            editor.DialogResult = DialogResult.OK;
                            return;
                        }
                        // busy is set before posting so the next tick cannot queue a second step.
                        // The posted action clears it on both the normal and the failing path.
                        busy = true;
                        Action<MainForm> step = steps[next++];
                        // The editor hosts its MainForm inside panelMainForm. Single throws unless
                        // there is exactly one of each.
                        MainForm mainForm = editor.Controls.Find("panelMainForm", true).Single().Controls.OfType<MainForm>().Single();
                        editor.BeginInvoke(() =>
                        {
                            try
                            {
                                step(mainForm);
                            }
                            catch (Exception ex)
                            {
                                failure = ex;
                            }
                            busy = false;
                        });
                    }
                    else if (started && editor == null && !busy && (next > 0 || failure != null))
                    {
                        // Reached once the editor is gone, after at least one step ran or after a
                        // failure. Closing the main window ends Application.Run. A command that
                        // fails before the editor opens ends here with next still 0.
                        timer.Stop();
                        window.Close();
                    }
                };
                timer.Start();
                Application.Run(window);
            }
            if (failure != null)
            {
                // ExceptionDispatchInfo rethrows the original exception with its own stack trace,
                // so the test fails with it rather than with a trace from this loop.
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
            return messages;
        }

        /// <summary>
        /// These unsafe delegates give the signatures of the native-data functions bound through
        /// Native. CreateDelegate accepts a method only if its signature fits the delegate.
        /// </summary>
        private unsafe delegate H_3DFramework* FrameworkOf(HP_VelranexPtObject* construction);

        private unsafe delegate H_Parray* TypesOf(H_3DFramework* framework);

        private unsafe delegate List<IntPtr> ItemsOf(void* list);

        /// <summary>
        /// Allocate, SetValue and GetValue are internal so that ExcelHeaderDefinitionTests can bind
        /// the same functions.
        /// </summary>
        internal unsafe delegate void* Allocate(ulong size);

        internal unsafe delegate void SetValue<T>(void* owner, string key, T value);

        internal unsafe delegate T GetValue<T>(void* owner, string key);

        private delegate List<int> ClassesOf(string kind, string typeName);

        /// <summary>A function of the kernel stand-in compiled into the assembly of the type.</summary>
        internal static T Native<T>(Type assemblyOf, string type, string name, Type valueType = null) where T : class
        {
            // The type is looked up by name in the assembly that declares assemblyOf, and the
            // static method is taken whether it is public or not.
            MethodInfo method = assemblyOf.Assembly.GetType(type).GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            // When valueType is given, the generic method is first closed on it; this is how Set
            // and Get are bound for int, string and list values. A method whose signature does not
            // fit T makes CreateDelegate throw.
            return Delegate.CreateDelegate(typeof(T), valueType == null ? method : method.MakeGenericMethod(valueType)) as T;
        }

        /// <summary>
        /// The construction that a user has defined in the kernel's data, which the stand-in
        /// does not hold: its framework's kind, and an infill type for the infills that the
        /// model analysis gives no class.
        /// </summary>
        private static unsafe void DefineConstruction(HN_EditedObject construction, BuildingTypeEnum kind)
        {
            // The functions come from two assemblies. Module1.VelranexObject_Framework comes from
            // the assembly of Dlg_WF_Main, and the heap and list functions come from the assembly
            // of FrameworkPtr.
            Type kernel = typeof(global::Kernel.dotnet.Framework.FrameworkPtr);
            // The object is opened from the database before its framework pointer is read from it.
            construction.OpenVELRANEXObjectFromDB(false);
            H_3DFramework* framework = Native<FrameworkOf>(typeof(Dlg_WF_Main), "Module1", "VelranexObject_Framework")(construction.GetHPObject());
            Native<SetValue<int>>(kernel, "NativeHeap", "Set", typeof(int))(framework, "ConstructionType", (int)kind);
            // An 8-byte record for the glass type; its fields are then set by key.
            void* glass = Native<Allocate>(kernel, "NativeHeap", "Alloc")(8);
            Native<SetValue<string>>(kernel, "NativeHeap", "Set", typeof(string))(glass, "Name", "Glass");
            Native<SetValue<string>>(kernel, "NativeHeap", "Set", typeof(string))(glass, "IdCode", "GL24");
            Native<SetValue<string>>(kernel, "NativeHeap", "Set", typeof(string))(glass, "Description", "Double glazing 24 mm");
            // The record's pointer is appended to the list of the framework's infill types.
            Native<ItemsOf>(kernel, "NativeHeap", "Items")(Native<TypesOf>(kernel, "Module1", "Framework_InfillTypes")(framework)).Add((IntPtr)glass);
            // Glass is registered for the INFILL kind with the eNoInfillClass value.
            Native<ClassesOf>(kernel, "Module1", "Host_TypeClasses")("INFILL", "Glass").Add((int)global::Kernel.dotnet.Framework.InfillClassEnum.eNoInfillClass);
        }

        [Fact]
        public void TheFrameworkCommandOpensTheEditorOnTheConstructionsFrameworkWithItsTypeTabs()
        {
            Type[] pages = null;
            string[] infillTypes = null;
            // One step reads the page parents and the infill list. After it, the editor gets OK
            // and the recorded messages are returned.
            List<string> messages = RunEditor(null, mainForm =>
            {
                pages = new Control[] { mainForm.TPFormEdge, mainForm.TPFormNode, mainForm.TPFormInfill }.Select(p => p.Parent.GetType()).ToArray();
                Presentation.Winforms.ListBox list = (Presentation.Winforms.ListBox)mainForm.TPFormInfill.Controls.Find("lb_Infills", true).Single();
                infillTypes = list.ListBoxItems.Cast<InfillTypeItem>().Select(item => item.InfillType.Name).ToArray();
            });

            // Distinct collapses the three parents, so the assertion holds only when all three
            // pages sit in a TabControler.
            Assert.Equal(new[] { typeof(Presentation.Winforms.UserControls.TabControler) }, pages.Distinct());
            Assert.Equal(new[] { "Glass" }, infillTypes);
            // This box is expected during the run; the tick loop records it and closes it.
            Assert.Contains(messages, m => m.Contains("Couldn't load graphics"));
        }

        [Fact]
        public void TheInfillTypesOfANewConstructionsFrameworkShowTheirCodesAndDescriptions()
        {
            string[] rows = null;
            // This test goes through the permanent-data commands instead of RunEditor. MI_New
            // creates the construction, and WhenShown handles the editor while the Framework
            // command runs inside its using block.
            Velranex.Tests.VelranexPart.StartTests.RunMainWindow(window =>
            {
                Velranex.Tests.VelranexPart.MainWindowCommands.Click(window, "_RB_Btn_PermanentData_Construction");
                Velranex.Tests.VelranexPart.MainWindowCommands.Click(window, "MI_New");
                DefineConstruction(Dlg_WF_Main.Manager.CurrentEditedObject, BuildingTypeEnum.InfillGrid);
                using (Velranex.Tests.VelranexPart.StartTests.WhenShown<FwkEditor3DDlg>(editor =>
                {
                    MainForm mainForm = editor.Controls.Find("panelMainForm", true).Single().Controls.OfType<MainForm>().Single();
                    // The infills' page, as its button in the editor's tool bar shows it; its rows fill in when drawn.
                    ((RadioButton)mainForm.Controls.Find("cbtnLassoSelectionFace", true).Single()).Checked = true;
                    Application.DoEvents();
                    Presentation.Winforms.ListBox list = (Presentation.Winforms.ListBox)mainForm.TPFormInfill.Controls.Find("lb_Infills", true).Single();
                    // Each row is read as its lb_name text, a bar, then its lb_description text.
                    rows = list.ListBoxItems.Cast<InfillTypeItem>().Select(item => item.Controls.Find("lb_name", true).Single().Text + " | " + item.Controls.Find("lb_description", true).Single().Text).ToArray();
                    // Cancel rather than OK ends the editor here.
                    editor.DialogResult = DialogResult.Cancel;
                }))
                {
                    window.PopUpMenuList.SubItems["MI_Framework"].RaiseClick();
                }
            });

            Assert.Equal(new[] { "Double glazing 24 mm | GL24" }, rows);
        }

        /// <summary>The answer to the create-grid dialog: the frame's width and height and the rows and columns.</summary>
        private static Dictionary<Type, Action<Form>> Grid(int width, int height, int rows, int columns)
        {
            // The dialog's type is the key, matching how RunEditor's tick looks up the exact type
            // of each open form.
            return new Dictionary<Type, Action<Form>>
            {
                [typeof(FwkEditor3D.Forms.CreateInfill)] = dialog =>
                {
                    dialog.Controls.Find("textBoxWidth", true).Single().Text = width.ToString();
                    dialog.Controls.Find("textBoxHeight", true).Single().Text = height.ToString();
                    dialog.Controls.Find("textBoxRow", true).Single().Text = rows.ToString();
                    dialog.Controls.Find("textBoxColumn", true).Single().Text = columns.ToString();
                    ((Button)dialog.Controls.Find("buttonOK", true).Single()).PerformClick();
                },
            };
        }

        /// <summary>
        /// Meant as a step. The create-grid dialog this button opens is answered by the tick's
        /// dialog branch, which runs even while this step counts as busy.
        /// </summary>
        private static void CreateGrid(MainForm mainForm)
        {
            ((Button)mainForm.Controls.Find("bt_CreateGrid", true).Single()).PerformClick();
        }

        [Fact]
        public void CreatingAGridOnARectangularFrameAddsItsEdgesToTheWireframe()
        {
            int edges = 0, faces = 0;
            global::Welnevan.Math.Geometry.AABB3 box = default;
            // The steps run in order: CreateGrid first, then the read of the wireframe.
            RunEditor(BuildingTypeEnum.InfillGrid, Grid(2000, 1000, 2, 3), CreateGrid, mainForm =>
            {
                edges = mainForm.Framework3D.Wireframe.AllEdges.Count();
                faces = mainForm.Framework3D.Wireframe.AllFaces.Count();
                box = mainForm.Framework3D.Wireframe.RootGroup.BoundingBoxRecursive;
            });

            // Three rows of three horizontal edges and four columns of two vertical ones.
            Assert.Equal(17, edges);
            // Two rows by three columns give 2 × 3 = 6 faces.
            Assert.Equal(6, faces);
            // The frame lies in the X–Z plane: its width is the X extent and its height the Z
            // extent, each compared to six decimal places.
            Assert.Equal(2000, box.SizeX, 6);
            Assert.Equal(1000, box.SizeZ, 6);
        }

        [Fact]
        public void ADimensionEditChangesTheFramesWidth()
        {
            double before = 0, after = 0;
            // One row of two columns. The length filter below picks the 2000 mm frame width out of
            // the horizontal dimensions.
            Dictionary<Type, Action<Form>> dialogs = Grid(2000, 1000, 1, 2);
            dialogs[typeof(FwkEditor3D.Forms.Dimensions.GridDimensionForm)] = dialog =>
            {
                dialog.Controls.Find("tb_dimension", true).Single().Text = "2500";
                ((RadioButton)dialog.Controls.Find("btn_right", true).Single()).PerformClick();
            };
            RunEditor(BuildingTypeEnum.InfillGrid, dialogs, CreateGrid, mainForm =>
            {
                var wireframe = mainForm.Framework3D.Wireframe;
                before = wireframe.RootGroup.BoundingBoxRecursive.SizeX;
                // The frame's width dimension, as a click on it in the view hands it to the tool.
                global::Kernel.dotnet.SceneGraph.Dimension width = mainForm.GridDimensionTool.GridDimensionGroup.Children.OfType<global::Kernel.dotnet.SceneGraph.Dimension>()
                    .First(d => !d.IsVertical && !d.IsFictive && Math.Abs((d.End - d.Start).Length - 2000) < 1e-3);
                // The click opens GridDimensionForm, which the handler above answers with 2500.
                mainForm.GridDimensionTool.OnDimensionClicked(width, new System.Drawing.Point(10, 10), new System.Drawing.Rectangle(0, 0, 1000, 800));
                after = wireframe.RootGroup.BoundingBoxRecursive.SizeX;
            });

            Assert.Equal(2000, before, 6);
            Assert.Equal(2500, after, 6);
        }

        [Fact]
        public void AGridDialogWhoseWidthIsNoNumberPreviewsAndStaysOpenOnOk()
        {
            // -1 marks a count whose step never ran, and answers counts the calls of the dialog
            // handler.
            int edgesBefore = -1, edgesAfter = -1, answers = 0;
            string columns = null;
            Exception hover = null;
            var dialogs = new Dictionary<Type, Action<Form>>
            {
                [typeof(FwkEditor3D.Forms.CreateInfill)] = dialog =>
                {
                    // answers++ compares the old value, so only the first call fills in the
                    // dialog. The second call clicks Cancel, and any third call disposes the
                    // dialog.
                    if (answers++ > 0)
                    {
                        // Cancel, or end a dialog that Cancel no longer closes.
                        if (answers == 2)
                            ((Button)dialog.Controls.Find("buttonCancel", true).Single()).PerformClick();
                        else
                            dialog.Dispose();
                        return;
                    }
                    dialog.Controls.Find("textBoxWidth", true).Single().Text = "2000 mm";
                    try
                    {
                        // The pointer over the grid's cell of the second column and row.
                        Button cell = (Button)dialog.Controls.Find("btdiv7", true).Single();
                        // OnMouseEnter is protected, so it is invoked by reflection. An exception
                        // it throws arrives wrapped in TargetInvocationException and is kept
                        // unwrapped in hover.
                        typeof(Control).GetMethod("OnMouseEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cell, new object[] { EventArgs.Empty });
                    }
                    catch (TargetInvocationException ex)
                    {
                        hover = ex.InnerException;
                    }
                    // Read after the hover. The test expects "2", the column of the hovered cell.
                    columns = dialog.Controls.Find("textBoxColumn", true).Single().Text;
                    ((Button)dialog.Controls.Find("buttonOK", true).Single()).PerformClick();
                },
            };
            // Edges are counted before and after CreateGrid. Equal counts mean the OK with a
            // non-numeric width created no grid.
            RunEditor(BuildingTypeEnum.InfillGrid, dialogs,
                mainForm => edgesBefore = mainForm.Framework3D.Wireframe.AllEdges.Count(),
                CreateGrid,
                mainForm => edgesAfter = mainForm.Framework3D.Wireframe.AllEdges.Count());

            Assert.Null(hover);
            Assert.Equal("2", columns);
            // Two calls mean the OK left the dialog open until the next tick, and Cancel then
            // closed it before a third call could come.
            Assert.Equal(2, answers);
            Assert.Equal(edgesBefore, edgesAfter);
        }

        [Fact]
        public void AClickInTheViewLeavesNoRubberBandInTheScene()
        {
            int before = -1, after = -1;
            RunEditor(BuildingTypeEnum.InfillGrid, Grid(2000, 1000, 1, 1), CreateGrid, mainForm =>
            {
                before = mainForm.Scene.Root.Children.Count;
                // A left click at (5, 5) with no drag, sent as a press and a release to the select
                // tool on the 3D panel.
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
                mainForm.selectTool.OnMouseDown(mainForm.panel_3D1, click);
                mainForm.selectTool.OnMouseUp(mainForm.panel_3D1, click);
                after = mainForm.Scene.Root.Children.Count;
            });

            // Equal counts mean nothing the tool put under the scene root for the click is left
            // there.
            Assert.Equal(before, after);
        }

        /// <summary>The vertices, edges and infill types of the editor's framework, in a form that compares.</summary>
        private static string[] Model(MainForm mainForm)
        {
            var wireframe = mainForm.Framework3D.Wireframe;
            // Each kind is sorted on its own and the three are kept in vertex, edge, face order,
            // so two models compare equal whatever order the wireframe holds them in. Faces are
            // identified by infill type name and the centre of their box.
            return wireframe.Verts.Select(v => "v " + v.Coords).OrderBy(s => s)
                .Concat(wireframe.AllEdges.Select(e => "e " + e.StartVertex.Coords + " " + e.EndVertex.Coords).OrderBy(s => s))
                .Concat(wireframe.AllFaces.Cast<Framework3D.Geometry.HydroWireframeFace>().Select(face => "f " + face.InfillTypeName + " " + face.BoundingBox.Center).OrderBy(s => s))
                .ToArray();
        }

        [Fact]
        public void TheFrameworkTheEditorSavesToAFileLoadsBackEqual()
        {
            string[] saved = null, loaded = null;
            // CreateDirectory does nothing when the folder already exists from an earlier run.
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "FwkEditor3DTests");
            System.IO.Directory.CreateDirectory(folder);
            // The working folder belongs to the whole process, so it is put back in finally even
            // if the save throws.
            string current = Environment.CurrentDirectory;
            RunEditor(BuildingTypeEnum.InfillGrid, Grid(1500, 1200, 2, 2), CreateGrid, mainForm =>
            {
                saved = Model(mainForm);
                // The editor's save command writes to its working folder.
                Environment.CurrentDirectory = folder;
                try
                {
                    ((ButtonItem)typeof(MainForm).GetField("buttonItemSave2File", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mainForm)).RaiseClick();
                }
                finally
                {
                    Environment.CurrentDirectory = current;
                }
                // The wireframe is cleared first, so loaded holds only what the file brings back.
                mainForm.Framework3D.Wireframe.Clear();
                mainForm.Framework3D.LoadWireframeFromFile(System.IO.Path.Combine(folder, "XmlSaveFile.txt"));
                loaded = Model(mainForm);
            });

            // A 2 × 2 grid has 3 × 3 = 9 vertices, 6 horizontal plus 6 vertical edges = 12 edges,
            // and 4 faces.
            Assert.Equal(9 + 12 + 4, saved.Length);
            Assert.Equal(saved, loaded);
        }
    }
}
