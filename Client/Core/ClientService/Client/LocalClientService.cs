using System;
using System.Collections.Generic;
using Client.EntityModels.Menu;
using Client.MapModels;

namespace Core.ClientService.Client
{
    public class LocalClientService
    {
        public TValue FindData<TKey, TValue>(string table, Func<TKey, TValue, bool> filter)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<TValue> FindDatasDesc<TKey, TValue, TOrder>(string table, Func<TKey, TValue, bool> filter, Func<TValue, TOrder> order)
        {
            throw new NotImplementedException();
        }

        public long DataCount<TKey, TValue>(string table, Func<TKey, TValue, bool> filter)
        {
            throw new NotImplementedException();
        }

        public void AddData<TKey, TValue>(string table, TKey key, TValue value)
        {
            throw new NotImplementedException();
        }

        public UserConfigVModel GetUserConfiguration(Func<string, UserConfigVModel, bool> filter)
        {
            throw new NotImplementedException();
        }

        public bool GetIsAutoLogin(string userName)
        {
            throw new NotImplementedException();
        }

        public void SetAdditional(string key, string value)
        {
            throw new NotImplementedException();
        }

        public MenuInfo GetCancelTranslateMenu(Action<object> action)
        {
            throw new NotImplementedException();
        }

        public string GetNetDateTime()
        {
            throw new NotImplementedException();
        }
    }
}
