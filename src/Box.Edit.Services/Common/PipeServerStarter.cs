/*
 * Starts a named-pipe server whose name is unique to the current Windows session and whose access
 * is limited to the local system account and the current user. Start reads the "boxedit" settings,
 * using the perMachine flag given to the constructor, and builds the pipe name. StartPipeServer
 * then builds the access rules and passes the name and rules to the injected factory. Stop does
 * nothing, so the server's lifetime is up to whatever the factory returns.
 */
using System.Diagnostics;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;

using Bgp;
using Box.Edit.Abstractions;
using Box.LocalComServiceIntegration;

namespace Box.Edit.Services.Common
{
    public class PipeServerStarter : Abstractions.IService
    {
        private readonly IPipeServerFactory pipeServerFactory;
        private readonly bool perMachine;

        public PipeServerStarter(IPipeServerFactory pipeServerFactory, bool perMachine)
        {
            this.pipeServerFactory = pipeServerFactory;
            this.perMachine = perMachine;
        }

        public void Start()
        {
            var appSettingsManager = new ApplicationSettingsManager(perMachine);
            // The session id is appended to the configured name, so a name "X" in session 1
            // becomes "X1". This lets each logged-on session have its own pipe.
            var pipeName = appSettingsManager.GetSettings("boxedit").NamedPipe + Process.GetCurrentProcess().SessionId;

            StartPipeServer(pipeName);
        }

        public void Stop()
        {
        }

        private void StartPipeServer(string pipeName)
        {
            Bgp.Logging.Log($"Running pipe server using {pipeName} as pipe name");

            // Only these two read/write allow rules are added; no other account gets an explicit
            // allow entry.
            PipeSecurity pipeSecurity = new PipeSecurity();
            pipeSecurity.AddAccessRule(new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null), PipeAccessRights.ReadWrite, AccessControlType.Allow));
            pipeSecurity.AddAccessRule(new PipeAccessRule(WindowsIdentity.GetCurrent().User, PipeAccessRights.ReadWrite, AccessControlType.Allow));

            pipeServerFactory.Create(pipeName, pipeSecurity).Start();
        }
    }
}
