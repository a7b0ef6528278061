namespace Dravodor.JalmeZo.Preview
{
	/// <summary>
	/// Gets an interface from a previewer whose type is known only at run time. For a COM object
	/// the cast makes the runtime call QueryInterface; a built-in (managed) previewer has the
	/// interface when its class implements it. Null when the object does not support it.
	/// </summary>
	internal static class DynamicInterfaceAdapter
	{
		public static T Adapt<T>(object instance) where T : class
		{
			return instance as T;
		}
	}
}
