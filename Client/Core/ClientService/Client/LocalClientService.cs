/*
 * Generic helpers wrap STSHelper's table reads and writes, and the login screen's stored values
 * are built on them. User configurations are keyed by lower-case user name, and plain string pairs
 * go in the Additional table. Every table lookup goes through FindAllKeyValues with a
 * key-and-value filter, and every write passes one row to AddRows. The file used is whatever
 * STSHelper.DataBase names at the moment of the call. GetNetDateTime is the one member that asks
 * the service instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Client.EntityModels.Login;
using Client.EntityModels.Menu;
using Client.MapModels;
using Client.Service.LocalService;
using Client.Service.StaticService;

namespace Core.ClientService.Client
{
    /// <summary>
    /// The program's local data, kept in the tables of STSHelper's database.
    /// </summary>
    public class LocalClientService
    {
        private const string AdditionalTable = "Additional";
        private const string UserConfigurationTable = "UserConfiguration";

        /// <summary>
        /// Returns the first matching value, or the type's default (null for classes) when nothing
        /// matches.
        /// </summary>
        public TValue FindData<TKey, TValue>(string table, Func<TKey, TValue, bool> filter)
        {
            return STSHelper.FindAllKeyValues(table, filter).Select(r => r.Value).FirstOrDefault();
        }

        /// <summary>
        /// Matches are sorted by the order key, largest first; the sorting runs when the result is
        /// enumerated.
        /// </summary>
        public IEnumerable<TValue> FindDatasDesc<TKey, TValue, TOrder>(string table, Func<TKey, TValue, bool> filter, Func<TValue, TOrder> order)
        {
            return STSHelper.FindAllKeyValues(table, filter).Select(r => r.Value).OrderByDescending(order);
        }

        /// <summary>
        /// Counts matching rows as a long; SetLoginData uses the count to choose the next list
        /// index.
        /// </summary>
        public long DataCount<TKey, TValue>(string table, Func<TKey, TValue, bool> filter)
        {
            return STSHelper.FindAllKeyValues(table, filter).LongCount();
        }

        /// <summary>
        /// Wraps the single pair in a one-element array for AddRows.
        /// </summary>
        public void AddData<TKey, TValue>(string table, TKey key, TValue value)
        {
            STSHelper.AddRows(table, new[] { new KeyValuePair<TKey, TValue>(key, value) });
        }

        public UserConfigVModel GetUserConfiguration(Func<string, UserConfiguration, bool> filter)
        {
            // With no stored match a blank configuration is mapped, so the result is never null
            // and its DomainType is then null.
            return UserConfigurationMapper.MapEntityToVModel(FindData(UserConfigurationTable, filter) ?? new UserConfiguration());
        }

        /// <summary>
        /// Stores the configuration of the signed-in user; the handler of UpdateUserConfigrations.
        /// </summary>
        public void SetUserConfiguration(object configuration)
        {
            // The key is the cached user's name in lower case, the same key UpdateDomainTypeLocal
            // looks up; the argument must be a UserConfiguration or the cast throws.
            AddData(UserConfigurationTable, CacheService.Current.User.UserName.ToLower(), (UserConfiguration)configuration);
        }

        public string GetAdditional(string key)
        {
            // Gives null when the key isn't stored.
            return FindData<string, string>(AdditionalTable, (k, v) => k == key);
        }

        public void SetAdditional(string key, string value)
        {
            AddData(AdditionalTable, key, value);
        }

        /// <summary>
        /// Whether auto-login was chosen when this user last signed in.
        /// </summary>
        public bool GetIsAutoLogin(string userName)
        {
            bool isAutoLogin;
            // Example: a stored flag of "True" with a stored name "a1" gives false for "A1",
            // because the name comparison is exact and case-sensitive.
            return bool.TryParse(GetAdditional("IsAutoLogin"), out isAutoLogin) && isAutoLogin && GetAdditional("UserName") == userName;
        }

        /// <summary>
        /// Code becomes the menu item's Tag through the mapper, and UpdateTranslateMenu finds the
        /// cancel entry by that tag.
        /// </summary>
        public MenuInfo GetCancelTranslateMenu(Action<object> action)
        {
            return new MenuInfo { Code = "canceltranslate", Action = action };
        }

        public string GetNetDateTime()
        {
            return ClientManager.GetServerTime();
        }
    }
}
