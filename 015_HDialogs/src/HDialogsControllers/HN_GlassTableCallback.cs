using System;
using System.Linq;
using System.Windows.Forms;
using HDialogsDataModels;

namespace HDialogsControllers
{
    /// <summary>
    /// The glass table's requests to the program: the help on a choice table lists its entries; the
    /// colour id picker belongs to the native database browser, which is not part of these files,
    /// so it leaves the id as it is.
    /// </summary>
    public class HN_GlassTableCallback : IHN_GlassTableCallback
    {
        private readonly IHN_GlassTableInitialData _initialData;

        public HN_GlassTableCallback(IHN_GlassTableInitialData initialData)
        {
            _initialData = initialData;
        }

        public void ShowHelpDialog(string choiceTableCode, IntPtr owner)
        {
            var list = _initialData.GetChoiceListByCode(choiceTableCode, true);
            var text = string.Join(Environment.NewLine, list.Choices.Select(c => c.Description + "\t" + c.Value));
            MessageBox.Show(Control.FromHandle(owner), text, choiceTableCode);
        }

        public void OpenColorIdPicker(IHN_DbIdModel colorId, IntPtr owner)
        {
        }
    }
}
