/*
 * Keeps a small database in one JSON object file at the path in DataBase, so DataBase must be set
 * before any call. Each top-level property of that object is a table, and its value is a list of
 * key and value pairs. Load parses the whole file on every call, or gives an empty object when the
 * file does not exist. Rows turns one table into a typed list. AddRows loads the file, merges the
 * new rows in, and writes the whole object back while it holds fileLock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Client.Service.LocalService
{
    /// <summary>
    /// The local database: one JSON file, named by DataBase, that holds every table as a list of
    /// key and value rows.
    /// </summary>
    public static class STSHelper
    {
        /// <summary>
        /// C# locks are reentrant, so Load can take this lock again while AddRows already holds it.
        /// </summary>
        private static readonly object fileLock = new object();

        public static string DataBase { get; set; }

        public static IEnumerable<string> GetTableNames()
        {
            // Each call parses the file again, and a missing file gives no names.
            return Load().Properties().Select(p => p.Name).ToList();
        }

        public static IEnumerable<KeyValuePair<TKey, TValue>> FindAllKeyValues<TKey, TValue>(string table, Func<TKey, TValue, bool> filter)
        {
            var rows = Rows<TKey, TValue>(Load(), table);
            // With no filter, the list from Rows is returned as it is; otherwise a new filtered
            // list is built, so the caller never sees later writes.
            return filter == null ? rows : rows.Where(r => filter(r.Key, r.Value)).ToList();
        }

        /// <summary>
        /// Adds the rows to the table, each replacing the row of the same key.
        /// </summary>
        public static void AddRows<TKey, TValue>(string table, IEnumerable<KeyValuePair<TKey, TValue>> rows)
        {
            lock (fileLock)
            {
                var db = Load();
                var all = Rows<TKey, TValue>(db, table);
                foreach (var row in rows)
                {
                    // The static Equals compares boxed keys by value. For rows (1,a),(1,b), the
                    // second removes the first, so the table ends with one row (1,b) at its end.
                    all.RemoveAll(r => Equals(r.Key, row.Key));
                    all.Add(row);
                }
                db[table] = JToken.FromObject(all);
                // The file's folder is created before the write, so a database in a new folder can
                // be made.
                Directory.CreateDirectory(Path.GetDirectoryName(DataBase));
                File.WriteAllText(DataBase, db.ToString());
            }
        }

        private static JObject Load()
        {
            lock (fileLock)
            {
                // DateParseHandling.None keeps text that looks like a date as a string, so it is
                // written back unchanged.
                return File.Exists(DataBase) ? JsonConvert.DeserializeObject<JObject>(File.ReadAllText(DataBase), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) : new JObject();
            }
        }

        private static List<KeyValuePair<TKey, TValue>> Rows<TKey, TValue>(JObject db, string table)
        {
            // A table that is absent gives an empty list rather than null.
            return db[table]?.ToObject<List<KeyValuePair<TKey, TValue>>>() ?? new List<KeyValuePair<TKey, TValue>>();
        }
    }
}
