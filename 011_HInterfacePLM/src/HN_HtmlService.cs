/*
 * Downloads an HTML page of article data, parses its table rows with HtmlAgilityPack into a
 * DataTable, renames header columns by series and brand, and reports failures in message boxes
 * while returning null. WordWrapEx breaks text into width-limited lines joined by a marker string.
 * H_WebClient is the WebClient used for the download; it puts its own Timeout on each request it
 * creates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using Process = System.Diagnostics.Process;
using HtmlAgilityPack;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;
using System.Net;

namespace H_InterfacePLM
{
    public class HN_HtmlService
    {
        /// <summary>
        /// The private constructor stops instances from being made, so the class is used only
        /// through its static methods.
        /// </summary>
        private HN_HtmlService()
        {

        }

        /// <summary>
        /// Picks the series URL when sSeries is non-empty and the default URL otherwise. The header
        /// row and data rows come from the page's table rows. It returns the filled table, or null
        /// after a message box when there is no data or anything throws.
        /// </summary>
        public static DataTable GetArticlesInfoFromPLM(string sSeries, int BrandNr, string seriesNumberUrl, string defaultUrl)
        {
            try
            {
                Encoding encode = Encoding.UTF8;
                DataTable dtArticles = null;
                H_WebClient client = new H_WebClient();
                client.Encoding = encode;
                string url = "";
                // Index of the header row among the selected rows; data rows start right after it.
                int headerRows = 0;
                int arrayNR = 0;
                // Column index of the "nummer" column in brand mode, used to trim values in that
                // column.
                int positionOfDescription = 0;
                // Suffix counter that makes each replacement "not_used_ID" name distinct, since
                // DataTable column names must be unique.
                int countDescription = 0;
                bool articleInSeries = false;
                bool articleInBrandCollection = false;

                // A null sSeries throws here, and the general catch turns that into a message box
                // and a null result.
                if (sSeries.Length > 0)
                {
                    if (string.IsNullOrEmpty(seriesNumberUrl) || string.IsNullOrWhiteSpace(seriesNumberUrl))
                    {
                        throw new ArgumentException("The URL to get information WITH the series number is missing, please check the Velranex.ini file!");
                    }
                    // With a series, the header is the fifth selected row (index 4) and data
                    // starts at index 5; without one, the header is the first row.
                    headerRows = 4;
                    articleInSeries = true;

                    // Brand renaming only happens in series mode with a positive BrandNr.
                    if (BrandNr > 0)
                    {
                        articleInBrandCollection = true;
                    }
                    // The series text is appended straight after the configured URL, followed by a
                    // fixed query suffix in which "%21" is a percent-encoded "!".
                    url = seriesNumberUrl + sSeries + "&sort=&submit=GO%21";
                }
                else
                {
                    if (string.IsNullOrEmpty(defaultUrl) || string.IsNullOrWhiteSpace(defaultUrl))
                    {
                        throw new ArgumentException("The URL to get information WITHOUT the series number is missing, please check the Velranex.ini file!");
                    }
                    url = defaultUrl;
                }

                    // Going through H_WebClient makes the request use its Timeout.
                    Stream streamWeb = client.OpenRead(url);
                    StreamReader reader = new StreamReader(streamWeb, encode);
                    string content = reader.ReadToEnd();
                    // Overwrites output.html in the temp folder with the raw page on every call.
                    File.WriteAllText(Path.Combine(Path.GetTempPath(), "output.html"), content);
                    streamWeb.Close();
                    reader.Close();
                    HtmlDocument doc = new HtmlDocument();
                    doc.LoadHtml(content);

                    // Selects tr elements that are direct children of any table, across all tables
                    // in document order, so headerRows counts across tables.
                    HtmlNodeCollection rows = doc.DocumentNode.SelectNodes("//table/tr");

                    // True only when at least one row exists beyond the header row.
                    if (rows.Skip(headerRows + 1).Select(tr => tr.Elements("td")).Count() > 0)
                    {
                        dtArticles = new DataTable("Articles");
                        var headerCells = rows[headerRows].Elements("td").Select(td => td.InnerText.Trim());

                        foreach (var headerCell in headerCells)
                        {
                            string columnName = headerCell.ToUpper();

                            if (articleInSeries)
                            {
                                // Drops everything up to and including the first space, e.g. "1
                                // DESCRIPTION" becomes "DESCRIPTION". With no space, IndexOf is
                                // -1, so Remove(0, 0) leaves the name unchanged.
                                int countColumnName = columnName.IndexOf(' ');
                                if (columnName.Length > countColumnName + 1)
                                {
                                    columnName = columnName.Remove(0, countColumnName + 1);
                                }
                            }

                            if (articleInBrandCollection)
                            {
                                //Replace the wrong column name with 'not_used'
                                columnName = columnName.Replace("ITEM", "not_used_ID" + countDescription++);
                                columnName = columnName.Replace("ARTIKELNUMMER", "not_used_ID");

                                // BrandNr chooses which of the three *_BID columns becomes
                                // "nummer", and the other two become unused names. The default
                                // case handles them the same way as case 1.
                                switch (BrandNr)
                                {
                                    case 1:
                                        columnName = columnName.Replace("WICONA_BID", "nummer");
                                        columnName = columnName.Replace("TECHNAL_BID", "not_used_ID" + countDescription++);
                                        columnName = columnName.Replace("DOMAL_BID", "not_used_ID" + countDescription++);
                                        // Records the index only on an exact match, so
                                        // positionOfDescription stays 0 if no column becomes
                                        // "nummer".
                                        if (columnName == "nummer")
                                        {
                                            positionOfDescription = arrayNR;
                                        }
                                        break;
                                    case 18:
                                        columnName = columnName.Replace("WICONA_BID", "not_used_ID" + countDescription++);
                                        columnName = columnName.Replace("TECHNAL_BID", "nummer");
                                        columnName = columnName.Replace("DOMAL_BID", "not_used_ID" + countDescription++);
                                        if (columnName == "nummer")
                                        {
                                            positionOfDescription = arrayNR;
                                        }
                                        break;
                                    case 12:
                                        columnName = columnName.Replace("WICONA_BID", "not_used_ID" + countDescription++);
                                        columnName = columnName.Replace("TECHNAL_BID", "not_used_ID" + countDescription++);
                                        columnName = columnName.Replace("DOMAL_BID", "nummer");
                                        if (columnName == "nummer")
                                        {
                                            positionOfDescription = arrayNR;
                                        }
                                        break;
                                    default:
                                        columnName = columnName.Replace("WICONA_BID", "nummer");
                                        columnName = columnName.Replace("TECHNAL_BID", "not_used_ID" + countDescription++);
                                        columnName = columnName.Replace("DOMAL_BID", "not_used_ID" + countDescription++);
                                        if (columnName == "nummer")
                                        {
                                            positionOfDescription = arrayNR;
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                // Outside brand mode, both item-number headers become "nummer".
                                columnName = columnName.Replace("ITEM", "nummer");
                                columnName = columnName.Replace("ARTIKELNUMMER", "nummer");
                            }
                            // These uppercase matches work because every header was uppercased
                            // above. They apply in every mode and leave the lowercase "nummer"
                            // untouched.
                            columnName = columnName.Replace("DESCRIPTION", "Description");
                            columnName = columnName.Replace("MULTIMEDIA", "Multimedia");
                            columnName = columnName.Replace("DOCUMENTATION", "Documentation");
                            columnName = columnName.Replace("TECHNICAL", "Short");
                            columnName = columnName.Replace("LN1", "ITA");

                            // Adding a name that already exists throws, which ends in the general
                            // catch.
                            dtArticles.Columns.Add(columnName);
                            arrayNR++;
                        }

                        // Each data row becomes a string array of trimmed cell texts with "&nbsp;"
                        // removed. The array form lets the cells be rewritten in place before
                        // being added.
                        var dataRows = rows.Skip(headerRows + 1).Select(tr => tr.Elements("td").Select(td => td.InnerText.Replace("&nbsp;", "").Trim()).ToArray());

                        foreach (var dataRow in dataRows)
                        {
                            for (int i = 0; i < dataRow.Length; i++)
                            {
                                String columnValue = dataRow[i];
                                columnValue = columnValue.Replace("\n", " ");
                                // Only one pass is made, so four spaces become two rather than
                                // one.
                                columnValue = columnValue.Replace("  ", " ");
                                // Each pair of double quotes becomes a form feed followed by a
                                // newline.
                                columnValue = columnValue.Replace("\"\"", "\f" + "\n");
                                if (articleInBrandCollection)
                                {
                                    // In brand mode, the "nummer" cell loses its first character
                                    // when it is longer than one, e.g. "X123" becomes "123".
                                    if ((i == positionOfDescription) && (columnValue.Length > 1))
                                    {
                                        columnValue = columnValue.Remove(0, 1);
                                    }
                                }

                                dataRow[i] = columnValue;
                            }
                            // The string array is passed as the row's values in column order.
                            dtArticles.Rows.Add(dataRow);
                        }
                        return dtArticles;
                    }
                    else
                    {
                        MessageBox.Show("No data found!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return null;
                    }
                }
            catch (ArgumentException e)
            {
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Splits on single spaces and fills lines up to iWidth characters, then trims each line
        /// and joins the lines with "&lt;&lt;&lt;&gt;&gt;&gt;". Empty input returns "".
        /// </summary>
        public static string WordWrapEx(string sContent, int iWidth)
        {
            string newLine = "";
            List<string> lines = new List<string>();
            string[] arrSplit = sContent.Split(' ');

            for (int i = 0; i < arrSplit.Length; i++)
            {
                string temp = "";
                if (newLine == "")
                    temp = arrSplit[i];
                else
                    temp = newLine + " " + arrSplit[i];
                
                if (temp.Length > iWidth)
                {
                    // When a word of three characters or fewer would overflow a line of two or
                    // more words, the previous word is moved down with it. Since newLine holds a
                    // space, i is at least 1 here. With width 9 and "aa bbbb de", the first line
                    // becomes "aa" and the result is "aa<<<>>>bbbb de".
                    if ((arrSplit[i].Length <= 3) && newLine.Contains(" "))
                    {
                        i--;
                        // After i--, arrSplit[i] is the previous word, which is cut from the end
                        // of newLine. The trailing space left behind is removed later by Trim.
                        newLine = newLine.Substring(0, (newLine.Length - arrSplit[i].Length));
                        newLine += " ";
                    }
                    
                        lines.Add(newLine);
                        newLine = "";

                 }
                

                // After a step back, this starts the new line with the previous word, and the
                // short word is handled again on the next pass.
                if (newLine == "")
                    newLine += arrSplit[i];
                else
                    newLine = newLine + " " + arrSplit[i];
                // The last line is added only at the final index, because a step back always moves
                // i below it.
                if (i == (arrSplit.Length - 1))
                    lines.Add(newLine);
            }
            
            string result = "";
            for (int i = 0; i < lines.Count; i++)
            {
                var value = lines[i]; //Get remove trailing and leading whitespace character
                string temp = value.Trim();
                // The marker separates lines and never follows the last one.
                if (i < (lines.Count - 1))
                    result = result + temp + "<<<>>>";
                else
                    result = result + temp;

            }

            return result;
        }
    }

    /// <summary>
    /// Overrides request creation so the Timeout applies to every request.
    /// </summary>
    class H_WebClient : WebClient
    {
        public int Timeout { get; set; }

        /// <summary>
        /// The default passes 600000000 to the main constructor, and WebRequest.Timeout reads it as
        /// milliseconds.
        /// </summary>
        public H_WebClient()
            : this(600000000)
        {
        }

        public H_WebClient(int timeout)
        {
            this.Timeout = timeout;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var result = base.GetWebRequest(address);
            // The base may return null, so the timeout is set only on a real request.
            if (result != null)
            {
                result.Timeout = this.Timeout;
            }
            return result;
        }
    }

}
