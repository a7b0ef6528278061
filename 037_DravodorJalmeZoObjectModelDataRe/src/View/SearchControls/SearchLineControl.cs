using System;
using System.Linq;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditorControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls
{
	/// <summary>
	/// One search line: an editor for the chosen attribute, or a text box when all fields are
	/// searched. The words typed for all fields go to the site's all-fields restriction, or, where
	/// the site builds none (the folder views'), each word to any of the site's text fields; a value
	/// of an attribute gives a restriction on that attribute (words for text, the whole day for a
	/// date).
	/// </summary>
	public class SearchLineControl : UserControl, ISearchLine
	{
		private readonly ObjectValueControlHolder _ValueHolder;

		public event EventHandler OnValueChanged;

		public SearchLineControl()
		{
			_ValueHolder = new ObjectValueControlHolder();
			_ValueHolder.Name = "_ValueHolder";
			_ValueHolder.Dock = DockStyle.Fill;
			_ValueHolder.OnValueChanged += _ValueHolder_OnValueChanged;
			Controls.Add(_ValueHolder);
		}

		private void _ValueHolder_OnValueChanged(object sender, EventArgs e)
		{
			if (OnValueChanged != null)
				OnValueChanged(this, EventArgs.Empty);
		}

		public ISearchControlSite SearchControlSite { get; set; }

		Control ISearchLine.SearchLineControl
		{
			get { return this; }
		}

		public bool SimpleSearch { get; set; }

		public IAttributeDescriptionHolder Attribute
		{
			get { return _ValueHolder.Attribute; }
			set { _ValueHolder.Attribute = value; }
		}

		public IObjectPropertyValueEditControl[] EditControls
		{
			get { return new IObjectPropertyValueEditControl[] { _ValueHolder }; }
		}

		public TableRestriction? Restriction
		{
			get
			{
				IAttributeDescriptionHolder attribute = Attribute;
				if (attribute == null)
				{
					string[] words = _SplitWords(_ValueHolder.FormattedValue);
					if (words.Length == 0 || SearchControlSite == null)
						return null;
					return SearchControlSite.BuildSearchAllFieldsRestrict(words) ?? _TextFieldsRestrict(words);
				}

				object value = _ValueHolder.Value;
				if (value == null)
					return null;

				TPropertyTag tag = attribute.Tag;
				if (_IsText(tag))
				{
					string[] words = _SplitWords((string)value);
					if (words.Length == 0)
						return null;
					return SearchLineRestrictionBuilder.BuildStringRestrict(words, tag, null);
				}
				if (value is bool)
					return SearchLineRestrictionBuilder.BuildBoolRestrict((bool)value, tag);
				if (value is DateTime)
				{
					DateTime day = ((DateTime)value).Date;
					bool utc = attribute.Format == AttributeFormat.DateUTC || attribute.Format == AttributeFormat.DateTimeUTC || attribute.Format == AttributeFormat.TimeUTC;
					return SearchLineRestrictionBuilder.BuildSimpleDateRestrict(day, day.AddDays(1).AddTicks(-1), tag, utc);
				}
				return SearchLineRestrictionBuilder.BuildGeneralRestrict(ObjectValueControlHolder.ToObjectProperty(value, tag), tag);
			}
		}

		private TableRestriction? _TextFieldsRestrict(string[] words)
		{
			TPropertyTag[] tags = SearchControlSite.Attributes.Select(a => a.Tag).Where(_IsText).ToArray();
			if (tags.Length == 0)
				return null;
			return new TableRestriction(resAND.ConstVal, words.Select(word => (object)new TableRestriction(resOR.ConstVal,
				tags.Select(tag => (object)SearchLineRestrictionBuilder.BuildStringRestrict(new[] { word }, tag, null)).ToArray())).ToArray());
		}

		private static bool _IsText(TPropertyTag tag)
		{
			short tagType = PropertyTag.TypeRemoveFlags(tag.Type);
			return tagType == ptString8.ConstVal || tagType == ptUnicodeString.ConstVal;
		}

		private static string[] _SplitWords(string text)
		{
			return string.IsNullOrEmpty(text) ? new string[0] : text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		}

		public void Clear()
		{
			_ValueHolder.Clear();
		}
	}
}
