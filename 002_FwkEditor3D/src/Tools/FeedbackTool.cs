/*
 * Base for scene tools that show temporary feedback geometry: added elements go under one group
 * node, created lazily under the scene root, and ClearFeedback or Detach removes that group.
 */
using Framework3D.VirtualDatabase;
using GlmSharp;
using Kernel.dotnet.SceneGraph;

namespace FwkEditor3D.Tools
{
	public abstract class FeedbackTool : SceneTool
	{
		protected vec4 FeedbackColor { get; set; } = new vec4(1, 0.5f, 0, 1); // Orange color
		GraphElement FeedbackGroup { get; set; }
		bool hasFeedback { get; set; } = false;

		public FeedbackTool(FrameworkScene scene) : base(scene)
		{
		}

		protected void AddFeedback(GraphElement element)
		{
			// The group is created on the first add only, so repeated calls never put a second
			// group under the root.
			if (!hasFeedback)
			{
				FeedbackGroup = new GraphElement();
                Scene.Root.Children.Add(FeedbackGroup);
                Scene.Invalidate(FeedbackGroup);
				hasFeedback = true;
			}

			FeedbackGroup.Children.Add(element);
            Scene.Invalidate(element);
		}

		protected bool ClearFeedback()
		{
			if (hasFeedback)
			{
				FeedbackGroup.Postrender(); // Cleanup feedback group
                Scene.Root.Children.Remove(FeedbackGroup);
				hasFeedback = false;
				// True only when a group was removed; false when no feedback was shown.
				return true;
			}
			return false;
		}

		public override void Detach()
		{
			ClearFeedback();
		}
	}
}
