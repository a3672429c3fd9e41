/*
 * Tests for the permission model, its file persistence and the controller that applies permissions
 * to a WinForms form. In the first test a permission is built in memory, stored in an
 * HPermissionRepository, saved and loaded again through PersistenceManager. The loaded control
 * permissions are then handed to HDialogPermissionController, whose HiddenControls and
 * DisabledControls lists are checked. Other tests expect LoadPermission to throw FileLoadException
 * for a file holding a serialized foreign type or plain text, check data-type lookups on the
 * repository, and check how the controller treats tab pages and checkboxes. Each test that writes
 * a file deletes it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using HPermissionManagement.Base;
using HPermissionManagement.EditDialogPermissions;
using HPermissionManagement.Persistence;
using Xunit;

namespace Velranex.Tests.PermissionManagement
{
    public class PermissionPersistenceTests
    {
        [Fact]
        public void ASavedAndReloadedPermissionHidesTheControlItNamesWhenTheControllerWalksAForm()
        {
            // The dialog permission is found again below by its name "Order" through
            // GetDialogPermission, not by the type-name string.
            var dialog = new HDialogPermission("Velranex.Dlg_WF_Order, Velranex", "Order");
            // The assertions below expect this entry, with its flags true then false, to place
            // btnOrder among the hidden controls and nothing among the disabled ones.
            dialog.ControlsPermission.Add(new HControlPermission("btnOrder", true, false));
            var repository = new HPermissionRepository();
            repository.Store(new HPermission { DialogPermissions = new List<HDialogPermission> { dialog } });
            // A GUID file name keeps test runs from sharing a file; SavePermission creates it, and
            // the finally block removes it even when an assertion fails.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".perm");
            try
            {
                // Roles is given an empty list to complete the persistence object; only the
                // repository is read back from the loaded copy.
                new PersistenceManager().SavePermission(new PersistenceObject { Repository = repository, Roles = new List<RolePersistence>() }, file);
                // A separate PersistenceManager does the load, so the assertions see only what
                // went through the file.
                PersistenceObject loaded = new PersistenceManager().LoadPermission(file);

                using (var form = new Form())
                {
                    var button = new Button { Name = "btnOrder" };
                    // The TextBox has no permission entry, so it must appear in neither list.
                    var box = new TextBox { Name = "tbCode" };
                    form.Controls.Add(button);
                    form.Controls.Add(box);
                    // The lists are read straight after construction, so the controller walks the
                    // form and applies the permissions inside its constructor.
                    var controller = new HDialogPermissionController(form, null, loaded.Repository.GetDialogPermission("Order").ControlsPermission);

                    Assert.Equal(new[] { "btnOrder" }, controller.HiddenControls.Select(c => c.Key));
                    // A hidden control is marked with a Tomato back colour, which the test checks
                    // as the visible sign of the hidden state.
                    Assert.Equal(Color.Tomato, button.BackColor);
                    Assert.Empty(controller.DisabledControls);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ABackupNamingAForeignTypeIsRefused()
        {
            // GetTempFileName creates an empty file, which File.Create then overwrites.
            string file = Path.GetTempFileName();
            try
            {
                // The file holds a valid BinaryFormatter stream whose root object is a FileInfo
                // rather than a permission object; LoadPermission is expected to reject it with
                // FileLoadException.
                using (var stream = File.Create(file))
                    new BinaryFormatter().Serialize(stream, new FileInfo(file));

                Assert.Throws<FileLoadException>(() => new PersistenceManager().LoadPermission(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ATypeBlockedForTheRoleIsNeitherShownNorEditedWhileNoSuperUserIsNamed()
        {
            var repository = new HPermissionRepository();
            // One data-type permission for id 12; the repository is queried with the id as the
            // string "12".
            repository.Store(new HPermission { DataTypePermissions = new List<HDataTypePermission> { new HDataTypePermission(12, true, true, "Orders") } });

            Assert.False(repository.CanTypeBeShown("12"));
            Assert.False(repository.CanTypeBeEdit("12"));
            // Type 13 has no entry and is expected to be shown.
            Assert.True(repository.CanTypeBeShown("13"));
        }

        [Fact]
        public void ATabPageIsListedOnceWhenTheControllerWalksAForm()
        {
            using (var form = new Form())
            {
                var tabs = new TabControl();
                // In WinForms a TabPage is both a child control of its TabControl and an item of
                // TabPages, so the walk could meet it twice; the assertion expects its key exactly
                // once.
                tabs.TabPages.Add(new TabPage { Name = "tpPrices" });
                form.Controls.Add(tabs);
                var controller = new HDialogPermissionController(form, null, new List<HControlPermission> { new HControlPermission("tpPrices", true, false) });

                Assert.Equal(new[] { "tpPrices" }, controller.HiddenControls.Select(c => c.Key));
            }
        }

        [Fact]
        public void ACheckBoxSetWhileItsPermissionIsEditedKeepsItsState()
        {
            using (var form = new Form())
            {
                var box = new CheckBox { Name = "cbActive" };
                form.Controls.Add(box);
                // No permission list is passed and the controller is not kept; only the effect of
                // its constructor on the checkbox is tested.
                new HDialogPermissionController(form, null, null);

                // Checked is set after the controller has attached to the form.
                box.Checked = true;

                // The box keeps its former unchecked state, so the controller undoes the change.
                Assert.False(box.Checked);
            }
        }

        [Fact]
        public void ALoadThatFindsNoPermissionBackupFailsWithAFileLoadError()
        {
            string file = Path.GetTempFileName();
            try
            {
                // Plain text instead of a serialized backup must fail with the same
                // FileLoadException as a foreign type.
                File.WriteAllText(file, "not a backup");
                Assert.Throws<FileLoadException>(() => new PersistenceManager().LoadPermission(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
