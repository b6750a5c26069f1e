/*
 * Offers one file name field that feeds two actions: backup copies the cache cluster configuration
 * from the server into that file, and restore sends the file's bytes back and imports them. Both
 * actions run as background tasks through a service proxy that is created when the page is
 * activated. Each one ends in a completion handler built by ShowResult, which shows either a
 * success message or the error. The server-side copy is named by a GUID: the server picks it for
 * backup, and the client picks it for restore.
 */
namespace Com.Lorverex.AppFabric.Extensions.Client.Pages.Cache.ConfigBackup
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Microsoft.Web.Management.Client;
    using Microsoft.Web.Management.Client.Win32;
    using PageResources = Com.Lorverex.AppFabric.Extensions.Client.Resources.Cache.ConfigBackupPage;
    using Resources = Properties.Resources;

    /// <summary>
    /// Backs the cache cluster's configuration up to the chosen file, and restores it from there.
    /// </summary>
    [ModulePageIdentifier("CA0C9114-F079-4CE4-8CE5-BB3CE7106B1D")]
    sealed class ConfigBackupPage : ModulePage
    {
        /// <summary>
        /// Null until the page is first activated; both button handlers use it from their
        /// background tasks.
        /// </summary>
        CacheConfigBackupServiceProxy cacheConfigBackupServiceProxy;

        TextBox fileNameTextBox;

        /// <summary>
        /// Controls are placed at fixed pixel positions with no layout panel, so moving one means
        /// adjusting the others by hand.
        /// </summary>
        public ConfigBackupPage()
        {
            var titleLabel = new Label { Text = PageResources.Title, Font = new Font(this.Font.FontFamily, 14), Left = 12, Top = 28, AutoSize = true };
            var descriptionLabel = new Label { Text = PageResources.Description, Left = 12, Top = 60, AutoSize = true };
            var fileNameLabel = new Label { Text = PageResources.FileNameLabel, Left = 12, Top = 96, AutoSize = true };
            this.fileNameTextBox = new TextBox { Left = 100, Top = 92, Width = 260 };
            var browseButton = new Button { Text = PageResources.Browse, Left = 368, Top = 91, Width = 90 };
            var backupButton = new Button { Text = PageResources.Backup, Image = Resources.Download_48, TextImageRelation = TextImageRelation.ImageAboveText, Left = 12, Top = 132, Width = 90, Height = 80 };
            var backupDescriptionLabel = new Label { Text = PageResources.BackupDescription, Left = 110, Top = 164, AutoSize = true };
            var restoreButton = new Button { Text = PageResources.Restore, Image = Resources.Upload_48, TextImageRelation = TextImageRelation.ImageAboveText, Left = 12, Top = 224, Width = 90, Height = 80 };
            var restoreDescriptionLabel = new Label { Text = PageResources.RestoreDescription, Left = 110, Top = 256, AutoSize = true };

            browseButton.Click += new EventHandler(this.OnBrowseButtonClick);
            backupButton.Click += new EventHandler(this.OnBackupButtonClick);
            restoreButton.Click += new EventHandler(this.OnRestoreButtonClick);
            this.Controls.AddRange(new Control[] { titleLabel, descriptionLabel, fileNameLabel, this.fileNameTextBox, browseButton, backupButton, backupDescriptionLabel, restoreButton, restoreDescriptionLabel });
        }

        protected override void OnActivated(bool initialActivation)
        {
            base.OnActivated(initialActivation);

            // A fresh proxy replaces the old one on every activation, not just the first, so later
            // tasks use the newest one.
            cacheConfigBackupServiceProxy = (CacheConfigBackupServiceProxy)CreateProxy(typeof(CacheConfigBackupServiceProxy));
        }

        void OnBrowseButtonClick(object sender, EventArgs e)
        {
            // One file serves both actions, so an existing file may be chosen without a warning.
            using (var dialog = new SaveFileDialog { FileName = this.fileNameTextBox.Text, OverwritePrompt = false })
            {
                // On Cancel the text box keeps its old value.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.fileNameTextBox.Text = dialog.FileName;
                }
            }
        }

        void OnBackupButtonClick(object sender, EventArgs e)
        {
            // The name is captured here on the UI thread, because the delegate below runs on a
            // background worker where controls must not be touched.
            string fileName = this.fileNameTextBox.Text;
            StartAsyncTask(PageResources.BackupCacheClusterConfigProgressText, delegate
            {
                // The server prepares an export and returns the GUID that names it; every later
                // call refers to that export by this value.
                Guid configFileGuid = this.cacheConfigBackupServiceProxy.ExportCacheClusterConfig();
                try
                {
                    // File.Create truncates an existing file; an empty name makes it throw, and
                    // that error then reaches the handler built by ShowResult.
                    using (FileStream stream = File.Create(fileName))
                    {
                        // Each chunk is asked for from the end of what was written so far, until
                        // the server marks the last one.
                        CacheClusterConfigExport export;
                        do
                        {
                            // The offset is the byte count written so far: a first call at offset
                            // 0 that gets 4096 bytes leaves the next call asking from 4096.
                            export = this.cacheConfigBackupServiceProxy.DownloadCacheClusterConfig(configFileGuid, stream.Length);
                            stream.Write(export.ConfigFileContent, 0, export.ConfigFileContent.Length);
                        }
                        while (!export.IsLastChunk);
                    }
                }
                finally
                {
                    // The server's export file is cleared even when a step fails.
                    this.cacheConfigBackupServiceProxy.ClearCacheClusterConfigExportFile(configFileGuid);
                }
            }, ShowResult(PageResources.BackupCompletedDialogMessage, PageResources.BackupCompletedDialogCaption, PageResources.BackupCacheClusterConfigExceptionMessage, PageResources.BackupCacheClusterConfigExceptionCaption));
        }

        void OnRestoreButtonClick(object sender, EventArgs e)
        {
            string fileName = this.fileNameTextBox.Text;
            StartAsyncTask(PageResources.RestoreCacheClusterConfigProgressText, delegate
            {
                // The upload goes under a new GUID, which the import then names.
                Guid configFileGuid = Guid.NewGuid();
                // The whole file is read into memory and sent in one upload; a missing file throws
                // before anything reaches the server, and the error goes to the completion
                // handler.
                this.cacheConfigBackupServiceProxy.UploadCacheClusterConfig(configFileGuid, File.ReadAllBytes(fileName));
                // The import runs only if the upload returned without throwing.
                this.cacheConfigBackupServiceProxy.ImportCacheClusterConfig(configFileGuid);
            }, ShowResult(PageResources.RestoreCompletedDialogMessage, PageResources.RestoreCompletedDialogCaption, PageResources.RestoreCacheClusterConfigExceptionMessage, PageResources.RestoreCacheClusterConfigExceptionCaption));
        }

        /// <summary>
        /// Ends an action with its completed message, or with its error dialog when it failed.
        /// </summary>
        RunWorkerCompletedEventHandler ShowResult(string message, string caption, string exceptionMessage, string exceptionCaption)
        {
            // The returned handler runs when the background task ends; e.Error carries any
            // exception the task threw, and null means it finished.
            return delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                var userInterfaceService = (IManagementUIService)this.GetService(typeof(IManagementUIService));
                if (e.Error != null)
                {
                    userInterfaceService.ShowError(e.Error, exceptionMessage, exceptionCaption, false);
                }
                else
                {
                    userInterfaceService.ShowMessage(message, caption);
                }
            };
        }
    }
}
