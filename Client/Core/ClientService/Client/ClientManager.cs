using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Client.EntityModels.Menu;

namespace Core.ClientService.Client
{
    public static class ClientManager
    {
        public static Task<List<MenuInfo>> GetDomainTypesListAsync(string language)
        {
            throw new NotImplementedException();
        }
    }
}
