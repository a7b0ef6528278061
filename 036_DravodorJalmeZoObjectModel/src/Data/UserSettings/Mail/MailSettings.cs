/*
 * Holds mail-composition preferences and reads and writes them as XML through one shared
 * serializer: label, importance, receipt requests, body font and format, and which header controls
 * are shown. Every setter raises Dirty only on a real change. Both stream methods clear the flag,
 * so Dirty means changed since the last load or save.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Drawing;

namespace Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Mail
{
	public enum BodyType
	{
		None,
		PlainText,
		Rtf,
		Html
	}

	[Serializable()]
	public class MailSettings
	{
		/// <summary>
		/// One serializer instance, shared by LoadFromStream and SaveToStream.
		/// </summary>
		private static readonly XmlSerializer _XmlSerializer = 
			new XmlSerializer(typeof (MailSettings));

		private Int32 _Label;
		private Int32 _Importance;
		private bool _DeliveryReportRequested;
		private bool _ReadReportRequested;
		private System.Drawing.Font _BodyFont;
		private BodyType _BodyType;
		private bool _ShowFromControl;
		private bool _ShowBCopyControl;

		/// <summary>
		/// Defaults are written to the fields directly, bypassing the setters: Calibri 12 pt, HTML
		/// body and importance 1.
		/// </summary>
		public MailSettings()
		{
			_BodyFont = new Font("Calibri", 12F);
			_BodyType = BodyType.Html;
			_Importance = 1;
			Dirty = false;
		}

		#region Dirty

		[XmlIgnore]
		public bool Dirty
		{
			get;
			private set;
		}

		public void SetDirty()
		{
			Dirty = true;
		}

		public void ResetDirty()
		{
			Dirty = false;
		}

		#endregion

		public Int32 Label
		{
			get
			{
				return _Label;
			}
			set
			{
				if (_Label != value)
					Dirty = true;

				_Label = value;
			}
		}

		public Int32 Importance
		{
			get
			{
				return _Importance;
			}
			set
			{
				if (_Importance != value)
					Dirty = true;
				
				_Importance = value;
			}
		}

		public bool DeliveryReportRequested
		{
			get
			{
				return _DeliveryReportRequested;
			}
			set
			{
				if (_DeliveryReportRequested != value)
					Dirty = true;

				_DeliveryReportRequested = value;
			}
		}

		public bool ReadReportRequested
		{
			get
			{
				return _ReadReportRequested;
			}
			set
			{
				if (_ReadReportRequested != value)
					Dirty = true;
				
				_ReadReportRequested = value;
			}
		}

		/// <summary>
		/// Excluded from XML; SerializeBodyFont carries the font as text instead.
		/// </summary>
		[XmlIgnore]
		public System.Drawing.Font BodyFont
		{
			get
			{
				return _BodyFont;
			}
			set
			{
				if (_BodyFont != value)
					Dirty = true;

				_BodyFont = value;
			}
		}

		/// <summary>
		/// Stored under the BodyFont element name. On read, a string that fails conversion sets
		/// BodyFont to null.
		/// </summary>
		[XmlElement("BodyFont")]
		public String SerializeBodyFont
		{
			set
			{
				BodyFont = FontXmlConverter.ConvertToFont(value);
			}
			get
			{
				return FontXmlConverter.ConvertToString(BodyFont);
			}
		}

		public BodyType BodyType
		{
			get
			{
				return _BodyType;
			}
			set
			{
				if (_BodyType != value)
					Dirty = true;
				
				_BodyType = value;
			}
		}

		public bool ShowFromControl
		{
			get
			{
				return _ShowFromControl;
			}
			set
			{
				if (_ShowFromControl != value)
					Dirty = true;
				
				_ShowFromControl = value;
			}
		}
		
		public bool ShowBCopyControl
		{
			get
			{
				return _ShowBCopyControl;
			}
			set
			{
				if (_ShowBCopyControl != value)
					Dirty = true;
				
				_ShowBCopyControl = value;
			}
		}

		
		public static MailSettings LoadFromStream(Stream stream)
		{
			// Deserialization runs the property setters, which raise Dirty for values that differ
			// from the constructor defaults, so the flag is cleared afterwards.
			var result = (MailSettings)_XmlSerializer.Deserialize(stream);
			result.Dirty = false;
			return result;
		}

		public static void SaveToStream(MailSettings value, Stream stream)
		{
			_XmlSerializer.Serialize(stream, value);
			// Dirty is cleared only after Serialize returns; if writing throws, the flag stays
			// set.
			value.ResetDirty();
		}

	}
}
