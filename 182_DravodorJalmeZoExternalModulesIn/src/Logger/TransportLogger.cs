/*
 * A single-file logger whose header timestamp uses DateTime.Now's default formatting, which
 * follows the current culture, instead of the invariant one.
 */
using System;

using Dravodor.InternetMail.Logging;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger
{
	internal class TransportLogger : SingleFileLogger
	{
		public TransportLogger(string filePath) : base(filePath)
		{
			;
		}

		override public string Header
		{
            get { return string.Format("[{0}] ", DateTime.Now); }
		}
	}
}
