/*
 * Maps combinations of entity flags and view-type flags to tooltip texts. Entries are kept in
 * insertion order, and a lookup returns the text of the first entry for which HasAny holds on both
 * its entity filter and its view filter. Each addition also ORs its filters into AllKnownEntities
 * and AllKnownViewTypes, so callers can check which flags have any text at all. Default builds a
 * ready-made set of texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welnevan.GridManager.ViewManagement;
using Welnevan.GridManager.GridObjects;

namespace Welnevan.GridManager.Tools.ExtendedGridManagerTools
{
    public class TooltipTextCollection
    {
        #region Properties
        public GMEntities AllKnownEntities { get; private set; }
        public GMViewTypes AllKnownViewTypes { get; private set; }
        #endregion

        #region Public methodes

        /// <summary>
        /// Without a view filter the entry uses GMViewTypes.All.
        /// </summary>
        public void AddText( GMEntities entityFilter, string text ) { AddText( entityFilter, GMViewTypes.All, text ); }
        /// <summary>
        /// Entries are appended, never replaced: adding text a second time for the same filters
        /// leaves the older entry first, so lookups that both entries match keep returning the
        /// older text.
        /// </summary>
        public void AddText( GMEntities entityFilter, GMViewTypes viewFilter, string text )
        {
            Entry entry = new Entry( entityFilter, viewFilter, text );
            mEntries.Add( entry );
            AllKnownEntities |= entityFilter;
            AllKnownViewTypes |= viewFilter;
        }

        public string GetText( GMEntities entityType, GMViewTypes viewType )
        {
            // On an empty collection, or when no entry matches, this yields null and GetText
            // returns null.
            Entry entry = mEntries.FirstOrDefault( e => e.Matches( entityType, viewType ) );
            if ( entry == null ) { return null; }
            return entry.Text;
        }

        /// <summary>
        /// Looks up by the view's grid object's entity type and the view's ProfiledType.
        /// </summary>
        public string GetText( GridObjectView view ){ return GetText( view.GridObject.EntityType, view.ProfiledType ); }
        #endregion

        #region Public helper class - Entry

        #region Nested Types

        private class Entry
	    {
            public GMEntities EntityFilter;
            public GMViewTypes ViewFilter;
            public string Text;

            public Entry( GMEntities entityFilter, GMViewTypes viewFilter, string text )
            {
                this.EntityFilter = entityFilter;
                this.ViewFilter = viewFilter;
                this.Text = text;
            }

            public bool Matches( GMEntities entityType, GMViewTypes viewType )
            {
                return
                    this.EntityFilter.HasAny( entityType ) &&
                    this.ViewFilter.HasAny( viewType );
            }
            public bool Matches( GridObjectView view )
            {
                return Matches( view.GridObject.EntityType, view.ProfiledType );
            }
	    }
        #endregion

        #endregion
        #region Properties

        public string this[GridObjectView view] { get { return GetText( view ); } }

        /// <summary>
        /// The setter appends through AddText, so assigning to the same key twice does not change
        /// what the getter returns.
        /// </summary>
        public string this[GMEntities entityType, GMViewTypes viewType]
        {
            get { return GetText( entityType, viewType ); }
            set { AddText( entityType, viewType, value ); }
        }

        /// <summary>
        /// Both directions use GMViewTypes.All for the view filter.
        /// </summary>
        public string this[GMEntities entityType]
        {
            get { return GetText( entityType, GMViewTypes.All ); }
            set { AddText( entityType, GMViewTypes.All, value ); }
        }

        /// <summary>
        /// A new instance on every read, so additions made by one caller never reach another.
        /// </summary>
        public static TooltipTextCollection Empty { get { return new TooltipTextCollection(); } }
        /// <summary>
        /// Also built anew on every read. measureText starts with a newline so it lands on its own
        /// line after the text before it; the segment and polygon entries are split by view type,
        /// so Drawing views and Profile views get different first lines.
        /// </summary>
        public static TooltipTextCollection Default
        {
            get
            {
                TooltipTextCollection coll = new TooltipTextCollection();
                string measureText = Environment.NewLine + GridManagerLocalization.TT_SelectMany;
                string commonText = GridManagerLocalization.TT_SelectMove + Environment.NewLine + GridManagerLocalization.TT_ShowPosDialog;
                coll[GMEntities.XCoordinate | GMEntities.YCoordinate] = commonText;
                coll[GMEntities.Side] = "Click to modify!";
                coll[GMEntities.StraightSegment | GMEntities.GridPolygon, GMViewTypes.Drawing] = commonText + measureText;
                coll[ GMEntities.StraightSegment | GMEntities.GridPolygon, GMViewTypes.Profile ] =
                    "Right click to change profile!" + measureText;
                return coll;
            }
        }

        #endregion

        #region Privates

        /// <summary>
        /// Insertion order decides which text wins when several entries match.
        /// </summary>
        private List<Entry> mEntries = new List<Entry>();

        #endregion
    }
}
