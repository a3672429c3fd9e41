/*
 * Defines the tree node that every GUI element derives from. Each node owns an ordered child list,
 * gets an Id from IdGenerator when it is constructed, and can be flattened into GuiObjectStub
 * snapshots. PostProcess walks the tree depth-first, running a node's own hook before its
 * children's. Duplication follows a fixed order: CreateClone makes an empty instance, then
 * CopyDataIntoClone is called on that instance with the source so each subclass copies its fields
 * after calling base, and the children are duplicated last through the shared DuplicationContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.Utils;
using System.Collections;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public abstract class GuiObject : IDuplicatable
    {
        public int Id { get; private set; }

        public string Type { get { return this.GetType().Name; } }
        public string Style { get; set; }

        private List<GuiObject> _children = new List<GuiObject>();
        internal IEnumerable<GuiObject> Children { get { return _children; } }
        public IEnumerable<GuiObject> GetChildren() { return _children; }
        
        public int ChildrenCount { get { return _children.Count; } }

        public GuiObject()
        {
            // Clones also pass through this constructor, so a duplicate gets a new Id rather than
            // the original's.
            Id = IdGenerator.GenerateId();
        }

        public virtual void AddChild(GuiObject child)
        {
            _children.Add(child);
        }

        public void RemoveAllChildren()
        {
            _children.Clear();
        }

        /// <summary>
        /// Stubs carry whatever this returns as their Data; by default that is the node itself.
        /// </summary>
        protected internal virtual object GetData()
        {
            return this;
        }

        public GuiObjectStub ToStub() { return new GuiObjectStub(this); }

        internal void PostProcess(ProductGui gui)
        {
            OnPostProcessing(gui);
            foreach (var c in Children)
            {
                c.PostProcess(gui);
            }
        }

        protected virtual void OnPostProcessing(ProductGui gui)
        {
        }

        public virtual ScriptGuiObject GetScriptObject()
        {
            return new ScriptGuiObject(this);
        }

        object IDuplicatable.Duplicate(DuplicationContext context)
        {
            var clone = CreateClone();
            clone.CopyDataIntoClone(this, context);
            // The clone's list is replaced rather than appended to, so it holds only the
            // duplicates made through the same context.
            clone._children = context.Duplicate(this._children);
            return clone;
        }

        protected virtual GuiObject CreateClone()
        {
            throw new NotSupportedException(GetType().Name + " cannot be cloned.");
        }

        protected virtual void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            this.Style = original.Style;
        }
    }

    public class GuiObjectStub
    {
        public string Type;
        public object Data;
        public GuiObjectStub[] Children;

        public GuiObjectStub(GuiObject component)
        {
            Type = component.Type.ToString();
            Data = component.GetData();
            Children = component.Children.Select(child => new GuiObjectStub(child)).ToArray();
        }

    }
}
