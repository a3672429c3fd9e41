/*
 * Reports a failure while using an XML database; the message gives the database name and an
 * optional reason, so IdNotFound("Doors", "D1") reads "Error calling XmlDatabase Doors! No record
 * found with id=D1!".
 */
using System;

namespace Welnevan.ProductConfigurator.Data
{
    public class XmlDatabaseException : Exception
    {
        public XmlDatabaseException(string dbName, string reason, Exception innerException)
            : base(string.Format("Error calling XmlDatabase {0}! {1}", dbName, reason), innerException)
        {
        }

        public XmlDatabaseException(string dbName, Exception innerException)
            : this(dbName, "", innerException)
        {
        }

        public static XmlDatabaseException IdNotFound(string dbName, string id)
        {
            return new XmlDatabaseException(dbName, string.Format("No record found with id={0}!", id), null);
        }
    }
}
