/*
 * An IIS Manager list page that shows the accounts allowed to use the cache and lets the user
 * grant or revoke them. On the first activation, a background task fetches the accounts through
 * CacheAccountServiceProxy and fills the ListView on completion. Adding or removing an account
 * calls the proxy first and then edits the ListView directly instead of reloading it.
 * CacheAccountsTaskList reads HasAllowedAccount, HasSelectedAccount and InProgress to decide which
 * tasks to offer, and Update is called after list changes so those tasks are re-read.
 */
namespace Com.Lorverex.AppFabric.Extensions.Client.Pages.Cache.Accounts
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Microsoft.ApplicationServer.Caching;
    using Microsoft.Web.Management.Client;
    using Microsoft.Web.Management.Client.Win32;
    using PageResources = Com.Lorverex.AppFabric.Extensions.Client.Resources.Cache.CacheAccountsPage;

    [ModulePageIdentifier("17CD037C-C989-4E8B-A373-45604FD12830")]
    sealed class CacheAccountsPage : ModuleListPage
    {
        /// <summary>
        /// These values are matched against the ErrorCode of a DataCacheException found as the
        /// inner exception in AddAccount.
        /// </summary>
        const int UnknownGroupErrorCode = 12027;
        const int DuplicateGroupOrUserErrorCode = 12028;

        CacheAccountServiceProxy cacheAccountServiceProxy;

        ColumnHeader nameColumn;
        ColumnHeader typeColumn;

        ModuleListPageGrouping typeGrouping;

        ListViewGroup userAccountsGroup;
        ListViewGroup machineAccountsGroup;

        CacheAccountsTaskList taskList;

        public CacheAccountsPage()
        {
            // The task list keeps a reference back to this page and calls AddAccount and
            // RemoveAccount on it.
            this.taskList = new CacheAccountsTaskList(this);
        }

        public override ModuleListPageGrouping[] Groupings
        {
            get
            {
                // The grouping and its two groups are created lazily, once. GetGroups and
                // SetItemGroup compare against these same instances by reference.
                if (this.typeGrouping == null)
                {
                    this.typeGrouping = new ModuleListPageGrouping("Type", PageResources.AccountTypeGroupingText);
                    this.userAccountsGroup = new ListViewGroup(PageResources.UserAccountsGroupTitle);
                    this.machineAccountsGroup = new ListViewGroup(PageResources.MachineAccountsGroupTitle);
                }
                return new ModuleListPageGrouping[] { typeGrouping };
            }
        }

        protected override bool CanRefresh
        {
            get { return true; }
        }

        internal bool HasAllowedAccount
        {
            get
            {
                return this.ListView.Items.Count > 0;
            }
        }

        internal bool HasSelectedAccount
        {
            get
            {
                return this.ListView.SelectedItems.Count > 0;
            }
        }

        internal CacheAcccountListViewItem SelectedItem
        {
            get
            {
                if (this.ListView.SelectedItems.Count > 0)
                {
                    return (CacheAcccountListViewItem)this.ListView.SelectedItems[0];
                }

                return null;
            }
        }

        protected override TaskListCollection Tasks
        {
            get
            {
                TaskListCollection tasks = base.Tasks;
                tasks.Add(this.taskList);

                return tasks;
            }
        }

        protected override void InitializeListPage()
        {
            this.nameColumn = new ColumnHeader { Text = PageResources.NameColumnHeader, Width = 200 };
            this.typeColumn = new ColumnHeader { Text = PageResources.TypeColumnHeader, Width = 150 };

            this.ListView.Columns.AddRange(new ColumnHeader[] { nameColumn, typeColumn });

            // Single selection is what lets SelectedItems[0] and SelectedIndices[0] in
            // RemoveAccount stand for the one chosen account.
            this.ListView.MultiSelect = false;
            this.ListView.LabelWrap = false;
            // On a selection change, Update makes the page re-read its tasks, so Remove appears
            // only while an item is selected.
            this.ListView.SelectedIndexChanged += new EventHandler(this.OnListViewSelectedIndexChanged);
        }

        protected override ListViewGroup[] GetGroups(ModuleListPageGrouping grouping)
        {
            if (grouping == this.typeGrouping)
            {
                return new ListViewGroup[] { this.userAccountsGroup, this.machineAccountsGroup };
            }

            return null;
        }

        protected override void OnGroup(ModuleListPageGrouping grouping)
        {
            foreach (CacheAcccountListViewItem item in this.ListView.Items)
            {
                SetItemGroup(item);
            }
        }

        /// <summary>
        /// The group is assigned only while the type grouping is active. Any AccountType other than
        /// UserAccount lands in the machine group.
        /// </summary>
        void SetItemGroup(CacheAcccountListViewItem item)
        {
            if (this.SelectedGrouping == this.typeGrouping)
            {
                if (item.AccountType == AccountType.UserAccount)
                {
                    item.Group = this.userAccountsGroup;
                }
                else
                {
                    item.Group = this.machineAccountsGroup;
                }
            }
        }

        protected override bool ShowHelp()
        {
            return base.ShowHelp();
        }

        protected override bool ShowOnlineHelp()
        {
            return base.ShowOnlineHelp();
        }

        protected override void OnActivated(bool initialActivation)
        {
            base.OnActivated(initialActivation);

            // The proxy is recreated on every activation. The accounts are loaded only on the
            // first activation; later loads come from Refresh.
            cacheAccountServiceProxy = (CacheAccountServiceProxy)CreateProxy(typeof(CacheAccountServiceProxy));

            if (initialActivation)
            {
                RetrieveAllowedAccounts();
            }
        }

        void RetrieveAllowedAccounts()
        {
            // The work delegate runs in the background and the completion delegate then fills the
            // list. While the task runs, InProgress hides all tasks.
            base.StartAsyncTask(PageResources.RetrieveAllowedAccountsProgressText, OnRetrieveAllowedAccounts, OnRetrieveAllowedAccountsCompleted);
        }

        void OnRetrieveAllowedAccounts(object sender, DoWorkEventArgs e)
        {
            e.Result = this.cacheAccountServiceProxy.GetAllowedClientAccounts();
        }

        void OnRetrieveAllowedAccountsCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The list is cleared before the result is read, so a failed load leaves it empty.
            this.ListView.BeginUpdate();
            this.ListView.Items.Clear();

            try
            {
                CacheAccountEntry[] result = (CacheAccountEntry[])e.Result;

                // A failed call surfaces when Result is read; the catch below shows its error dialog.
                foreach (var item in result)
                {
                    this.ListView.Items.Add(new CacheAcccountListViewItem(item.AccountName));
                }

                // Items are added without a group, so the active grouping is reapplied to place
                // them.
                ModuleListPageGrouping grouping = this.SelectedGrouping;
                if (grouping != null)
                {
                    this.Group(grouping);
                }

                // The task list is re-read so the "no account" message and the Remove task match
                // the new contents.
                this.Update();
            }
            catch (Exception exception)
            {
                var userInterfaceService = (IManagementUIService)this.GetService(typeof(IManagementUIService));
                // The worker's own error is preferred when present; otherwise the local exception,
                // such as a cast failure, is shown.
                userInterfaceService.ShowError(e.Error ?? exception, PageResources.RetrieveAllowedAccountsExceptionMessage, PageResources.RetrieveAllowedAccountsExceptionCaption, false);
            }
            finally
            {
                // EndUpdate is in finally so every BeginUpdate is paired even when loading fails.
                this.ListView.EndUpdate();
            }
        }

        void OnListViewSelectedIndexChanged(object sender, EventArgs e)
        {
            this.Update();
        }

        protected override void Refresh()
        {
            RetrieveAllowedAccounts();
        }

        // Task 1: Get windows account
        internal void AddAccount()
        {
            var userInterfaceService = (IManagementUIService)this.GetService(typeof(IManagementUIService));

            try
            {
                Account2Add account = new Account2Add(this.Module);

                if (this.ShowDialog(account) == DialogResult.OK)
                {
                    // The grant runs before the row is added, so a failed grant leaves the list
                    // unchanged.
                    cacheAccountServiceProxy.GrantCacheAllowedClientAccount(account.AccountName, account.Force);
                    var item = new CacheAcccountListViewItem(account.AccountName);
                    this.ListView.Items.Add(item);
                    // A new row gets a group here because the full regrouping in the load path is
                    // not run.
                    SetItemGroup(item);
                    Update();

                    userInterfaceService.ShowMessage(PageResources.AddAccountResultText, PageResources.AddAccountResultCaption);
                }
            }
            catch (Exception exception)
            {
                // Proxy failures arrive wrapped. Only the two known cache error codes become
                // warnings, and any other error falls through to the generic error dialog.
                if (exception.InnerException != null && exception.InnerException is DataCacheException)
                {
                    var dataCacheException = (DataCacheException)exception.InnerException;
                    switch (dataCacheException.ErrorCode)
                    {
                        case UnknownGroupErrorCode:
                            userInterfaceService.ShowMessage(PageResources.WindowsAccountInvalid, PageResources.AddAccountExceptionCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;

                        case DuplicateGroupOrUserErrorCode:
                            userInterfaceService.ShowMessage(PageResources.WindowsAccountAlreadyPresent, PageResources.AddAccountExceptionCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                    }
                }
                userInterfaceService.ShowError(exception, PageResources.AddAccountExceptionMessage, PageResources.AddAccountExceptionCaption, false);
            }
        }

        // Task 2: remove selected windows account
        internal void RemoveAccount()
        {
            var userInterfaceService = (IManagementUIService)this.GetService(typeof(IManagementUIService));
            // task 2.1: ask before removal
            DialogResult result = userInterfaceService.ShowMessage(
                PageResources.RemoveAccountQuestionMessage,
                PageResources.RemoveAccountQuestionCaption,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            // Only an explicit No cancels the removal; any other result goes ahead.
            if (result == DialogResult.No)
            {
                return;
            }

            // task 2.2: remove item
            try
            {
                // The revoke goes first and the row is removed only if it succeeds. The call
                // assumes a selection exists, which the task list ensures by offering Remove only
                // while one does.
                this.cacheAccountServiceProxy.RevokeCacheAllowedClientAccount(((CacheAcccountListViewItem)this.ListView.SelectedItems[0]).AccountName);
                this.ListView.Items.RemoveAt(this.ListView.SelectedIndices[0]);
            }
            catch (Exception exception)
            {
                userInterfaceService.ShowError(exception, PageResources.RemoveAccountExceptionMessage, PageResources.RemoveAccountExceptionCaption, false);
            }
        }
    }
}
