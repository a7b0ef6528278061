/*
 * Appends lines to a file opened with File.AppendText and flushes after every line. Each WriteLine
 * overload ends in _Log, which formats the text, adds a bracketed local timestamp, writes it and
 * swallows any failure.
 */
using System;

namespace Dravodor.Diagnostics.Loggers
{
	public class TextWriterTraceListener : System.Diagnostics.TraceListener
	{
		#region Поля

		System.IO.StreamWriter _Writer;

		#endregion

		#region Плюмбинг

		public TextWriterTraceListener()
		{
		}

		public TextWriterTraceListener(string fileName)
		{
			_Writer = System.IO.File.AppendText(fileName);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _Writer != null) {
				_Writer.Dispose();
				_Writer = null;
			}
			base.Dispose(disposing);
		}

		#endregion

		/// <summary>
		/// The base implementation adds the category to the text and calls WriteLine(string), so
		/// the line still gets its timestamp.
		/// </summary>
		public override void WriteLine(string message, string category)
		{
			base.WriteLine(message, category);
		}

		#region Протоколирование

		private void _Log(string msg, params object[] args)
		{

			try
			{
				string pattern;
				// Formatting is tried only when arguments are given, so a plain message with
				// braces is written unchanged.
				if (args != null && args.Length > 0)
				{
					try
					{
						pattern = String.Format(msg, args);
					}
					catch (FormatException)
					{
						pattern = "WARNING: incorrect format pattern:" + msg;
					}

				}
				else
				{
					pattern = msg;
				}

				string logLine = String.Format("[{0}] ", DateTime.Now) + pattern;
				_Writer.WriteLine(logLine);
				_Writer.Flush();

			// ReSharper disable once EmptyGeneralCatchClause
			}
			catch (Exception)
			{
				// когда не протоколируем всё равно ничего не делаем
			}
		}

		public override void WriteLine(object o)
		{
			_Log(Convert.ToString(o));
		}

		public override void WriteLine(object o, string category)
		{
			_Log(Convert.ToString(o));
		}

		public override void WriteLine(string message)
		{
			_Log(message);
		}

		/// <summary>
		/// Text sent here, such as the headers that base trace methods write, never reaches the
		/// file.
		/// </summary>
		public override void Write(string message)
		{
		}

		#endregion
	}
}
