// Stand-in for the cache client's exception, which carries the cache's error code.
using System;

namespace Microsoft.ApplicationServer.Caching
{
    public class DataCacheException : Exception
    {
        public DataCacheException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }
}
