/*
 * Drives the covering-plane division editor on the front of a placed block. The manager and dialog
 * are built as the 3-D editor builds them, the dialog is shown when the manager reports Revoked,
 * and mouse and key events are raised on the manager's drawing control. The tests check that a
 * committed division splits the front and undoes as one step, that one Ctrl+Z in a later
 * definition undoes one step, that confirming the complex definition window flags the plane, and
 * that the multi-segment tool keeps its distance mode. Define runs each definition inside the
 * modal dialog's loop by means of a timer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Presentation.Winforms.Framework.Tools;
using RenviRen.App;
using RenviRen.Structure.GridManager;
using Velranex.Tests.ParametricBlocksTests;
using Velranex.Tests.RenviRenApp;
using Welnevan.GridManager.Tools.ExtendedGridManagerTools;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Wireframe;
using Xunit;
using Transition = Presentation.Winforms.Framework.Tools.HydroExtendedDivisionManager.StateTransitionType;

namespace Velranex.Tests.PresentationWinformsFrameworkTools
{
    public class HydroDivisionEditorTests : BlockModelTests
    {
        /// <summary>
        /// The engine is installed only when none is set, and it stays in place after the test.
        /// </summary>
        public HydroDivisionEditorTests()
        {
            // The dialogs translate their texts through the engine the program installs.
            if (Presentation.Winforms.Translation.Translation.syrotecTranslationInterface == null)
                Presentation.Winforms.Translation.Translation.syrotecTranslationInterface = new Presentation.Winforms.Translation.Translation();
        }

        /// <summary>
        /// The block's front: the plane at y = -3000, from x = -2000 to 2000.
        /// </summary>
        private static CoveringPlane Front(ShownRenviRen shown)
        {
            // Expects exactly one structure group and one vertical plane whose box is flat at y =
            // -3000, compared exactly. Single fails if the front is split across several planes.
            return shown.App.Structure.StructureGroups.Single().CoveringPlanes
                .Single(cp => cp.IsVertical && cp.BoundingBox.Min.y == -3000 && cp.BoundingBox.Max.y == -3000);
        }

        [Fact]
        public void ADivisionDefinedInTheEditorDialogAndCommittedDividesTheCoveringPlane()
        {
            using (var shown = new ShownRenviRen())
            {
                shown.PlaceBlock();
                var front = Front(shown);
                // A freshly placed block's front is one face before any division.
                Assert.Single(front.Faces);

                // The host's part, as the 3-D editor's face division sets it up: the manager, its
                // dialog, the dialog shown once the plane selection is revoked (the 3-D editor
                // shows it modally; here it is shown and driven from the test).
                var watcher = new DivisionResourceWatcher(shown.App.ViewContext);
                var configuration = new ExtendedGridManagerConfiguration(ViewConfiguration.Default, watcher, 0);
                var manager = new HydroExtendedDivisionManager(shown.App.CommandStack, shown.App.ViewContext,
                    new DivisionResourceValidator(watcher.ResourcePrototypes), configuration) { ShowToolTips = false };
                var dialog = new HydroExtendedDivisionEditorDialog { Manager = manager };
                var changed = new List<Transition>();
                // BeginInvoke posts Show to the form's message queue, so the dialog opens after
                // the state change has finished rather than inside the StateChanging handler. The
                // DoEvents below runs it.
                manager.StateChanging += (m, t) => { if (t == Transition.Revoked) shown.Form.BeginInvoke(new System.Action(dialog.Show)); };
                // Only StateChanged transitions are recorded, to check their order at the end.
                manager.StateChanged += (m, t) => changed.Add(t);
                // The manager is entered on the structure and given the front before the
                // definition begins.
                manager.Enter(shown.App.Structure);
                manager.SelectedCoveringPlanes = new List<CoveringPlane> { front };
                try
                {
                    manager.BeginComplexDivisionDefinition();
                    // DoEvents runs the posted Show, so the dialog's controls exist before they
                    // are searched.
                    Application.DoEvents();
                    Assert.Equal(HydroExtendedDivisionManager.State.ComplexDivisionDefinition, manager.CurrentState);

                    // The partial mullion tool of the dialog's panel, clicked in the middle of the
                    // unfolded front.
                    ((RadioButton)dialog.Controls.Find("rbVerSegment", true).Single()).Checked = true;
                    var box = manager.GridPolygonGroup.Polygons.Single().ContourPolygon.BoundingBox;
                    // The centre of the single unfolded polygon's bounding box, mapped from model
                    // coordinates to device pixels.
                    Vect2 middle = manager.GdiControl.Device.TransformToDevice.HomogeneTransform((box.Min + box.Max) / 2);
                    // The events are raised by name on the drawing control: two moves, then a
                    // press and a release at the same pixel.
                    ShownRenviRen.Raise(manager.GdiControl, middle.x, middle.y, MouseButtons.None, "OnMouseMove", "OnMouseMove");
                    ShownRenviRen.Raise(manager.GdiControl, middle.x, middle.y, MouseButtons.Left, "OnMouseDown", "OnMouseUp");
                    ((Button)dialog.Controls.Find("bt_ok", true).Single()).PerformClick();
                }
                finally
                {
                    // The modeless dialog is closed in finally, so a failed assertion does not
                    // leave it open.
                    dialog.Close();
                }

                // Revoked, which the StateChanging handler sees, is not among the StateChanged
                // transitions recorded here.
                Assert.Equal(new[] { Transition.Entering, Transition.BeginComplexDefinition, Transition.SaveComplexDefinition, Transition.Committed }, changed.ToArray());
                // Panes are sorted by their left edge. The front, from -2000 to 2000, must be cut
                // within 20 of x = 0, where the click fell.
                var panes = Front(shown).Faces.Select(f => f.BoundingBox).OrderBy(b => b.Min.x).ToArray();
                Assert.Equal(2, panes.Length);
                Assert.Equal(-2000, panes[0].Min.x, 6);
                Assert.Equal(2000, panes[1].Max.x, 6);
                Assert.InRange(panes[0].Max.x, -20, 20);

                // One step on the application's stack: undone, the front is whole again.
                shown.App.CommandStack.Undo();
                // Undo is called on the application's command stack, not the manager's division
                // stack, and it brings back a single face.
                Assert.Single(Front(shown).Faces);
            }
        }

        /// <summary>
        /// The division editor as the 3-D editor runs it: one manager and one dialog for the
        /// front, the dialog shown modally on each Revoked; each definition is driven by its action
        /// once the dialog has begun it, and the dialog is then closed, which cancels it.
        /// </summary>
        private static void Define(ShownRenviRen shown, System.Action<HydroExtendedDivisionManager, HydroExtendedDivisionEditorDialog>[] definitions)
        {
            var watcher = new DivisionResourceWatcher(shown.App.ViewContext);
            var configuration = new ExtendedGridManagerConfiguration(ViewConfiguration.Default, watcher, 0);
            var manager = new HydroExtendedDivisionManager(shown.App.CommandStack, shown.App.ViewContext,
                new DivisionResourceValidator(watcher.ResourcePrototypes), configuration) { ShowToolTips = false };
            var dialog = new HydroExtendedDivisionEditorDialog { Manager = manager };
            // ShowDialog is posted so that it runs its own modal loop after the state change. Each
            // Revoked opens the same dialog again for the next definition.
            manager.StateChanging += (m, t) => { if (t == Transition.Revoked) shown.Form.BeginInvoke(new System.Action(() => dialog.ShowDialog())); };
            manager.Enter(shown.App.Structure);
            manager.SelectedCoveringPlanes = new List<CoveringPlane> { Front(shown) };
            try
            {
                foreach (var definition in definitions)
                {
                    // Timer ticks are delivered inside ShowDialog's modal loop, so the definition
                    // runs while the dialog is up.
                    var timer = new Timer { Interval = 50 };
                    int ticks = 0;
                    System.Exception failure = null;
                    timer.Tick += (s, e) =>
                    {
                        // Waits for ComplexDivisionDefinition, but gives up after 100 ticks of 50
                        // ms, about 5 s, and lets the assert below report the wrong state.
                        if (manager.CurrentState != HydroExtendedDivisionManager.State.ComplexDivisionDefinition && ++ticks < 100) return;
                        // Stopped first, so a slow definition does not get a second tick.
                        timer.Stop();
                        try
                        {
                            Assert.Equal(HydroExtendedDivisionManager.State.ComplexDivisionDefinition, manager.CurrentState);
                            definition(manager, dialog);
                        }
                        catch (System.Exception exception)
                        {
                            // The exception is kept instead of escaping the tick handler, and is
                            // rethrown once the modal loop has ended.
                            failure = exception;
                        }
                        // The dialog is closed on every path, a failure included, so that
                        // ShowDialog returns.
                        dialog.Close();
                    };
                    timer.Start();
                    // The definition leads to Revoked and the posted ShowDialog. DoEvents runs it,
                    // and the modal loop returns only after the tick closes the dialog.
                    manager.BeginComplexDivisionDefinition();
                    Application.DoEvents();
                    timer.Dispose();
                    if (failure != null)
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
                    // After each cancelled definition the manager is back in plane selection,
                    // ready for the next one.
                    Assert.Equal(HydroExtendedDivisionManager.State.SelectingCP, manager.CurrentState);
                }
            }
            finally
            {
                // One dialog serves every definition and is disposed once at the end.
                dialog.Dispose();
            }
        }

        /// <summary>
        /// A left click of the division editor at a fraction of the unfolded front's width, half
        /// way up.
        /// </summary>
        private static void ClickAt(HydroExtendedDivisionManager manager, double fraction)
        {
            // The union of every polygon's box, so the fraction still spans the whole front after
            // earlier clicks may have split it.
            var box = global::Welnevan.Math.Geometry.AABB2.Union(manager.GridPolygonGroup.Polygons.Select(p => p.ContourPolygon.BoundingBox));
            // A fraction of 1/3 puts the point a third of the box's width from its left edge, half
            // way up, and the result is then mapped to device pixels.
            Vect2 point = manager.GdiControl.Device.TransformToDevice.HomogeneTransform(new Vect2(box.Min.x + fraction * (box.Max.x - box.Min.x), (box.Min.y + box.Max.y) / 2));
            ShownRenviRen.Raise(manager.GdiControl, point.x, point.y, MouseButtons.None, "OnMouseMove", "OnMouseMove");
            ShownRenviRen.Raise(manager.GdiControl, point.x, point.y, MouseButtons.Left, "OnMouseDown", "OnMouseUp");
        }

        [Fact]
        public void OneCtrlZInASecondDefinitionInTheSameEditorUndoesOneStep()
        {
            using (var shown = new ShownRenviRen())
            {
                shown.PlaceBlock();
                int undone = 0;
                Define(shown, new System.Action<HydroExtendedDivisionManager, HydroExtendedDivisionEditorDialog>[]
                {
                    // A first definition, closed unchanged.
                    (manager, dialog) => { },
                    // The second: two partial mullions, then Ctrl+Z once.
                    (manager, dialog) =>
                    {
                        // Counts only UndoSameAsNoEffect triggers. The handler is added inside the
                        // second definition, so the first one adds nothing to the count.
                        manager.DivisionsCommandStackChanged += (stack, trigger, commands) =>
                        {
                            if (trigger == global::Welnevan.Commands.CommandStack.StateChangeTrigger.UndoSameAsNoEffect) undone++;
                        };
                        ((RadioButton)dialog.Controls.Find("rbVerSegment", true).Single()).Checked = true;
                        ClickAt(manager, 1.0 / 3);
                        // Two steps go on the division stack, so a single undo must count once and
                        // not empty the stack.
                        ClickAt(manager, 2.0 / 3);
                        Assert.True(manager.DivisionsCommandStack.CanUndo);
                        // OnKeyDown is protected on Control, so it is called by reflection to feed
                        // Ctrl+Z straight to the drawing control, whatever has the focus.
                        typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            .Invoke(manager.GdiControl, new object[] { new KeyEventArgs(Keys.Control | Keys.Z) });
                    },
                });
                // Checked after Define returns: exactly one undo for the one keystroke.
                Assert.Equal(1, undone);
            }
        }

        [Fact]
        public void ConfirmingTheComplexDefinitionWindowMarksTheSelectedPlaneManuallyModified()
        {
            using (var shown = new ShownRenviRen())
            {
                shown.PlaceBlock();
                var front = Front(shown);
                // The host's part: the manager's selection tool in the 3-D view, the front picked there.
                var manager = new DivisionsManager(shown.App.ViewContext, shown.App.Structure, shown.App.Scene, shown.App.CommandStack);
                // The skeleton is built for the front's group before the selection tool picks from
                // the view.
                manager.UpdateWireframeSkeleton(front.Group);
                shown.App.GraphicsControl.UserTool = manager.CoveringPlaneSelectionTool;
                // The eye sits straight in front of the front, at the height of the click.
                shown.LookAt(new Vect3F(0, -3000, 1100), new Vect3F(0, -12000, 1100));
                shown.Click(new Vect3F(0, -3000, 1100));
                Assert.Equal(new[] { front }, manager.CoveringPlaneSelectionTool.SelectedCoveringPlanes);

                // The window, confirmed unchanged with Done; the pointer is kept off it, where its
                // dimension tool would take a move that it does not handle.
                Cursor.Position = new System.Drawing.Point(1279, 1023);
                // The popup window is run through UserDialogs.Answer, which is given the action
                // for the GridManagerDialog that opens, and that action clicks Done.
                Assert.Empty(UserDialogs.Answer(manager.PopupComplexDefinitionWindow,
                    dialog: window => ((Button)Assert.IsType<GridManagerDialog>(window).Controls.Find("btnDone", true).Single()).PerformClick()));

                // The flag lives in the plane's Data dictionary, and it must be both present and
                // true.
                Assert.True(front.Data.TryGetValue(Presentation.Winforms.Framework.Tools.GridManager.CoveringPlaneFlags.ManuallyModified, out object modified) && (bool)modified);
            }
        }

        [Fact]
        public void TheMultiToolKeepsTheDistanceChosenBeforeTheRadialTool()
        {
            using (var shown = new ShownRenviRen())
            {
                shown.PlaceBlock();
                Define(shown, new System.Action<HydroExtendedDivisionManager, HydroExtendedDivisionEditorDialog>[]
                {
                    (manager, dialog) =>
                    {
                        System.Func<string, RadioButton> button = name => (RadioButton)dialog.Controls.Find(name, true).Single();
                        // Distance placement is chosen on the multi tool before switching to the
                        // radial tool.
                        button("rbVerMulti").Checked = true;
                        button("rbMulDist").Checked = true;
                        // The radial tool places by count only; back on the multi tool, the distance holds again.
                        button("rbRadial").Checked = true;
                        button("rbVerMulti").Checked = true;
                        Assert.True(button("rbMulDist").Checked);
                        // The editor panel is the data provider the multi-segment tool reads, so
                        // its placement type is checked as well as the radio button and the
                        // visible distance box.
                        var panel = (XMultiSegmentToolBase.IMultisegmentDataProvider)dialog.Controls.Find("divisionEditorPanel", true).Single();
                        Assert.Equal(XMultiSegmentToolBase.MultisegmentPlacementType.Distance, panel.MultisegmentPlacementType);
                        Assert.True(dialog.Controls.Find("tbDistance", true).Single().Visible);
                    },
                });
            }
        }
    }
}
