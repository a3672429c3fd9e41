/*
 * Per-edge data stored in TransitionCollection, holding only a silent flag.
 */
namespace Welnevan.AppFwExt.Workflow {
    public class Transition {
        public bool IsSilent { get; set; }
    }
}
