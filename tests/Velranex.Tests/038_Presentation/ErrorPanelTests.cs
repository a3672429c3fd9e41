/*
 * Checks the ErrorPanel against an M_Error list. Duplicates are removed, a warning is added by
 * hand, and the grid lists one row per error in order. The object combo filters the rows and
 * raises OnErrorSelected for the first row shown, and the errors checkbox hides errors so that
 * only the warning remains. Find searches all child controls by name and demands exactly one
 * match; Rows reads the message of the Error bound to each grid row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Kernel.dotnet;
using Presentation.Winforms;
using Xunit;

namespace Velranex.Tests.Presentation038
{
    public class ErrorPanelTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static List<string> Rows(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => ((Error)r.DataBoundItem).Message).ToList();
        }

        [Fact]
        public void ListsTheErrorsOfAnErrorListOnceAndFiltersThemByObjectAndSeverity()
        {
            var list = new M_Error();
            list.AppendError(1, "edge 1 has no type");
            list.AppendError(1, "edge 1 has no type");
            list.AppendError(2, "edge 2 is too short");
            // The two identical entries for object 1 become one, so the list holds 2.
            list.RemoveDuplicateError();
            List<Error> errors = list.GetErrors();
            // The check at 520 still expects 2 in the M_Error, so adding to this list leaves that
            // count alone.
            errors.Add(new Error(ErrorType.WARNING, new ObjectId(2), "edge 2 is almost vertical"));

            using (var form = new Form())
            {
                var panel = new ErrorPanel { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                form.Show();
                var grid = Find<DataGridView>(panel, "gv_errors");
                var objects = Find<ComboBox>(panel, "cb_selected");
                var selected = new List<Error>();
                panel.OnErrorSelected += (s, e) => selected.Add(e.Error);

                panel.Errors = errors;
                panel.Objects = new List<Tuple<string, ObjectId, int>>
                {
                    Tuple.Create("Edge 1", new ObjectId(1), 0),
                    Tuple.Create("Edge 2", new ObjectId(2), 0),
                    Tuple.Create("Edge 3", new ObjectId(3), 0),
                };

                Assert.Equal(new[] { "edge 1 has no type", "edge 2 is too short", "edge 2 is almost vertical" }, Rows(grid));
                // All objects, then only the objects that have errors.
                Assert.Equal(3, objects.Items.Count);

                selected.Clear();
                // Index 0 stands for all objects and index 1 for Edge 1, so index 2 is Edge 2.
                objects.SelectedIndex = 2;
                Assert.Equal(new[] { "edge 2 is too short", "edge 2 is almost vertical" }, Rows(grid));
                // Choosing an object selects its first error, and the selection event fires once
                // for it.
                Assert.Equal("edge 2 is too short", selected.Single().Message);

                // Unchecking cb_errors hides rows of severity error, which leaves only the warning
                // for Edge 2.
                Find<CheckBox>(panel, "cb_errors").Checked = false;
                Assert.Equal(new[] { "edge 2 is almost vertical" }, Rows(grid));
                Assert.Equal(2, list.Count);
            }
        }
    }
}
