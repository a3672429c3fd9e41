/*
 * Picker element of type Group that holds nested groups and constructions, so groups form a tree.
 * The constructor marks it as a container and starts both collections empty.
 */
using System;
using System.Collections.Generic;
using Welnevan.Generator.ObjectModel;
using System.Collections.ObjectModel;
using Welnevan.Generator.ObjectModel.BaseModels;

namespace Kernel.dotnet.ConstructionPicker
{
    public class HM_Group : HM_PickerElement
    {
        private List<HM_Group> _group;
        private ObservableCollection<HM_Construction> _constructions;

        public List<HM_Group> Groups
        {
            get { return _group; }
            set
            {
                _group = value;
            }
        }

        /// <summary>
        /// Constructions is an ObservableCollection, so adding or removing items raises change
        /// notifications, while Groups is a plain List. Either setter replaces the whole
        /// collection.
        /// </summary>
        public ObservableCollection<HM_Construction> Constructions
        {
            get { return _constructions; }
            set
            {
                _constructions = value;
            }
        }

        public HM_Group(String d, String i, String lm)
            : base(d, i, lm, eElementType.Group)
        {
            // If any setup step throws, Dispose(true) runs on the partly built object before the
            // exception is rethrown, so the caller never receives it.
            try
            {
                 IsContainer = true;
                 _group = new List<HM_Group>();
                _constructions = new ObservableCollection<HM_Construction>();
            }
            catch
            {
                this.Dispose(true);
                throw;
            }
        }

    }
}
