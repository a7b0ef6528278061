/*
 * Picks and builds the value editor control for one search condition from its range flag, days
 * flag, requested format and attribute. A range request recurses once per bound, and both child
 * editors of the RangeValueEditorControl share this object's settings. A date format that differs
 * from the attribute's own format gets a DateTimeValueEditorControl in the requested mode.
 * Otherwise the attribute is wrapped in a property-holder adapter.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ValueEditors
{
	internal sealed class ValueEditorComposer
	{
		#region #	Properties													#

		public IAttributeDescriptionHolder Attribute
		{
			get;
			set;
		}

		/// <summary>
		/// Requested format; the default value means unset and falls back to Attribute.Format.
		/// </summary>
		public AttributeFormat Format
		{
			get;
			set;
		}

		public bool IsRange
		{
			get;
			set;
		}

		public bool IsDays
		{
			get;
			set;
		}

		#endregion

		#region #	Methods														#

		public ValueEditorBaseControl CreateValueEditorControl()
		{
			if (IsRange)
			{
				RangeValueEditorControl result = new RangeValueEditorControl();
				// Clearing IsRange makes the two nested calls take the single-value path; finally
				// restores it even if building a child throws, so the composer stays reusable.
				IsRange = false;
				try
				{
					result.LeftValueEditorControl = CreateValueEditorControl();
					result.RightValueEditorControl = CreateValueEditorControl();
				}
				finally
				{
					IsRange = true;
				}
				return result;
			}
			// The days check comes after the range check, so a days range yields two numeric
			// boxes.
			if (IsDays)
			{
				return new NumericValueBoxEditorControl();
			}
			// An explicit Format wins. Only the unset (default) format falls back to the attribute's own format.
			// With no attribute either, the default branch yields an adapter with a null
			// Attribute.
			AttributeFormat? format = Format;
			if (format == default(AttributeFormat) && this.Attribute != null)
			{
				format = this.Attribute.Format;
			}
			switch (format)
			{
				case AttributeFormat.Boolean:
					{
						return new BooleanValueEditorControl();
					}
				case AttributeFormat.String:
				case AttributeFormat.ObjectReference:
				case AttributeFormat.StringMultiLine:
					{
						return new TextValueEditorControl();
					}
				case AttributeFormat.Time:
					{
						return new DateTimeValueEditorControl()
						{
							Mode = DateTimeValueEditorControl.Modes.Time,
						};
					}
				case AttributeFormat.TimeUTC:
					{
						return new DateTimeValueEditorControl()
						{
							Mode = DateTimeValueEditorControl.Modes.TimeUTC,
						};
					}
				case AttributeFormat.Date:
				case AttributeFormat.DateTime:
				case AttributeFormat.DateUTC:
				case AttributeFormat.DateTimeUTC:
					// A date format requested on an attribute of a different format, for example
					// Date on a DateTime attribute, gets an editor in Date mode; a matching format
					// or no attribute falls through to the adapter.
					if (this.Attribute != null && this.Attribute.Format != format)
					{
						DateTimeValueEditorControl.Modes targetMode;
						switch (format)
						{
							case AttributeFormat.Date:
								{
									targetMode = DateTimeValueEditorControl.Modes.Date;
								}
								break;
							case AttributeFormat.DateUTC:
								{
									targetMode = DateTimeValueEditorControl.Modes.DateUTC;
								}
								break;
							case AttributeFormat.Time:
								{
									targetMode = DateTimeValueEditorControl.Modes.Time;
								}
								break;
							case AttributeFormat.TimeUTC:
								{
									targetMode = DateTimeValueEditorControl.Modes.TimeUTC;
								}
								break;
							case AttributeFormat.DateTime:
								{
									targetMode = DateTimeValueEditorControl.Modes.DateTime;
								}
								break;
							case AttributeFormat.DateTimeUTC:
								{
									targetMode = DateTimeValueEditorControl.Modes.DateTimeUTC;
								}
								break;
							default:
								throw new InvalidOperationException();
						}
						return new DateTimeValueEditorControl()
						{
							Mode = targetMode,
						};
					}
					return new ObjectPropertyControlHolderAdapter()
					{
						Attribute = this.Attribute,
					};
				case AttributeFormat.Text:
				// Text and any format not listed above, such as Binary, use the adapter.
				default:
					{
						return new ObjectPropertyControlHolderAdapter()
						{
							Attribute = this.Attribute,
						};
					}
			}
		}

		#endregion

		#region #	Static Helper Methods										#

		/// <summary>
		/// True only for Binary or Text attributes. A null attribute gives false.
		/// </summary>
		public static bool IsCompleteAttributeDependency(IAttributeDescriptionHolder attribute)
		{
			if (attribute == null)
			{
				return false;
			}
			AttributeFormat format = attribute.Format;
			return
				format == AttributeFormat.Binary ||
				format == AttributeFormat.Text;
		}

		#endregion

	}
}
