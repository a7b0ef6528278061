/*
 * Single shared caption item with the found-servers text and search image, placed above located
 * servers; the private constructor keeps Instance the only one.
 */
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServersLocator.ServerComboBox
{
	class DelimiterItem: AgileComboBox.TitleItem
	{
		public static DelimiterItem Instance = new DelimiterItem();
		private DelimiterItem() : base(Resource.FoundServers, Properties.Resources.Search)
		{
		}
	}
}
