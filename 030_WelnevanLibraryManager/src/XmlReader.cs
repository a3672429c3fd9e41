/*
 * Loads one XML file into an XmlDocument at construction and then reads parts of it into
 * collections that the caller passes by ref. It reads header versions, product information,
 * styles, library groups, libraries, custom template libraries, profiles and resource elements.
 * Positions matter: the header and resources nodes are taken as the first and second children of
 * the document's second top-level node. Most readers catch any exception and set the caller's
 * collection to null, so callers must test for null afterwards; ReadResourcesXml also throws.
 * Style reading falls back to LibraryStyle.CreateDefault when no Style node is found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using Welnevan.Utils;
using Microsoft.Win32;

namespace Welnevan.LibraryManager
{
    class XmlReader
    {
        private XmlNode headerNode;
        private XmlNode resourcesNode;
        /// <summary>
        /// Holds all information of the Libraries.xml file
        /// </summary>
        private XmlDocument mXmlDocument = new XmlDocument();

        /// <summary>
        /// Load throws on a missing or malformed file; nothing is caught here, so construction
        /// fails.
        /// </summary>
        internal XmlReader(string pPath)
        {
            mXmlDocument.Load(pPath);
            // Save root node with header information
            headerNode = mXmlDocument.FirstChild.NextSibling.ChildNodes[0];
            // The root element is taken to be the document's second top-level node, for example
            // after an XML declaration. Header and resources are picked by position, not by name.
            resourcesNode = mXmlDocument.FirstChild.NextSibling.ChildNodes[1];
        }
        
        /// <summary>
        /// Reads a single attribute of the given xml node
        /// </summary>
        private string TryReadXmlNodeWithOneAttribute(string pXmlNodeName, string pAttributeName)
        {
			// The XPath is passed through unchanged. A missing node or attribute causes a
			// NullReferenceException, which becomes an empty string.
			try
			{
                return mXmlDocument.SelectSingleNode(String.Format("{0}", pXmlNodeName)).Attributes[String.Format("{0}", pAttributeName)].Value;
			}
			catch
			{
                return String.Empty;
			}
        }

        /// <summary>
        /// The path starts with the root element's name. Because it is evaluated on the document
        /// node, that first segment selects the root.
        /// </summary>
        private string ReadVersion(string pNodeName, string pAttribute)
        {
            // Path: Library_Definitions/Header/$pNodeName$
            string mPath = String.Format(headerNode.ParentNode.Name + "/" + headerNode.Name + "/{0}", pNodeName);
            string mVersion;
            try
            {
                // A missing node or attribute throws; the catch turns this into an empty version
                // string.
                mVersion = mXmlDocument.SelectSingleNode(mPath).Attributes[String.Format("{0}", pAttribute)].Value;
            }
            catch
            {
                mVersion = String.Empty;
            }
            return mVersion;
        }

        /// <summary>
        /// Read header information about the product and application information
        /// </summary>       
        private string ReadProductInformation(string pNodeName, string pAttribute1, string pAttribute2, out string pApplicationInfo)
        {
            // Path: Library_Definitions/Header/$pNodeName$
            const int n = 0;
            // Takes the same header node as the constructor's headerNode field, found again by
            // position.
            XmlNode h = mXmlDocument.FirstChild.NextSibling.ChildNodes[n];
            string mPath = String.Format(h.ParentNode.Name + "/" + h.Name + "/{0}", pNodeName);            
            string mManufacturorInfo;
            try
            {
                XmlNode node = mXmlDocument.SelectSingleNode(mPath);
                // Both attributes are read in one try block. If the second is missing, both
                // outputs become empty, including a manufacturer value that was already read.
                mManufacturorInfo = node.Attributes[String.Format("{0}", pAttribute1)].Value;
                pApplicationInfo = node.Attributes[String.Format("{0}", pAttribute2)].Value;
            }
            catch
            {
                mManufacturorInfo = String.Empty;
                pApplicationInfo = String.Empty;
            }
            return mManufacturorInfo;
        }

        /// <summary>
        /// Read head of the xml file which contains address and header information
        /// </summary>    
        internal void ReadHeader(ref Dictionary<string, string> pHeader)
        {
            //read generation information
            pHeader.Add(Constants.RENVIREN_VERSION, ReadVersion(Constants.RENVIREN_VERSION, "version"));
            // ReadHeader adds five fixed keys with Dictionary.Add, so the dictionary passed in
            // must not already hold any of them, or ArgumentException is thrown. Missing values
            // are stored as empty strings.
            pHeader.Add(Constants.APPLICATION_VERSION, ReadVersion(Constants.APPLICATION_VERSION, "version"));
            pHeader.Add(Constants.CONTENT_VERSION, ReadVersion(Constants.CONTENT_VERSION, "version"));

            //read product information
            string mAppInfo;
            // The manufacturer and the application info both come from attributes of the single
            // Product_Information node.
            string mManufInfo = ReadProductInformation(Constants.PRODUCT_INFO, "manufacturer", "Application", out mAppInfo);       
            pHeader.Add(Constants.MANUFACTURER_INFO, mManufInfo);
            pHeader.Add(Constants.APPLICATION_INFO, mAppInfo);
        }

        internal void ReadLibraryStyles(ref Hashtable pLibraryStyleTable)
        {
            //read styles
            foreach (XmlNode node in mXmlDocument.FirstChild.NextSibling.ChildNodes[1] .ChildNodes)
            {
                // Iterates the second child of the root (the resources node) and considers only
                // children named Style.
                if (node.Name == "Style")
                {
                    // These values stay in effect when a Style has no Background or Border child:
                    // empty colours, the same translucent selection colour as CreateDefault, and a
                    // red border selection colour.
                    Color bgcolor = Color.Empty;
                    Color bgSelectColor = Color.FromArgb(0x40, 0x00, 0x4E, 0x98);
                    string borderWidth = "";
                    Color borderColor = Color.Empty;
                    Color borderSelectedColor = Color.Red;
                    List<LibraryStyle.LibraryStyleView> views = new List<LibraryStyle.LibraryStyleView>();

                    string displayName = "";
                    int spacing = 5;
                    int[] iconsize = new int[2];
                    View type;

                    // ID and DefaultView are required. A missing one throws
                    // NullReferenceException, which nothing here catches, so the whole style read
                    // aborts.
                    string id = node.Attributes["ID"].Value.ToString();
                    string defaultView = node.Attributes["DefaultView"].Value.ToString();
                    foreach (XmlNode n in node.ChildNodes) 
                    {
                        switch (n.Name)
                        {
                            case "Background":
                                string bgColor = n.Attributes["Color"].Value.ToString();
                                bgcolor = GetColor(bgColor);
                                string backgroundSelectColor = n.Attributes["SelectionColor"].Value.ToString();
                                // SelectionColor carries an alpha prefix, "A,R,G,B", which
                                // GetTransparentColor parses; Color is plain "R,G,B".
                                bgSelectColor = GetTransparentColor(backgroundSelectColor);
                                break;
                            case "Border":
                                borderWidth = n.Attributes["Width"].Value.ToString();
                                string bColor = n.Attributes["Color"].Value.ToString();
                                borderColor = GetColor(bColor);
                                string borderSelecColor = n.Attributes["SelectionColor"].Value.ToString();
                                borderSelectedColor = GetColor(borderSelecColor);
                                break;
                            case "Views":
                                foreach (XmlNode viewNode in n.ChildNodes)
                                {
                                    // displayName, spacing and iconsize are declared outside this
                                    // loop. A view node with no children therefore reuses the
                                    // spacing and icon size of the previous view.
                                    displayName = viewNode.Attributes["DisplayName"].Value.ToString();
                                    string t = viewNode.Attributes["Type"].Value.ToString();
                                    switch (t)
                                    {
                                        case "LargeIcon":
                                            type = View.LargeIcon;
                                            break;
                                        case "Details":
                                            type = View.Details;
                                            break;
                                        case "List":
                                            type = View.List;
                                            break;
                                        case "Tile":
                                            type = View.Tile;
                                            break;
                                        default:
                                            // Any type name other than the four listed ends the
                                            // style read with an exception that is not caught
                                            // here.
                                            throw new Exception("Invalid view");
                                    }
                                    // Each child must have a Spacing attribute, and its first
                                    // child must have x and y attributes. With several children,
                                    // the last one's values win.
                                    foreach (XmlNode viewNodes in viewNode)
                                    {
                                        try            
                                        {
                                            spacing = Convert.ToInt32(viewNodes.Attributes["Spacing"].Value.ToString());
											// Negative spacing is clamped to 0.
											if (spacing < 0)
												spacing = 0;
                                            XmlNode iconSizeNode = viewNodes.ChildNodes[0];
                                            iconsize[0] = Convert.ToInt32(iconSizeNode.Attributes["x"].Value.ToString());
                                            iconsize[1] = Convert.ToInt32(iconSizeNode.Attributes["y"].Value.ToString());
                                        }
                                        catch (FormatException)
                                        {
                                            // Only non-numeric text reaches this fallback. A
                                            // missing attribute or an out-of-range number throws
                                            // and leaves the method. If spacing parsed but x did
                                            // not, spacing is still reset to 0 here.
                                            spacing = 0;
                                            iconsize[0] = 64;
                                            iconsize[1] = 64;
                                        }                                   
                                    }
                                    // The constructor receives the icon sizes as ints, so later
                                    // writes to the shared iconsize array do not change views
                                    // already added.
                                    views.Add(new LibraryStyle.LibraryStyleView (displayName,
                                                                                    spacing,
                                                                                    iconsize[0],
                                                                                    iconsize[1],
                                                                                    type));
                                }
                                break;
                        }
                    }

                    LibraryStyle s = new LibraryStyle(id,
                        defaultView,
                        bgcolor,
                        bgSelectColor,
                        borderWidth,
                        borderColor,
                        borderSelectedColor,
                        views);

                    // The first style with a given ID wins, and later duplicates are dropped. The
                    // table key is the raw attribute, so an empty ID is stored under "" while the
                    // style's own Id stays null.
                    if (!pLibraryStyleTable.ContainsKey(id))
                        pLibraryStyleTable.Add(id, s);
                }
            }

            //create defaultStyles if no styles are defined
            if (pLibraryStyleTable.Count == 0)
            {
                // Added under DefaultId only when no Style node produced an entry.
                LibraryStyle defaultStyle = LibraryStyle.CreateDefault();
                pLibraryStyleTable.Add(defaultStyle.Id, defaultStyle);
            }
        }

        //read librarygroups from xml file 
        internal void ReadLibraryGroups(string pNodePath, ref Hashtable pLibraryGroups)
        {
            // ReadLibraryGroups maps each child's ID to its Icon string, keeping the first
            // occurrence of each ID. If the path selects nothing, the table is left as it was.
            try
            {
                XmlNode node = mXmlDocument.SelectSingleNode(String.Format("{0}", pNodePath));
                string id;
                string iconPath;
                if (node != null)
                {
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        // A child without ID or Icon, or a non-element child with no attribute
                        // collection, throws here and ends in the catch below.
                        id = childNode.Attributes["ID"].Value;
                        iconPath = childNode.Attributes["Icon"].Value;
                        if(!pLibraryGroups.ContainsKey(id))
                            pLibraryGroups.Add(id, iconPath);
                        
                    }
                }
            }
            catch
            {
                // Only the caller's reference is set to null; entries already added stay in the
                // original Hashtable object.
                pLibraryGroups = null;
            }
        }

        internal void ReadLibraries(ref IDictionary pLibrariesWithElementIDs, Hashtable pLibraryGroups)
        {
            //read libraries from xml file
            try
            {
                // Uses an absolute path, so this reader needs a root element named
                // Library_Definitions.
                XmlNodeList nodelist = mXmlDocument.SelectNodes("Library_Definitions/Libraries/Library");
                foreach (XmlNode node in nodelist)
                {
                    string displayName;
                    string styleID;
                    List<string> list = new List<string>();

                    // Each missing attribute becomes an empty string. The library key below falls
                    // back to DisplayName when ID is empty.
                    string id = (node.Attributes["ID"] != null) ? node.Attributes["ID"].Value : string.Empty;

                    displayName = (node.Attributes["DisplayName"] != null) ? node.Attributes["DisplayName"].Value : string.Empty;

                    string category = (node.Attributes["Group"] != null) ? node.Attributes["Group"].Value : string.Empty;

                    string type = (node.Attributes["Type"] != null) ? node.Attributes["Type"].Value : string.Empty;

                    string iconPath = (node.Attributes["Resources"] != null) ? node.Attributes["Resources"].Value : string.Empty;
                    styleID = (node.Attributes["StyleID"] != null) ? node.Attributes["StyleID"].Value : string.Empty;
                    string frameSeries = (node.Attributes["FrameSeries"] != null) ? node.Attributes["FrameSeries"].Value : string.Empty;

                    foreach (XmlNode n in node.ChildNodes)
                    {
                        // Every child of a Library must have an ID attribute; otherwise the whole
                        // result becomes null.
                        list.Add(n.Attributes["ID"].Value);
                    }
                    Library l;
                    // The FrameSeries attribute chooses the constructor overload that takes the
                    // extra series argument. The group value is converted with "as", so an unknown
                    // group or a table value of another type gives a null category.
                    if (string.IsNullOrEmpty(frameSeries))
                        l = new Library(!string.IsNullOrEmpty(id)?id:displayName, displayName, type, iconPath, pLibraryGroups.ContainsKey(category) ? pLibraryGroups[category] as LibraryCategory : null, styleID);
                    else
                        l = new Library(!string.IsNullOrEmpty(id) ? id : displayName, displayName, type, iconPath, pLibraryGroups.ContainsKey(category) ? pLibraryGroups[category] as LibraryCategory : null, styleID, frameSeries);
                    // Any exception, including one from Add, is caught below and replaces the
                    // caller's dictionary reference with null.
                    pLibrariesWithElementIDs.Add(l, list);
                                      
                }
            }
            catch
            {
                pLibrariesWithElementIDs = null;
            }
        }

        internal void ReadCustom2DTemplateLibraries(ref Hashtable pLibrariesWithElementIDs)
        {
            //read libraries from xml file
            try
            {
                // This path needs a root element named Libraries, so it reads a different file
                // layout from ReadLibraries.
                XmlNodeList nodelist = mXmlDocument.SelectNodes("Libraries/Library");
                List<string> list;

                foreach (XmlNode node in nodelist)
                {
					// Attribute names here are displayName and fileName, unlike the DisplayName
					// and Resources names used in ReadLibraries.
					string id = XmlHelper.GetAttribute(node, "ID");
					string displayName = XmlHelper.GetAttribute(node, "displayName");
					string iconPath = XmlHelper.GetAttribute(node, "fileName");

					list = new List<string>();

                    foreach (XmlNode n in node.ChildNodes)
                    {
                        list.Add(n.Attributes["ID"].Value);
                    }
					// Custom libraries always get type "Template", no category and an empty style
					// ID, and are flagged with IsCustom.
					Library l = new Library(!string.IsNullOrEmpty(id) ? id : displayName, displayName, "Template", iconPath, null, string.Empty);
					l.IsCustom = true;
					pLibrariesWithElementIDs.Add(l, list);
                }
            }
            catch
            {
                // Entries added before a failure stay in the original table; only the caller's
                // reference becomes null.
                pLibrariesWithElementIDs = null;
            }
        }

        internal void ReadElementsFromProfileXml(string pNodePath, ref Hashtable pProfiles)
        {
            // Each node selected by pNodePath is read as four nested levels: series nodes (ID),
            // grouping nodes, element nodes (ID, DisplayName, Icon) and component nodes (ID, x,
            // y).
            string series;
            List<LibraryElement.LibraryElementNode> elementIDs;

            string id;
            string displayName;
            string icon;

            int posX;
            int posY;

            //read elements from all seriesElements
            try
            {
				foreach (XmlNode node in mXmlDocument.SelectNodes(String.Format("{0}", pNodePath)))
                {
                    foreach (XmlNode seriesNode in node.ChildNodes)
                    {
                        series = seriesNode.Attributes["ID"].Value;
                        foreach (XmlNode seriesNodes in seriesNode.ChildNodes)
                        {
                            foreach (XmlNode elementNode in seriesNodes.ChildNodes)
                            {
                                id = elementNode.Attributes["ID"].Value;
                                displayName = elementNode.Attributes["DisplayName"].Value;
                                icon = elementNode.Attributes["Icon"].Value;
                                elementIDs = new List<LibraryElement.LibraryElementNode>();

                                foreach (XmlNode elementNodes in elementNode.ChildNodes)
                                {
                                    string componentId = elementNodes.Attributes["ID"].Value;
                                    // TryParse leaves 0 on non-numeric text, so such coordinates
                                    // become 0 rather than failing. A missing x or y attribute
                                    // still throws.
                                    int.TryParse(elementNodes.Attributes["x"].Value, out posX);
                                    int.TryParse(elementNodes.Attributes["y"].Value, out posY);                                    
                                    elementIDs.Add(new LibraryElement.LibraryElementNode(componentId, posX, posY));
                                }
                                Profile profile = new Profile(series, 
                                    id,
                                    displayName,
                                    icon,
                                    elementIDs);
                                
                                // Hashtable.Add throws on an element ID repeated anywhere across
                                // series, which leads to the catch below and a null table.
                                pProfiles.Add(id, profile);
                            }
                        }

                    }

                }

            }
            catch
            {
                pProfiles = null;
            }
        }

        internal void ReadResourcesXml(ref Hashtable pLibraryElements)
        {
            // Same node as the resourcesNode field, found again by position.
            XmlNode xmlNodeResources = mXmlDocument.FirstChild.NextSibling.ChildNodes[1];
            
            // Path: Library_Definitions/Resources/*
            //read from xmlnode "ressources" all libraryelements
            try
            {
                foreach (XmlNode ElementGroup in xmlNodeResources .ChildNodes)
                {
                    // A group with attributes is treated as a series, with one more level between
                    // the group and its elements. A group without attributes holds elements
                    // directly and has no series.
                    if (ElementGroup.Attributes.Count > 0)
                    {
                        // A group that has attributes but no ID throws here, which ends in the
                        // catch below.
                        string mSeriesID = ElementGroup.Attributes["ID"].Value;
                        
                        foreach (XmlNode SeriesSubNode in ElementGroup.ChildNodes)
                        {                            
                            foreach (XmlNode ElementSubNode in SeriesSubNode.ChildNodes)
                            {                                 
                                ReadLibraryElement(ElementSubNode, ref pLibraryElements, mSeriesID);
                            }
                        }
                    }
                    else
                    {
                        foreach (XmlNode ElementSubNode in ElementGroup.ChildNodes)
                        {
                            ReadLibraryElement(ElementSubNode, ref pLibraryElements, null);
                        }
                    }                    
                }
            }
            catch (Exception)
            {
                // Unlike the other readers, this one both sets the table to null and throws a new
                // XmlException; the original exception is not passed on.
                pLibraryElements = null;
                throw new XmlException();
            }
        }

        /// <summary>
        /// ID, DisplayName and Icon are required on every element node. The node itself is handed
        /// to the constructor for further reading.
        /// </summary>
        private void ReadLibraryElement(XmlNode pElementNode, ref Hashtable pLibraryElements, string pSeriesID)
        {           
            string ID = pElementNode.Attributes["ID"].Value;
            string displayName = pElementNode.Attributes["DisplayName"].Value; ;
            string iconPath = pElementNode.Attributes["Icon"].Value;

            LibraryElement element = null;
            // With no series ID the element is a plain LibraryElement; otherwise it becomes a
            // Profile that carries the series.
            if(string.IsNullOrEmpty(pSeriesID))
                element = new LibraryElement(ID, displayName, iconPath, pElementNode);
            else
                element = new Profile(pSeriesID, ID, displayName, iconPath, pElementNode);

            // A later element with the same ID replaces the earlier one. This is the reverse of
            // styles and groups, where the first one is kept.
            if (pLibraryElements.ContainsKey(ID))
                pLibraryElements.Remove(ID);

            pLibraryElements.Add(ID, element);            
        }

        /// <summary>
        /// Parses "R,G,B". For "10,20,30": param is "10,20", r is "10", g is the text after param's
        /// last comma, "20", and b is "30". Empty input, text without commas, non-numbers and
        /// components outside 0–255 all give Color.Empty.
        /// </summary>
        private Color GetColor(string pColor)
        {
            if (!string.IsNullOrEmpty(pColor))
                try
                {
                    // Example: "0,0,0"
                    // Seria "R,G,B"
                    string param = pColor.Substring(0, pColor.LastIndexOf(","));
                    // pColor.IndexOf gives the same position in param, because param is a prefix
                    // of pColor.
                    int r = Convert.ToInt32(param.Substring(0, pColor.IndexOf(",")));
                    int g = Convert.ToInt32(param.Substring(param.LastIndexOf(",") + 1));
                    int b = Convert.ToInt32(pColor.Substring(pColor.LastIndexOf(",")+1));
                    return Color.FromArgb(r, g, b);
                }
                catch { return Color.Empty; }
            else
                return Color.Empty;
        }

        /// <summary>
        /// Splits "A,R,G,B" at the first comma. For "128,10,20,30": the alpha is 128 and "10,20,30"
        /// goes to GetColor. There is no try here, so null input, text without a comma, a
        /// non-numeric alpha or an alpha outside 0–255 throws out of ReadLibraryStyles.
        /// </summary>
        private Color GetTransparentColor(string pColor)
        {
            string param = pColor.Substring(0, pColor.IndexOf(","));
            string rgbCoda = pColor.Substring(pColor.IndexOf(",") + 1, pColor.Length - pColor.IndexOf(",") - 1);
            // If the RGB part cannot be parsed, GetColor returns Color.Empty, whose components are
            // all 0, so the result keeps the alpha with black.
            return Color.FromArgb(Convert.ToInt32(param), GetColor(rgbCoda));
        }
    }
}
