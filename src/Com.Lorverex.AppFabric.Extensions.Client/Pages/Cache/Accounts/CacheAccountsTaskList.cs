/*
 * Supplies the task panel entries for CacheAccountsPage. Add is always offered when no load is
 * running, an information message appears while the list is empty, and Remove appears only while
 * an account is selected. The first argument of each MethodTaskItem names a public method of this
 * class, which forwards to the page. Renaming AddAccount or RemoveAccount therefore means changing
 * these strings too.
 */
namespace Com.Lorverex.AppFabric.Extensions.Client.Pages.Cache.Accounts
{
    using System.Collections;
    using System.Collections.Generic;
    using Microsoft.Web.Management.Client;
    using Microsoft.Web.Management.Client.Win32;
    using PageResources = Com.Lorverex.AppFabric.Extensions.Client.Resources.Cache.CacheAccountsPage;
    using Resources = Properties.Resources;

    sealed class CacheAccountsTaskList : TaskList
    {
        CacheAccountsPage owner;

        MethodTaskItem addAccountTaskItem;
        internal MethodTaskItem removeAccountTaskItem;
        internal MessageTaskItem noAccountTaskItem;

        public CacheAccountsTaskList(CacheAccountsPage owner)
        {
            this.owner = owner;
            this.addAccountTaskItem = new MethodTaskItem("AddAccount", PageResources.AddAccountTaskItemText, "Tasks", PageResources.AddAccountTaskItemDescription, Resources.user_add);
            this.removeAccountTaskItem = new MethodTaskItem("RemoveAccount", PageResources.RemoveAccountTaskItemText, "Tasks", PageResources.RemoveAccountTaskItemDescription, Resources.user_delete);
            this.noAccountTaskItem = new MessageTaskItem(MessageTaskItemType.Information, PageResources.NoAccountListedMessage, "Info");
        }

        public override ICollection GetTaskItems()
        {
            // While the page's background load runs, no task is offered, so no add or remove can
            // overlap it.
            if (owner.InProgress)
            {
                return new TaskItem[0];
            }

            List<TaskItem> tasks = new List<TaskItem>();
            tasks.Add(this.addAccountTaskItem);

            if (!owner.HasAllowedAccount)
            {
                tasks.Add(this.noAccountTaskItem);
            }

            if (owner.HasSelectedAccount)
            {
                tasks.Add(this.removeAccountTaskItem);
            }

            return tasks;
        }

        public void AddAccount()
        {
            owner.AddAccount();
        }

        public void RemoveAccount()
        {
            owner.RemoveAccount();
        }
    }
}
