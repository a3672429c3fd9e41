/*
 * Collects the faces, subgroups and component instances of one SketchUp entity owner, and exposes
 * their counts and enumerations; items are added only through internal methods.
 */
using System.Collections.Generic;

namespace Welnevan.ImportExport.Sketchup
{
  public class SketchupEntityOwner
  {
    protected readonly List<SketchupFace> _localFaces;

    public int FaceCount => _localFaces.Count;

    public IEnumerable<SketchupFace> Faces => _localFaces;

    public int GroupCount => _subGroups.Count;

    public IEnumerable<SketchupGroup> SubGroups => _subGroups;

    public int ComponentCount => _componentInstances.Count;

    public IEnumerable<SketchupComponentInstance> SubComponents => _componentInstances;

    protected readonly List<SketchupGroup> _subGroups = new List<SketchupGroup>();
    protected readonly List<SketchupComponentInstance> _componentInstances = new List<SketchupComponentInstance>();

    protected SketchupEntityOwner()
    {
      _localFaces = new List<SketchupFace>();
    }

    /// <summary>
    /// Sets the face list's initial capacity, so it needs no regrowth up to the expected count.
    /// </summary>
    protected SketchupEntityOwner(int expectedNumberOfFaces)
    {
      _localFaces = new List<SketchupFace>(expectedNumberOfFaces);
    }

    internal void AddFace(SketchupFace face)
    {
      _localFaces.Add(face);
    }

    internal void AddFaces(IEnumerable<SketchupFace> faces)
    {
      _localFaces.AddRange(faces);
    }

    internal void AddGroup(SketchupGroup group)
    {
      _subGroups.Add(group);
    }

    internal void AddComponent(SketchupComponentInstance component)
    {
      _componentInstances.Add(component);
    }
  }
}
