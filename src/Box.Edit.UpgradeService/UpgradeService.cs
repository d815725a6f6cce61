/*
 * Checks an upgrade endpoint for a newer release and, if there is one, downloads and runs its
 * installer. Start fetches JSON, deserializes it into the configured UpgradeBase subtype and
 * compares its version with the running assembly's. It then downloads the installer to the temp
 * folder and launches it only when the checksum matches. Any failure is logged, not thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;

using Bgp;
using Box.Edit.Abstractions;
using Box.Utilities.Util;
using Newtonsoft.Json;

namespace Box.Edit.UpgradeService
{
    /// <summary>
    /// Subclasses supply the JSON names for DownloadUrl and CheckSum; only version is mapped here.
    /// </summary>
    public abstract class UpgradeBase
    {
        [JsonProperty(PropertyName = "version")]
        public string Version { get; set; }

        public abstract string DownloadUrl { get; set; }

        public abstract string CheckSum { get; set; }
    }

    public class UpgradeService
    {
        private readonly IBoxEditEnvironment environment;
        private readonly Type upgradeType;
        private readonly FileOperations fileOperations;

        public UpgradeService(IBoxEditEnvironment environment, RegistryUtilities registryUtilities, Type upgradeType, FileOperations fileOperations)
        {
            this.environment = environment;
            this.upgradeType = upgradeType;
            this.fileOperations = fileOperations;
        }

        public void Start()
        {
            try
            {
                var webClient = new WebClient();
                var upgrade = (UpgradeBase)JsonConvert.DeserializeObject(webClient.DownloadString(environment.GetUpgradeEndpoint()), upgradeType);
                if (new Version(upgrade.Version) <= Assembly.GetExecutingAssembly().GetName().Version)
                {
                    return;
                }

                var path = Path.Combine(Path.GetTempPath(), Path.GetFileName(upgrade.DownloadUrl));
                webClient.DownloadFile(upgrade.DownloadUrl, path);
                // Checksums are compared as exact strings, so case and format must match what
                // GetChecksum returns.
                if (fileOperations.GetChecksum(path) == upgrade.CheckSum)
                {
                    Process.Start(path);
                }
                else
                {
                    Logging.Error("Checksum mismatch: " + path);
                }
            }
            catch (Exception exception)
            {
                Logging.LogException(exception, Logging.GetModuleAndMethodName(), Logging.LogLevel.Error, true);
            }
        }
    }
}
