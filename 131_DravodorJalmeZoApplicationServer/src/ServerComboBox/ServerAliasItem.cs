/*
 * A list item pairing a display name with a fixed connection string; ToString returns the name
 * shown in the list. It is built without a hot tracker, so it shows no tooltip.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox
{
    [Serializable]
	class ServerAliasItem : UI.ControlInternals.ServerComboBox.Item, Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox.IConnectionStringSupplier
	{
		#region Constructors
		public ServerAliasItem(string displayName, string connectionString)
		{
			_DisplayName = displayName;
			_ConnectionString = connectionString;
		}
		#endregion
		#region Public override(ItemBase)
		public override string ToString()
		{
			return _DisplayName;
		}
		#endregion
		#region IConnectionStringSupplier implementation
		public string ConnectionString
		{
			get
			{
				return _ConnectionString;
			}
		}
		#endregion
		string _DisplayName;
		string _ConnectionString;
	}
}
