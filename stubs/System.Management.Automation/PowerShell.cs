// Stand-in for Windows PowerShell's System.Management.Automation: a small engine that runs a
// pipeline of cmdlets imported from modules, with only the members this project calls.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation.Host;
using System.Management.Automation.Runspaces;

namespace System.Management.Automation
{
    public enum PSLanguageMode
    {
        FullLanguage
    }

    public sealed class PSInvocationSettings
    {
        public PSHost Host { get; set; }
    }

    public sealed class PSObject
    {
        public PSObject(object obj)
        {
            BaseObject = obj;
        }

        public object BaseObject { get; private set; }
    }

    public class PSDataCollection<T> : Collection<T>
    {
    }

    /// <summary>
    /// Thrown when a cmdlet fails; the cmdlet's own exception is the inner exception.
    /// </summary>
    public class CmdletInvocationException : Exception
    {
        public CmdletInvocationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The commands of one pipeline, each with its parameters in the order they were added.
    /// </summary>
    public sealed class PSCommand
    {
        internal readonly List<KeyValuePair<string, List<KeyValuePair<string, object>>>> Commands = new List<KeyValuePair<string, List<KeyValuePair<string, object>>>>();

        public PSCommand AddCommand(string command)
        {
            Commands.Add(new KeyValuePair<string, List<KeyValuePair<string, object>>>(command, new List<KeyValuePair<string, object>>()));
            return this;
        }

        /// <summary>
        /// A parameter without a value is a switch that is turned on.
        /// </summary>
        public PSCommand AddParameter(string parameterName)
        {
            return AddParameter(parameterName, new SwitchParameter(true));
        }

        public PSCommand AddParameter(string parameterName, object value)
        {
            Commands[Commands.Count - 1].Value.Add(new KeyValuePair<string, object>(parameterName, value));
            return this;
        }
    }

    public sealed class PowerShell : IDisposable
    {
        private PowerShell()
        {
            Commands = new PSCommand();
        }

        public static PowerShell Create()
        {
            return new PowerShell();
        }

        public PSCommand Commands { get; private set; }

        public Runspace Runspace { get; set; }

        /// <summary>
        /// Runs the commands in order on the runspace; the last command's output is added to
        /// output. Pipeline input is not used.
        /// </summary>
        public void Invoke<T>(IEnumerable input, IList<T> output, PSInvocationSettings settings)
        {
            List<object> results = new List<object>();
            foreach (var command in Commands.Commands)
            {
                results = Runspace.Invoke(command.Key, command.Value);
            }
            foreach (object result in results)
            {
                output.Add((T)(object)new PSObject(result));
            }
        }

        public void Dispose()
        {
        }
    }
}
