/*
 * Names three edge detection kernels: Roberts cross, Prewitt and Sobel.
 */
using System.Xml.Serialization;

namespace Welnevan.VisualModeler3.Presentation
{
	public enum EdgeDetectionAlgorithm
	{
		RobertsCross, Prewitt, Sobel
	}
}
