/*
 * Builds a small fixed-size form with a text box for an account name and a force check box, and
 * hands both values back through read-only properties. OK and Cancel close the form through their
 * DialogResult values, with Enter and Escape mapped to them, so a caller checks the dialog result
 * before reading AccountName and Force.
 */
namespace Com.Lorverex.AppFabric.Extensions.Client.Pages.Cache.Accounts
{
    using System;
    using System.Windows.Forms;
    using PageResources = Com.Lorverex.AppFabric.Extensions.Client.Resources.Cache.CacheAccountsPage;

    /// <summary>
    /// Asks for the account to allow, and whether to add it even if it can't be resolved.
    /// </summary>
    sealed class Account2Add : Form
    {
        TextBox accountNameTextBox;
        CheckBox forceCheckBox;

        public Account2Add(IServiceProvider serviceProvider)
        {
            this.Text = PageResources.AddAccountDialogTitle;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new System.Drawing.Size(360, 130);

            var accountNameLabel = new Label { Text = PageResources.AccountNameLabel, Left = 12, Top = 12, Width = 336 };
            this.accountNameTextBox = new TextBox { Left = 12, Top = 32, Width = 336 };
            this.forceCheckBox = new CheckBox { Text = PageResources.ForceCheckBoxText, Left = 12, Top = 60, Width = 336 };
            // Setting DialogResult on a button makes a click close the modal form with that
            // result, so no click handler is needed.
            var okButton = new Button { Text = PageResources.OkButtonText, DialogResult = DialogResult.OK, Left = 192, Top = 94 };
            var cancelButton = new Button { Text = PageResources.CancelButtonText, DialogResult = DialogResult.Cancel, Left = 273, Top = 94 };

            this.Controls.AddRange(new Control[] { accountNameLabel, this.accountNameTextBox, this.forceCheckBox, okButton, cancelButton });
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
        }

        /// <summary>
        /// The text is returned exactly as typed, with no trimming or check, so an empty string
        /// comes back if nothing was entered.
        /// </summary>
        public string AccountName
        {
            get { return this.accountNameTextBox.Text; }
        }

        public bool Force
        {
            get { return this.forceCheckBox.Checked; }
        }
    }
}
