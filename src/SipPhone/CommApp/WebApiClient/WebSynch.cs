using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using SipPhone.Common.Logger;

namespace SipPhone.CommApp.WebApiClient
{
    /// <summary>
    /// The program's one queue of web service requests: every instance adds to it, and one worker thread sends the
    /// requests in order, started by the first request and ended by requestThreadStop.
    /// </summary>
    public class WebSynch
    {
        private static readonly Queue<WebApiDataBase> requests = new Queue<WebApiDataBase>();
        private static Thread worker;
        private static int generation;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addRequest(WebApiDataBase request)
        {
            CommonLogger.Debug("WebSynch, addRequest(" + request.GetType().Name + "): called");
            lock (requests)
            {
                requests.Enqueue(request);
                if (worker == null)
                {
                    int workerGeneration = generation;
                    worker = new Thread(() => requestThread(workerGeneration)) { Name = "WebSynch", IsBackground = true };
                    worker.Start();
                }
                Monitor.PulseAll(requests);
            }
        }

        /// <summary>Ends the worker thread and drops the requests not yet sent; a later request starts a new worker.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void requestThreadStop()
        {
            CommonLogger.Debug("WebSynch, requestThreadStop(): called");
            lock (requests)
            {
                generation++;
                worker = null;
                requests.Clear();
                Monitor.PulseAll(requests);
            }
        }

        private static void requestThread(int workerGeneration)
        {
            while (true)
            {
                WebApiDataBase request;
                lock (requests)
                {
                    while (requests.Count == 0 && workerGeneration == generation)
                    {
                        Monitor.Wait(requests);
                    }
                    if (workerGeneration != generation)
                    {
                        return;
                    }
                    request = requests.Dequeue();
                }
                request.process();
            }
        }
    }
}
