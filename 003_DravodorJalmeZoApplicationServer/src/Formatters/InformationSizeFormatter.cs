/*
 * Formats a byte count in the first unit, from bytes upward, at which the value drops below 1024.
 * Each step uses integer division and takes its format string from resources.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Formatters
{
	public static class InformationSizeFormatter
	{
        public static string ToString(long value)
        {
	        string[] formats = new[]{Resource.InformationSizeBytesFormat, Resource.InformationSizeKilobytesFormat, Resource.InformationSizeMegabytesFormat, Resource.InformationSizeGigabytesFormat, Resource.InformationSizeTerabytesFormat, Resource.InformationSizePetabytesFormat};
	        string format;
	        int counter = 0;
            while (true)
            {
	            format = formats[counter++];
	            if (value < 1024)
		            break;
                // Division truncates, so 1536 becomes 1 shown in the kilobyte format, and 1048575
                // becomes 1023 in the kilobyte format.
                value = value / 1024;
            }
            return string.Format(format, value);
        }
	}
}
