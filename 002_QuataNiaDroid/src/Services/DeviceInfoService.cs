/*
 * Reports the free space on the filesystem that holds the Personal folder, and returns a fixed
 * default font family name.
 */
using Android.Graphics;
using Android.OS;
using Xamarin.Forms;
using Environment = System.Environment;
using QuataNia.Services.Interfaces;

namespace QuataNia.Droid.Services
{
    public class DeviceInfoService : IDeviceInfoService
    {
        public long GetAvailableDeviceSpace()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            StatFs stat = new StatFs(path);
            long bytes = 0;
            // From API 18 the long getters are used. Older levels use int getters, widened before
            // multiplying, so 4096-byte blocks × 1,000,000 blocks (4,096,000,000) does not
            // overflow int.
            if ((int)Build.VERSION.SdkInt >= 18)
            {
                long blockSize = stat.BlockSizeLong;
                long availableBlocks = stat.AvailableBlocksLong;
                bytes = availableBlocks * blockSize;
            }
            else
            {
                int blockSize = stat.BlockSize;
                int availableBlocks = stat.AvailableBlocks;
                bytes = (long)availableBlocks * (long)blockSize;
            }

            return bytes;
        }

        public string GetDefaultFontFamilyName()
        {
            return "Roboto";
        }
    }
}
