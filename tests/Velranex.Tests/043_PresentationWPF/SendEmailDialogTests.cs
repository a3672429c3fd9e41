using System.Collections;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using Xunit;

namespace Velranex.Tests.PresentationWPF
{
    /// <summary>
    /// The e-mail dialog as compiled into 043 (WPF does not run here, so its compiled XAML is read).
    /// </summary>
    public class SendEmailDialogTests
    {
        // Loaded for reflection only: 017's serializer scans the assemblies loaded to run, and
        // cannot load the WPF types of this one.
        private static readonly string Folder = Path.GetDirectoryName(typeof(SendEmailDialogTests).Assembly.Location);
        private static readonly System.Reflection.Assembly Wpf = LoadForReflection("Presentation.WPF");

        private static System.Reflection.Assembly LoadForReflection(string name)
        {
            System.AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += (s, e) =>
            {
                string local = Path.Combine(Folder, new System.Reflection.AssemblyName(e.Name).Name + ".dll");
                return File.Exists(local) ? System.Reflection.Assembly.ReflectionOnlyLoadFrom(local) : System.Reflection.Assembly.ReflectionOnlyLoad(e.Name);
            };
            return System.Reflection.Assembly.ReflectionOnlyLoadFrom(Path.Combine(Folder, name + ".dll"));
        }

        /// <summary>The dialog's compiled XAML, its texts readable as Latin-1.</summary>
        private static string CompiledDialog()
        {
            using (var reader = new ResourceReader(Wpf.GetManifestResourceStream("Presentation.WPF.g.resources")))
            {
                var entry = reader.Cast<DictionaryEntry>().Single(e => (string)e.Key == "src/email/view/dlg_wpf_sendemail.baml");
                using (var bytes = new MemoryStream())
                {
                    ((Stream)entry.Value).CopyTo(bytes);
                    return Encoding.GetEncoding("ISO-8859-1").GetString(bytes.ToArray());
                }
            }
        }

        [Fact]
        public void TheFieldsAndTheSendButtonAreBoundToTheViewModel()
        {
            string dialog = CompiledDialog();
            System.Type viewModel = Wpf.GetType("Presentation.WPF.Email.ViewModel.SendEmailVM", true);
            // Each control binds the property within its own element, up to the next named one.
            var bindings = new[]
            {
                new[] { "txtBoTo", "ToAddresses", "txtBoxCC" },
                new[] { "txtBoxTitle", "Title", "txtBoxbody" },
                new[] { "txtBoxbody", "Body", "lvAttachment" },
                new[] { "btnSendEmail", "SendEmailCommand", null },
                new[] { "btnSendEmail", "EmailMessage", null },
            };
            foreach (string[] binding in bindings)
            {
                int start = dialog.IndexOf(binding[0]);
                int end = binding[2] == null ? dialog.Length : dialog.IndexOf(binding[2], start);
                Assert.True(dialog.IndexOf(binding[1], start, end - start) > 0, binding[0] + " binds " + binding[1]);
                Assert.NotNull(viewModel.GetProperty(binding[1]));
            }
            Assert.Contains("System.Windows.Input.ICommand", viewModel.GetProperty("SendEmailCommand").PropertyType.GetInterfaces().Select(i => i.FullName));
        }
    }
}
