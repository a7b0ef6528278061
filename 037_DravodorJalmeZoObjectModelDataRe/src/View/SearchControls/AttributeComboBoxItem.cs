using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls
{
	/// <summary>
	/// An entry of the search field list: its text and the attribute searched (null for all
	/// fields).
	/// </summary>
	public class AttributeComboBoxItem
	{
		private readonly string _Text;

		public AttributeComboBoxItem(string text, IAttributeDescriptionHolder attribute)
		{
			_Text = text;
			Attribute = attribute;
		}

		public IAttributeDescriptionHolder Attribute { get; private set; }

		public override string ToString()
		{
			return _Text;
		}
	}
}
