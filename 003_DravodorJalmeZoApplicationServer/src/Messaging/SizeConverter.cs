/*
 * Converts whole numbers between bytes, kilobytes and megabytes using a factor of 1024. Divisions
 * truncate toward zero, and multiplications run unchecked in the default compilation context.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    public static class SizeConverter
    {                
        public static long ConvertBytesToMegabytes(long bytes)
        {
            if (bytes == 0)
            {
                return 0;
            }
            // For example, 1,572,864 bytes is 1.5 MB exactly but returns 1.
            return bytes / 1024 / 1024;
        }
        public static long ConvertKilobytesToMegabytes(long kilobytes)
        {
            if (kilobytes == 0)
            {
                return 0;
            }
            return kilobytes / 1024;
        }
        public static long ConvertMegabytesToBytes(long megabytes)
        {
            return megabytes * 1024 * 1024;
        }
        /// <summary>
        /// The argument is multiplied by 1024 once; for example, 5 gives 5120.
        /// </summary>
        public static long ConvertKilobytesToBytes(long megabytes)
        {
            return megabytes * 1024;
        }
    }
}
