using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RennoTix
{
    /// <summary>
    /// Series names come from Velranex.ini in the folder above this assembly, section REVIT_SERIES.
    /// NOSERIES gives the count and SERIES1..SERIESn give the names. Deserialization skips the
    /// constructor and takes the list from the payload.
    /// </summary>
    [DataContractAttribute]
    public class DRAVATROSeries
    {
        [DataMemberAttribute]
        public List<string> seriesList;
        
        public DRAVATROSeries()
        {
            seriesList = new List<string>();
            // A missing NOSERIES yields one entry and a missing SERIESi yields "???". A
            // non-numeric NOSERIES throws FormatException.
            for (int i = 1;  i <= NoSeries(); i++)
            {
                seriesList.Add(Series(i));
            }

        }

        private string VelranexIniFile()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(DRAVATROSeries).Assembly.Location), @"..\Velranex.ini");
            return path;
        }

        private int NoSeries()
        {
            return Convert.ToInt32(IniFile.GetIniFileString(VelranexIniFile(), "REVIT_SERIES", "NOSERIES", "1"));
        }

        private string Series(int i)
        {
            return IniFile.GetIniFileString(VelranexIniFile(), "REVIT_SERIES", String.Format("SERIES{0}", i), "???");
        }
    }
}
