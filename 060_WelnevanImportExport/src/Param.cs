/*
 * Describes a parameter whose name and type are fixed at construction. SId and Semantic are set
 * afterwards and stay null until then.
 */
using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    public class Param
    {
        public Param(string pName, string pType)
        {
            Name = pName;
            Type = pType;
        }

        public string Name { get; }

        public string Type { get; }

        public string SId { get; set; }

        public string Semantic { get; set; }
    }
}
