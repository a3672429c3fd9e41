/*
 * Represents a read-only database document. Loading it reads its Ruby interpreter script and
 * optional class definitions from the library, registers those definitions as an interpreter
 * module, and only then reads its records. Both Lookup overloads go through LookupImpl, which
 * finds a record by id and turns every failure into an XmlDatabaseException naming this database.
 * Serialize always throws, so these objects are only ever read.
 */
using System.Collections.Generic;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.Utils;
using System.Linq;
using System;

namespace Welnevan.ProductConfigurator.Data
{
    /// <summary>
    /// This class represents .database files.
    /// </summary>
    [IdDefinedByDocumentNameAttribute]
    public class XmlDatabase : ManagedObject
    {
        [IdAttribute]
        public virtual string Name { get; set; }

        /// <summary>
        /// Text stored under the group id, or under Name when there is no group; Deserialize throws
        /// if it is missing.
        /// </summary>
        public virtual string GlobalInterpreterScriptCode { get; set; }
        

        /// <summary>
        /// Is <c>null</c> if there are no global definitions
        /// </summary>
        public UserModule GlobalDefinitionsModule { get; private set; }
        /// <summary>
        /// Taken from the deserialization context before the records are read.
        /// </summary>
        public ProductLibrary Library { get; private set; }        
        
        public virtual ManagedCollection<XmlDatabaseRecord> Records { get; set; }

        public XmlDatabase()
        {           
            // Starts empty so HasRecord and Lookup work before deserialization replaces the
            // collection.
            Records = new ManagedCollection<XmlDatabaseRecord>();
        }

        public object Lookup(string id, IDictionary<string, object> parameterValues)
        {
            return LookupImpl(id, rec => rec.GetObject(parameterValues));
        }

        public object Lookup(string id, params object[] parameterValuesInOrder)
        {         
            return LookupImpl(id, rec => rec.GetObject(parameterValuesInOrder));
        }

        private object LookupImpl(string id, Func<XmlDatabaseRecord, object> lookupFunc)
        {
             try
             {                
                 // Linear search; if ids repeat, the first record in collection order wins.
                 var rec = Records.FirstOrDefault(r => r.Id == id);
                 // Thrown here so the catch below reports a missing id through IdNotFound.
                 if (rec == null)
                     throw new KeyNotFoundException();
                 
                 return lookupFunc(rec);
             }
             catch (KeyNotFoundException)
             {
                 // A KeyNotFoundException raised inside the record's own lookup also lands here
                 // and is reported as a missing record id.
                 throw XmlDatabaseException.IdNotFound(Name, id);
             }
             catch (Exception ex)
             {
                 // Every other exception, including errors from the record itself, is wrapped with
                 // the database name.
                 throw new XmlDatabaseException(Name, ex);
             }            
        }

        public bool HasRecord(string id)
        {
            return Records.Any(e => e.Id == id);
        }

        /// <summary>
        /// Database files are only read.
        /// </summary>
        protected override System.Xml.Linq.XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            throw new NotSupportedException("Xml databases are read-only.");
        }

        protected override void Deserialize(System.Xml.Linq.XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            Library = (ProductLibrary)ctx.Library;
             var doc = Library.GetDocument<XmlDatabase>(Name);
             // Scripts are found by group id when the document belongs to a group, otherwise by
             // name: a database "Doors" with no group reads "Doors" and "Doors.Classes".
             string groupId = Name;
             if(doc.Group != null)
                groupId = doc.Group.Id;
             
             // == Script ==                                 
             var scriptCode = Library.GetObject<ManagedText>(groupId);
             // The ".Classes" text is optional; without it GlobalDefinitionsModule stays null and
             // nothing is registered.
             var definitionCode = Library.GetObject<ManagedText>(groupId + ".Classes");
             if (scriptCode == null)
                 throw new System.Exception(string.Format("Interpreter script <{0}.rb> not found ! ", Name));
             GlobalInterpreterScriptCode = scriptCode.Text;
             var definitionModuleCode = definitionCode != null ? definitionCode.Text : null;
             
             // == Definition Script ==
             GlobalDefinitionsModule = definitionModuleCode != null ? new UserModule(definitionModuleCode, "Module_" + Name) : null;
             // The module, named "Module_" plus the database name, is registered with the
             // interpreter of ctx.Library, which must be a ScriptingLibrary for the cast to
             // succeed.
             if(GlobalDefinitionsModule != null)
                ((ScriptingLibrary)ctx.Library).ScriptInterpreter.RegisterModule(GlobalDefinitionsModule);

             // == Records == 
             // Must be executed as the last step, otherwhise there could be messages like:
             // " instance variable '@Library' has not been defined" appearing because the Records
             // were deserialized but the Library was not assigned yet
             Records = ctx.Deserialize<ManagedCollection<XmlDatabaseRecord>>(xml.Element("Database"), this);

        }
    }
}
