using System;
using System.Management.Automation.Host;

namespace Com.Lorverex.AppFabric.Extensions.Powershell
{

    /// <summary>
    /// Console input and output are not supported; any cmdlet that prompts or writes to the host
    /// will throw NotImplementedException through this host.
    /// </summary>
    internal class ExtensionsHostUI : PSHostUserInterface
    {
        private ExtensionsHostRawUI rawUI = new ExtensionsHostRawUI();

        public override PSHostRawUserInterface RawUI
        {
            get { return rawUI; }
        }

        public override string ReadLine()
        {
            throw new NotImplementedException();
        }

        public override void Write(string value)
        {
            throw new NotImplementedException();
        }

        public override void WriteLine(string value)
        {
            throw new NotImplementedException();
        }
    }
}
