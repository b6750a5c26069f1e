namespace Com.Lorverex.AppFabric.Extensions.Client.Pages.Cache.ConfigBackup
{
    using System;
    using Microsoft.Web.Management.Client;
    using Microsoft.Web.Management.Server;

    sealed class CacheConfigBackupServiceProxy : ModuleServiceProxy
    {
        /// <summary>
        /// Returns the GUID that names the server's export file in the calls that follow.
        /// </summary>
        public Guid ExportCacheClusterConfig()
        {
            PropertyBag methodCallResult = (PropertyBag)Invoke("InvokeCacheConfigBackupServiceMethod", new object[] { "ExportCacheClusterConfig", new object[] { } });
            return (Guid)methodCallResult[0];
        }

        public CacheClusterConfigExport DownloadCacheClusterConfig(Guid configFileGuid, long startIndex)
        {
            // The server finds its method by the runtime types of the arguments, so startIndex
            // must go as a long.
            return ResultObjectWrapper.CreateInstace<CacheClusterConfigExport>((PropertyBag)Invoke("InvokeCacheConfigBackupServiceMethod", new object[] { "DownloadCacheClusterConfig", new object[] { configFileGuid, startIndex } }));
        }

        public void ClearCacheClusterConfigExportFile(Guid configFileGuid)
        {
            Invoke("InvokeCacheConfigBackupServiceMethod", new object[] { "ClearCacheClusterConfigExportFile", new object[] { configFileGuid } });
        }

        public void UploadCacheClusterConfig(Guid configFileGuid, byte[] fileContent)
        {
            Invoke("InvokeCacheConfigBackupServiceMethod", new object[] { "UploadCacheClusterConfig", new object[] { configFileGuid, fileContent } });
        }

        public void ImportCacheClusterConfig(Guid configFileGuid)
        {
            Invoke("InvokeCacheConfigBackupServiceMethod", new object[] { "ImportCacheClusterConfig", new object[] { configFileGuid } });
        }
    }
}
