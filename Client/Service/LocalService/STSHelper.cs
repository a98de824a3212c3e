using System;
using System.Collections.Generic;

namespace Client.Service.LocalService
{
    public static class STSHelper
    {
        public static string DataBase { get; set; }

        public static IEnumerable<string> GetTableNames()
        {
            throw new NotImplementedException();
        }

        public static IEnumerable<KeyValuePair<TKey, TValue>> FindAllKeyValues<TKey, TValue>(string table, Func<TKey, TValue, bool> filter)
        {
            throw new NotImplementedException();
        }

        public static void AddRows<TKey, TValue>(string table, List<KeyValuePair<TKey, TValue>> rows)
        {
            throw new NotImplementedException();
        }
    }
}
