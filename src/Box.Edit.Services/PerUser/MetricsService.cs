/*
 * Creates and starts a metrics sender for Box Edit. It is given a device id, the assembly version
 * and a storage folder under local application data. It also receives the environment name and
 * metrics endpoint from the injected environment. Start swallows any failure and logs it at Info
 * level, so metricSender may still be null afterwards. Stop depends on Start having created the
 * sender. Any exception while stopping, including the case where no sender exists, is caught and
 * logged as an error.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Principal;

using Box.Desktop.DeviceId;
using Box.Edit.Abstractions;
using Box.Metrics.Reporter;
using Box.Utilities.Util;

using Bgp;

namespace Box.Edit.Services.PerUser
{
    internal class MetricsService : Abstractions.IService
    {
        private readonly IBoxEditEnvironment environment;
        private readonly RegistryUtilities registryUtilities = new RegistryUtilities();
        /// <summary>
        /// Assigned only in Start; null until then or if construction failed.
        /// </summary>
        private MetricsSender metricSender;

        public MetricsService(IBoxEditEnvironment environment)
        {
            this.environment = environment;
        }

        public void Start()
        {
            try
            {
                metricSender = new MetricsSender("Box Tools Win exe",
                    "BoxTools",
                    DeviceIdHelper.GetDeviceId(),
                    Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                    "Box Edit",
                    Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), @"Box\Box Tools\Metrics"),
                    environment.GetEnvironment(),
                    environment.GetMetricsEndpoint(),
                    WellKnownSidType.BuiltinUsersSid);
                metricSender.Start();
            }
            catch (Exception exception)
            {
                // Logged at Info rather than Error, and not rethrown, so a metrics failure does
                // not stop the hosting process.
                Logging.LogException(exception, Logging.GetModuleAndMethodName(), Logging.LogLevel.Info, true);
            }
        }

        public void Stop()
        {
            try
            {
                metricSender.Stop();
            }
            catch (Exception exception)
            {
                Logging.Error("Error stopping metrics service");
                Logging.LogException(exception, Logging.GetModuleAndMethodName(), Logging.LogLevel.Error, true);
            }
        }
    }
}
