// Replacement for the DXF library's hatch patterns: a pattern of lines (angle, base point, offset, dashes),
// the store of known patterns (with the standard SOLID, ANSI31 and ZIGZAG), and the .pat file reader.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using WW.Cad.Model;
using WW.Cad.IO;
using WW.Math;

namespace WW.Cad.Model
{
    public class DxfPattern
    {
        public class Line
        {
            /// <summary>Angle in radians.</summary>
            public double Angle { get; set; }
            public Point2D BasePoint { get; set; }

            /// <summary>The offset between parallel lines, in the line's own frame (along, across).</summary>
            public Vector2D Offset { get; set; }

            /// <summary>Dashes (positive), gaps (negative) and dots (zero).</summary>
            public List<double> DashLengths { get; } = new List<double>();
        }

        public DxfPattern(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public string Description { get; set; } = "";
        public List<Line> Lines { get; } = new List<Line>();
    }

    /// <summary>The hatch patterns known by name.</summary>
    public static class DxfPatternStore
    {
        private static readonly Dictionary<string, DxfPattern> Patterns = new Dictionary<string, DxfPattern>(StringComparer.OrdinalIgnoreCase);

        static DxfPatternStore()
        {
            Add(PatternReader.ReadPatterns(new StringReader(
                "*SOLID, Solid fill\n" +
                "*ANSI31, ANSI Iron, Brick, Stone masonry\n45, 0,0, 0,3.175\n" +
                "*ZIGZAG, Staircase effect\n0, 0,0, 1,1, 1,-1\n90, 1,0, 1,1, 1,-1\n")));
        }

        public static void Add(IEnumerable<DxfPattern> patterns)
        {
            foreach (var p in patterns)
                Patterns[p.Name] = p;
        }

        public static void Add(DxfPattern pattern) => Patterns[pattern.Name] = pattern;

        /// <summary>The pattern with the name (any case), or null.</summary>
        public static DxfPattern GetPatternWithName(string name)
        {
            return name != null && Patterns.TryGetValue(name, out DxfPattern p) ? p : null;
        }
    }
}

namespace WW.Cad.IO
{
    /// <summary>Reads AutoCAD .pat files: "*NAME, description" then lines "angle, x, y, dx, dy [, dashes]".</summary>
    public static class PatternReader
    {
        public static List<DxfPattern> ReadPatterns(string path)
        {
            using (var reader = new StreamReader(path))
                return ReadPatterns(reader);
        }

        public static List<DxfPattern> ReadPatterns(TextReader reader)
        {
            var result = new List<DxfPattern>();
            DxfPattern current = null;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                int comment = line.IndexOf(';');
                if (comment >= 0)
                    line = line.Substring(0, comment);
                line = line.Trim();
                if (line.Length == 0)
                    continue;
                if (line[0] == '*')
                {
                    int comma = line.IndexOf(',');
                    current = new DxfPattern((comma < 0 ? line.Substring(1) : line.Substring(1, comma - 1)).Trim());
                    if (comma >= 0)
                        current.Description = line.Substring(comma + 1).Trim();
                    result.Add(current);
                    continue;
                }
                if (current == null)
                    continue;
                double[] n = line.Split(',').Select(s => double.Parse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();
                if (n.Length < 5)
                    throw new FormatException("A pattern line needs angle, origin and offset: " + line);
                var pl = new DxfPattern.Line
                {
                    Angle = n[0] * System.Math.PI / 180,
                    BasePoint = new Point2D(n[1], n[2]),
                    Offset = new Vector2D(n[3], n[4])
                };
                pl.DashLengths.AddRange(n.Skip(5));
                current.Lines.Add(pl);
            }
            return result;
        }
    }
}
