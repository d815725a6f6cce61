/*
 * Shared mutex names and timing values for the local COM server integration. The Global\ prefix
 * makes each mutex visible across all logon sessions.
 */
namespace Box
{
    public static class LCSConstants
    {
        public const string LCSOneInstanceSystemWideMutexName = @"Global\{2C7BC2CD-1E33-4306-BA6D-484B381D7B08}";
        public const string LCSServiceMutexName = @"Global\{9C81B65F-23F1-40D1-A90C-3A63DFB4CB9C}";

        /// <summary>
        /// 60 * 1000 ms is one minute.
        /// </summary>
        public const int LCSServiceDiscoveryTimerMs = 60 * 1000;
        
        public const int SystemWideMutexAcquireWaitMs = 10000;
        public const int SystemWideMutexAcquireRetries = 13;
    }
}
