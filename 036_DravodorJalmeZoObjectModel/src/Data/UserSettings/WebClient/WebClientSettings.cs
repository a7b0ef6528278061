/*
 * Holds web-client grid and document-window preferences, with a Dirty flag that each setter raises
 * only on a real change.
 */
using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient
{
	[Serializable()]
	public class WebClientSettings
	{
		private int _GridRowCount;
		private int _GridReloadTimeout;
		private bool _ShowDocumentInNewWindow;

		/// <summary>
		/// Defaults are 20 rows, 60 for the reload timeout and documents in a new window. The
		/// setters raise Dirty while assigning them, so it is cleared last.
		/// </summary>
		public WebClientSettings()
		{
			GridRowCount = 20;
			GridReloadTimeout = 60;
			ShowDocumentInNewWindow = true;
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

		public int GridRowCount
		{
			get
			{
				return _GridRowCount;
			}
			set
			{
				if (_GridRowCount != value)
					Dirty = true;

				_GridRowCount = value;
			}
		}

		public int GridReloadTimeout
		{
			get
			{
				return _GridReloadTimeout;
			}
			set
			{
				if (_GridReloadTimeout != value)
					Dirty = true;
				
				_GridReloadTimeout = value;
			}
		}

		public bool ShowDocumentInNewWindow
		{
			get
			{
				return _ShowDocumentInNewWindow;
			}
			set
			{
				if (_ShowDocumentInNewWindow != value)
					Dirty = true;
				
				_ShowDocumentInNewWindow = value;
			}
		}
	}
}
