/*
 * Runs the Configuration Backup page's Backup and Restore buttons against the cluster file and a
 * temporary backup file. Dispose deletes the backup file after ClusterTest's own cleanup. One test
 * makes a round trip of 8000 accounts. The other checks that a bad backup and an unwritable
 * destination each raise an error dialog, leave the cluster file byte for byte as it was, and
 * leave no GUID-named temp file behind.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Web.Management.Client;
using Xunit;

namespace Lorverex.AppFabric.Extensions.Tests
{
    public class BackupPageTests : ClusterTest
    {
        /// <summary>
        /// GetTempFileName creates an empty file, so Backup writes over a file that already exists.
        /// </summary>
        readonly string backupFile = Path.GetTempFileName();

        public override void Dispose()
        {
            base.Dispose();
            File.Delete(backupFile);
        }

        /// <summary>
        /// Types the file name into the page and clicks the action's button.
        /// </summary>
        static void Run(ModulePage page, string action, string fileName)
        {
            page.Controls.OfType<TextBox>().Single().Text = fileName;
            page.Controls.OfType<Button>().Single(button => button.Text == action).PerformClick();
            WaitWhileInProgress(page);
        }

        static int AccountCount(string file)
        {
            // Counts accounts by the "<account " prefix WriteCluster gives each entry.
            return Regex.Matches(File.ReadAllText(file), "<account ").Count;
        }

        static int ServerTempFiles()
        {
            // Matches GUID-formatted .tmp names, like the server's export files, while
            // GetTempFileName's own names have no dashes.
            return Directory.GetFiles(Path.GetTempPath(), "*-*-*-*-*.tmp").Length;
        }

        [Fact]
        public void BackupThenRestoreBringsBackTheSavedAccounts()
        {
            // Larger than one download chunk.
            WriteCluster(Enumerable.Range(0, 8000).Select(i => @"CORP\user" + i).ToArray());
            ModulePage page = OpenPage("Configuration Backup");

            Run(page, "Backup", backupFile);
            // 262140 bytes is the chunk size ServerTests' Download assumes, so this backup needed
            // several download calls.
            Assert.True(new FileInfo(backupFile).Length > 262140);
            Assert.Equal(8000, AccountCount(backupFile));

            // Written after the backup, so Restore must drop mallory by replacing the whole file.
            WriteCluster(@"CORP\mallory");
            Run(page, "Restore", backupFile);
            Assert.Equal(8000, AccountCount(ClusterFile));
            Assert.DoesNotContain("mallory", File.ReadAllText(ClusterFile));
            Assert.Equal(new[] { "The cache cluster's configuration was backed up.", "The cache cluster's configuration was restored." }, Messages);
        }

        [Fact]
        public void FailuresShowTheirErrorDialogsAndLeaveNothingBehind()
        {
            WriteCluster(@"CORP\alice");
            byte[] cluster = File.ReadAllBytes(ClusterFile);
            int tempFiles = ServerTempFiles();
            ModulePage page = OpenPage("Configuration Backup");

            File.WriteAllText(backupFile, "<notACacheCluster />");
            Run(page, "Restore", backupFile);
            // A path inside a folder that does not exist, so the backup cannot be written.
            Run(page, "Backup", Path.Combine(backupFile + ".missing", "backup.xml"));

            Assert.Equal(new[] { "error: The cache cluster's configuration could not be restored.", "error: The cache cluster's configuration could not be backed up." }, Messages);
            Assert.Equal(cluster, File.ReadAllBytes(ClusterFile));
            Assert.Equal(tempFiles, ServerTempFiles());
        }
    }
}
