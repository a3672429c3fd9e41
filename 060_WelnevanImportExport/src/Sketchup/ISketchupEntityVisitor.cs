/*
 * Visitor callbacks for each model entity kind: model, component instance, group and face.
 */
namespace Welnevan.ImportExport.Sketchup
{
	public interface ISketchupEntityVisitor
	{
		void VisitModel(SketchupModel model);
		void VisitComponent(SketchupComponentInstance component);
		void VisitGroup(SketchupGroup group);
		void VisitFace(SketchupFace face);
	}
}
