/*
 * Converts a Font to and from text through the Font TypeConverter, so fonts can be stored as
 * strings. Any conversion failure is written to debug output and returns null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;

namespace Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Mail
{
	public static class FontXmlConverter
	{
		public static string ConvertToString(Font font)
		{
			try
			{
				if (font != null)
				{
					TypeConverter converter = TypeDescriptor.GetConverter(typeof (Font));
					return converter.ConvertToString(font);
				}
				// A null font yields null rather than an empty string.
				return null;
			}
			catch
			{
				Debug.WriteLine("Unable to convert");
				return null;
			}
		}

		public static Font ConvertToFont(String fontString)
		{
			try
			{
				TypeConverter converter = TypeDescriptor.GetConverter(typeof (Font));
				return (Font)converter.ConvertFromString(fontString);
			}
			catch
			{
				Debug.WriteLine("Unable to convert");
				return null;
			}
		}
	}
}
