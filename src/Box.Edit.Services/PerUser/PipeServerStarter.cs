/*
 * Per-user form of the shared pipe starter, always passing false for perMachine to the base class.
 */
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;

using Box.Edit.Abstractions;
using Bgp;

namespace Box.Edit.Services.PerUser
{
    public class PipeServerStarter : Common.PipeServerStarter
    {
        public PipeServerStarter(IPipeServerFactory pipeServerFactory) : base(pipeServerFactory, false) { }
    }
}
