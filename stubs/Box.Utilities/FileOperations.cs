// Stand-in for Box.Utilities, a Box library not held here.
using System;
using System.IO;
using System.Security.Cryptography;

namespace Box.Utilities.Util
{
    public class FileOperations
    {
        public string GetChecksum(string path)
        {
            return BitConverter.ToString(SHA256.Create().ComputeHash(File.ReadAllBytes(path))).Replace("-", "").ToLowerInvariant();
        }
    }

    public class RegistryUtilities
    {
    }
}
