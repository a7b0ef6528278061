/*
 * Keeps a cached copy of the server's default remoting channel and reads and changes it through
 * the session's remoting manager. LoadChannalSettings fills the cache, and a null cache means no
 * channel exists. The read-only properties then return empty strings or 0 instead of failing. A
 * save updates the cache only when the server answers Done, and a remove always clears it.
 */
using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.JalmeZo.ApplicationServer.Remoting;

namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm.ServerSettings.OutlookConnector
{
	public class OutlookConnectorManager
	{
		#region Data Members

		private IJalmeZoSession _JalmeZoSession;

		/// <summary>
		/// Null until LoadChannalSettings runs, or after RemoveChannalSettings.
		/// </summary>
		private ChannalInformation _ChannalInformation;

		#endregion

		#region Constructors

		public OutlookConnectorManager(IJalmeZoSession jalmeZoSession)
		{
			this._JalmeZoSession = jalmeZoSession;
		}

		#endregion
		#region Methods

		#region Channel Settings

		public void LoadChannalSettings()
		{
			_ChannalInformation = _JalmeZoSession.Session.RemotingManager.GetDefaultChannalInformation();
		}

		public bool ChannelExist
		{
			get
			{
				return (_ChannalInformation != null);
			}
		}

		public string NetworkInterface
		{
			get
			{
				if (this.ChannelExist && _ChannalInformation.NetworkInterface != null)
				{
					return this._ChannalInformation.NetworkInterface;
				}
				return string.Empty;
			}
		}

		public string MachineName
		{
			get
			{
				if (this.ChannelExist && _ChannalInformation.MachineName != null)
				{
					return this._ChannalInformation.MachineName;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// 0 when no channel exists, which lies below the control's minimum port.
		/// </summary>
		public int Port
		{
			get
			{
				if (this.ChannelExist)
				{
					return this._ChannalInformation.Port;
				}
				return 0;
			}
		}

		public ChannalChangeResult SaveChannalSettings(string networkInterface, string machineName, int port)
		{
			ChannalInformation channalInformation = new ChannalInformation();  
			channalInformation.NetworkInterface = networkInterface;
			channalInformation.MachineName = machineName;
			channalInformation.Port = port;

			ChannalChangeResult result = _JalmeZoSession.Session.RemotingManager.SetDefaultChannalInformation(channalInformation);
			// On a rejected save the cache keeps the old channel, so Dirty in the control still
			// sees the edited values as changed.
			if (result == ChannalChangeResult.Done)
			{
				_ChannalInformation = channalInformation;
			}
			return result;
		}

		/// <summary>
		/// Clears the cache without checking a result, so ChannelExist becomes false right away.
		/// </summary>
		public void RemoveChannalSettings()
		{
			_JalmeZoSession.Session.RemotingManager.RemoveDefaultChannalInformation();
			_ChannalInformation = null;
		}

		#endregion

		#endregion

	}
}
