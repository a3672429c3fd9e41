/*
 * Defines the bit flags that name product functionalities and the contract a functionality manager
 * fulfils to register with a product library, read and write its FGS XML, create functionality
 * definitions and builders, and load or default its settings.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Welnevan.RubyScripting.Typing;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Attributes;
using Welnevan.ProductModeling;
using Welnevan.ProductConfigurator.Configuration;
using Welnevan.ProductConfigurator.Utils;

namespace Welnevan.ProductConfigurator
{
	/// <summary>
	/// Each member is one bit starting at 1 &lt;&lt; 1, so members can be combined; the aliases
	/// below reuse these bits and add none.
	/// </summary>
	[Flags]
	public enum FunctionalityFlags
	{
		None = 0,
		ProductTreeBuilding = 1 << 1,
		VisualModel = 1 << 2,
		GUI = 1 << 3,
		Drawing = 1 << 4,
		Wireframe = 1 << 5,
		Report = 1 << 6,

		/// <summary>
		/// Other names the functionality managers use for the same bits.
		/// </summary>
		ParameterDefinition = ProductTreeBuilding,
		ProductTree = ProductTreeBuilding,
		Visualization = VisualModel,
		Gui = GUI,
		GuiFunctionality = GUI,
		DrawingFunctionality = Drawing,
		Reporting = Report
	}

	#region IFunctionalityManager
	
	public interface IFunctionalityManager
	{
		int ExecutionPriority { get; }
		int LoadingPriority { get; }
		IEnumerable<TypeDescriptor> KnownUserTypes { get; }
		IEnumerable<Type> KnownScriptInterfaces { get; }
		/// <summary>
		/// May combine several functionality bits when one manager handles more than one
		/// functionality.
		/// </summary>
		FunctionalityFlags ManagedFunctionalityTypes { get; }

		XElement TrySelectFGSElement(XElement productXml);
		IEnumerable<FunctionalityDefinition> CreateFunctionalityDefinitions(ProductLibrary library);
		IFunctionalityBuilder CreateFunctionalityBuilder(ProductLibrary library, object source);

		void SerializeFGS(FunctionalityDefinitionGroup fgs, XElement productElement);

		void Register(ProductLibrary library);
		/// <summary>
		/// Receives the settings for one functionality type on top of the given base settings, read
		/// from the XML under parentXml.
		/// </summary>
		FunctionalitySettings TryLoadFunctionalitySettings(ProductLibrary library, FunctionalityFlags functionalityType, FunctionalitySettings baseSettings, XContainer parentXml);
		FunctionalitySettings TryCreateDefaultFunctionalitySettings(ProductLibrary library, FunctionalityFlags functionalityType, FunctionalitySettings baseSettings);
	}
	#endregion

	/// <summary>
	/// Exposes the same ProductTreeUpdateContext type that IFunctionalityBuilder.Build receives.
	/// </summary>
	public interface IHasProductTreeUpdateContext
	{
		ProductTreeUpdateContext TreeUpdateContext { get; }
	}
}
