/*
 * Starts the per-user upgrade service on a new thread, so Start returns without waiting for it.
 * Upgrade maps the "win_download_url" and "win_checksum" JSON fields onto the base class
 * properties.
 */
using Box.Edit.Abstractions;
using Box.Edit.Environment.PerUser;
using Box.Edit.UpgradeService;
using Box.Utilities.Util;
using Newtonsoft.Json;
using System.Threading;

namespace Box.Edit.Services.PerUser
{
    public class AutoUpgradeService : Abstractions.IService
    {
        public void Start()
        {
            IBoxEditEnvironment boxEditEnvironment = new BoxEditEnvironmentPerUser();
            FileOperations fileOperations = new FileOperations();
            // Upgrade is passed as a type, carrying the Windows-specific JSON field names for
            // download data.
            var upgradeService = new Box.Edit.UpgradeService.UpgradeService(boxEditEnvironment, new RegistryUtilities(), typeof(Upgrade), fileOperations);         
            // A new Thread is a foreground thread by default and can keep the process alive.
            var thread = new Thread(upgradeService.Start);
            thread.Start();
        }

        public void Stop() { }
    }

    public class Upgrade : UpgradeBase
    {
        [JsonProperty(PropertyName = "win_download_url")]
        public override string DownloadUrl { get; set; }

        [JsonProperty(PropertyName = "win_checksum")]
        public override string CheckSum { get; set; }
    }
}
