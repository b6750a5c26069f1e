/*
 * A typed view whose AccountName reads slot 0 of the server-sent property bag.
 */
namespace Com.Lorverex.AppFabric.Extensions.Client.Pages.Cache.Accounts
{
    using Microsoft.Web.Management.Server;

    class CacheAccountEntry : ResultObjectWrapper
    {
        public string AccountName
        {
            get { return (string)PropertyBag[0]; }
        }
    }
}
