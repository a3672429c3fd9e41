/*
 * Keeps a SQLite table of cached images and help texts in a cache.db file in the current working
 * directory, keyed by an id and an integer type. InitCache must run first: it creates the table
 * only when the file is missing and opens the one connection that every insert and lookup reuses.
 * CloseCache closes and drops that connection. Image lookup compares the stored creation time with
 * a caller-supplied modification time and deletes stale rows, so a null result means the entry was
 * either absent or expired. Dispose does not close the connection.
 */
using System;
using System.Linq;

using System.Data.SQLite;
using System.Data;
using System.IO;

namespace Kernel.dotnet.ConstructionPicker
{
    public partial class HN_CacheManager : IDisposable
    {
        public HN_CacheManager()
        {
            
        }

        /// <summary>
        /// An existing file is opened without checking its schema, so a cache.db that lacks the
        /// cacheVar table makes later queries fail.
        /// </summary>
        public void InitCache()
        {
            if (!File.Exists("cache.db"))
            {
                _connection = new SQLiteConnection("Data Source=cache.db;Version=3;");
                _connection.Open();

                SQLiteCommand cmd1 = new SQLiteCommand("create table cacheVar (id text, type int, isPhoto bool, creationDate text, img blob, helpDescription text)", _connection);
                cmd1.ExecuteNonQuery();
            }
            else
            {
                _connection = new SQLiteConnection("Data Source=cache.db;Version=3;");
                _connection.Open();
            }
        }
        /// <summary>
        /// Because the field is set to null, repeated calls do nothing after the first.
        /// </summary>
        public void CloseCache()
        {
            if (_connection != null)
            {
                _connection.Close();
                _connection = null;
            }
        }

        public void InsertObjectCache(string id, int type, bool isPhoto, byte[] data, string helpDescription)
        {
            // SQLite stamps the creation date from the current UTC time as day.month.year
            // hours:minutes:seconds text. No uniqueness is enforced, so inserting the same id and
            // type twice leaves two rows.
            SQLiteCommand cmd2 = new SQLiteCommand("insert into cacheVar (id, type, isPhoto, creationDate, img, helpDescription) values (@id, @type, @isPhoto, strftime('%d.%m.%Y %H:%M:%S', 'now'), @data, @help)", _connection);
            cmd2.Parameters.Add("@id", System.Data.DbType.String).Value = id;
            cmd2.Parameters.Add("@type", DbType.Int32).Value = type;
            cmd2.Parameters.Add("@isPhoto", DbType.String).Value = isPhoto.ToString();
            cmd2.Parameters.Add("@data", System.Data.DbType.Binary, 20).Value = data;
            cmd2.Parameters.Add("@help", DbType.String).Value = helpDescription;
            cmd2.ExecuteNonQuery();
        }

        /// <summary>
        /// Only the first row matching id and type is read. isPhoto is overwritten only when a
        /// current image is returned, so on a miss or an expiry it keeps the caller's value.
        /// </summary>
        public byte[] GetCacheImg(string id, int type, ref bool isPhoto, string lastModification)
        {
            string query = "select creationDate, img, isPhoto from cacheVar where id=@id and type=@type";
            SQLiteCommand cmd3 = new SQLiteCommand(query, _connection);
            cmd3.Parameters.Add("@id", DbType.String).Value = id;
            cmd3.Parameters.Add("@type", DbType.Int32).Value = type;
            SQLiteDataReader reader = cmd3.ExecuteReader();
            if (reader.Read())
            {
                string creationDate = (string)reader["creationDate"];
                // When isCreationOlder reports the stored entry as older than lastModification,
                // every row for this id and type is removed. The next call then misses, and the
                // caller can rebuild the entry and insert it again.
                if (isCreationOlder(creationDate, lastModification))
                {
                    //promaz a vrat null

                    query = "delete from cacheVar where id=@id and type=@type";
                    cmd3 = new SQLiteCommand(query, _connection);
                    cmd3.Parameters.Add("@id", DbType.String).Value = id;
                    cmd3.Parameters.Add("@type", DbType.Int32).Value = type;
                    cmd3.ExecuteNonQuery();

                    return null;
                }
                else
                {
                    byte[] img = (byte[])reader["img"];
                    isPhoto = (bool)reader["isPhoto"];
                    return img;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null both when no row matches and when the matching row's help text is SQL NULL.
        /// Column 0 is helpDescription, the only selected column.
        /// </summary>
        public string GetCacheHelpDesc(string id, int type)
        {
            string query = "select helpDescription from cacheVar where id=@id and type=@type";
            SQLiteCommand cmd3 = new SQLiteCommand(query, _connection);
            cmd3.Parameters.Add("@id", DbType.String).Value = id;
            cmd3.Parameters.Add("@type", DbType.Int32).Value = type;
            SQLiteDataReader reader = cmd3.ExecuteReader();
            if (reader.Read())
            {
                string helpDesc = null;
                if (!reader.IsDBNull(0))
                {
                    helpDesc = (string)reader["helpDescription"];
                }
                return helpDesc;
            }
            return null;
        }

        protected virtual void Dispose(bool b)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private SQLiteConnection _connection;
    }
}
