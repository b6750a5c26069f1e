/*
 * Calls the provider's service directly through ClusterTest.CallService, passing a dispatch
 * method, a child method name and the client's arguments. The tests cover the module definition,
 * account grant, list and revoke, the error codes of failed grants, and the backup service's
 * export, chunked upload and download, import and temp-file cleanup. Results come back as
 * PropertyBags keyed by number. Reflection wraps any server exception in a
 * TargetInvocationException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.ApplicationServer.Caching;
using Microsoft.Web.Management.Server;
using Xunit;

namespace Lorverex.AppFabric.Extensions.Tests
{
    public class ServerTests : ClusterTest
    {
        /// <summary>
        /// The service's dispatch methods. The child method named in each call picks the operation.
        /// </summary>
        const string AccountService = "InvokeCacheAccountServiceMethod";
        const string BackupService = "InvokeCacheConfigBackupServiceMethod";

        sealed class Context : IManagementContext
        {
            public string ClientUserInterfaceTechnology { get; set; }
        }

        string[] Accounts()
        {
            // The result is an ArrayList of PropertyBags, each holding the account name under key
            // 0.
            return ((ArrayList)CallService(AccountService, "GetAllowedClientAccounts")).Cast<PropertyBag>().Select(bag => (string)bag[0]).ToArray();
        }

        void Grant(string account, bool force)
        {
            CallService(AccountService, "GrantCacheAllowedClientAccount", account, force);
        }

        /// <summary>
        /// Asks for the next chunk at the offset already received, appends the bytes under key 1
        /// and stops once key 0 is true.
        /// </summary>
        byte[] Download(Guid guid)
        {
            var content = new List<byte>();
            int calls = 0;
            PropertyBag chunk;
            do
            {
                chunk = (PropertyBag)CallService(BackupService, "DownloadCacheClusterConfig", guid, (long)content.Count);
                content.AddRange((byte[])chunk[1]);
                calls++;
            }
            while (!(bool)chunk[0]);
            // Expects one call per full 262140-byte chunk plus one. For 600000 bytes that is
            // 600000 / 262140 = 2, so 3 calls of 262140, 262140 and 75720 bytes. An exact multiple
            // expects one extra, empty, last call.
            Assert.Equal(content.Count / 262140 + 1, calls);
            return content.ToArray();
        }

        [Fact]
        public void ProviderOffersTheClientModuleToWindowsFormsAtEveryScope()
        {
            ModuleProvider provider = Host.Provider;
            // A definition is given only to the Windows Forms client. The WPF technology name
            // below gets null.
            ModuleDefinition definition = provider.GetModuleDefinition(new Context { ClientUserInterfaceTechnology = "System.Windows.Forms.Control" });

            Version version = provider.GetType().Assembly.GetName().Version;
            Assert.Equal("AppFabricExtensionsProvider", definition.Name);
            // The client type name carries the provider assembly's own version.
            Assert.Equal("Com.Lorverex.AppFabric.Extensions.Client.AppFabricExtensionsModule, Lorverex.AppFabric.Extensions.Client, Version=" + version + ", Culture=neutral, PublicKeyToken=null", definition.ClientModuleTypeName);
            Assert.Null(provider.GetModuleDefinition(new Context { ClientUserInterfaceTechnology = "System.Windows.Controls.Control" }));
            // Checks every ManagementScope value, not just Server.
            Assert.All((ManagementScope[])Enum.GetValues(typeof(ManagementScope)), scope => Assert.True(provider.SupportsScope(scope)));
            Assert.Equal("AppFabricExtensionsService", provider.ServiceType.Name);
        }

        [Fact]
        public void AccountsAreGrantedListedAndRevoked()
        {
            Grant(@"CORP\alice", false);
            Grant(@"CORP\web01$", false);
            Assert.Equal(new[] { @"CORP\alice", @"CORP\web01$" }, Accounts());

            CallService(AccountService, "RevokeCacheAllowedClientAccount", @"CORP\alice");
            Assert.Equal(new[] { @"CORP\web01$" }, Accounts());
        }

        [Fact]
        public void GrantErrorsReachTheCallerWithTheirCode()
        {
            Grant(@"CORP\alice", false);

            // The duplicate check ignores case, as "corp\ALICE" collides with "CORP\alice".
            // GetBaseException unwraps the reflection wrapper down to the DataCacheException.
            var duplicate = Assert.Throws<TargetInvocationException>(() => Grant(@"corp\ALICE", false));
            Assert.Equal(12028, Assert.IsType<DataCacheException>(duplicate.GetBaseException()).ErrorCode);
            var unresolved = Assert.Throws<TargetInvocationException>(() => Grant("nobody", false));
            Assert.Equal(12027, Assert.IsType<DataCacheException>(unresolved.GetBaseException()).ErrorCode);

            // With Force the unresolvable name is added, listed after alice in the order granted.
            Grant("nobody", true);
            Assert.Equal(new[] { @"CORP\alice", "nobody" }, Accounts());
        }

        [Fact]
        public void BackupDownloadsTheClusterConfigurationAndClearsTheExport()
        {
            Grant(@"CORP\alice", false);
            Guid guid = (Guid)((PropertyBag)CallService(BackupService, "ExportCacheClusterConfig"))[0];
            // The export is kept in the temp directory as the GUID plus ".tmp".
            string exportFile = Path.Combine(Path.GetTempPath(), guid + ".tmp");

            Assert.Equal(File.ReadAllBytes(ClusterFile), Download(guid));
            CallService(BackupService, "ClearCacheClusterConfigExportFile", guid);
            Assert.False(File.Exists(exportFile));
        }

        [Fact]
        public void LargeUploadComesBackWholeInThreeChunks()
        {
            // Seed 1 keeps the payload the same on every run, and its size gives three chunks.
            var payload = new byte[600000];
            new Random(1).NextBytes(payload);
            Guid guid = Guid.NewGuid();

            // Upload and Download reach the same stored bytes through the GUID.
            CallService(BackupService, "UploadCacheClusterConfig", guid, payload);
            Assert.Equal(payload, Download(guid));
            CallService(BackupService, "ClearCacheClusterConfigExportFile", guid);
        }

        [Fact]
        public void RestoreImportsAnUploadedConfiguration()
        {
            Grant(@"CORP\alice", false);
            byte[] saved = File.ReadAllBytes(ClusterFile);
            CallService(AccountService, "RevokeCacheAllowedClientAccount", @"CORP\alice");
            Grant(@"CORP\bob", false);

            Guid guid = Guid.NewGuid();
            CallService(BackupService, "UploadCacheClusterConfig", guid, saved);
            // Import replaces the cluster's accounts with the uploaded ones and deletes that
            // GUID's temp file.
            CallService(BackupService, "ImportCacheClusterConfig", guid);

            Assert.Equal(new[] { @"CORP\alice" }, Accounts());
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), guid + ".tmp")));
        }

        [Fact]
        public void UnknownMethodGivesNull()
        {
            // An unknown child method gives null rather than throwing.
            Assert.Null(CallService(AccountService, "NoSuchMethod"));
        }
    }
}
