// Replacement for SVGLib's SvgDoc (SVG document of the SVG document library), compiled into 044_PrintControl
// with the rest of stubs/SVGLib, because it hands its shapes to 044's internal PrintControl.IVisitor.
// Loads an SVG file with System.Xml; symbols are the groups whose id starts with "SYMBOL" (any case).
using System;
using System.Collections.Generic;
using System.Xml;
using PrintControl;
using Welnevan.Math.LinearAlgebra;

namespace SVGLib
{
    internal class SvgDoc
    {
        private SvgElement _root;

        public bool LoadFromFile(string fileName)
        {
            _root = null;
            try
            {
                var xml = new XmlDocument { XmlResolver = null };
                using (var reader = XmlReader.Create(fileName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
                    xml.Load(reader);
                if (xml.DocumentElement == null || xml.DocumentElement.LocalName != "svg")
                    return false;
                _root = SvgElement.Create(xml.DocumentElement);
                return true;
            }
            catch (Exception e)
            {
                return new ErrH("SvgDoc", "LoadFromFile").LogExceptionAndReturnFalse(e.Message);
            }
        }

        public SvgElement GetSvgRoot() => _root;

        /// <summary>The ids of the symbol groups, in document order.</summary>
        public IEnumerable<string> GetSvgSymbols()
        {
            var ids = new List<string>();
            foreach (var e in Descendants(_root))
                if (IsSymbol(e))
                    ids.Add(e.Id);
            return ids;
        }

        /// <summary>The element with the id, or null.</summary>
        public SvgElement GetSvgElement(string id)
        {
            foreach (var e in Descendants(_root))
                if (e.Id == id)
                    return e;
            return null;
        }

        public void SetSvgSymbolBoundingBoxCenter(string symbol, Vect2 center)
        {
            if (GetSvgElement(symbol) is SvgGroup g)
                g.BoundingBoxCenter = center;
        }

        /// <summary>Every shape of the document, symbols included.</summary>
        public void VisitAllSvgElements(IVisitor visitor)
        {
            Visit(_root, visitor, true, true);
        }

        /// <summary>The shapes outside the symbols.</summary>
        public void VisitSvgElements(IVisitor visitor)
        {
            Visit(_root, visitor, true, false);
        }

        /// <summary>The shapes of all symbols.</summary>
        public void VisitSvgSymbols(IVisitor visitor)
        {
            Visit(_root, visitor, false, true);
        }

        /// <summary>The shapes of one symbol.</summary>
        public void VisitSvgSymbols(IVisitor visitor, string symbol)
        {
            var g = GetSvgElement(symbol);
            if (g != null)
                Visit(g, visitor, false, true);
        }

        private static bool IsSymbol(SvgElement e)
        {
            return e is SvgGroup && e.Id.ToUpperInvariant().StartsWith("SYMBOL");
        }

        private static void Visit(SvgElement e, IVisitor visitor, bool emit, bool inSymbols)
        {
            if (e == null)
                return;
            if (IsSymbol(e))
            {
                if (!inSymbols)
                    return;
                emit = true;
            }
            if (emit)
            {
                switch (e)
                {
                    case SvgPolygon p: visitor.VisitSvgPolygon(p); break;
                    case SvgPath p: visitor.VisitSvgPath(p); break;
                    case SvgText t: visitor.VisitSvgText(t); break;
                    case SvgLine l: visitor.VisitSvgLine(l); break;
                    case SvgCircle c: visitor.VisitSvgCircle(c); break;
                }
            }
            for (var c = e.getChild(); c != null; c = c.getNext())
                Visit(c, visitor, emit, inSymbols);
        }

        private static IEnumerable<SvgElement> Descendants(SvgElement e)
        {
            if (e == null)
                yield break;
            yield return e;
            for (var c = e.getChild(); c != null; c = c.getNext())
                foreach (var d in Descendants(c))
                    yield return d;
        }
    }
}
