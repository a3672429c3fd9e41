/*
 * Holds a machine file format's name, numeric id and fixed-job-item-style flag, all set by the
 * constructor and replaceable through setters without validation.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet.Machine
{
    public class HN_MachineFileFormat
    {
        string _fileFormatName;
        bool _hasFixedJobItemStyle;
        int _fileFormatId;

        /// <summary>
        /// MarshalAs U1 makes interop marshaling pass the flag as one byte instead of the default
        /// four-byte BOOL.
        /// </summary>
        public HN_MachineFileFormat(string fileFormatName, int fileFormatId, [MarshalAs(UnmanagedType.U1)] bool hasFixedJobItemStyle)
        {
            _fileFormatName = fileFormatName;
            _hasFixedJobItemStyle = hasFixedJobItemStyle;
            _fileFormatId = fileFormatId;
        }

        public string FileFormatName
        {
            get { return _fileFormatName; }
            set { _fileFormatName = value; }
        }

        public bool HasFixedJobItemStyle
        {
            // The getter's return value and the setter's parameter use the same one-byte
            // marshaling.
            [return: MarshalAs(UnmanagedType.U1)]get { return _hasFixedJobItemStyle; }
            [param: MarshalAs(UnmanagedType.U1)]set { _hasFixedJobItemStyle = value; }
        }

        public int FileFormatId
        {
            get { return _fileFormatId; }
            set { _fileFormatId = value; }
        }
    }
}
