namespace Com.Lorverex.AppFabric.Extensions.Client.Pages.Cache.ConfigBackup
{
    using System;
    using Microsoft.Web.Management.Server;

    class CacheClusterConfigExport : ResultObjectWrapper
    {
        /// <summary>
        /// Index 0 tells whether this is the last chunk and index 1 is the file content; the order
        /// must match how the server fills the bag.
        /// </summary>
        public bool IsLastChunk
        {
            get { return (bool)PropertyBag[0]; }
        }

        public Byte[] ConfigFileContent
        {
            get { return (Byte[])PropertyBag[1]; }
        }
    }
}
