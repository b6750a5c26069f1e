/*
 * Drives the Cache Accounts page through ClusterTest's host. Each test writes the cluster file's
 * accounts, opens the page and runs its tasks, with dialogs answered through the AnswerDialog and
 * AnswerQuestion fields. It then checks the list rows, the task panel, the messages the recording
 * user interface kept, and the cluster file itself. The first test checks the two pages the module
 * registers and their images. The last checks how ADEntry turns a WinNT path into an account name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Com.Lorverex.AppFabric.Extensions.Client.ObjectPicker;
using Microsoft.Web.Management.Client;
using Xunit;

namespace Lorverex.AppFabric.Extensions.Tests
{
    public class AccountsPageTests : ClusterTest
    {
        const string Title = "Cache Accounts";

        static ListView ListOf(ModulePage page)
        {
            return page.Controls.OfType<ListView>().Single();
        }

        /// <summary>
        /// Flattens each row to its text and second column, for example "CORP\alice | User
        /// account". A row with fewer than two columns would throw.
        /// </summary>
        static string[] Rows(ModulePage page)
        {
            return ListOf(page).Items.Cast<ListViewItem>().Select(item => item.Text + " | " + item.SubItems[1].Text).ToArray();
        }

        /// <summary>
        /// Gives the texts of the task items the host shows for the page, in the host's order.
        /// </summary>
        string[] Tasks(ModulePage page)
        {
            return Host.GetTaskItems(page).Select(item => item.Text).ToArray();
        }

        /// <summary>
        /// Answers the add dialog by filling in its controls.
        /// </summary>
        void AnswerAddDialog(string accountName, bool force, DialogResult result)
        {
            // The answer stays set for every later dialog until replaced. Single throws unless the
            // dialog holds exactly one TextBox and one CheckBox.
            AnswerDialog = form =>
            {
                form.Controls.OfType<TextBox>().Single().Text = accountName;
                form.Controls.OfType<CheckBox>().Single().Checked = force;
                return result;
            };
        }

        [Fact]
        public void ModuleRegistersBothPages()
        {
            // The order matters: the accounts page must be registered before the backup page.
            Assert.Equal(new[] { "CacheAccountsPage: Cache Accounts", "ConfigBackupPage: Configuration Backup" }, Host.Pages.Select(info => info.PageType.Name + ": " + info.Title));
            Assert.All(Host.Pages, info =>
            {
                Assert.NotEmpty(info.Description);
                Assert.Equal(new Size(32, 32), ((Image)info.SmallImage).Size);
                Assert.Equal(new Size(48, 48), ((Image)info.LargeImage).Size);
            });
        }

        [Fact]
        public void PageListsAccountsGroupsThemByTypeAndReloadsOnRefresh()
        {
            // A name ending in "$" is listed as a machine account, and any other name as a user
            // account.
            WriteCluster(@"CORP\alice", @"CORP\web01$");
            ModulePage page = OpenPage(Title);
            Assert.Equal(new[] { @"CORP\alice | User account", @"CORP\web01$ | Machine account" }, Rows(page));

            // Choosing the combo box's second entry groups the list by type, giving one group
            // header per row here.
            page.Controls.OfType<ComboBox>().Single().SelectedIndex = 1;
            Assert.Equal(new[] { "User Accounts", "Machine Accounts" }, ListOf(page).Items.Cast<ListViewItem>().Select(item => item.Group.Header));

            // The page shows the file's new content only once the refresh's background load ends,
            // hence the wait.
            WriteCluster(@"CORP\bob");
            Host.Refresh(page);
            WaitWhileInProgress(page);
            Assert.Equal(new[] { @"CORP\bob | User account" }, Rows(page));
            // The grouping chosen earlier still holds after the reload.
            Assert.Equal("User Accounts", ListOf(page).Items[0].Group.Header);

            // A file that is not XML makes the reload fail. The failure goes to ShowError, which
            // records it with the "error: " prefix, and it is the only message.
            File.WriteAllText(ClusterFile, "not a cluster");
            Host.Refresh(page);
            WaitWhileInProgress(page);
            Assert.Equal(new[] { "error: The allowed client accounts could not be retrieved." }, Messages);
        }

        [Fact]
        public void AddWithOkGrantsAndConfirmsAndCancelChangesNothing()
        {
            ModulePage page = OpenPage(Title);

            // Cancel adds nothing and shows no message. The constructor deleted the cluster file,
            // so the list starts empty.
            AnswerAddDialog(@"CORP\web02$", false, DialogResult.Cancel);
            Host.RunTask(page, "AddAccount");
            Assert.Empty(Rows(page));
            Assert.Empty(Messages);

            AnswerAddDialog(@"CORP\web02$", false, DialogResult.OK);
            Host.RunTask(page, "AddAccount");
            Assert.Equal(new[] { @"CORP\web02$ | Machine account" }, Rows(page));
            Assert.Equal(new[] { "The account may now use the cache cluster." }, Messages);
            Assert.Contains(@"CORP\web02$", File.ReadAllText(ClusterFile));
        }

        [Fact]
        public void AddErrorsGiveTheirWarningOrTheErrorDialog()
        {
            WriteCluster(@"CORP\alice");
            ModulePage page = OpenPage(Title);

            // The first two adds fail with warnings from the four-argument ShowMessage, recorded
            // as the icon name plus the text. "nobody" cannot be resolved without Force, and alice
            // is already present.
            AnswerAddDialog("nobody", false, DialogResult.OK);
            Host.RunTask(page, "AddAccount");
            AnswerAddDialog(@"CORP\alice", false, DialogResult.OK);
            Host.RunTask(page, "AddAccount");
            // Pointing the variable at the temp directory, not at a file, makes the third add fail
            // through ShowError. The next test's constructor sets the variable again.
            Environment.SetEnvironmentVariable("CACHE_CLUSTER_CONFIG", Path.GetTempPath());
            AnswerAddDialog(@"CORP\bob", false, DialogResult.OK);
            Host.RunTask(page, "AddAccount");

            Assert.Equal(new[]
            {
                "Warning: The account could not be resolved. Check its name, or add it with Force.",
                "Warning: The account is already allowed to use the cache cluster.",
                "error: The account could not be added.",
            }, Messages);
            // None of the three failures changed the list.
            Assert.Equal(new[] { @"CORP\alice | User account" }, Rows(page));
        }

        [Fact]
        public void RemoveAsksFirstAndShowsAFailure()
        {
            WriteCluster(@"CORP\alice", @"CORP\bob");
            ModulePage page = OpenPage(Title);
            ListOf(page).Items[0].Selected = true;

            // AnswerQuestion answers only Yes/No message boxes. No keeps both rows.
            AnswerQuestion = DialogResult.No;
            Host.RunTask(page, "RemoveAccount");
            Assert.Equal(2, Rows(page).Length);

            AnswerQuestion = DialogResult.Yes;
            Host.RunTask(page, "RemoveAccount");
            Assert.Equal(new[] { @"CORP\bob | User account" }, Rows(page));
            Assert.DoesNotContain(@"CORP\alice", File.ReadAllText(ClusterFile));

            // The file now holds no accounts while the page still lists bob, so removing him
            // fails. The row stays because the page does not reload.
            WriteCluster();
            ListOf(page).Items[0].Selected = true;
            Host.RunTask(page, "RemoveAccount");
            Assert.Equal("error: The account could not be removed.", Messages.Last());
            Assert.Single(Rows(page));
        }

        [Fact]
        public void TaskPanelFollowsTheListAndTheLoad()
        {
            ModulePage page = OpenPage(Title);
            // With no cluster file the panel offers Add Account and a line saying the list is
            // empty.
            Assert.Equal(new[] { "Add Account...", "No account is allowed to use the cache cluster." }, Tasks(page));

            WriteCluster(@"CORP\alice");
            Host.Refresh(page);
            // The panel is empty while the refresh loads. After it, the empty-list line is gone,
            // and Remove Account appears only once a row is selected.
            Assert.Empty(Tasks(page));
            WaitWhileInProgress(page);
            Assert.Equal(new[] { "Add Account..." }, Tasks(page));

            ListOf(page).Items[0].Selected = true;
            Assert.Equal(new[] { "Add Account...", "Remove Account" }, Tasks(page));
        }

        [Fact]
        public void ADEntryNamesTheAccountFromItsPath()
        {
            Assert.Equal(@"CORP\alice", new ADEntry { UPN = "WinNT://CORP/alice" }.Name);
            Assert.Equal(@"web01\alice", new ADEntry { UPN = "WinNT://CORP/web01/alice" }.Name);
        }
    }
}
