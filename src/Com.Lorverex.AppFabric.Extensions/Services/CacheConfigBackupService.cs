/*
 * Moves cache cluster configuration between the client and the server's temp folder, where each
 * transfer is a file named after a GUID with a .tmp suffix. An import uploads the whole file under
 * a caller-supplied GUID, then calls ImportCacheClusterConfig, which applies the file and deletes
 * it. An export runs Export-CacheClusterConfig into a new GUID file and returns that GUID. The
 * client then reads the file in chunks with DownloadCacheClusterConfig and removes it with
 * ClearCacheClusterConfigExportFile.
 */
using System.IO;
using Com.Lorverex.AppFabric.Extensions.Powershell;
using Microsoft.Web.Management.Server;
using System;
namespace Com.Lorverex.AppFabric.Extensions.Services
{
    internal sealed class CacheConfigBackupService : ChildServiceBase
    {

        /// <summary>
        /// Largest chunk, in bytes, that one download call returns.
        /// </summary>
        private int serializationBufferSize = 262140;


        public void UploadCacheClusterConfig(Guid configFileGuid, byte[] fileContent)
        {
            string tempFileName = Path.Combine(Path.GetTempPath(), configFileGuid.ToString() + ".tmp");
            // Create truncates, so an upload under an existing GUID replaces the earlier file.
            using (FileStream stream = new FileStream(tempFileName, FileMode.Create))
            {
                // A null fileContent throws here, after the file has already been created or
                // truncated.
                stream.Write(fileContent, 0, fileContent.Length);
            }
        }

        public void ImportCacheClusterConfig(Guid configFileGuid)
        {
            string tempFileName = Path.Combine(Path.GetTempPath(), configFileGuid.ToString() + ".tmp");
            // A missing file makes the call do nothing, with no error reported to the caller.
            if (File.Exists(tempFileName))
            {
                PowershellHost powershellHost = new PowershellHost();
                try
                {
                    powershellHost.AddCommand("Use-CacheCluster");
                    powershellHost.AddCommand("Import-CacheClusterConfig");
                    powershellHost.AddParameter("File", tempFileName);
                    powershellHost.AddParameter("Force");
                    powershellHost.Invoke();

                }
                finally
                {
                    // The uploaded file is removed whether the import succeeded or threw, so
                    // retrying a failed import needs a fresh upload.
                    if (File.Exists(tempFileName))
                    {
                        File.Delete(tempFileName);
                    }
                }
            }
        }

        public PropertyBag ExportCacheClusterConfig()
        {
            PowershellHost powershellHost = new PowershellHost();
            Guid configFileGuid = Guid.NewGuid();
            string tempFileName = Path.Combine(Path.GetTempPath(), configFileGuid.ToString() + ".tmp");
            powershellHost.AddCommand("Use-CacheCluster");
            powershellHost.AddCommand("Export-CacheClusterConfig");
            powershellHost.AddParameter("File", tempFileName);
            powershellHost.Invoke();

            PropertyBag results = new PropertyBag();
            // Only the GUID travels back; the client passes it to the download and clear methods
            // to locate the file.
            results[0] = configFileGuid;
            return results;
        }

        public PropertyBag DownloadCacheClusterConfig(Guid configFileGuid, long startIndex)
        {
            try
            {
                string tempFileName = Path.Combine(Path.GetTempPath(), configFileGuid.ToString() + ".tmp");
                PropertyBag results = new PropertyBag();

                // A missing file raises FileNotFoundException, which is an IOException, so the
                // call returns null below.
                using (FileStream stream = File.OpenRead(tempFileName))
                {
                    byte[] buffer = new byte[serializationBufferSize];
                    //setup for continued transfer from known point
                    if (startIndex != 0)
                        stream.Seek(startIndex, SeekOrigin.Begin);

                    int bytesRead = stream.Read(buffer, 0, buffer.Length);
                    // A short read marks the last chunk: results[0] becomes true and the buffer is
                    // trimmed to the bytes read. For a 600000-byte file, starts of 0 and 262140
                    // return full chunks with false, and a start of 524280 returns 75720 bytes
                    // with true. A file whose length is an exact multiple of the chunk size needs
                    // one more call, which returns an empty array and true.
                    if (bytesRead < buffer.Length)
                    {
                        var endBuffer = new byte[bytesRead];
                        Buffer.BlockCopy(buffer, 0, endBuffer, 0, bytesRead);
                        buffer = endBuffer;
                        results[0] = true;
                    }
                    else
                    {
                        results[0] = false;
                    }

                    results[1] = buffer;
                }

                return results;
            }
            catch (IOException)
            {
                // Null instead of an exception tells the caller the file could not be opened or
                // read.
                return null;
            }
        }

        public void ClearCacheClusterConfigExportFile(Guid configFileGuid)
        {
            // A GUID with no file behind it is a no-op.
            string tempFileName = Path.Combine( Path.GetTempPath() ,  configFileGuid.ToString() + ".tmp");
            if (File.Exists(tempFileName))
            {
                File.Delete(tempFileName);
            }
        }

   }
}
