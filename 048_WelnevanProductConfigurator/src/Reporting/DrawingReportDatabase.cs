/*
 * Keeps the path of an SVG file, set once by the constructor.
 */
namespace Welnevan.ProductConfigurator.Reporting
{
    public class DrawingReportDatabase
    {
        public string SvgFile { get; private set; }

        public DrawingReportDatabase (string svgFile)
	    {
            this.SvgFile = svgFile;
	    }
    }
}
