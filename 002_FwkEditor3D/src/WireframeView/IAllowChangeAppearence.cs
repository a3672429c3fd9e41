/*
 * Lets a view object switch appearance and report or set foreground state.
 */
namespace FwkEditor3D.WireframeView
{
    public interface IAllowChangeAppearence
    {
        void ChangeModelStatusAppearance();
        void ResetDefaultAppearance();
        bool IsForeground { get; set; }
    }
}
