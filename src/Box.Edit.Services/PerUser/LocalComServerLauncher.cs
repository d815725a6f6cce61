/*
 * Launches the local COM server executable from the user's local application data folder unless a
 * system-wide mutex shows an instance already exists. Stop does nothing, so the launched process
 * is never tracked or ended here.
 */
using Bgp;
using System;
using System.Threading;

using System.Diagnostics;

namespace Box.Edit.Services.PerUser
{
    public class LocalComServerLauncher : Abstractions.IService
    {
        public void Start()
        {
            if (!CheckForLocalComServer())
            {
                StartLocalComServer();
            }
        }

        public void Stop() { }

        private static Boolean CheckForLocalComServer()
        {
            try
            {
                // Opening succeeds only if the named mutex exists. The handle is disposed at once
                // because it serves only as a presence check.
                using (Mutex.OpenExisting(LCSConstants.LCSOneInstanceSystemWideMutexName))
                {
                    return true;
                }
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // Only the "mutex does not exist" case maps to false; any other exception
                // propagates to Start.
                return false;
            }
        }


        private static void StartLocalComServer()
        {
            try
            {
                var lcsPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), @"Box\Box Local Com Server\Box Local Com Service.exe");
                Process.Start(lcsPath);

                Logging.Log("Box Local Com Server started by Box Edit");
            }
            catch (Exception exception)
            {
                // Launch failures, such as a missing executable, are logged and swallowed, so
                // Start never throws from here.
                Logging.LogException(exception, exception.Message, Logging.LogLevel.Error, false);
            }
        }
    }
}
