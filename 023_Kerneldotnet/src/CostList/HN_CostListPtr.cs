using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Kernel.dotnet
{
    /// <summary>
    /// The costs and discounts of a job's price (a native cost list), as a tree: each cost may
    /// have sub-costs.
    /// </summary>
    public unsafe class HN_CostListPtr
    {
        private readonly H_CostList* _pointer;

        public HN_CostListPtr(H_CostList* t)
        {
            _pointer = t;
        }

        public H_CostList* ToPointer()
        {
            return _pointer;
        }

        /// <summary>The costs at the top of the tree, in the list's order.</summary>
        public List<HN_CostPtr> CostList
        {
            get
            {
                List<HN_CostPtr> costs = new List<HN_CostPtr>();
                foreach (IntPtr cost in Module1.CostList_Costs(_pointer))
                    costs.Add(new HN_CostPtr((H_Cost*)cost.ToPointer()));
                return costs;
            }
        }
    }

    public unsafe partial class HN_CostPtr
    {
        /// <summary>The cost's name, as the price lists show it.</summary>
        public string Name
        {
            get { return new string(Module1.Cost_Name(this.ToPointer())); }
        }

        /// <summary>The costs the cost is made of.</summary>
        public List<HN_CostPtr> Children
        {
            get
            {
                List<HN_CostPtr> costs = new List<HN_CostPtr>();
                foreach (IntPtr cost in Module1.Cost_Children(this.ToPointer()))
                    costs.Add(new HN_CostPtr((H_Cost*)cost.ToPointer()));
                return costs;
            }
        }
    }

    /// <summary>
    /// The cost tree as the cost and discount selection shows it.
    /// </summary>
    public class CostListCS
    {
        public CostListCS()
        {
            Costs = new ObservableCollection<CostNodeCS>();
        }

        public ObservableCollection<CostNodeCS> Costs { get; private set; }

        public void Add(CostNodeCS node)
        {
            Costs.Add(node);
        }
    }

    /// <summary>
    /// A cost of the tree, checked (true), not (false) or partly through its sub-costs (null).
    /// Checking a node checks its sub-costs; the parent follows its children.
    /// </summary>
    public class CostNodeCS : HN_PropertyNotifier
    {
        private bool? _isChecked = false;
        private bool _isExpanded;

        public CostNodeCS(HN_CostPtr cost) : this(cost, null)
        {
        }

        private CostNodeCS(HN_CostPtr cost, CostNodeCS parent)
        {
            Cost = cost;
            Parent = parent;
            Name = cost.Name;
            Children = new List<CostNodeCS>();
            foreach (HN_CostPtr child in cost.Children)
                Children.Add(new CostNodeCS(child, this));
        }

        public HN_CostPtr Cost { get; private set; }
        public string Name { get; private set; }
        public CostNodeCS Parent { get; private set; }
        public List<CostNodeCS> Children { get; private set; }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(ref _isExpanded, value); }
        }

        public bool? IsChecked
        {
            get { return _isChecked; }
            set { SetChecked(value, true, true); }
        }

        private void SetChecked(bool? value, bool toChildren, bool toParent)
        {
            if (_isChecked == value)
                return;
            _isChecked = value;
            if (toChildren && value.HasValue)
            {
                foreach (CostNodeCS child in Children)
                    child.SetChecked(value, true, false);
            }
            if (toParent && Parent != null)
                Parent.FollowChildren();
            Changed(nameof(IsChecked));
        }

        private void FollowChildren()
        {
            bool? state = Children.Count == 0 ? _isChecked : Children[0].IsChecked;
            foreach (CostNodeCS child in Children)
            {
                if (child.IsChecked != state)
                {
                    state = null;
                    break;
                }
            }
            SetChecked(state, false, true);
        }
    }
}
