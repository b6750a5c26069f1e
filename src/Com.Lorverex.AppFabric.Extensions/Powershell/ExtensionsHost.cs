/*
 * PowerShell host object handed to runspaces and invocations in this library. It reports its
 * identity (a fixed name, this assembly's version, a per-instance GUID), the asking thread's
 * cultures and a UI object. The nested prompt, application notification and exit members throw
 * NotImplementedException, so any call the engine makes into them surfaces as that exception.
 */
using System;
using System.Globalization;
using System.Management.Automation.Host;
using System.Threading;
using System.Reflection;

namespace Com.Lorverex.AppFabric.Extensions.Powershell
{
    internal sealed class ExtensionsHost : PSHost
    {
        private Version  assemblyVersion;
        private Guid instanceId;
        private ExtensionsHostUI hostUI;


        public ExtensionsHost()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyName assemblyName = assembly.GetName();
            assemblyVersion = assemblyName.Version;
            // A fresh GUID per instance; PowershellHost keeps one static instance, so all its
            // invocations report the same id.
            instanceId = Guid.NewGuid();
            hostUI = new ExtensionsHostUI();
        }


        public override CultureInfo CurrentCulture
        {
            // Read on each access, so it reflects whichever thread asks, not the thread that built
            // the host.
            get { return Thread.CurrentThread.CurrentCulture; }
        }

        public override CultureInfo CurrentUICulture
        {
            get { return Thread.CurrentThread.CurrentUICulture; }
        }

        public override void EnterNestedPrompt()
        {
            throw new NotImplementedException();
        }

        public override void ExitNestedPrompt()
        {
            throw new NotImplementedException();
        }

        public override Guid InstanceId
        {
            get { return instanceId; }
        }

        public override string Name
        {
            get { return "AppFabricExtensionsHost"; }
        }

        public override void NotifyBeginApplication()
        {
            throw new NotImplementedException();
        }

        public override void NotifyEndApplication()
        {
            throw new NotImplementedException();
        }

        public override void SetShouldExit(int exitCode)
        {
            throw new NotImplementedException();
        }

        public override PSHostUserInterface UI
        {
            get { return hostUI ; }
        }

        public override Version Version
        {
            get { return assemblyVersion; }
        }
    }
}
