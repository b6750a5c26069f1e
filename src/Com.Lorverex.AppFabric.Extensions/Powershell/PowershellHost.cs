/*
 * Runs a pipeline of cache cmdlets. A caller builds commands and parameters on a per-instance
 * PowerShell object. Invoke then borrows a runspace from one process-wide pool, runs the pipeline
 * and returns the runspace. The pool, its session setup and the host are static and created on
 * first use. Pool availability reaches waiting callers through one AutoResetEvent.
 */
using System;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading;

namespace Com.Lorverex.AppFabric.Extensions.Powershell
{
    internal class PowershellHost : IDisposable
    {
        /// <summary>
        /// Each instance owns its PowerShell object, so instances build and run pipelines
        /// independently while sharing the pooled runspaces.
        /// </summary>
        private volatile PowerShell powershell = PowerShell.Create();

        private static ExtensionsHost host;
        static private ExtensionsHost Host
        {
            get
            {
                if (host == null)
                {
                    host = new ExtensionsHost();
                }
                return host;
            }
        }

        /// <summary>
        /// Set by the pool's RunspaceAvailable event; as an AutoResetEvent, each Set releases a
        /// single waiter and then resets.
        /// </summary>
        static AutoResetEvent runspaceAvailableEvent = new AutoResetEvent(false);
        private static object lockObject = new object();
        private static volatile ExtensionsRunspacePool runspacePool;


        static private ExtensionsRunspacePool RunspacePool
        {
            get
            {
                if (runspacePool == null)
                {
                    lock (lockObject)
                    {
                        if (runspacePool == null)
                        {
                            InitialSessionState sessionState = InitialSessionState.CreateDefault();
                            sessionState.LanguageMode = PSLanguageMode.FullLanguage;
                            // Every pooled runspace starts with the DistributedCacheAdministration
                            // module imported, so no pipeline needs its own import.
                            sessionState.ImportPSModule(new string[] { "DistributedCacheAdministration" });

                            runspacePool = new ExtensionsRunspacePool(Host, sessionState);
                            runspacePool.RunspaceAvailable += RunspaceAvailable;
                            // One runspace is opened in the background right away, so an early
                            // GetRunspace may find it ready.
                            runspacePool.CreateRunspaceAsync();
                            

                        }
                    }
                }

                return runspacePool;
            }
        }


       

        static private void RunspaceAvailable(object sender, EventArgs e)
        {
            runspaceAvailableEvent.Set();
        }

 

        public PSDataCollection<PSObject> Invoke()
        {
            Runspace runspace = null;
            try
            {

                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                PSInvocationSettings invocationSettings = new PSInvocationSettings() { Host = Host };

                // The result of the wait is ignored: after a signal, or after at most 1000 ms, the
                // pool is asked anyway, and GetRunspace opens a new runspace if none is free. On
                // the first call in a process the pool does not yet exist, so nothing can signal
                // and this wait runs out before the pool is built.
                runspaceAvailableEvent.WaitOne(1000, false);
                runspace = RunspacePool.GetRunspace();
                powershell.Runspace = runspace;

                // No input is piped in; output objects are appended to results, and passing the
                // settings makes the pipeline use the shared ExtensionsHost.
                powershell.Invoke<PSObject>(null, results, invocationSettings);

                return results;
            }
            catch (Exception)
            {
                
                throw;
            }
            finally
            {
                // The runspace goes back to the pool even when the pipeline throws; it is non-null
                // only after GetRunspace returned, so the static pool field is already set here.
                if (runspace != null)
                {
                    runspacePool.ReleaseRunspace(runspace);
                }
            }
        }

        public void AddCommand (string command)
        {
            // A second AddCommand adds the next stage of the same pipeline, so Use-CacheCluster
            // output flows into the cmdlet added after it.
            powershell.Commands.AddCommand(command);
        }

        public void AddParameter(string parameterName)
        {
            // Without a value, this adds the parameter as a switch, as done for Force; parameters
            // attach to the most recently added command.
            powershell.Commands.AddParameter(parameterName);
        }

        public void AddParameter(string parameterName, object value)
        {
            powershell.Commands.AddParameter(parameterName, value);
        }

        #region IDisposable Members

        /// <summary>
        /// Basic public dispose as recommended by FxCop
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Handles close/dispose.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (powershell != null)
                {
                    powershell.Dispose();
                    // Clearing the field makes a second Dispose a no-op.
                    powershell = null;
                }
            }
        }

        #endregion

    }
}
