/*
 * A process-wide logger whose single instance is created lazily by GetInstance. On creation it
 * reads a key/value text file from the Logs directory into per-category definitions and global
 * switches. Write looks up the definition for the given category and drops messages below its
 * severity. It sends the rest to debug output, to a per-category ".log" file, or to both, and
 * counts every routed entry so the debugger can stop at a configured count. The #define makes the
 * Debug.WriteLine calls in this file compile in whatever the build configuration.
 */
#define DEBUG

using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

namespace HLoggerManager
{
    public class LogCLR : IDisposable
    {
        private static LogCLR _instance = null;
        public bool UseATLTRACE;

        // PARAMETERS READED FROM TXT
        private string _logDirectory = "Logs";
        private string _logInformationFileName = "logInformation.txt";
        private string _extensionLogs = ".log";

        /// <summary>
        /// One entry per category, built by a ForCategory line. Its defaults are Severity LOW,
        /// FileName "log" plus the category text as written, and both outputs off until UseSTOUT or
        /// UseFile lines switch them on.
        /// </summary>
        private class LogDefinition
        {
            public eCategory Category;
            public bool UseSTDOUT;
            public bool UseFile;
            public eSeverity Severity;
            public string FileName;
        }
        private List<LogDefinition> _logDefinitions = new List<LogDefinition>();
        /// <summary>
        /// Static, so the count carries on across DeleteInstance and a new instance. It only counts
        /// entries that reach a definition with at least one output enabled.
        /// </summary>
        private static int _indice = 0; //Current indice of the current writed log
        private string _dateFormat = null; //If this is not a null format, the date will be printed on log.
        private bool _eraseFile = false; //If true, the logs will be erased at beginning.
        private bool _showBreakNb = false; //If true, the current indice will be printed on log.
        private bool _acceptATLTRACE;  //If true, this class will accept the ATLTRACE verify.

        public string SourceFile;
        public int SourceLine;

        /// <summary>
        /// The counter starts at 0 and only grows, so the default -1 never matches. BreakAt 0 stops
        /// on the very first counted entry.
        /// </summary>
        private int _breakAt = -1; //When >= 0, it will be the indice of the log for which the debugger KO the program!!!!

        public static LogCLR GetInstance()
        {
            if(_instance == null)
            {
                _instance = new LogCLR();
            }
            return _instance;
        }

        /// <summary>
        /// Clearing the field makes the next GetInstance build a new instance, which rereads the
        /// configuration and may erase the log files again.
        /// </summary>
        public static void DeleteInstance()
        {
            if(_instance != null)
            {
                _instance.Dispose();
            }
            _instance = null;
        }

        private LogCLR()
        {
            readConfigurationFile();
        }

        /// <summary>
        /// The message is a composite format string for args. Prefixes are added before formatting,
        /// and formatting is done separately for each output. Example: with ShowBreakNb on, counter
        /// 3 and message "x={0}" with args 5, debug output shows "[category] (N°3) x=5".
        /// </summary>
        public void Write(eCategory category, eSeverity severity, string message, params object[] args)
        {
            string strTempDate = "";

            LogDefinition tempDefinition = findDefinitionByCategory(category);
            // Categories with no definition, and severities below the threshold by the enum's
            // underlying order, are dropped and not counted.
            if (tempDefinition != null && severity >= tempDefinition.Severity) // Definition found!
            {
                
                if (_showBreakNb == true)
                    message = "(N°" + _indice + ") " + message;

                if (String.IsNullOrEmpty(_dateFormat) == false)
                {
                    // Cache to display on file
                    DateTime temp = DateTime.Now;
                    // The date is only prepended on the file path; the debug output never carries
                    // it.
                    strTempDate = "[" + temp.ToString(_dateFormat) + "]";
                }

                if (tempDefinition.UseSTDOUT == true)
                {
                    //Format the message with the provided args.
                    String outMessage = String.Format("[" + category.ToString()+"] " + message + "", args);
                    Debug.WriteLine(outMessage.Replace("\n", ""));
                }

                if (tempDefinition.UseFile == true && String.IsNullOrEmpty(tempDefinition.FileName) == false)
                {
                    // Write in file.
                    string path = Path.Combine(_logDirectory, tempDefinition.FileName + _extensionLogs);

                    // Without PrintDate, strTempDate is empty and each file line starts with a
                    // single space.
                    message = strTempDate + " " + message;
                    string finishMessage = "\n";
                    // Every "\n" in the format text is removed and one is appended, so each call
                    // writes one line. Newlines inside args survive, because formatting happens
                    // afterwards.
                    message = message.Replace(finishMessage, "") + finishMessage;

                    // AppendAllText creates the file when missing but not the Logs directory.
                    File.AppendAllText(path, String.Format(message, args));
                }

                // Increase counter and Verify if the debugger break at this log.
                if (tempDefinition.UseFile == true || tempDefinition.UseSTDOUT == true)
                {
                    if (_indice == _breakAt)
                        Debugger.Break();
                    _indice++;
                }


            }
        }

        /// <summary>
        /// Verify if this instance can accept the logs.
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public bool IsCategoryEnabled(eCategory category)
        {
            // Ignores severity. It only says whether any output is switched on for the category,
            // so callers can skip building costly messages.
            LogDefinition tempDefinition = findDefinitionByCategory(category);
            if (tempDefinition == null) return false;
            return tempDefinition.UseFile || tempDefinition.UseSTDOUT;
        }
     
        /// <summary>
        /// Nothing is read unless both the Logs directory and its information file exist; otherwise
        /// no definitions exist and every Write is dropped. Keys other than the global ones apply
        /// to the most recent ForCategory definition and are ignored before the first one. Example:
        /// "ForCategory C", "UseFile 1", "SeverityLevel LOW" gives Logs/logC.log. A repeated
        /// ForCategory reuses the existing definition, so later keys update it.
        /// </summary>
        private void readConfigurationFile()
        {
            LogDefinition createdLog = null;

            string[] tab;
            string v1,v2;
            string logDirectory = Path.Combine(_logDirectory, _logInformationFileName);


            if (Directory.Exists(_logDirectory) && File.Exists(logDirectory))
            {
                string[] lines = File.ReadAllLines(logDirectory);
                foreach (string line in lines)
                {
                    string strTemp = line.Trim();
                    if(!String.IsNullOrEmpty(strTemp) && strTemp[0] != '#' ) // Only if this is not a commentary
                    {
                        // Splits at the first space only, so a value such as a date format may
                        // itself contain spaces.
                        tab = strTemp.Split(" ".ToCharArray(), 2);
                        if (tab.Length == 2)
                        {
                            v1 = tab[0]; //Key of the line
                            v2 = tab[1]; //The value associated with the key.

                            try
                            {
                                if (v1 == "ForCategory")
                                {
                                    // Enum.Parse is case-sensitive here and also accepts numeric
                                    // text.
                                    eCategory val = (eCategory)Enum.Parse(typeof(eCategory), v2);
                                    LogDefinition temp = findDefinitionByCategory(val);
                                    //A new definition is created.
                                    if(temp == null)
                                    {
                                        temp = new LogDefinition();
                                        temp.Category = val;
                                        temp.Severity = eSeverity.LOW;
                                        temp.FileName = "log" + v2;
                                        _logDefinitions.Add(temp);
                                    }
                                    createdLog = temp;
                                }
                                else if(v1 == "AcceptATLTRACE")
                                {
                                    // Any nonzero integer means true. Text that is not an integer
                                    // throws, and the catch below skips that line only.
                                    _acceptATLTRACE = (int.Parse(v2) == 0) ? false : true;
                                }
                                else if(v1 == "EraseFile") // Erase logs files.
                                {
                                    _eraseFile = (int.Parse(v2) == 0) ? false : true;
                                }
                                else if(v1 == "PrintDate")
                                {
                                    _dateFormat = v2;
                                }
                                else if(v1 == "BreakAt")
                                {
                                    _breakAt = int.Parse(v2);
                                }
                                else if(v1 == "ShowBreakNb")
                                {
                                    _showBreakNb = (int.Parse(v2) == 0) ? false : true;
                                }
                                else if (createdLog != null)
                                {
                                    // The key is matched as spelled, "UseSTOUT".
                                    if (v1 == "UseSTOUT")
                                    {
                                        createdLog.UseSTDOUT = (int.Parse(v2) == 0) ? false : true;
                                    }
                                    else if(v1 == "UseFile")
                                    {
                                        createdLog.UseFile = (int.Parse(v2) == 0) ? false : true;
                                    }
                                    else if(v1 == "SeverityLevel")
                                    {
                                        createdLog.Severity = (eSeverity)Enum.Parse(typeof(eSeverity), v2);
                                    }
                                    else if(v1 == "FileName")
                                    {
                                        createdLog.FileName = v2;
                                    }
                                }
                            }
                            catch(Exception el)
                            {

                            }
                        }
                    }
                }

                // Erasing happens once, after the whole file is parsed, so where EraseFile appears
                // in the file does not matter.
                if (_eraseFile == true)
                {
                    eraseLogFiles();
                }
            }
        }
        /// <summary>
        /// Linear search returning the first match. ForCategory reuse keeps one definition per
        /// category.
        /// </summary>
        private LogDefinition findDefinitionByCategory(eCategory category)
        {
         	for(int i = 0 ; i < _logDefinitions.Count ; i++)
            {
                if (_logDefinitions[i].Category == category)
                    return _logDefinitions[i];
            }   
            return null;
        }
        
        /// <summary>
        /// Erase only the "*.log" files in the mentionned directory "Logs" for LogCLR.
        /// </summary>
        private void eraseLogFiles()
        {
            // Deletes every file with the log extension in the directory, including ones no
            // definition refers to.
            string[] files = Directory.GetFiles(_logDirectory, "*" + _extensionLogs);
            for (int i = 0; i < files.Length; i++)
            {
                File.Delete(files[i]);
            }
        }

        #region Dispose

        protected virtual void Dispose(bool disposing)
        {
            if (disposing) // Only when the programmer dispose!!
            {
                releaseResources();
            }
        }

        /// <summary>
        /// DeleteInstance calls this. Calling it directly does not clear the singleton field, so
        /// GetInstance keeps returning the same object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void releaseResources()
        {
        }

        #endregion Dispose
    }
}
