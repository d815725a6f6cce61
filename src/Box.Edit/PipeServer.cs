/*
 * Listens on a named pipe on a background thread and logs the full text each client sends. The
 * factory hands out servers, and Start launches the loop, which serves one client at a time.
 */
using System.IO;
using System.IO.Pipes;
using System.Threading;

using Bgp;
using Box.Edit.Abstractions;

namespace Box.Edit
{
    public class PipeServerFactory : IPipeServerFactory
    {
        public IPipeServer Create(string pipeName, PipeSecurity pipeSecurity)
        {
            return new PipeServer(pipeName, pipeSecurity);
        }
    }

    public class PipeServer : IPipeServer
    {
        private readonly string pipeName;
        private readonly PipeSecurity pipeSecurity;

        public PipeServer(string pipeName, PipeSecurity pipeSecurity)
        {
            this.pipeName = pipeName;
            this.pipeSecurity = pipeSecurity;
        }

        public void Start()
        {
            // A background thread, so the listener does not keep the process alive.
            new Thread(Listen) { IsBackground = true }.Start();
        }

        private void Listen()
        {
            while (true)
            {
                string text;
                // A new single-instance stream is made for each client, and it is disposed before
                // the next loop creates another.
                using (var pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.None, 0, 0, pipeSecurity))
                {
                    pipe.WaitForConnection();
                    text = new StreamReader(pipe).ReadToEnd();
                }
                Logging.Log($"Received on {pipeName}: {text}");
            }
        }
    }
}
