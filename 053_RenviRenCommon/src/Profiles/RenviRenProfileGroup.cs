/*
 * Builds a library profile group from a Ruby script object. It reads display text, group, icon,
 * note, a data hash, profiles paired with their definitions, and export tables. Duplicate produces
 * a copy whose collections are duplicated through the DuplicationContext. Through ILibraryElement,
 * the trimmed name serves as the ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.ParameterManagement;
using IronRuby.Builtins;
using Welnevan.ProductModeling;
using Welnevan.UIControls;
using Welnevan.ProductConfigurator.Reporting;
using Welnevan.ProductConfigurator.CommonTypes;

namespace RenviRen.Common.Profiles
{
	public class RenviRenProfileGroup : IDuplicatable, ILibraryElement
	{
		public ParameterInstanceCollection Parameters { get; private set; }
		public string Name { get; private set; }
		public string DisplayName { get; private set; }
		public string Group { get; private set; }
		public string Icon { get; private set; }
		public string Note { get; private set; }
	  public IDictionary<string, object> Data;
	  public Table[] ExportTables { get; private set; }

		public IEnumerable<RenviRenProfile> Profiles
		{
			get { return _profiles; }
		}

		private List<RenviRenProfile> _profiles = new List<RenviRenProfile>();

		/// <summary>
		/// Used by Duplicate, which fills every property through an object initializer.
		/// </summary>
		private RenviRenProfileGroup()
		{
		}

		public RenviRenProfileGroup(ScriptInterpreter interpreter, string name, dynamic profileGroup, ParameterInstanceCollection parameters)
		{
			Name = name.Trim();
			Parameters = parameters;
			DisplayName = profileGroup.display_name;
			Group = profileGroup.group;
			Icon = profileGroup.icon;
			Note = profileGroup.note;
			RubyArray profiles = profileGroup.profiles;
			RubyArray profilesDefs = profileGroup.profile_defs;
			Hash data = profileGroup.data;
			// Ruby hash keys are converted with ToString, and the values are kept as they are.
			Data = (data).ToDictionary(kv => kv.Key.ToString(), kv => kv.Value);
			// Profiles and profile_defs are paired by index, so profile_defs needs at least as
			// many entries as profiles.
			for (int i = 0; i < profiles.Count; i++)
			{
				_profiles.Add(RenviRenProfile.FromScriptProfile((ScriptProfile)profiles[i], (RubyArray)profilesDefs[i], interpreter));
			}
		  RubyArray amadeusExportTables = profileGroup.amadeus_export as RubyArray;
		  // Null entries are skipped, and each remaining entry is cast to ScriptReportTable, with
		  // its framework object taken as a Table.
		  ExportTables = amadeusExportTables.Where(e => e!=null).Select(st => ((ScriptReportTable)st).__ExtractFrameworkObject() as Table).ToArray();
		}


		public object Duplicate(DuplicationContext ctx)
		{
			// Strings are copied as they are, while parameters, profiles, data and tables are
			// duplicated through the context.
			return new RenviRenProfileGroup()
			{
				Name = Name,
				DisplayName = DisplayName,
				Group = Group,
				Icon = Icon,
				Note = Note,
				Parameters = ctx.Duplicate(Parameters),
				_profiles = ctx.Duplicate(_profiles),
			  Data = ctx.Duplicate<string, object>(Data),
			  ExportTables = ctx.Duplicate<Table>(ExportTables)
			    
			};
		}

		// ILibraryElement

		string ILibraryElement.DisplayName
		{
			get { return DisplayName; }
		}

		string ILibraryElement.ID
		{
			// The trimmed Name set in the constructor serves as the library ID.
			get { return Name; }
		}

		string ILibraryElement.Icon
		{
			get { return Icon; }
		}
	}
}
