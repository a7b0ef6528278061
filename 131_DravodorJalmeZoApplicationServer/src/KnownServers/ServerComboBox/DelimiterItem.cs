/*
 * Provides the single shared header row placed before the known-server entries, using the
 * KnownServers resource text and the Known image. The private constructor makes the static
 * Instance the only object.
 */
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.Properties;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.KnownServers.ServerComboBox
{
    internal class DelimiterItem : TitleItem
    {
        private DelimiterItem()
            : base(Resource.KnownServers, Properties.Resources.Known)
        {
        }
    
        public static DelimiterItem Instance = new DelimiterItem();
    } // DelimiterItem
} // Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.KnownServers.ServerComboBox
