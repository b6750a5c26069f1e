// Stand-in for IIS Manager's part in running an extension: what the program and the tests both
// use to create the provider, its service and the client module, and to open and drive pages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Web.Management.Client;
using Microsoft.Web.Management.Client.Win32;
using Microsoft.Web.Management.Server;

namespace ManagementHost
{
    public sealed class ModuleHost : IServiceProvider, IControlPanel, IManagementContext
    {
        private readonly IManagementUIService uiService;

        /// <summary>
        /// Creates the provider of that type name and its service, loads the client module that the
        /// provider's definition names and initializes it, so that it registers its pages.
        /// </summary>
        public ModuleHost(string providerTypeName, IManagementUIService uiService)
        {
            this.uiService = uiService;
            Pages = new List<ModulePageInfo>();
            Provider = (ModuleProvider)Activator.CreateInstance(Type.GetType(providerTypeName, true));
            Provider.Name = Provider.GetType().Name;
            Service = (ModuleService)Activator.CreateInstance(Provider.ServiceType);
            ModuleDefinition definition = Provider.GetModuleDefinition(this);
            var module = (Module)Activator.CreateInstance(Type.GetType(definition.ClientModuleTypeName, true));
            module.Initialize(this, new ModuleInfo(Service));
        }

        public ModuleProvider Provider { get; private set; }

        public ModuleService Service { get; private set; }

        public List<ModulePageInfo> Pages { get; private set; }

        public string ClientUserInterfaceTechnology
        {
            get { return "System.Windows.Forms.Control"; }
        }

        public void RegisterPage(ModulePageInfo pageInfo)
        {
            Pages.Add(pageInfo);
        }

        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(IManagementUIService))
            {
                return uiService;
            }
            return serviceType.IsInstanceOfType(this) ? this : null;
        }

        /// <summary>
        /// Creates and activates the page. It runs on the calling thread, which gets Windows Forms'
        /// synchronization context so that a background task completes back on it.
        /// </summary>
        public ModulePage OpenPage(ModulePageInfo pageInfo)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var page = (ModulePage)Activator.CreateInstance(pageInfo.PageType);
            page.Module = pageInfo.Module;
            page.OnActivated(true);
            return page;
        }

        public void Refresh(ModulePage page)
        {
            page.Refresh();
        }

        public List<TaskItem> GetTaskItems(ModulePage page)
        {
            return OfferedTasks(page).Select(offered => offered.Value).ToList();
        }

        /// <summary>
        /// Calls the public method of that name on the task list that offers it.
        /// </summary>
        public void RunTask(ModulePage page, string methodName)
        {
            foreach (KeyValuePair<TaskList, TaskItem> offered in OfferedTasks(page))
            {
                var methodItem = offered.Value as MethodTaskItem;
                if (methodItem != null && methodItem.MethodName == methodName)
                {
                    offered.Key.GetType().GetMethod(methodName).Invoke(offered.Key, null);
                    return;
                }
            }
            throw new InvalidOperationException("The page offers no task " + methodName + ".");
        }

        /// <summary>
        /// Each item the page's task lists offer now, with the list that offers it.
        /// </summary>
        private static IEnumerable<KeyValuePair<TaskList, TaskItem>> OfferedTasks(ModulePage page)
        {
            foreach (TaskList taskList in page.Tasks)
            {
                foreach (TaskItem item in taskList.GetTaskItems())
                {
                    yield return new KeyValuePair<TaskList, TaskItem>(taskList, item);
                }
            }
        }
    }
}
