// Stand-in for IIS Manager's server framework (Microsoft.Web.Management.Server): the module
// provider, its definition and the module service, with only the members this project uses.
using System;
using System.Collections;

namespace Microsoft.Web.Management.Server
{
    public enum ManagementScope
    {
        Server,
        Site,
        Application
    }

    public interface IManagementContext
    {
        string ClientUserInterfaceTechnology { get; }
    }

    public sealed class ModuleDefinition
    {
        public ModuleDefinition(string name, string clientModuleTypeName)
        {
            Name = name;
            ClientModuleTypeName = clientModuleTypeName;
        }

        public string Name { get; private set; }

        public string ClientModuleTypeName { get; private set; }
    }

    public abstract class ModuleProvider
    {
        /// <summary>
        /// The name the host registered the provider under.
        /// </summary>
        public string Name { get; set; }

        public abstract Type ServiceType { get; }

        public abstract ModuleDefinition GetModuleDefinition(IManagementContext context);

        public abstract bool SupportsScope(ManagementScope scope);
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ModuleServiceMethodAttribute : Attribute
    {
        public bool PassThrough { get; set; }
    }

    public abstract class ModuleService
    {
        protected ModuleService CreateChildService(Type serviceType)
        {
            return (ModuleService)Activator.CreateInstance(serviceType, true);
        }
    }

    /// <summary>
    /// The values a service method hands back to the client, keyed by number.
    /// </summary>
    public sealed class PropertyBag : Hashtable
    {
    }
}
