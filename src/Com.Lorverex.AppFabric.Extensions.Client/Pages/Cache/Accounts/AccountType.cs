/*
 * Names two account kinds: a user account and a machine account.
 */
using Microsoft.Web.Management.Client.Win32;
using System.Security.Principal;
using Microsoft.Web.Management.Client;
using Com.Lorverex.AppFabric.Extensions.Client.ObjectPicker.Interop;

namespace Com.Lorverex.AppFabric.Extensions.Client.Pages.Cache.Accounts {
   /// <summary>
   /// A default or unset value is UserAccount, which has value zero.
   /// </summary>
   enum AccountType {
      UserAccount,
      MachineAccount
   }
}
