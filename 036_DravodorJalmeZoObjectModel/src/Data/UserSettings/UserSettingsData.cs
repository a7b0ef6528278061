/*
 * Root of the user settings: it groups the mail, web-client and culture sections with the lock and
 * date/time format options. It saves or loads the whole tree as one XML document. Dirty is true
 * when any present section is dirty or one of this class's own setters changed a value. ResetDirty
 * clears every flag, and both stream methods end with that reset.
 */
using System;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Mail;
using System.IO;
using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Culture;
using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
using System.Globalization;

namespace Dravodor.JalmeZo.ObjectModel.Data.UserSettings
{
	[Serializable()]
	public class UserSettingsData
	{
		private static readonly XmlSerializer _XmlSerializer = 
            new XmlSerializer(typeof(UserSettingsData));

		/// <summary>
		/// Tracks only changes to this class's own properties; section changes are read from the
		/// sections themselves.
		/// </summary>
		private bool _Dirty = false;

		#region Dirty
		[XmlIgnore]
		public bool Dirty
		{
			get
			{
				// Nothing here creates the sections, so they are null when absent from loaded XML;
				// a null section counts as clean.
				if (Mail != null && Mail.Dirty)
					return true;
				
				if (WebClient != null && WebClient.Dirty)
					return true;
				
				if (Culture != null && Culture.Dirty)
					return true;
				
				return _Dirty;
			}
			// Private, so outside code clears the flag only through ResetDirty; setting this field
			// alone would leave dirty sections reporting true.
			private set
			{
				_Dirty = value;
			}
		}

		public void ResetDirty()
		{
			if (Mail != null)
				Mail.ResetDirty();
			
			if (WebClient != null)
				WebClient.ResetDirty();
			
			if (Culture != null)
				Culture.ResetDirty();

			Dirty = false;
		}
		#endregion

		/// <summary>
		/// Свойства почтового клиента
		/// </summary>
		public MailSettings Mail
		{
			get;
			set;
		}
		
		/// <summary>
		/// Свойства веб-клиента
		/// </summary>
		public WebClientSettings WebClient
		{
			get;
			set;
		} 
		/// <summary>
		/// Параметры локализации
		/// </summary>
		public CultureSettings Culture
		{
			get;
			set;
		}


		private bool _AutomaticLockObjects = true;
		/// <summary>
		/// Свойство, указывающее на автоматическую блокировку документов
		/// </summary>
		public bool AutomaticLockObjects
		{
			get
			{
				return _AutomaticLockObjects;
			}
			set
			{
				if (_AutomaticLockObjects != value)
					Dirty = true;

				_AutomaticLockObjects = value;
			}
		}

		/// <summary>
		/// Defaults come from the culture that is current when the object is constructed, e.g.
		/// M/d/yyyy under en-US.
		/// </summary>
		private string _DateFormatPattern = 
			CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

		/// <summary>
		/// Формат отображения дат
		/// </summary>
		public string DateFormatPattern
		{
			get { return _DateFormatPattern; }
			set
			{
				if (_DateFormatPattern != value)
					Dirty = true;

				_DateFormatPattern = value;
			}
		}

		/// <summary>
		/// Joins the short date and long time patterns with a space, e.g. M/d/yyyy h:mm:ss tt under
		/// en-US.
		/// </summary>
		private string _DateTimeFormatPattern = String.Format("{0} {1}",
			CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern,
			CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern);

		/// <summary>
		/// Формат отображения даты и времени
		/// </summary>
		public string DateTimeFormatPattern
		{
			get { return _DateTimeFormatPattern; }
			set
			{
				if (_DateTimeFormatPattern != value)
					Dirty = true;

				_DateTimeFormatPattern = value;
			}
		}

		private string _TimeFormatPattern = 
			CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;

		/// <summary>
		/// Формат отображения времени
		/// </summary>
		public string TimeFormatPattern
		{
			get { return _TimeFormatPattern; }
			// Like the other patterns, changing this one marks the settings dirty.
			set
			{
				if (_TimeFormatPattern != value)
					Dirty = true;

				_TimeFormatPattern = value;
			}
		}

		#region BackUp/Restore

			public static UserSettingsData LoadFromStream(Stream stream)
			{
				var result = 
					(UserSettingsData) _XmlSerializer.Deserialize(stream);
				// Setters run during deserialization and raise flags for values that differ from
				// the defaults, so every flag is reset after loading.
				result.ResetDirty();
				return result;

			}

			public static void SaveToStream(UserSettingsData userSettingsData, Stream stream)
			{
				_XmlSerializer.Serialize(stream, userSettingsData);
				userSettingsData.ResetDirty();
			}
		#endregion
	}
}
