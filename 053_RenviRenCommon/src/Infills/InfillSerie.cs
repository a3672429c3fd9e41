/*
 * Holds one serie of infill product definitions read from XML, with its parameters, optional sash
 * divisions and the set of enabled infill types. Deserialize fills Infills and then groups each
 * infill by its InfillType into a private map. The type queries (InfillTypes, HasInfillType,
 * GetInfillsByType) read that map rather than Infills. Parameter-backed properties look names up
 * in Parameters; the flags check that the name exists first, the thickness limits do not. SubSet
 * clones the serie and narrows the map and enabled types to a given list, and Clear empties every
 * collection and the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.ProductModeling;
using Welnevan.UIControls;
using Welnevan.Utils;

using RenviRen.Common.Content;

namespace RenviRen.Common.Infills
{
	[Managed]
	public class InfillSerie : ContentElement,  ILibraryElement
	{
		public virtual ManagedCollection<InfillProductDefinition> Infills { get; set; }
		public virtual ManagedParameterCollection Parameters { get; set; }
		public virtual ManagedCollection<InfillSashDivision> SashDivisions { get; set; }
		public virtual InfillTypesAsAttribute EnabledInfillTypes { get; set; }

		/// <summary>
		/// Keys are infill types, each mapped to its infills in Infills order. AddInfill fills it
		/// during Deserialize, and SubSet and CopyDataIntoClone replace it; later edits to Infills
		/// do not reach it.
		/// </summary>
		private Dictionary<InfillType, List<InfillProductDefinition>> _infillMap = new Dictionary<InfillType, List<InfillProductDefinition>>();
		public bool ShowAsWindowInStructureSettings { get; set; }

		public IEnumerable<InfillType> InfillTypes
		{
			get 
            { 
                // Lists only types that have an infill in the map, so an enabled type with no
                // infill is absent here.
                return _infillMap.Keys; 
            }
		}

		public bool HasSashDivision
		{
			get
			{
				// The Any check guards the indexer, so a serie without a SashDivision parameter
				// reads as false instead of reaching the lookup.
				return Parameters.Any(e => e.Name == "SashDivision") && Parameters["SashDivision"].BoolValue;
			}
		}

		public bool IsCapDependent
		{
			get
			{
				return Parameters.Any(e => e.Name == "CapDependent") && Parameters["CapDependent"].BoolValue; 
			}
		}

		public double MinGlassThickness
		{
			get
			{
				// Unlike the flags above, no presence check is made, so callers rely on the serie
				// defining MinGlassThickness (and MaxGlassThickness below).
				return Parameters["MinGlassThickness"].DoubleValue;
			}
		}

		public double MaxGlassThickness
		{
			get
			{
				return Parameters["MaxGlassThickness"].DoubleValue;
			}
		}

		public InfillProductDefinition DefaultInfill
		{
			get
			{
				// The first infill, in Infills order, whose type is a fix type; null when none is.
				return Infills.FirstOrDefault(e => e.InfillType.IsFix);
			}
		}

		public InfillType DefaultInfillType
		{
			get
			{
				// DefaultInfill runs a fresh search on each read; a serie without a fix infill
				// yields a null type.
				if (DefaultInfill == null)
				{
					return null;
				}

				return DefaultInfill.InfillType;
			}
		}

		public bool HasInfillInGlassToGlass
		{
			get
			{
				return Infills.Any(e => e.InGlassToGlassSystem);
			}
		}

		public InfillProductDefinition InfillInGlassToGlass
		{
			get
			{
				// First throws when no infill is in a glass-to-glass system, so check
				// HasInfillInGlassToGlass before reading this.
				return Infills.First(e => e.InGlassToGlassSystem);
			}
		}
		#region ManagedObject

		protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
		{
			base.Deserialize(xml, ctx, args);

			EnabledInfillTypes = ctx.Deserialize<InfillTypesAsAttribute>(xml.Attribute("type"));
			Parameters = ctx.Deserialize<ManagedParameterCollection>(xml.Element("SerieParameters"));
			var sashDivisions = xml.Element("SashDivisions");
			// SashDivisions is optional; when the element is absent it stays unset, which
			// Serialize and Clear allow for by checking null.
			if (sashDivisions != null)
			{
				SashDivisions = ctx.Deserialize<ManagedCollection<InfillSashDivision>>(sashDivisions);
			}
			// Every "Infill" child becomes an InfillProductDefinition, with this serie's Id passed
			// as an extra deserialization argument.
			Infills = new ManagedCollection<InfillProductDefinition>(ctx.DeserializeAll<InfillProductDefinition>(xml.Elements("Infill"),  this.Id));

            // The map is built only after Infills is assigned, so infills sharing a type keep
            // their document order in the map.
            foreach (var infill in Infills)
            {
                AddInfill(infill.InfillType, infill);
            }
		}

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
		{
			// The element is named "Serie" whatever name the caller passes.
			XElement xml = base.Serialize(ctx, "Serie", args);
			xml.Add(ctx.Serialize<InfillTypesAsAttribute>(EnabledInfillTypes, "type"));
			xml.Add(ctx.Serialize(Parameters, "SerieParameters", "Parameter"));
			if (SashDivisions != null)
			{
				xml.Add(ctx.Serialize(SashDivisions, "SashDivisions", "SashDivision"));
			}

			// Infills are written as "Infill" elements directly under the serie, as Deserialize
			// reads them.
			xml.Add(ctx.SerializeAll(Infills, "Infill"));
			return xml;
		}

		public override string ToString()
		{
			return Id;
		}

        private void AddInfill(InfillType infillType, InfillProductDefinition infill)
        {
            // A list is created on the first infill of a type, so every key holds at least one
            // infill.
            if (!_infillMap.ContainsKey(infillType))
            {
                _infillMap.Add(infillType, new List<InfillProductDefinition>());
            }

            _infillMap[infillType].Add(infill);
        }

		#endregion

		public bool IsInfillTypeEnabled(string typeId)
		{
			// Checks the enabled set, independent of whether any infill has that type;
			// HasInfillType checks the map instead.
			return EnabledInfillTypes.Types.Any(e => e.Id == typeId);
		}

		public bool HasInfillType(string typeId)
		{
			// Keys are matched by Id, not by the dictionary's own key lookup.
			return _infillMap.Keys.Any(e => e.Id == typeId);
		}

		public bool HasInfillType(InfillType type)
		{
			return HasInfillType(type.Id);
		}

		public IEnumerable<InfillProductDefinition> GetInfillsByType(InfillType type)
		{
			return GetInfillsByType(type.Id);
		}

		public IEnumerable<InfillProductDefinition> GetInfillsByType(string typeId)
		{
			// An unknown type id yields an empty sequence rather than an exception.
			if (!HasInfillType(typeId)) 
            { 
                return Enumerable.Empty<InfillProductDefinition>(); 
            }

            // Returns the map's own list, not a copy, so callers see later changes to it,
            // including Clear emptying it.
            IEnumerable<InfillProductDefinition> infills = _infillMap[_infillMap.Keys.First(e => e.Id == typeId)];

			return infills;
		}	

		public InfillProductDefinition GetInfillById(string id)
		{
			// Null when no infill has that id.
			return Infills.FirstOrDefault(e => e.Id == id);
		}

		public InfillSerie SubSet(IEnumerable<InfillType> subsetInfillTypes, XmlLibrary library)
		{
			InfillSerie cloned = Clone(library);

            // Keeps only entries whose key appears in subsetInfillTypes and gives each a new list,
            // so the subset's lists are independent of this serie's. Only the map is narrowed; the
            // cloned Infills collection stays as duplicated.
            cloned._infillMap = this._infillMap.Where(map => _infillMap.Keys.Intersect(subsetInfillTypes).Contains(map.Key)).ToDictionary(x => x.Key, x => new List<InfillProductDefinition>(x.Value));

			// Enabled types become exactly the requested list: a subset {A, B} of a serie with
			// infills of types A and C gives map {A} but enabled types {A, B}.
			cloned.EnabledInfillTypes.Types = subsetInfillTypes.ToList();
			return cloned;
		}

        public void Clear()
        {
            if (SashDivisions != null)
            {
                SashDivisions.Clear();
            }

            // EnabledInfillTypes and Parameters are cleared without null checks, unlike
            // SashDivisions and Infills.
            EnabledInfillTypes.Types.Clear();

            if (Infills != null)
            {
                Infills.Clear();
            }

            Parameters.Clear();

            // Lists are emptied before the map is dropped, so a list already returned by
            // GetInfillsByType also reads empty.
            foreach (var infillList in _infillMap.Values)
            {
                infillList.Clear();
            }

            _infillMap.Clear();
        }

        private InfillSerie Clone(Welnevan.ProductModeling.LegacyCMF.XmlLibrary library)
        {
            var clone = new InfillSerie();
            // The duplication context is built from the library, with its other two arguments
            // null.
            CopyDataIntoClone(clone, new DuplicationContext(library, null, null));

            return clone;
        }

		#region ILibrary element

		string ILibraryElement.DisplayName { get { return DisplayName; } }
		string ILibraryElement.ID { get { return Id; } }
		/// <summary>
		/// Exposes the icon's Id rather than the icon object.
		/// </summary>
		string ILibraryElement.Icon { get { return Icon.Id; } }

		#endregion

		#region ManagedObject

		protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
		{
			base.CopyDataIntoClone(clone, ctx);

			InfillSerie serieClone = (InfillSerie)clone;

			serieClone.Infills = ctx.Duplicate<ManagedCollection<InfillProductDefinition>>(this.Infills);
			serieClone.Parameters = ctx.Duplicate<ManagedParameterCollection>(Parameters);
			serieClone.SashDivisions = ctx.Duplicate<ManagedCollection<InfillSashDivision>>(SashDivisions);
			serieClone.EnabledInfillTypes = ctx.Duplicate<InfillTypesAsAttribute>(EnabledInfillTypes);
			// The map goes through the context's dictionary overload; the bool flag is copied
			// directly.
			serieClone._infillMap = ctx.Duplicate<InfillType, List<InfillProductDefinition>>(_infillMap);
			serieClone.ShowAsWindowInStructureSettings = ShowAsWindowInStructureSettings;
		}

		#endregion
	}
}
