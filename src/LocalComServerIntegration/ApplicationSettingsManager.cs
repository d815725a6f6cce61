/*
 * Finds the local COM server's shared settings file and returns one application's entry from it.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Newtonsoft.Json;

namespace Box.LocalComServiceIntegration
{
    public class ApplicationSettings
    {
        public string NamedPipe { get; set; }
    }

    public class ApplicationSettingsManager
    {
        private readonly string settingsPath;

        public ApplicationSettingsManager(bool perMachine)
        {
            // Per-machine uses the common application data folder; otherwise it uses the current
            // user's local one.
            var folder = Environment.GetFolderPath(perMachine ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.LocalApplicationData);
            settingsPath = Path.Combine(folder, "Box", "Box Local Com Server", "ApplicationSettings.json");
        }

        public ApplicationSettings GetSettings(string applicationName)
        {
            // The file is read on every call, and an unknown application name throws
            // KeyNotFoundException.
            return JsonConvert.DeserializeObject<Dictionary<string, ApplicationSettings>>(File.ReadAllText(settingsPath))[applicationName];
        }
    }
}
