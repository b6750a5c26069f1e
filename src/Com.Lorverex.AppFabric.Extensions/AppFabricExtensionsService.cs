/*
 * Server entry point the client calls by pass-through: each public method picks a child service
 * type and forwards a method name and arguments to it, returning whatever that method returns.
 */
using System;
using Com.Lorverex.AppFabric.Extensions.Services;
using Microsoft.Web.Management.Server;

namespace Com.Lorverex.AppFabric.Extensions
{
    internal class AppFabricExtensionsService : ModuleService
    {

        [ModuleServiceMethod(PassThrough = true)]
        public object InvokeCacheAccountServiceMethod (string methodName, params object[] parameters)
        {
           return  InvokeChildServiceMethod(typeof(CacheAccountService), methodName, parameters);
        }

        [ModuleServiceMethod(PassThrough = true)]
        public object InvokeCacheConfigBackupServiceMethod(string methodName, params object[] parameters)
        {
            return InvokeChildServiceMethod(typeof(CacheConfigBackupService), methodName, parameters);
        }

        /// <summary>
        /// A new child instance is created on every call, so child services keep no state between
        /// requests; a name with no matching method yields null.
        /// </summary>
        private object InvokeChildServiceMethod (Type childServiceType, string methodName, object[] parameters){

            ChildServiceBase childService = (ChildServiceBase)CreateChildService(childServiceType);

            return  childService.InvokeMethod(methodName, parameters);

        }
    }
}
