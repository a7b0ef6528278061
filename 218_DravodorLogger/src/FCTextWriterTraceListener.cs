namespace Dravodor.Logger
{
	// **************************************************************
	// * Class FCTextWriterTraceListener                            *
	// **************************************************************

	using System;
	using System.Diagnostics;
	using System.IO;

	/// <summary>
	/// Writes trace to specific category.
	/// </summary>
	public class FCTextWriterTraceListener: TextWriterTraceListener
	{
		/// <summary>
		/// Name of tracing category
		/// </summary>
		public string Category
		{
			get{return _Category;}
			set{
				_Category = value;
				// The prefix must be updated together with the category, otherwise string messages
				// are matched against the old name.
				_CategoryPrefix = _Category + ":";
			}
		} // Category

		protected string _Category = "";
		protected string _CategoryPrefix = "";
	
		//***************************************************************
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="writer">Stream for writing traces</param>
		/// <param name="name">Name of TextTraceListener</param>
		/// <param name="category">Name of tracing category</param>
		public FCTextWriterTraceListener(
			StreamWriter writer, 
			string name, 
			string category):
			base(writer,name)
		{
			_Category = category;
			_CategoryPrefix = _Category + ":";
		} // Constructor

		//***************************************************************
		/// <summary>
		/// Is the trace message in our category?
		/// </summary>
		/// <param name="message">Trace message</param>
		/// <param name="nonCategoricalMessage">Message without category prefix</param>
		/// <returns>true for our category</returns>
		protected bool _IsOurCategoryTrace(string message, out string nonCategoricalMessage)
		{
			bool isOurTrace = false;
			nonCategoricalMessage = "";
			try
			{
				// A null message throws here and is swallowed, so it is treated as not ours.
				isOurTrace = message.StartsWith(_CategoryPrefix);
				if (isOurTrace)
				{
					// Skips the prefix and one more character, the separator after the colon.
					// "Cat: text" gives "text"; for "Cat:" with nothing after it, Substring
					// throws, the catch leaves an empty message, and the trace still counts as
					// ours.
					nonCategoricalMessage = message.Substring(_CategoryPrefix.Length+1);
				}
			}
			catch (Exception)
			{
			}
			return isOurTrace;
		} // _IsOurCategoryTrace

		//***************************************************************
		/// <summary>
		/// Writes object without category
		/// </summary>
		/// <param name="o">Object</param>
		public override void Write(object o)
		{
			// Object writes without a category pass through unfiltered, unlike string writes,
			// which need the category prefix.
			base.Write(o);
		} // Write

		//***************************************************************
		/// <summary>
		/// Writes object into specific category
		/// </summary>
		/// <param name="o">Object</param>
		/// <param name="category">Name of category</param>
		public override void Write(object o, string category)
		{
			// Exact, case-sensitive comparison; a null category never matches a non-null Category.
			if (category == this.Category)
			{
				base.Write(o, category);
			}
		} // Write

		//***************************************************************
		/// <summary>
		/// Writes message without category
		/// </summary>
		/// <param name="message">Message text</param>
		public override void Write(string message)
		{
			string nonCategoricalMessage = "";
			// Category-less string writes are kept only when the text starts with "Category:", and
			// they are written without that prefix.
			if (_IsOurCategoryTrace(message, out nonCategoricalMessage))
			{
				base.Write(nonCategoricalMessage);
			}
		} // Write

		//***************************************************************
		/// <summary>
		/// Writes message into specific category
		/// </summary>
		/// <param name="message">Message text</param>
		/// <param name="category">Name of category</param>
		public override void Write(string message, string category)
		{
			if (category == this.Category)
			{
				base.Write(message, category);
			}
		} // Write

		//***************************************************************
		/// <summary>
		/// Writes object without category
		/// </summary>
		/// <param name="o">Object</param>
		public override void WriteLine(object o)
		{
			base.WriteLine(o);
		} // WriteLine

		//***************************************************************
		/// <summary>
		/// Writes object into specific category
		/// </summary>
		/// <param name="o">Object</param>
		/// <param name="category">Name of category</param>
		public override void WriteLine(object o, string category)
		{
			if (category == this.Category)
			{
				base.WriteLine(o, category);
			}
		} // WriteLine

		//***************************************************************
		/// <summary>
		/// Writes message without category
		/// </summary>
		/// <param name="message">Message text</param>
		public override void WriteLine(string message)
		{
			string nonCategoricalMessage = "";
			if (_IsOurCategoryTrace(message, out nonCategoricalMessage))
			{
				base.WriteLine(nonCategoricalMessage);
			}
		} // WriteLine

		//***************************************************************
		/// <summary>
		/// Writes message into specific category
		/// </summary>
		/// <param name="message">Message text</param>
		/// <param name="category">Name of category</param>
		public override void WriteLine(string message, string category)
		{
			if (category == this.Category)
			{
				base.WriteLine(message, category);
			}
		} // WriteLine

	} // public class FCTextWriterTraceListener: TextWriterTraceListener
} // namespace Dravodor.Logger
