/*
 * Builds the full display name of the client assembly for use in type strings, once per process,
 * then caches it.
 */
using System;
using System.Reflection;

namespace Com.Lorverex.AppFabric.Extensions
{
    internal static class AssemblyRef
    {
        private static string  appFabricExtensionsClient;

        internal static string AppFabricExtensionsClient
        {
            get
            {
                if (appFabricExtensionsClient == null)
                {
                    AssemblyName name = typeof(AssemblyRef).Assembly.GetName();
                   // Swapping only the simple name keeps this assembly's version, culture and
                   // public key token, so the client assembly must carry the same ones.
                   appFabricExtensionsClient = name.FullName.Replace(name.Name, "Lorverex.AppFabric.Extensions.Client");
                }
                return appFabricExtensionsClient;
            }
        }
    }
}
