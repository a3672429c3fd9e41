using Welnevan.Commands;

namespace Welnevan.GridManager.Commands
{
    /// <summary>
    /// A command on one grid polygon. The draw buffer is the owner group's operation bracket:
    /// objects made inside it are registered and synchronized once, when the bracket closes.
    /// </summary>
    public class GridPolygonCommand : Command
    {
        protected GridPolygon mGridPolygon;

        public GridPolygonCommand(GridPolygon pGridPolygon)
        {
            mGridPolygon = pGridPolygon;
        }

        public GridPolygon GridPolygon
        {
            get { return mGridPolygon; }
        }

        protected void BeginDrawBuffer()
        {
            mGridPolygon.OwnerGroup.BeginOperation();
        }

        protected void EndDrawBuffer()
        {
            mGridPolygon.OwnerGroup.EndOperation();
        }
    }
}
