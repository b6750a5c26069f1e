namespace Com.Lorverex.AppFabric.Extensions.Client.Pages.Cache.Accounts
{
    using System;
    using System.Windows.Forms;
    using PageResources = Com.Lorverex.AppFabric.Extensions.Client.Resources.Cache.CacheAccountsPage;

    /// <summary>
    /// One allowed account: its name, and its type in the second column. A name ending in $ is a
    /// machine account.
    /// </summary>
    sealed class CacheAcccountListViewItem : ListViewItem
    {
        public CacheAcccountListViewItem(string accountName) : base(accountName)
        {
            this.AccountName = accountName;
            this.AccountType = accountName.EndsWith("$", StringComparison.Ordinal) ? AccountType.MachineAccount : AccountType.UserAccount;
            this.SubItems.Add(this.AccountType == AccountType.UserAccount ? PageResources.UserAccountTypeText : PageResources.MachineAccountTypeText);
        }

        public string AccountName { get; private set; }

        public AccountType AccountType { get; private set; }
    }
}
