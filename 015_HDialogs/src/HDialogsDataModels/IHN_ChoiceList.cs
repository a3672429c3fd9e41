/*
 * A code together with its list of choice items.
 */
using System.Collections.Generic;

namespace HDialogsDataModels
{
    public interface IHN_ChoiceList
    {
        string Code { get; }
        List<IHN_ChoiceItem> Choices { get; }
    }
}
