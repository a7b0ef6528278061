/*
 * Joins an exception's message with those of its inner chain, outermost first, as "A ---> B". It
 * includes no stack frames, and null yields an empty string.
 */
using System;
using System.Text;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Utility
{
	internal static class ExceptionStackTrace
	{
		public static string GetStackTrace(Exception e)
		{
			StringBuilder stringBuilder = new StringBuilder();
			while (e != null)
			{
				if (stringBuilder.Length != 0)
					stringBuilder.Append(" ---> ");

				stringBuilder.Append(e.Message);

				e = e.InnerException;
			}

			return stringBuilder.ToString();
		}
	}
}
