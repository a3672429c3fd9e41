/*
 * Attributes that mark public methods of a tool collection as data tools and carry their traits as
 * flags; each boolean property reads and writes a single bit of the shared flag field.
 */
using System;
using Welnevan.CodeGen.Abstractions;
using Welnevan.DebugUtils;
using Welnevan.ProductModeling.Data;

namespace Welnevan.ProductModeling.DataTools
{
	public class DataToolAttribute : Attribute
	{
		public string DisplayName { get; }
		public string Description { get; set; } = "";
		public bool HiddenFromGUI
		{
			get { return _traits.HasFlag(DataToolTraits.HiddenFromGUI); }
			set { UpdateTraits(DataToolTraits.HiddenFromGUI, value); }
		}

		public bool RunOnCI
		{
			get { return _traits.HasFlag(DataToolTraits.RunOnCI); }
			set { UpdateTraits(DataToolTraits.RunOnCI, value); }
		}

		public DataToolTraits Traits
		{
			get { return _traits; }
		}

		protected DataToolTraits _traits = DataToolTraits.General;

		public DataToolAttribute(string displayName = "")
		{
			DisplayName = displayName;
		}

		/// <summary>
		/// Sets or clears only the given bits; for example, clearing RunOnCI leaves HiddenFromGUI
		/// and any Validator bit untouched.
		/// </summary>
		protected void UpdateTraits(DataToolTraits traits, bool value)
		{
			if (value)
			{
				_traits |= traits;
			}
			else
			{
				_traits &= ~traits;
			}
		}
	}

	public class ValidatorToolAttribute : DataToolAttribute
	{
		public bool RunOnSave
		{
			get { return _traits.HasFlag(DataToolTraits.RunOnSave); }
			set { UpdateTraits(DataToolTraits.RunOnSave, value); }
		}

		public ValidatorToolAttribute(string displayName = "")
			: base(displayName)
		{
			// The Validator bit is set in the constructor, before any named arguments in the
			// attribute usage are applied, so setting RunOnSave adds to it rather than replacing
			// it.
			UpdateTraits(DataToolTraits.Validator, true);
		}
	}

	public class ManipulatorToolAttribute : DataToolAttribute
	{
		public ManipulatorToolAttribute(string displayName = "")
			: base(displayName)
		{
			UpdateTraits(DataToolTraits.Manipulator, true);
		}
	}
}
