/*
 * Builds fixed sample data: a project holding one construction whose four nodes and four edges
 * form a closed rectangle.
 */
namespace RennoTix
{
    public class TestEnvironment
    {
        /// <summary>
        /// Names the project and attaches the construction from
        /// CreateRectangleBoundaryConstruction, so callers get a complete one-construction project.
        /// </summary>
        public static DRAVATROProject CreateRectangleBoundaryConstructionProject()
        {
            DRAVATROProject project = new DRAVATROProject();
            project.Name = "Test Projekt";
            project.LocalId = "Proj4711";

            project.AddConstruction(CreateRectangleBoundaryConstruction());

            return project;
        }

        /// <summary>
        /// Places the nodes at X 0 or 5000 and Z 0 or 2500 with Y fixed at 0, giving a 5000 by 2500
        /// rectangle in the X-Z plane.
        /// </summary>
        public static DRAVATROConstruction CreateRectangleBoundaryConstruction()
        {
            DRAVATROConstruction construction = new DRAVATROConstruction();
            construction.LocalId = "C1";

            //Punkte erzeugen 
            DRAVATRONode node = new DRAVATRONode();
            node.LocalId = "N0";
            node.Position = new Point3d(0, 0, 0);
            construction.AddNode(node);

            node = new DRAVATRONode();
            node.LocalId = "N1";
            node.Position = new Point3d(5000, 0, 0);
            construction.AddNode(node);

            node = new DRAVATRONode();
            node.LocalId = "N2";
            node.Position = new Point3d(5000, 0, 2500);
            construction.AddNode(node);

            node = new DRAVATRONode();
            node.LocalId = "N3";
            node.Position = new Point3d(0, 0, 2500);
            construction.AddNode(node);

            // Kanten erzeugen
            DRAVATROEdge edge = new DRAVATROEdge();
            edge.LocalId = "E0";
            edge.StartNodeId = "N0";
            edge.EndNodeId = "N1";
            construction.AddEdge(edge);

            edge = new DRAVATROEdge();
            edge.LocalId = "E1";
            edge.StartNodeId = "N1";
            edge.EndNodeId = "N2";
            construction.AddEdge(edge);

            edge = new DRAVATROEdge();
            edge.LocalId = "E2";
            edge.StartNodeId = "N2";
            edge.EndNodeId = "N3";
            construction.AddEdge(edge);

            edge = new DRAVATROEdge();
            edge.LocalId = "E3";
            edge.StartNodeId = "N3";
            edge.EndNodeId = "N0";
            construction.AddEdge(edge);
    





            return construction;
        }
     }
}
