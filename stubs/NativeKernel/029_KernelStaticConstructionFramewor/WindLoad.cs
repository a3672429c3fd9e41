// Native-kernel stand-in (not the project's code): the wind-load result reader of the native
// wind-load module that 029 reads the results and settings text with. It reads the
// "KEY:value$" sections that the wind-load control writes (MODE, WIDTH, HEIGHT, DEPTH); the
// zone results the native module works out are not made here, so there are none.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace WindLoad
{
    internal enum E_ELEVATION_NAME
    {
        E_FRONT_ELEVATION,
        E_RIGHT_ELEVATION,
        E_REAR_ELEVATION,
        E_LEFT_ELEVATION
    }

    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct H_WindLoadResultSerializer
    {
        public byte Manual;
        public int Size;
        public uint PanNumber;
        public double Width;
        public double Height;
        public double Depth;

        internal static H_WindLoadResultSerializer* New(string text)
        {
            H_WindLoadResultSerializer* serializer = NativeHeap.New<H_WindLoadResultSerializer>();
            foreach (string section in (text ?? "").Split('$'))
            {
                string[] parts = section.Split(':');
                if (parts.Length != 2)
                    continue;
                double value;
                double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
                switch (parts[0])
                {
                    case "MODE": serializer->Manual = (byte)(parts[1] == "MANUAL" ? 1 : 0); break;
                    case "WIDTH": serializer->Width = value; break;
                    case "HEIGHT": serializer->Height = value; break;
                    case "DEPTH": serializer->Depth = value; break;
                }
            }
            return serializer;
        }

        internal static void Delete(H_WindLoadResultSerializer* serializer)
        {
            NativeHeap.Free(serializer);
        }

        /// <summary>The manual wind load of the pan (none are read here).</summary>
        public double this[int pan]
        {
            get { return 0.0; }
        }

        /// <summary>The zone results (load, Cpe, Cpi) of the elevation: the module's, none here.</summary>
        internal List<double[]> GetZoneResults(E_ELEVATION_NAME elevation)
        {
            return new List<double[]>();
        }

        /// <summary>The snow load entered by hand (none is read here).</summary>
        internal double GetManualSnowLoad()
        {
            return 0.0;
        }

        /// <summary>The snow loads on the roof: the module's, none here.</summary>
        internal List<double> GetSnowLoads()
        {
            return new List<double>();
        }

        public static explicit operator bool(H_WindLoadResultSerializer serializer)
        {
            return serializer.Manual != 0;
        }
    }
}
