/*
 * Declares small data types for the report generator form: event arguments for closing a tab and
 * switching tabs, enums for break type, open mode and data source, and two holders for the input
 * and output of a background execution step. The types only carry values and hold no logic.
 */
using System;
using System.Windows.Forms;

using Kernel.dotnet;
using Kernel.dotnet.ReportGenerator;
using System.Xml.Schema;
using System.Runtime.ExceptionServices;
using System.Security;
using static System.Windows.Forms.QueryContinueDragEventArgs;
using System.Windows.Automation.Text;
using System.Deployment.Internal;
using TXTextControl;

namespace Presentation.Winforms.ReportGenerator
{
    /// <summary>
    /// Carries one index with the event; it is set only by the constructor.
    /// </summary>
    public class CloseEventArgs : EventArgs
    {
        public int SelectedIndex { get; private set; }
        
        public CloseEventArgs(int selectedIndex)
        {
            SelectedIndex = selectedIndex;
        }
    }
	
	/// <summary>
	/// Carries the index before and after a switch; both are set only by the constructor.
	/// </summary>
	public class TabSwitchEventArgs : EventArgs
    {
		public int OldIndex { get; private set; }
		public int NewIndex { get; private set; }
		
        public TabSwitchEventArgs(int oldIndex, int newIndex)
        {
			OldIndex = oldIndex;
			NewIndex = newIndex;
        }
    }

    public partial class MainForm
    {
        public enum BreakType
        {
            NextLine,
            Column,
            Page,
            SectionNextPage,
            SectionContinuous
        }

        private enum eOpenMode
        {
            Nothing,
            EDIT,
            GENERATE,
            EXPORT
        }
                
        /// <summary>
        /// Bundles the document bytes, an error container and a refresh flag into a single object;
        /// the fields are public and can be changed after construction.
        /// </summary>
        private class BackgroundExecuteWorkerArguments
        {   
            public byte[] text;
            public M_Error errors;
            public bool refreshParameters;

            public BackgroundExecuteWorkerArguments(byte[] text, M_Error errors, bool refreshParameters)
            {
                this.text = text;
                this.errors = errors;
                this.refreshParameters = refreshParameters;
            }
        }

        /// <summary>
        /// Bundles the resulting document bytes with the error container.
        /// </summary>
        private class BackgroundExecuteWorkerResult
        {   
            public byte[] text;
            public M_Error errors;

            public BackgroundExecuteWorkerResult(byte[] text, Kernel.dotnet.M_Error errors)
            {   
				this.text = text;
                this.errors = errors;
            }
        }

        /// <summary>
        /// Distinguishes data given by a permanent data ID from data passed directly.
        /// </summary>
        public enum eSource
        {
            PermanentDataID,
            DirectData            
        }
    }
}
