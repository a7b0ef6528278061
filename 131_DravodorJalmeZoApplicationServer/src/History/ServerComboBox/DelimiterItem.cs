/*
 * Provides the single shared header row for history entries, using the History resource text and
 * image. The private constructor makes the static Instance the only object.
 */
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.Properties;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.History.ServerComboBox
{
    internal class DelimiterItem : TitleItem
    {
        private DelimiterItem()
            : base(Resource.History, Properties.Resources.History)
        {
        }

        public static DelimiterItem Instance = new DelimiterItem();
    } // DelimiterItem
} // Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.History.ServerComboBox
