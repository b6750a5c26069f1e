/*
 * Keeps opened PowerShell runspaces for reuse. Callers take one with GetRunspace and hand it back
 * with ReleaseRunspace, which moves it between a busy list and an available list under one lock.
 * Runspaces are opened either on demand or in the background by CreateRunspaceAsync. The
 * RunspaceAvailable event is raised each time one becomes available.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation.Runspaces;
using System.Threading;

namespace Com.Lorverex.AppFabric.Extensions.Powershell
{

    internal class ExtensionsRunspacePool
    {
        private ExtensionsHost host;
        private InitialSessionState sessionState;
        private List<Runspace> avaliableRunspaces;
        private List<Runspace> busyRunspaces;
        private object lockObject = new object();

        public event EventHandler<EventArgs> RunspaceAvailable;

        public ExtensionsRunspacePool(ExtensionsHost host, InitialSessionState sessionState)
        {
            this.host = host;
            this.sessionState = sessionState;
            this.avaliableRunspaces = new List<Runspace>();
            this.busyRunspaces = new List<Runspace>();
        }

        private Runspace CreateRunspace()
        {
            Runspace runspace = RunspaceFactory.CreateRunspace(host, sessionState);
            runspace.ThreadOptions = PSThreadOptions.UseNewThread;
            runspace.Open();
            return runspace;
        }


        public Runspace GetRunspace()
        {
            lock (lockObject)
            {
                // Reuses the oldest released runspace first: index 0 is taken, while releases
                // append at the end.
                if (avaliableRunspaces.Count != 0)
                {
                    Runspace result =  avaliableRunspaces[0];
                    avaliableRunspaces.RemoveAt(0);
                    busyRunspaces.Add(result);
                    return result;
                }
                else
                {
                    // With none free, a runspace is opened while the lock is held, so other
                    // callers wait until that open finishes.
                    Runspace result = CreateRunspace();
                    busyRunspaces.Add(result);
                    return result;
                }
            }
        }

        public void ReleaseRunspace(Runspace runspace)
        {
            lock (lockObject)
            {
                // Remove returns false for a runspace that is not in the busy list, and the
                // runspace is still appended to the available list.
                busyRunspaces.Remove(runspace);
                avaliableRunspaces.Add(runspace);
                // The event is raised inside the lock, so handlers run on the releasing thread
                // while other pool calls are held back.
                FireRunspaceAvaliable();
            }
        }

        public void CreateRunspaceAsync ()
        {
                ThreadPool.QueueUserWorkItem(InitializeRunspaceWorker);

        }

        private void InitializeRunspaceWorker(object state)
        {
            Runspace runspace = null;
            lock (lockObject)
            {
                // Creating inside the lock means a GetRunspace call arriving meanwhile waits for
                // this open to finish.
                runspace  = CreateRunspace();
                avaliableRunspaces.Add(runspace);
             }
            // Raised outside the lock, on the thread-pool thread.
            FireRunspaceAvaliable();
        }

        private void FireRunspaceAvaliable()
        {
          
            if (RunspaceAvailable != null)
            {
                RunspaceAvailable(this, new EventArgs());
            }
        }


    }

}
