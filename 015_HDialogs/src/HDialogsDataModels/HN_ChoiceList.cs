/*
 * Holds a code together with an initially empty, growable list of choice items.
 */
using System.Collections.Generic;

namespace HDialogsDataModels
{
    public class HN_ChoiceList : IHN_ChoiceList
    {
        public HN_ChoiceList(string code)
        {
            Code = code;
            // Choices has only a getter, so callers fill this one list in place.
            Choices = new List<IHN_ChoiceItem>();
        }

        public string Code { get; }
        public List<IHN_ChoiceItem> Choices { get; }
    }
}
