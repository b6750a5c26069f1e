// Stand-in for Windows PowerShell's runspaces: a runspace imports each module of its session
// state as the assembly of that name and runs that assembly's cmdlets by their Verb-Noun name.
using System.Collections.Generic;
using System.Management.Automation.Host;
using System.Reflection;

namespace System.Management.Automation.Runspaces
{
    public enum PSThreadOptions
    {
        UseNewThread
    }

    public sealed class InitialSessionState
    {
        internal readonly List<string> Modules = new List<string>();

        public static InitialSessionState CreateDefault()
        {
            return new InitialSessionState();
        }

        public PSLanguageMode LanguageMode { get; set; }

        public void ImportPSModule(string[] name)
        {
            Modules.AddRange(name);
        }
    }

    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace(PSHost host, InitialSessionState initialSessionState)
        {
            return new Runspace(initialSessionState);
        }
    }

    /// <summary>
    /// Every invocation runs on the caller's thread, whatever ThreadOptions says.
    /// </summary>
    public sealed class Runspace
    {
        private readonly InitialSessionState sessionState;
        private readonly Dictionary<string, Type> cmdlets = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        internal Runspace(InitialSessionState sessionState)
        {
            this.sessionState = sessionState;
        }

        public PSThreadOptions ThreadOptions { get; set; }

        public void Open()
        {
            foreach (string module in sessionState.Modules)
            {
                foreach (Type type in Assembly.Load(module).GetTypes())
                {
                    var attribute = (CmdletAttribute)Attribute.GetCustomAttribute(type, typeof(CmdletAttribute));
                    if (attribute != null)
                    {
                        cmdlets[attribute.VerbName + "-" + attribute.NounName] = type;
                    }
                }
            }
        }

        /// <summary>
        /// Binds each parameter by name to the cmdlet's property of that name and runs it; an
        /// exception of the cmdlet's own is wrapped in a CmdletInvocationException.
        /// </summary>
        internal List<object> Invoke(string commandName, List<KeyValuePair<string, object>> parameters)
        {
            Type type;
            if (!cmdlets.TryGetValue(commandName, out type))
            {
                throw new InvalidOperationException("The term '" + commandName + "' is not recognized as the name of a cmdlet.");
            }
            var cmdlet = (Cmdlet)Activator.CreateInstance(type);
            foreach (var parameter in parameters)
            {
                PropertyInfo property = type.GetProperty(parameter.Key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null || !property.IsDefined(typeof(ParameterAttribute), true))
                {
                    throw new ArgumentException("A parameter cannot be found that matches parameter name '" + parameter.Key + "'.");
                }
                property.SetValue(cmdlet, parameter.Value);
            }
            try
            {
                return cmdlet.Invoke();
            }
            catch (Exception exception)
            {
                throw new CmdletInvocationException(exception.Message, exception);
            }
        }
    }
}
