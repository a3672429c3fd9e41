// Revit API stand-in (stubs/RevitAPI): materials, fill patterns, colours and the document settings that list them
// (materials and fill patterns by name, categories by built-in id). Material properties are kept as set.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Color
    {
        public Color(byte red, byte green, byte blue) { Red = red; Green = green; Blue = blue; }

        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
    }

    public class FillPattern
    {
        public FillPattern(string name) { Name = name; }

        public string Name { get; }
    }

    public class FillPatternSet : RevitArray<FillPattern> { }

    public class Material : Element
    {
        public Color Color { get; set; } = new Color(127, 127, 127);
        public FillPattern CutPattern { get; set; }
        public Color CutPatternColor { get; set; } = new Color(0, 0, 0);
        public FillPattern SurfacePattern { get; set; }
        public Color SurfacePatternColor { get; set; } = new Color(0, 0, 0);
        public bool Glow { get; set; }
        public int Shininess { get; set; }
        public int Smoothness { get; set; }
        public int Transparency { get; set; }
        public object RenderAppearance { get; set; }
    }

    /// <summary>What the structural materials share.</summary>
    public abstract class StructuralMaterial : Material
    {
        public int Behavior { get; set; }
        public double DampingRatio { get; set; }
        public double UnitWeight { get; set; }
        public double PoissonModulusX { get; set; }
        public double PoissonModulusY { get; set; }
        public double PoissonModulusZ { get; set; }
        public double ShearModulusX { get; set; }
        public double ShearModulusY { get; set; }
        public double ShearModulusZ { get; set; }
        public double ThermalExpansionCoefficientX { get; set; }
        public double ThermalExpansionCoefficientY { get; set; }
        public double ThermalExpansionCoefficientZ { get; set; }
        public double YoungModulusX { get; set; }
        public double YoungModulusY { get; set; }
        public double YoungModulusZ { get; set; }
    }

    public class MaterialConcrete : StructuralMaterial
    {
        public double ConcreteCompression { get; set; }
        public bool LightWeight { get; set; }
        public double ShearStrengthReduction { get; set; }
    }

    public class MaterialGeneric : StructuralMaterial
    {
        public double MinimumYieldStress { get; set; }
        public double ReductionFactor { get; set; }
    }

    public class MaterialSteel : StructuralMaterial
    {
        public double MinimumTensileStrength { get; set; }
        public double MinimumYieldStress { get; set; }
        public double ReductionFactor { get; set; }
    }

    public class MaterialWood : Material
    {
        public double Bending { get; set; }
        public double CompressionParallel { get; set; }
        public double CompressionPerpendicular { get; set; }
        public string Grade { get; set; }
        public double PoissonModulus { get; set; }
        public double ShearModulus { get; set; }
        public double ShearParallel { get; set; }
        public double ShearPerpendicular { get; set; }
        public string Species { get; set; }
        public double ThermalExpansionCoefficient { get; set; }
        public double UnitWeight { get; set; }
        public double YoungModulus { get; set; }
    }

    public class MaterialOther : Material { }

    public class Settings
    {
        internal Settings(Document document) { Materials = new Materials(document); }

        public Materials Materials { get; }
        public FillPatternSet FillPatterns { get; } = new FillPatternSet();
        public Categories Categories { get; } = new Categories();
    }

    /// <summary>The document's materials, by name; Add* makes a new one in the document.</summary>
    public class Materials : IEnumerable<Material>
    {
        private readonly Document _document;

        internal Materials(Document document) { _document = document; }

        public Material this[string name] => _document.ElementsOf<Material>().FirstOrDefault(m => m.Name == name);

        /// <summary>
        /// No name check is made, so a second material can share a name and the indexer then finds
        /// the first, whereas Revit keeps material names unique in a document.
        /// </summary>
        public MaterialConcrete AddConcrete(string name) => Add(new MaterialConcrete { Name = name });
        public MaterialGeneric AddGeneric(string name) => Add(new MaterialGeneric { Name = name });
        public MaterialOther AddOther(string name) => Add(new MaterialOther { Name = name });
        public MaterialSteel AddSteel(string name) => Add(new MaterialSteel { Name = name });
        public MaterialWood AddWood(string name) => Add(new MaterialWood { Name = name });

        private T Add<T>(T material) where T : Material => _document.AddElement(material);

        public IEnumerator<Material> GetEnumerator() => _document.ElementsOf<Material>().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The categories, one per built-in category.</summary>
    public class Categories
    {
        private readonly Dictionary<BuiltInCategory, Category> _categories = new Dictionary<BuiltInCategory, Category>();

        public Category get_Item(BuiltInCategory id)
        {
            if (!_categories.TryGetValue(id, out var c)) _categories[id] = c = new Category(id);
            return c;
        }
    }
}
