// Stand-in for IIS Manager's window: given the provider's type name, it loads the extension,
// lists its pages, shows the chosen page with its task panel and offers Refresh. Messages and
// dialogs show as message boxes.
using System;
using System.Windows.Forms;
using Microsoft.Web.Management.Client;
using Microsoft.Web.Management.Client.Win32;

namespace ManagementHost
{
    sealed class Program : Form, IManagementUIService
    {
        private readonly ModuleHost host;
        private readonly ListBox pagesListBox = new ListBox { Dock = DockStyle.Left, Width = 180 };
        private readonly Panel pagePanel = new Panel { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel taskPanel = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 220, FlowDirection = FlowDirection.TopDown };
        private readonly Button refreshButton = new Button { Dock = DockStyle.Top, Text = "Refresh" };
        private ModulePage page;

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new Program(args[0]));
        }

        Program(string providerTypeName)
        {
            Text = "Management Host";
            Width = 900;
            Height = 500;
            Controls.AddRange(new Control[] { pagePanel, taskPanel, refreshButton, pagesListBox });
            host = new ModuleHost(providerTypeName, this);
            foreach (ModulePageInfo pageInfo in host.Pages)
            {
                pagesListBox.Items.Add(pageInfo.Title);
            }
            pagesListBox.SelectedIndexChanged += delegate { OpenPage(host.Pages[pagesListBox.SelectedIndex]); };
            refreshButton.Click += delegate { host.Refresh(page); };
            Load += delegate { pagesListBox.SelectedIndex = 0; };
        }

        void OpenPage(ModulePageInfo pageInfo)
        {
            pagePanel.Controls.Clear();
            page = host.OpenPage(pageInfo);
            page.Dock = DockStyle.Fill;
            page.TasksChanged += delegate { ShowTasks(); };
            pagePanel.Controls.Add(page);
            refreshButton.Enabled = page.CanRefresh;
            ShowTasks();
        }

        /// <summary>
        /// A method task is a link that runs it; any other task item is a plain line of text.
        /// </summary>
        void ShowTasks()
        {
            taskPanel.Controls.Clear();
            foreach (TaskItem item in host.GetTaskItems(page))
            {
                var methodItem = item as MethodTaskItem;
                if (methodItem == null)
                {
                    taskPanel.Controls.Add(new Label { Text = item.Text, AutoSize = true, MaximumSize = new System.Drawing.Size(210, 0) });
                    continue;
                }
                var link = new LinkLabel { Text = item.Text, AutoSize = true };
                link.LinkClicked += delegate { host.RunTask(page, methodItem.MethodName); };
                taskPanel.Controls.Add(link);
            }
        }

        public DialogResult ShowDialog(Form form)
        {
            return form.ShowDialog(this);
        }

        public void ShowError(Exception exception, string message, string caption, bool isWarning)
        {
            MessageBox.Show(this, message + Environment.NewLine + exception.Message, caption, MessageBoxButtons.OK, isWarning ? MessageBoxIcon.Warning : MessageBoxIcon.Error);
        }

        public DialogResult ShowMessage(string text, string caption)
        {
            return ShowMessage(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(this, text, caption, buttons, icon);
        }
    }
}
