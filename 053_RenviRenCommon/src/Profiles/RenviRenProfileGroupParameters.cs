/*
 * Holds a named set of parameter values bound to an XML database record. The constructor builds a
 * parameter collection from the record's definitions and applies any supplied values whose names
 * match. GetProfileGroup asks the record for the object matching the current values and wraps it
 * in a RenviRenProfileGroup. Instances are equal when their names and parameter collections are
 * equal.
 */
using System;
using System.Collections.Generic;
using Welnevan.RubyScripting;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.ProductConfigurator.Data;

namespace RenviRen.Common.Profiles
{
  public class RenviRenProfileGroupParameters : IDuplicatable
  {
    public string Name { get; private set; }
    internal XmlDatabaseRecord Record { get; private set; }
    public ParameterInstanceCollection Parameters { get; private set; }

    public RenviRenProfileGroupParameters(string name, XmlDatabaseRecord record, IDictionary<string, object> parameters)
    {
      Name = name;
      Record = record;
      Parameters = new ParameterInstanceCollection(Record.ParameterDefinitions);

      if (parameters != null)
      {
        foreach (var param in Parameters)
        {
          // Supplied keys with no matching definition are ignored, and definitions without a
          // supplied key keep the value the collection gives them.
          if (parameters.ContainsKey(param.Name))
          {
            param.TrySetValue(parameters[param.Name], ValueChangeType.Other);
          }
        }
      }
    }

    private RenviRenProfileGroupParameters()
    {
    }

    public object Duplicate(DuplicationContext ctx)
    {
      // The copy shares the same Record and Parameters collection, so changing a value through
      // either instance shows in both.
      return new RenviRenProfileGroupParameters()
      {
        Name = Name,
        Record = Record,
        Parameters = Parameters,
      };
    }

    public override bool Equals(object obj)
    {
      var @params = obj as RenviRenProfileGroupParameters;
      if (@params == null || @params.Name != Name)
          return false;
      return Name == @params.Name && Parameters.Equals(@params.Parameters);
    }

    public override int GetHashCode()
    {
      // Hashes only the type and Name, which stays consistent with Equals because equal instances
      // always have equal names.
      return GetType().GetHashCode() * 31 + Name.GetHashCode();
    }

    internal RenviRenProfileGroup GetProfileGroup(ScriptInterpreter interpreter)
    {
      // The record resolves the script object from the current parameter values, and the same
      // collection is handed to the group.
      var profileGroup = Record.GetObject(Parameters);
      return new RenviRenProfileGroup(interpreter, Name, profileGroup, Parameters);
    }
  }

}
