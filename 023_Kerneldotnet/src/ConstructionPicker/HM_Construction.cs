/*
 * Picker element of type Construction, built by passing its three strings and
 * eElementType.Construction to the HM_PickerElement base.
 */
using System;
using Welnevan.Generator.ObjectModel;
using Welnevan.Generator.ObjectModel.BaseModels;

namespace Kernel.dotnet.ConstructionPicker
{   
    public class HM_Construction : HM_PickerElement
    {
        public HM_Construction(String d, String i, String lm)
            : base(d, i, lm, eElementType.Construction)
        {
        }
    }
}
