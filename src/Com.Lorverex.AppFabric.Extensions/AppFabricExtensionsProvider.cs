/*
 * Registers the module with the management framework: it names the client-side module type for a
 * Windows Forms client and binds the server side to AppFabricExtensionsService.
 */
using System;
using Microsoft.Web.Management.Server;

namespace Com.Lorverex.AppFabric.Extensions
{
    internal sealed class AppFabricExtensionsProvider : ModuleProvider
    {
        public override ModuleDefinition GetModuleDefinition(IManagementContext context)
        {
            // A null context or a Windows Forms client gets the definition; any other client
            // technology gets null, so no client module is named for it.
            if ((context == null) || (string.Equals(context.ClientUserInterfaceTechnology, "System.Windows.Forms.Control", StringComparison.OrdinalIgnoreCase)))
            {
                return new ModuleDefinition(Name, "Com.Lorverex.AppFabric.Extensions.Client.AppFabricExtensionsModule, " + AssemblyRef.AppFabricExtensionsClient);
            }
            return null;

        }

        public override bool SupportsScope(ManagementScope scope)
        {
            return true;
        }

        public override Type ServiceType
        {
            get { return typeof(AppFabricExtensionsService); }
        }

    }
}
