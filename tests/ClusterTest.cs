using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Microsoft.Web.Management.Server;
using Xunit;

// CACHE_CLUSTER_CONFIG and the server's runspace pool are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lorverex.AppFabric.Extensions.Tests
{
    /// <summary>
    /// Points the cache cluster at a temporary file of each test's own.
    /// </summary>
    public abstract class ClusterTest : IDisposable
    {
        protected const string ProviderTypeName = "Com.Lorverex.AppFabric.Extensions.AppFabricExtensionsProvider, Lorverex.AppFabric.Extensions";

        protected readonly string ClusterFile = Path.GetTempFileName();

        protected ClusterTest()
        {
            File.Delete(ClusterFile);
            Environment.SetEnvironmentVariable("CACHE_CLUSTER_CONFIG", ClusterFile);
        }

        public void Dispose()
        {
            File.Delete(ClusterFile);
        }

        protected static ModuleProvider CreateProvider()
        {
            return (ModuleProvider)Activator.CreateInstance(Type.GetType(ProviderTypeName, true));
        }

        /// <summary>
        /// Calls a method of the provider's service as a client does, and throws what the server
        /// throws without the reflection wrappers.
        /// </summary>
        protected static object CallService(string serviceMethod, string childMethod, params object[] parameters)
        {
            object service = Activator.CreateInstance(CreateProvider().ServiceType);
            try
            {
                return service.GetType().GetMethod(serviceMethod).Invoke(service, new object[] { childMethod, parameters });
            }
            catch (TargetInvocationException exception)
            {
                Exception inner = exception;
                while (inner is TargetInvocationException)
                {
                    inner = inner.InnerException;
                }
                ExceptionDispatchInfo.Capture(inner).Throw();
                throw;
            }
        }
    }
}
