/*
 * Scene duplication options, with both flags true by default, plus a depth counter that is raised
 * and lowered around nested duplication.
 */
namespace Welnevan.VisualModeler3.SceneGraph
{
	public class SceneDuplicationSettings
	{
		public bool DuplicateVisualNodeData { get; set; }
		public bool DuplicateParentOfDuplicationRootVisual { get; set; }
		internal int CurrentDepth;

		public SceneDuplicationSettings()
		{
			DuplicateVisualNodeData = true;
			DuplicateParentOfDuplicationRootVisual = true;
		}
	}
}
