/*
 * Holds the user's culture choice: where culture settings come from and the stored culture name.
 * Each setter raises Dirty only when the value actually changes.
 */
using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Culture
{
	public enum CultureSourceType
	{
        FromServer,
        CurrentSystemSettings,
        SetByUser
	}

	[Serializable()]
	public class CultureSettings
	{
		private CultureSourceType _CultureSource;
		private String _UserCultureName;

		/// <summary>
		/// The name changes from null to an empty string here, so the setter raises Dirty; it is
		/// cleared last to leave a new object clean.
		/// </summary>
		public CultureSettings()
		{
			CultureSource = CultureSourceType.FromServer;
			UserCultureName = String.Empty;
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

        /// <summary>
        /// Параметры формата и культуры
        /// </summary>
        public CultureSourceType CultureSource
		{
			get
			{
				return _CultureSource;
			}
			set
			{
				if (_CultureSource != value)
					Dirty = true;
				
				_CultureSource = value;
			}
		}

        /// <summary>
        /// Cultureinfo.NAme : ru-RU,en-US и т.д.
        /// Сохраняемые параметры формата и культуры
        /// </summary>
        public String UserCultureName
		{
			get
			{
				return _UserCultureName;
			}
			set
			{
				if (_UserCultureName != value)
					Dirty = true;
				
				_UserCultureName = value;
			}
		}
	}
}
