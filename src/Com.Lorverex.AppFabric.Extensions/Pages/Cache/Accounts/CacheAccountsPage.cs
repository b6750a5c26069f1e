/*
 * Shows the cache cluster's allowed client accounts in a management list page and lets the user
 * grant or revoke them. On first activation and on each refresh, a shared PowerShell host runs
 * Use-CacheCluster and then Get-CacheAllowedClientAccounts on a background task. The completion
 * handler rebuilds the list from the returned strings and reapplies the selected grouping.
 * Grouping by type splits items into user and machine groups, which are created lazily in
 * Groupings. Add and remove each build a fresh host, and on success they change the list locally
 * instead of reloading it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Web.Management.Client;
using Microsoft.Web.Management.Client.Win32;
using Com.Lorverex.AppFabric.Extensions.Resources.Cache;
using Com.Lorverex.AppFabric.Extensions.Powershell;
using Com.Lorverex.AppFabric.Extensions.Resources;
using System.ComponentModel;
using System.Management.Automation;
using Microsoft.ApplicationServer.Caching;

namespace Com.Lorverex.AppFabric.Extensions.Pages.Cache.Accounts
{
    [ModulePageIdentifier("17CD037C-C989-4E8B-A373-45604FD12830")]
    internal sealed class CacheAccountsPage : ModuleListPage
    {
        private ColumnHeader nameColumn;
        private ColumnHeader typeColumn;
        /// <summary>
        /// Stays null until Groupings is first read; GetGroups and SetItemGroup compare against
        /// this reference, so the two groups exist only after that read.
        /// </summary>
        private ModuleListPageGrouping typeGrouping = null;
        private ListViewGroup userAccountsGroup;
        private ListViewGroup machineAccountsGroup;
        private CacheAccountsTaskList taskList;

        /// <summary>
        /// Built once in the constructor with the two retrieval commands and reused for every load,
        /// while add and remove use their own hosts so this pipeline is never changed.
        /// </summary>
        private PowershellHost host = new PowershellHost();


        public override ModuleListPageGrouping[] Groupings
        {
            get
            {
                // Creating these once means every read returns the same grouping and group
                // instances, which the reference comparisons elsewhere depend on.
                if (typeGrouping == null)
                {
                    typeGrouping = new ModuleListPageGrouping("Type", CacheAccounts.AccountTypeGroupingText);
                    userAccountsGroup = new ListViewGroup(CacheAccounts.UserAccountsGroupTitle);
                    machineAccountsGroup = new ListViewGroup(CacheAccounts.MachineAccountsGroupTitle);
                }
                return new ModuleListPageGrouping[] { typeGrouping };
            }
        }

        protected override bool CanRefresh
        {
            get
            {
                return true;
            }
        }

        internal bool HasAllowedAccount
        {
            get
            {
                // True when the list holds at least one account, whether or not anything is
                // selected.
                return this.ListView.Items.Count > 0 ;
            }
        }

        internal bool HasSelectedAccount
        {
            get
            {
                return this.ListView.SelectedItems.Count > 0 ;
            }
        }

        internal CacheAcccountListViewItem SelectedItem
        {
            get
            {
                // MultiSelect is turned off, so the first selected item is the only one.
                if (this.ListView.SelectedItems.Count > 0 )
                    return (CacheAcccountListViewItem)this.ListView.SelectedItems[0];
                return null;
            }
        }

        protected override TaskListCollection Tasks
        {
            get
            {
                // Appends this page's task list to whatever tasks the base page supplies.
                TaskListCollection taskListCollection = base.Tasks;
                taskListCollection.Add(this.taskList);
                return taskListCollection;
            }
        }

        public CacheAccountsPage()
        {
            // The cluster context command is added before the account query so it runs first in
            // the same pipeline.
            this.host.AddCommand("Use-CacheCluster");
            this.host.AddCommand("Get-CacheAllowedClientAccounts");
            // The task list gets the page itself so it can call back into AddAccount,
            // RemoveAccount and the selection properties.
            this.taskList = new CacheAccountsTaskList(this);
        }

        protected override void InitializeListPage()
        {
            this.nameColumn = new ColumnHeader()
            {
                Text = CacheAccounts.NameColumnHeader,
                Width = 200,
            };
            this.typeColumn = new ColumnHeader()
            {
                Text = CacheAccounts.TypeColumnHeader,
                Width = 150,
            };
            this.ListView.Columns.AddRange(new ColumnHeader[]
            {
                this.nameColumn,
                typeColumn,
            });

            // Single selection keeps SelectedItem and RemoveAccount working on exactly one
            // account.
            this.ListView.MultiSelect = false;
            this.ListView.LabelWrap = false;
            // Each selection change calls Update so the page's tasks can follow the current
            // selection.
            this.ListView.SelectedIndexChanged += new EventHandler(this.OnListViewSelectedIndexChanged);
        }

        protected override ListViewGroup[] GetGroups(ModuleListPageGrouping grouping)
        {
            // Only the type grouping has groups; any other grouping yields null.
            if (grouping == typeGrouping)
                return new ListViewGroup[] { userAccountsGroup, machineAccountsGroup };
            return null;
        }

        protected override void OnGroup(ModuleListPageGrouping grouping)
        {
            // After a grouping change, every existing item is reassigned.
            foreach (CacheAcccountListViewItem item in ListView.Items)
            {
                this.SetItemGroup(item);
            }
        }

        private void SetItemGroup(CacheAcccountListViewItem item)
        {
            // With no grouping or another grouping, the item's group is left untouched; any type
            // other than UserAccount lands in the machine group.
            if (this.SelectedGrouping == typeGrouping)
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

            // Loading only on the first activation avoids refetching each time the page is shown
            // again; later loads come from Refresh.
            if (initialActivation)
            {
                this.RetrieveAllowedAccounts();
            }
        }

        private void RetrieveAllowedAccounts()
        {
           // Shows the progress text while OnRetrieveAllowedAccounts runs in the background, then
           // runs the completion handler.
           this.StartAsyncTask(CacheAccounts.RetrieveAllowedAccountsProgressText, new DoWorkEventHandler(OnRetrieveAllowedAccounts), new RunWorkerCompletedEventHandler(OnRetrieveAllowedAccountsCompleted));
        }

        private void OnRetrieveAllowedAccounts(object sender, DoWorkEventArgs e)
        {
            // Whatever the host returns is handed to the completion handler through e.Result.
            e.Result = this.host.Invoke();
        }

        private void OnRetrieveAllowedAccountsCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Repainting is suspended while the list is cleared and refilled, so every exit path
            // must reach EndUpdate, which is why the early return below calls it itself.
            this.ListView.BeginUpdate();
            this.ListView.Items.Clear();

            if (e.Error != null)
            {
                // A DataCacheException wrapped as the inner exception is shown here. Any other
                // error falls through to the try block, where reading e.Result throws and the
                // catch shows it, leaving the list empty.
                if (e.Error.InnerException != null && e.Error.InnerException is DataCacheException)
                {
                    this.ListView.EndUpdate();
                    DataCacheException ex = (DataCacheException)e.Error.InnerException;
                    IManagementUIService uis = (IManagementUIService)this.GetService(typeof(IManagementUIService));
                    uis.ShowError(ex, CacheAccounts.RetrieveAllowedAccountsExceptionMessage, CacheAccounts.RetrieveAllowedAccountsExceptionCaption, false);
                    return;
                }
            }


            try
            { 
                // The cast expects a PSDataCollection of PSObject, and each BaseObject is taken as
                // an account name; a non-string base object gives the item null.
                PSDataCollection<PSObject> results = (PSDataCollection<PSObject>)e.Result;
  
                for (int i = 0; i < results.Count; i++)
                    this.ListView.Items.Add(new CacheAcccountListViewItem(results[i].BaseObject as string));

                // Reapplying the current grouping places the new items; for example, with type
                // grouping selected, each returned account goes to the user or the machine group.
                ModuleListPageGrouping grouping = this.SelectedGrouping;
                if (grouping != null)
                {
                    this.Group(grouping);
                }

                this.Update();
            }
            catch (Exception ex)
            {
                IManagementUIService uis = (IManagementUIService)this.GetService(typeof(IManagementUIService));
                // Prefers the background error when there is one, so the user sees the original
                // failure rather than the exception raised by reading e.Result.
                uis.ShowError(e.Error ?? ex, CacheAccounts.RetrieveAllowedAccountsExceptionMessage, CacheAccounts.RetrieveAllowedAccountsExceptionCaption, false);
             }
            finally
            {
                this.ListView.EndUpdate();
            }
        }

        private void OnListViewSelectedIndexChanged(object sender, EventArgs e)
        {
            this.Update();
        }

        protected override void Refresh()
        {
            this.RetrieveAllowedAccounts();
        }

        internal void AddAccount()
        {
            IManagementUIService uis = (IManagementUIService)this.GetService(typeof(IManagementUIService));
            try
            {
                Account2Add dlg = new Account2Add(base.Module);
                if (this.ShowDialog(dlg) == DialogResult.OK)
                {

                   // A separate host keeps the grant command out of the shared retrieval pipeline.
                   PowershellHost host = new PowershellHost();
                    host.AddCommand("Grant-CacheAllowedClientAccount");
                    host.AddParameter("Account", dlg.AccountName);
                    if (dlg.Force)
                    {
                        // Force is a switch parameter, added only when the dialog's Force option
                        // is set.
                        host.AddParameter("Force");
                    }
                    host.Invoke();

                    // The new account is added and grouped locally instead of reloading the whole
                    // list from the cluster.
                    CacheAcccountListViewItem item = new CacheAcccountListViewItem(dlg.AccountName);
                    this.ListView.Items.Add(item);
                    this.SetItemGroup(item);
                    this.Update();
                    // The success message appears only when Invoke returned without throwing.
                    uis.ShowMessage(CacheAccounts.AddAccountResultText, CacheAccounts.AddAccountResultCaption);
                }
            }
            catch (Exception ex)
            {
                // A DataCacheException inner exception with one of these two error codes gets a
                // warning message; other codes and other exceptions fall through to the generic
                // error dialog.
                if (ex.InnerException != null && ex.InnerException is DataCacheException)
                {
                    DataCacheException dataCacheException = (DataCacheException)ex.InnerException;
                    switch (dataCacheException.ErrorCode)
                    {
                        case 12027:
                            uis.ShowMessage(CacheAccounts.WindowsAccountInvalid, CacheAccounts.AddAccountExceptionCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        case 12028:
                            uis.ShowMessage(CacheAccounts.WindowsAccountAlreadyPresent, CacheAccounts.AddAccountExceptionCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                    } 
                }
                uis.ShowError(ex, CacheAccounts.AddAccountExceptionMessage, CacheAccounts.AddAccountExceptionCaption, false);
            }
        }

        internal void RemoveAccount()
        {
            IManagementUIService uis = (IManagementUIService)this.GetService(typeof(IManagementUIService));
            DialogResult dr = uis.ShowMessage(CacheAccounts.RemoveAccountQuestionMessage, CacheAccounts.RemoveAccountQuestionCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Only an explicit No cancels; any other result goes on to revoke.
            if (dr == DialogResult.No)
                return;
            try
            {
                PowershellHost host = new PowershellHost();
                host.AddCommand("Revoke-CacheAllowedClientAccount");
                // The account name comes from the first selected item, the only one possible with
                // single selection.
                host.AddParameter("Account", ((CacheAcccountListViewItem)this.ListView.SelectedItems[0]).AccountName);
                host.Invoke();
                // The item is removed only after the revoke call returns, so a failing Invoke
                // leaves the list unchanged and shows the error.
                this.ListView.Items.RemoveAt(this.ListView.SelectedIndices[0]);
            }
            catch (Exception ex)
            {
                uis.ShowError(ex, CacheAccounts.RemoveAccountExceptionMessage, CacheAccounts.RemoveAccountExceptionCaption, false);
            }
        }
    }
}
