// Stand-in for Windows PowerShell's cmdlet base class and attributes, as the cache cluster's
// stand-in module uses them.
using System.Collections.Generic;

namespace System.Management.Automation
{
    /// <summary>
    /// Runs only ProcessRecord in this stub. PowerShell also calls BeginProcessing before it and
    /// EndProcessing after it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CmdletAttribute : Attribute
    {
        public CmdletAttribute(string verbName, string nounName)
        {
            VerbName = verbName;
            NounName = nounName;
        }

        public string VerbName { get; private set; }

        public string NounName { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ParameterAttribute : Attribute
    {
    }

    public struct SwitchParameter
    {
        public SwitchParameter(bool isPresent)
        {
            IsPresent = isPresent;
        }

        public bool IsPresent { get; private set; }
    }

    public abstract class Cmdlet
    {
        private List<object> output;

        protected virtual void ProcessRecord()
        {
        }

        public void WriteObject(object sendToPipeline)
        {
            output.Add(sendToPipeline);
        }

        internal List<object> Invoke()
        {
            output = new List<object>();
            ProcessRecord();
            return output;
        }
    }
}
