/*
 * Contract giving drawing code a product library, builders looked up by name, and registration of
 * report URLs by id.
 */
namespace Welnevan.ProductConfigurator.Drawing
{
	public interface IDrawingFunctionality
	{
		ProductLibrary Library { get; }
		DrawingBuilder GetDrawingBuilder(string name);
		void AddReportUrl(string id, string url);
	}
}
