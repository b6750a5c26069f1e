using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ManagementHost;
using Microsoft.Web.Management.Client;
using Microsoft.Web.Management.Client.Win32;
using Xunit;

// CACHE_CLUSTER_CONFIG and the server's runspace pool are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lorverex.AppFabric.Extensions.Tests
{
    /// <summary>
    /// Points the cache cluster at a temporary file of each test's own, and loads the extension
    /// as the host does, with a user interface that records messages and answers dialogs.
    /// </summary>
    public abstract class ClusterTest : IDisposable, IManagementUIService
    {
        protected readonly string ClusterFile = Path.GetTempFileName();
        protected readonly ModuleHost Host;
        protected readonly List<string> Messages = new List<string>();
        protected Func<Form, DialogResult> AnswerDialog;
        protected DialogResult AnswerQuestion = DialogResult.Yes;
        private readonly Form window = new Form();

        protected ClusterTest()
        {
            File.Delete(ClusterFile);
            Environment.SetEnvironmentVariable("CACHE_CLUSTER_CONFIG", ClusterFile);
            Host = new ModuleHost("Com.Lorverex.AppFabric.Extensions.AppFabricExtensionsProvider, Lorverex.AppFabric.Extensions", this);
        }

        public virtual void Dispose()
        {
            File.Delete(ClusterFile);
            window.Dispose();
        }

        /// <summary>
        /// Calls a method of the provider's service with the arguments a client sends.
        /// </summary>
        protected object CallService(string serviceMethod, string childMethod, params object[] parameters)
        {
            return Host.Service.GetType().GetMethod(serviceMethod).Invoke(Host.Service, new object[] { childMethod, parameters });
        }

        protected void WriteCluster(params string[] accounts)
        {
            File.WriteAllText(ClusterFile, "<cacheCluster><allowedClientAccounts>" + string.Concat(accounts.Select(account => "<account name=\"" + account + "\" />")) + "</allowedClientAccounts></cacheCluster>");
        }

        protected ModulePage OpenPage(string title)
        {
            ModulePage page = Host.OpenPage(Host.Pages.Find(pageInfo => pageInfo.Title == title));
            // Shown as in the host's window, so that a selection in its list takes.
            window.Controls.Add(page);
            window.Show();
            WaitWhileInProgress(page);
            return page;
        }

        protected static void WaitWhileInProgress(ModulePage page)
        {
            var stopwatch = Stopwatch.StartNew();
            while (page.InProgress)
            {
                Assert.True(stopwatch.Elapsed < TimeSpan.FromSeconds(30), "the page's task did not complete");
                Application.DoEvents();
            }
        }

        public DialogResult ShowDialog(Form form)
        {
            return AnswerDialog(form);
        }

        public void ShowError(Exception exception, string message, string caption, bool isWarning)
        {
            Messages.Add("error: " + message);
        }

        public DialogResult ShowMessage(string text, string caption)
        {
            Messages.Add(text);
            return DialogResult.OK;
        }

        public DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Messages.Add(icon + ": " + text);
            return buttons == MessageBoxButtons.YesNo ? AnswerQuestion : DialogResult.OK;
        }
    }
}
