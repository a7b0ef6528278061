/*
 * Generic event arguments that carry one or two typed values, set once in the constructor and
 * exposed only through read-only properties.
 */
using System;

namespace Dravodor.TemplateLibrary.Events
{
	public class EventArgs<T>:EventArgs
	{
		private readonly T _Value;

		public EventArgs(T value)
		{
			_Value = value;
		}

		public T Value
		{
			get { return _Value; }
		}
	}

	public class EventArgs<T, U>: EventArgs
	{
		private readonly T _Value1;
		private readonly U _Value2;

		public EventArgs(T value1, U value2)
		{
			_Value1 = value1;
			_Value2 = value2;
		}

		public T Value1
		{
			get { return _Value1; }
		}

		public U Value2
		{
			get { return _Value2; }
		}
	}
}
