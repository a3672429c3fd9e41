/*
 * Library element that also records the ID of the series it belongs to. XmlReader builds one from
 * positioned component nodes when it reads profile XML, or from the raw element node when a
 * resource group carries an ID. Both constructors store the series and hand every other argument
 * to the base class.
 */
using System.Collections.Generic;
using System.Xml;

namespace Welnevan.LibraryManager
{
    class Profile : LibraryElement
    {
        private string mSeries;

        internal string Series { get { return mSeries; } set { mSeries = value; } }

        internal Profile(string pSeries,
            string pId, 
            string pDisplayName,
            string pIcon, 
            IEnumerable<LibraryElementNode> pNodes) 
                :base(pId, pDisplayName,pIcon, pNodes)
        {
            mSeries = pSeries;
        }
        internal Profile(string pSeries, 
            string pId, 
            string pDisplayName,
            string pIcon, 
            XmlNode pElementNode) 
                : base(pId, pDisplayName, pIcon, pElementNode)
        {
            mSeries = pSeries;
        }
    }
}
