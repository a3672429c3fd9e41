/*
 * Keeps a tree of nodes, each with a two-way map between nonzero ulong handles and non-empty Guids
 * and an optional (handle, Guid) label. Lookups, replacements and pops first check the node's own
 * maps, then walk the children depth first in list order, and a child's label also counts as a
 * match. AddKeyPair keeps the two dictionaries mirrored and refuses a pair whose sides are known
 * inconsistently. Popping a pair prunes the child whose label matched, or a child whose maps and
 * children became empty, so the tree shrinks bottom up.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VisualDrawing {
  public class VisualDrawingMappingNode {
    /// <summary>
    /// Read by the parent's TryGet and TryPop walks, which compare each child's Item1 and Item2. A
    /// node built with no arguments has a null label.
    /// </summary>
    public Tuple<ulong, Guid> Label;
    public readonly VisualDrawingMappingNode Parent;
    public readonly List<VisualDrawingMappingNode> Children;
    private readonly Dictionary<ulong, Guid> _handles2Guids = new Dictionary<ulong, Guid>();
    private readonly Dictionary<Guid, ulong> _guids2Handles = new Dictionary<Guid, ulong>();

    /// <summary>
    /// Passing a parent adds this node to the parent's Children, so constructing a node is all it
    /// takes to attach it.
    /// </summary>
    public VisualDrawingMappingNode(VisualDrawingMappingNode parent = null, Tuple<ulong, Guid> label = null) {
      Label = label;
      Children = new List<VisualDrawingMappingNode>();
      Parent = parent;
      if (parent != null) {
        parent.Children.Add(this);
      }
    }

    /// <summary>
    /// Returns true when the Guid was already mapped in this node. When both sides are known, their
    /// old partners are unlinked first. For example, with 5↔A and 7↔B, calling AddKeyPair(5, B)
    /// removes A's entry and handle 7's entry, then maps 5↔B, which leaves A and 7 unmapped.
    /// </summary>
    public bool AddKeyPair(ulong handle, Guid id) {
      if (handle == 0) { throw new ArgumentOutOfRangeException("handle", "Cannot map a handle with zero handle"); }
      if (id == Guid.Empty) { throw new ArgumentOutOfRangeException("id", "Cannot map an empty guid"); }
      var h = _handles2Guids.ContainsKey(handle);
      var i = _guids2Handles.ContainsKey(id);
      // If only one side is known, writing would leave the other map pointing at a stale partner,
      // so the pair is rejected.
      if (h ^ i) { throw new InvalidOperationException(string.Format("Inconsistent mapping of a key pair ({0}; {1})", handle, id)); }
      if (h && i) {
        var oldId = _handles2Guids[handle];
        var oldHandle = _guids2Handles[id];
        _guids2Handles.Remove(oldId);
        _handles2Guids.Remove(oldHandle);
      }
      _handles2Guids[handle] = id;
      _guids2Handles[id] = handle;
      return i;
    }
    public bool AddKeyPair(Guid id, ulong handle) { return AddKeyPair(handle, id); }

    /// <summary>
    /// Finds the first node in the subtree whose own map holds id and adds the sibling pair to that
    /// same node's maps. Any stops at the first hit. Returns false if no node maps id, and labels
    /// are not consulted.
    /// </summary>
    public bool StoreKeyPairInTheSameNode(Guid id, Guid siblingID, ulong siblingHandle) {
      if (!_guids2Handles.ContainsKey(id)) { return Children.Any(child => child.StoreKeyPairInTheSameNode(id, siblingID, siblingHandle)); }
      AddKeyPair(siblingHandle, siblingID);
      return true;
    }
    /// <summary>
    /// Matches on labels, not maps, and creates a new node labelled with the sibling pair under the
    /// matched node's parent.
    /// </summary>
    public bool AddSiblingNode(Guid id, Guid siblingID, ulong siblingHandle) {
      if (Label == null || Label.Item2 != id) { return Children.Any(child => child.AddSiblingNode(id, siblingID, siblingHandle)); }
      new VisualDrawingMappingNode(Parent, new Tuple<ulong, Guid>(siblingHandle, siblingID));
      return true;
    }

    /// <summary>
    /// TryPopGuid and TryPopHandle use this to decide whether a child can be pruned.
    /// </summary>
    public bool IsEmpty() { return Children.Count == 0 && _handles2Guids.Count == 0 && _guids2Handles.Count == 0; }
    public void Clear() {
      _handles2Guids.Clear();
      _guids2Handles.Clear();
      Children.Clear();
    }

    /// <summary>
    /// At each level a child's label is checked before that child's subtree is searched, and the
    /// first hit in Children order wins.
    /// </summary>
    public bool TryGetGuid(ulong handle, out Guid id) {
      if (_handles2Guids.TryGetValue(handle, out id)) { return true; }
      foreach (var child in Children) {
        if (child.Label.Item1 == handle) {
          id = child.Label.Item2;
          return true;
        }
        if (child.TryGetGuid(handle, out id)) { return true; }
      }
      return false;
    }
    public bool TryGetHandle(Guid id, out ulong handle) {
      if (_guids2Handles.TryGetValue(id, out handle)) { return true; }
      foreach (var child in Children) {
        if (child.Label.Item2 == id) {
          handle = child.Label.Item1;
          return true;
        }
        if (child.TryGetHandle(id, out handle)) { return true; }
      }
      return false;
    }
    /// <summary>
    /// If the handle is in this node's maps, both entries are removed. If the Guid removal fails,
    /// the handle entry is put back before throwing, so the maps stay mirrored.
    /// </summary>
    public bool TryPopGuid(ulong handle, out Guid id) {
      if (_handles2Guids.TryGetValue(handle, out id)) {
        if (!_handles2Guids.Remove(handle)) { throw new ArgumentOutOfRangeException("handle", string.Format("The child mapping node with the specified handle ({0}) could not be removed.", handle)); }
        if (_guids2Handles.Remove(id)) { return true; }
        _handles2Guids[handle] = id;
        throw new ArgumentOutOfRangeException("id", string.Format("The child mapping node with the specified id ({0}) could not be removed.", id));
      }
      VisualDrawingMappingNode childWithEmptyMap = null;
      foreach (var child in Children) {
        // A label match removes the whole child, together with any pairs and children it still
        // holds.
        if (child.Label.Item1 == handle) {
          id = child.Label.Item2;
          childWithEmptyMap = child;
          break;
        }
        if (child.TryPopGuid(handle, out id)) {
          // A deeper pop that leaves the child non-empty ends the search without pruning anything.
          if (!child.IsEmpty()) { return true; }
          childWithEmptyMap = child;
          break;
        }
      }
      if (childWithEmptyMap == null) { return false; }
      if (Children.Remove(childWithEmptyMap)) { return true; }
      throw new ArgumentOutOfRangeException("id", string.Format("The child mapping node with the specified label ({0}; {1}) could not be removed.", handle, id));
    }
    /// <summary>
    /// Same as TryPopGuid with the Guid as key: own maps first, then label matches and emptied
    /// children are pruned.
    /// </summary>
    public bool TryPopHandle(Guid id, out ulong handle) {
      if (_guids2Handles.TryGetValue(id, out handle)) {
        if (!_guids2Handles.Remove(id)) { throw new ArgumentOutOfRangeException("id", string.Format("The child mapping node with the specified id ({0}) could not be removed.", id)); }
        if (_handles2Guids.Remove(handle)) { return true; }
        _guids2Handles[id] = handle;
        throw new ArgumentOutOfRangeException("handle", string.Format("The child mapping node with the specified handle ({0}) could not be removed.", handle));
      }
      VisualDrawingMappingNode childWithEmptyMap = null;
      foreach (var child in Children) {
        if (child.Label.Item2 == id) {
          handle = child.Label.Item1;
          childWithEmptyMap = child;
          break;
        }
        if (child.TryPopHandle(id, out handle)) {
          if (!child.IsEmpty()) { return true; }
          childWithEmptyMap = child;
          break;
        }
      }
      if (childWithEmptyMap == null) { return false; }
      if (Children.Remove(childWithEmptyMap)) { return true; }
      throw new ArgumentOutOfRangeException("id", string.Format("The child mapping node with the specified label ({0}; {1}) could not be removed.", handle, id));
    }

    /// <summary>
    /// Rebinds id to a new handle in the first node whose own map holds it, dropping the old handle
    /// entry. Labels are not searched.
    /// </summary>
    public bool ReplaceHandle(Guid id, ulong handle) {
      if (_guids2Handles.ContainsKey(id)) {
        _handles2Guids.Remove(_guids2Handles[id]);
        _guids2Handles[id] = handle;
        _handles2Guids[handle] = id;
        return true;
      }
      return Children.Any(child => child.ReplaceHandle(id, handle));
    }
    /// <summary>
    /// Same as ReplaceHandle with the handle as key, dropping the Guid that was previously bound to
    /// it.
    /// </summary>
    public bool ReplaceGuid(ulong handle, Guid id) {
      if (_handles2Guids.ContainsKey(handle)) {
        _guids2Handles.Remove(_handles2Guids[handle]);
        _handles2Guids[handle] = id;
        _guids2Handles[id] = handle;
        return true;
      }
      return Children.Any(child => child.ReplaceGuid(handle, id));
    }

    public override string ToString() { return string.Format("({0}; {1}), Children: {2}", Label.Item1, Label.Item2, Children.Count); }
  }
}
