/*
 * Registers the extension's two pages, the cache accounts page and the configuration backup page,
 * with the host's control panel when the host initializes this module.
 */
namespace Com.Lorverex.AppFabric.Extensions.Client
{
    using System;
    using Com.Lorverex.AppFabric.Extensions.Client.Pages.Cache.Accounts;
    using Com.Lorverex.AppFabric.Extensions.Client.Pages.Cache.ConfigBackup;
    using Microsoft.Web.Management.Client;
    using AccountsPageResources = Com.Lorverex.AppFabric.Extensions.Client.Resources.Cache.CacheAccountsPage;
    using BackupPageResources = Com.Lorverex.AppFabric.Extensions.Client.Resources.Cache.ConfigBackupPage;

    /// <summary>
    /// The client module that the provider names; it registers the extension's pages with the
    /// host.
    /// </summary>
    sealed class AppFabricExtensionsModule : Module
    {
        protected override void Initialize(IServiceProvider serviceProvider, ModuleInfo moduleInfo)
        {
            // The base call comes first, because GetService below draws on the service provider
            // handed over here.
            base.Initialize(serviceProvider, moduleInfo);

            // If no control panel service is offered, the cast yields null and the first
            // RegisterPage call throws.
            var controlPanel = (IControlPanel)GetService(typeof(IControlPanel));
            // Each entry ties the page type to this module and takes its title and description
            // from that page's resource class, along with two images for it.
            controlPanel.RegisterPage(new ModulePageInfo(this, typeof(CacheAccountsPage), AccountsPageResources.Title, AccountsPageResources.Description, Properties.Resources.People_32, Properties.Resources.People_48));
            controlPanel.RegisterPage(new ModulePageInfo(this, typeof(ConfigBackupPage), BackupPageResources.Title, BackupPageResources.Description, Properties.Resources.fileexport_32, Properties.Resources.fileexport_48));
        }
    }
}
