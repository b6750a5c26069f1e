/*
 * A client proxy for the cache account service. Every call goes through the single server entry
 * "InvokeCacheAccountServiceMethod", passing the target method's name and an argument array that
 * must match that method's parameters in order.
 */
namespace Com.Lorverex.AppFabric.Extensions.Client.Pages.Cache.Accounts
{
    using System.Collections;
    using Microsoft.Web.Management.Client;
    using Microsoft.Web.Management.Server;

    sealed class CacheAccountServiceProxy : ModuleServiceProxy
    {
        public CacheAccountEntry[] GetAllowedClientAccounts()
        {
            // The server is expected to return an ArrayList of PropertyBag objects. A null result
            // would throw here on Count.
            ArrayList methodCallResult = (ArrayList)Invoke("InvokeCacheAccountServiceMethod", new object[] { "GetAllowedClientAccounts", new object[] { } });

            CacheAccountEntry[] result = new CacheAccountEntry[methodCallResult.Count];
            for (var index = 0; index < methodCallResult.Count; index++)
            {
                // If an element is a null bag, CreateInstace returns null and that array slot
                // stays null.
                result[index] = ResultObjectWrapper.CreateInstace<CacheAccountEntry>((PropertyBag)methodCallResult[index]);
            }

            return result;
        }

        public void GrantCacheAllowedClientAccount(string accountName, bool force)
        {
            Invoke("InvokeCacheAccountServiceMethod", new object[] { "GrantCacheAllowedClientAccount", new object[] { accountName, force } });
        }

        public void RevokeCacheAllowedClientAccount(string accountName)
        {
            Invoke("InvokeCacheAccountServiceMethod", new object[] { "RevokeCacheAllowedClientAccount", new object[] { accountName } });
        }
    }
}
