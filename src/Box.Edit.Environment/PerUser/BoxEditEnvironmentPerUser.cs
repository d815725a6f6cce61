/*
 * Reads the environment name and the metrics and upgrade endpoints from the application's
 * appSettings configuration.
 */
using System.Configuration;

using Box.Edit.Abstractions;

namespace Box.Edit.Environment.PerUser
{
    public class BoxEditEnvironmentPerUser : IBoxEditEnvironment
    {
        public string GetEnvironment()
        {
            // A key missing from appSettings gives null rather than throwing.
            return ConfigurationManager.AppSettings["Environment"];
        }

        public string GetMetricsEndpoint()
        {
            return ConfigurationManager.AppSettings["MetricsEndpoint"];
        }

        public string GetUpgradeEndpoint()
        {
            return ConfigurationManager.AppSettings["UpgradeEndpoint"];
        }
    }
}
