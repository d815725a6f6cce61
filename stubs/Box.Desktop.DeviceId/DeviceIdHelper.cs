// Stand-in for Box.Desktop.DeviceId, a Box library not held here.
namespace Box.Desktop.DeviceId
{
    public static class DeviceIdHelper
    {
        public static string GetDeviceId()
        {
            return System.Environment.MachineName;
        }
    }
}
