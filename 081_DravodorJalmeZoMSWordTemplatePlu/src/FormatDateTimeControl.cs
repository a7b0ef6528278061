/*
 * Offers a combo box of date and time format patterns for a given attribute format, each entry
 * previewing its pattern applied to the current time. Nothing is listed until ReloadItems runs. It
 * clears the list and adds one DateTimeFormatItem per pattern key from the matching
 * FieldAttributes dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
	/// <summary>
	/// Hidden from the designer toolbox and the property browser, so items come only from
	/// ReloadItems.
	/// </summary>
	[ToolboxItem(false)]
	[Browsable(false)]
	public class FormatDateTimeControl : ComboBox
	{
		public FormatDateTimeControl()
		{
		}

		public void ReloadItems(AttributeFormat format)
		{
			Items.Clear();
			// UTC and local variants share one list. Any other format leaves the box empty after
			// the Clear above.
			switch(format)
			{
				case AttributeFormat.Date:
				case AttributeFormat.DateUTC:
					_LoadItems(FieldAttributes.DictionaryDatePatterns);
					break;
				case AttributeFormat.Time:
				case AttributeFormat.TimeUTC:
					_LoadItems(FieldAttributes.DictionaryTimePatterns);
					break;
				case AttributeFormat.DateTime:
				case AttributeFormat.DateTimeUTC:
					_LoadItems(FieldAttributes.DictionaryDateTimePatterns);
					break;
			}
		}

		private void _LoadItems(Dictionary<string, string> patterns)
		{
			// Only the keys are used as patterns; the dictionary values are ignored.
			foreach(KeyValuePair<string, string> pattern in patterns)
			{
				Items.Add(new DateTimeFormatItem(pattern.Key));
			}
		}

		public class DateTimeFormatItem
		{
			private DateTime _Value;
			public string Format;

			public DateTimeFormatItem(string format)
			{
				// The time is captured once, so the preview text stays fixed at the moment the
				// item was created.
				_Value = DateTime.Now;
				Format = format;
			}

			public override string ToString()
			{
				return _Value.ToString(Format);
			}

			/// <summary>
			/// Equality compares only Format, so a newly built item with the same pattern matches
			/// one already in the list.
			/// </summary>
			public override bool Equals(object obj)
			{
				DateTimeFormatItem item = obj as DateTimeFormatItem;

				if(item == null)
				{
					return false;
				}

				return item.Format == Format;
			}

			public override int GetHashCode()
			{
				if(Format == null)
				{
					return 0;
				}

				return Format.GetHashCode();
			}
		}
	}
}
