/*
 * Bit flags that describe a data tool's kind and when it runs; they combine with bitwise OR, and
 * Undefined is 0.
 */
using System;

namespace Welnevan.ProductModeling.DataTools
{
    [Flags]
    public enum DataToolTraits
    {
        Undefined               = 0,
        
        General                 = 1<<0,

        Validator               = 1<<1,

        Manipulator             = 1<<2,

        RunOnProductBuilderStartup    = 1<<3,

        RunOnCI                 = 1<<4,

        NeedsARG                = 1<<5,
       

        RunOnSave               = 1<<6,

        HiddenFromGUI           = 1<<7,

        XmlOnly                 = 1<<8,

        
        /// <summary>
        /// Validator (2) plus RunOnCI (16) gives 18. OnSaveValidators below is 2 + 64 = 66.
        /// </summary>
        CIValidators            = Validator   | RunOnCI,

        OnSaveValidators        = Validator   | RunOnSave,
 
        

    }
}
