/*
 * Extends the reporting template's TableFieldSettings with IFieldSettings, so that one object
 * serves both as a stored template field and as a preview grid column. The explicit interface
 * members forward to the inherited properties, and SortOrder is cast between the WinForms and
 * template enums. Members used only by the grid carry XmlIgnore and are left out of serialization.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
	/// <summary>
	/// Table field settings that can be shown as a column of the preview grid.
	/// </summary>
	[Serializable()]
	[XmlInclude(typeof(Dravodor.JalmeZo.Reporting.Templates.TableFieldSettings))]
	public class TableFieldSettingsClient : Dravodor.JalmeZo.Reporting.Templates.TableFieldSettings, IFieldSettings
	{
		/// <summary>
		/// Each instance owns its own cell style, exposed read-only through Style.
		/// </summary>
		DataGridViewCellStyle _DataGridViewStyle = new DataGridViewCellStyle();
		IAttributeDescriptionHolder _Attribute;
		
		public TableFieldSettingsClient()
		{
		}
		string IFieldSettings.DisplayName
		{
			get
			{
				return DisplayName;
			}
			set
			{
				DisplayName = value;
			}
		}
		/// <summary>
		/// Setting Attribute overwrites DisplayName and Name with the attribute's own values,
		/// replacing anything assigned earlier. The value must not be null, because its members are
		/// read immediately.
		/// </summary>
		[XmlIgnore]
		public IAttributeDescriptionHolder Attribute
		{
			get
			{
				return _Attribute;
			}
			set
			{
				_Attribute = value;
				DisplayName = _Attribute.DisplayName;
				Name = _Attribute.Name;
			}
		}

		int IFieldSettings.DisplayIndex
		{
			get
			{
				return DisplayIndex;
			}
			set
			{
				DisplayIndex = value;
			}
		}

		int IFieldSettings.SortIndex
		{
			get
			{
				return SortIndex;
			}
			set
			{
				SortIndex = value;
			}
		}

		int IFieldSettings.Width
		{
			get
			{
				return Width;
			}
			set
			{
				Width = value;
			}
		}

		int IFieldSettings.MinimumWidth
		{
			get
			{
				return MinimumWidth;
			}
			set
			{
				MinimumWidth = value;
			}
		}

		bool IFieldSettings.Visible
		{
			get
			{
				return Visible;
			}
			set
			{
				Visible = value;
			}
		}

		bool IFieldSettings.Resizable
		{
			get
			{
				return Resizable;
			}
			set
			{
				Resizable = value;
			}
		}

		SortOrder IFieldSettings.SortOrder
		{
			get
			{
				// The cast maps by underlying integer value in both directions.
				return (SortOrder)SortOrder;
			}
			set
			{
				SortOrder = (Dravodor.JalmeZo.Reporting.Templates.FieldSortOrder)value;
			}
		}

		string IFieldSettings.ValueFormat
		{
			get
			{
				return ValueFormat;
			}
			set
			{
				ValueFormat = value;
			}
		}

		[XmlIgnore]
		public Image DisplayImage { get; set; }
		/// <summary>
		/// Unlike the other grid-only properties, DisplayFlags has no XmlIgnore, so XmlSerializer
		/// writes it along with the template field.
		/// </summary>
		public DisplayFlags DisplayFlags { get; set; }
		[XmlIgnore]
		public DataGridViewCellStyle Style
		{
			get
			{
				return _DataGridViewStyle;
			}
		}
		[XmlIgnore]
		public Color? BackColor { get; set; }
		[XmlIgnore]
		public System.Windows.Forms.VisualStyles.ContentAlignment Alignment { get; set; }
	}
}
