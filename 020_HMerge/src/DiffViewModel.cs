/*
 * Drives a side-by-side comparison of two node trees. It builds one CompositeNodeViewModel over
 * both trees and tracks the single selected view model. Merge and delete commands go to the
 * selection or to the whole tree, and MergedChanged is raised after each one. Navigation and
 * counting walk the flattened list from AllChildViewModels, and the two value-width properties
 * raise their own events for the views. ChangeSide builds a new view model tree from the stored
 * base trees instead of changing the existing one.
 */
using System;
using System.Collections.Generic;

using HMerge.Base;

namespace HMerge
{
    public class DiffViewModel : ViewModelBase
    {
        /// <summary>
        /// The trees given to the constructor, kept so ChangeSide can build a new view model tree
        /// over them.
        /// </summary>
        private ICompositeNode baseLeftTree;
        private ICompositeNode baseRightTree;
        private CompositeNodeViewModel _topNodeViewModel = null;
        private INodeViewModel _selected = null;
        public event EventHandler MergedChanged;
        private List<IChangeInfo> _leftHistory;
        private List<IChangeInfo> _rightHistory;
        public int _leftValueWidth = 40;
        public int _rightValueWidth = 0;

        public DiffViewModel(ICompositeNode leftTree, List<IChangeInfo> leftHistory, ICompositeNode rightTree, List<IChangeInfo> rightHistory)
        {
            this.baseLeftTree = leftTree;
            this.baseRightTree = rightTree;
            // The first view model tree is always built for the left side; ChangeSide can pick the
            // other.
            this.TopNodeViewModel = new CompositeNodeViewModel(this, null, leftTree, rightTree, Side.Left);
            this.LeftHistory = leftHistory;
            this.RightHistory = rightHistory;
        }

        public void ChangeSide(Side side)
        {
            this.TopNodeViewModel = new CompositeNodeViewModel(this, null, this.baseLeftTree, this.baseRightTree, side);
        }

        public CompositeNodeViewModel TopNodeViewModel
        {
            get { return _topNodeViewModel; }
            set
            {
                if (_topNodeViewModel != value)
                {
                    _topNodeViewModel = value;
                    OnPropertyChanged("TopNodeViewModel");
                }
            }
        }

        public INodeViewModel Selected
        {
            get { return _selected; }
            set
            {
                if (_selected != value)
                {
                    // The old selection is cleared before _selected is replaced. A
                    // LeafNodeViewModel that is turned off while it is still current sets Selected
                    // to null, which re-enters this setter once. Because _selected is assigned
                    // before the new one is turned on, the leaf's call back into Selected finds an
                    // equal value and stops instead of looping.
                    if (_selected != null)
                        _selected.IsSelected = false;

                    _selected = value;

                    if (_selected != null)
                        _selected.IsSelected = true;

                    // Notifications for CanMergeRight and CanMergeLeft follow every selection
                    // change.
                    OnPropertyChanged("Selected");
                    OnPropertyChanged("CanMergeRight");
                    OnPropertyChanged("CanMergeLeft");
                }
            }
        }

        public List<IChangeInfo> LeftHistory 
        {
            get { return _leftHistory; }
            set 
            {
                if (_leftHistory != value)
                {
                    _leftHistory = value;
                    OnPropertyChanged("LeftHistory");
                }
            }
        }

        public int LeftValueWidth 
        {
            get { return _leftValueWidth; }
            set 
            {
                if (_leftValueWidth != value)
                {
                    _leftValueWidth = value;
                    OnPropertyChanged("LeftValueWidth");
                    if (LeftValueWidthChanged != null)
                        LeftValueWidthChanged(this, EventArgs.Empty);
                }
            }
        }
        public event EventHandler LeftValueWidthChanged;
        public List<IChangeInfo> RightHistory
        {
            get { return _rightHistory; }
            set
            {
                if (_rightHistory != value)
                {
                    _rightHistory = value;
                    OnPropertyChanged("RightHistory");
                }
            }
        }

        public int RightValueWidth 
        {
            get { return _rightValueWidth; }
            set 
            {
                if (_rightValueWidth != value)
                {
                    _rightValueWidth = value;
                    OnPropertyChanged("RightValueWidth");
                    if (RightValueWidthChanged != null)
                        RightValueWidthChanged(this, EventArgs.Empty);
                }
            }
        }
        public event EventHandler RightValueWidthChanged;

        #region Merge

        public void MergeRight()
        {
            if (Selected != null)
            {
                Selected.MergeRight();
                NotifyMerged();
            }
        }

        public void MergeAllRight()
        {
            TopNodeViewModel.MergeRight();
            NotifyMerged();
        }

        public void MergeLeft()
        {
            if (Selected != null)
            {
                Selected.MergeLeft();
                NotifyMerged();
            }
        }

        public void MergeAllLeft()
        {
            TopNodeViewModel.MergeLeft();
            NotifyMerged();
        }

        public void DeleteNode()
        {
            // The top view model is never deleted, only nodes below it.
            if (Selected != null && Selected != TopNodeViewModel)
            {
                Selected.DeleteNode();
                NotifyMerged();
            }
        }

        public void MoveToPreviousDifference()
        {
            List<INodeViewModel> allViewModels = TopNodeViewModel.AllChildViewModels;

            // Starting at Count means that, with nothing selected, the search below takes the last
            // differing leaf. A selection missing from the list makes IndexOf return -1, so no
            // leaf qualifies and the fallback picks the last one.
            int selectedIndex = allViewModels.Count;
            if (Selected != null)
                selectedIndex = allViewModels.IndexOf(Selected);

            // Only leaf view models count as stops. Each predicate call runs IndexOf, so the
            // search rescans the list for every candidate.
            Selected = allViewModels.FindLast(n => n.AreNodesDifferent && n is LeafNodeViewModel && allViewModels.IndexOf(n) < selectedIndex);

            // Wraps around: from the first differing leaf, moving back goes to the last one.
            if (Selected == null)
                Selected = allViewModels.FindLast(n => n.AreNodesDifferent && n is LeafNodeViewModel);

        }

        public void MoveToNextDifference()
        {
            List<INodeViewModel> allViewModels = TopNodeViewModel.AllChildViewModels;


            // With nothing selected, index 0 is excluded by the first search, but the fallback
            // below still finds a difference there. A selection missing from the list gives -1, so
            // the first differing leaf is chosen.
            int selectedIndex = 0;
            if (Selected != null)
                selectedIndex = allViewModels.IndexOf(Selected);

            Selected = allViewModels.Find(n => n.AreNodesDifferent && n is LeafNodeViewModel && allViewModels.IndexOf(n) > selectedIndex);
            if (Selected == null)
                Selected = allViewModels.Find(n => n.AreNodesDifferent && n is LeafNodeViewModel);
        }

        private void NotifyMerged()
        {
            if (MergedChanged != null)
                MergedChanged(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Counts every entry of the flattened list whose nodes differ, composites included if the
        /// list holds them. Navigation, by contrast, stops only at leaves.
        /// </summary>
        public int GetDifferencesCount()
        {
            int count = 0;
            List<INodeViewModel> nodes = TopNodeViewModel.AllChildViewModels;
            foreach (INodeViewModel node in nodes)
            {
                if (node.AreNodesDifferent)
                    count++;
            }
            return count;
        }
    }
}
