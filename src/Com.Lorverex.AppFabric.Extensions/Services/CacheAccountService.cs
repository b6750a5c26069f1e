/*
 * Lists, grants and revokes the cache cluster's allowed client accounts. Each method builds a
 * fresh PowershellHost pipeline that runs Use-CacheCluster and then the account cmdlet, and runs
 * it synchronously. Exceptions thrown by Invoke pass straight to the caller.
 */
using System.Collections;
using Com.Lorverex.AppFabric.Extensions.Powershell;
using Microsoft.Web.Management.Server;
using System.Management.Automation;

namespace Com.Lorverex.AppFabric.Extensions.Services
{
    internal sealed class CacheAccountService : ChildServiceBase
    {
        [ModuleServiceMethod(PassThrough = true)]
        public ArrayList GetAllowedClientAccounts  ()
        {
            ArrayList resultCollection = new ArrayList();


            PowershellHost powershellHost = new PowershellHost();
            powershellHost.AddCommand("Use-CacheCluster");
            powershellHost.AddCommand("Get-CacheAllowedClientAccounts");
            PSDataCollection<PSObject> output = powershellHost.Invoke();

            // Each output object is unwrapped to its BaseObject and stored under key 0 of its own
            // PropertyBag, so the client gets one single-entry bag per account; no output gives an
            // empty list.
            for (int i = 0; i < output.Count; i++)
            {
                PropertyBag result = new PropertyBag();
                result[0] = output[i].BaseObject;
                resultCollection.Add(result);
            }
            return resultCollection;
        }

        [ModuleServiceMethod(PassThrough = true)]
        public void GrantCacheAllowedClientAccount(string accountName, bool force)
        {
            PowershellHost powershellHost = new PowershellHost();
            powershellHost.AddCommand("Use-CacheCluster");
            powershellHost.AddCommand("Grant-CacheAllowedClientAccount");
            // Account and Force attach to Grant-CacheAllowedClientAccount, the last command added;
            // Force is a switch, included only when force is true.
            powershellHost.AddParameter("Account", accountName);
            if (force)
            {
                powershellHost.AddParameter("Force");
            }
            powershellHost.Invoke();
        }

        [ModuleServiceMethod(PassThrough = true)]
        public void RevokeCacheAllowedClientAccount(string accountName)
        {
            PowershellHost powershellHost = new PowershellHost();
            powershellHost.AddCommand("Use-CacheCluster");
            powershellHost.AddCommand("Revoke-CacheAllowedClientAccount");
            powershellHost.AddParameter("Account", accountName);
            powershellHost.Invoke();
        }

    }
}
