/*
 * Pairs a value with a fixed name, and any text display of the item shows that name.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View {
	internal class ListItem<T>
	{
		private T _Value;
		private string _Name;

		public ListItem(T value, string name)
		{
			_Value = value;
			_Name = name;
		}

		public T Value
		{
			get { return _Value; }
			set { _Value = value; }
		}

		/// <summary>
		/// Returns the name from construction, which the Value setter never changes.
		/// </summary>
		public override string ToString()
		{
			return _Name;
		}
	}
}
