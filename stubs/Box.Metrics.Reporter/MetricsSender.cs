// Stand-in for Box.Metrics.Reporter, a Box library not held here: it sends nothing.
using System.Security.Principal;

using Bgp;

namespace Box.Metrics.Reporter
{
    public class MetricsSender
    {
        private readonly string description;

        public MetricsSender(string clientName, string clientId, string deviceId, string version, string product, string folder, string environment, string endpoint, WellKnownSidType folderAccess)
        {
            description = $"{product} {version} on {deviceId} to {endpoint} ({environment})";
        }

        public void Start()
        {
            Logging.Log("Metrics started: " + description);
        }

        public void Stop()
        {
            Logging.Log("Metrics stopped: " + description);
        }
    }
}
