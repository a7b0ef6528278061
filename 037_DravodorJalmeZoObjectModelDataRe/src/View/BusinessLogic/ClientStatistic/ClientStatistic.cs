namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.ClientStatistic
{
    using System;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ApplicationServer.Formatters;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Entry = Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Entry;

    /// <summary>
    /// Read-only view of one statistics entry: who worked with the document, when, how often,
    /// how long and how much was changed. Values are shown the way the document's statistics
    /// list shows them.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false), System.ComponentModel.Browsable(false)]
    public class ClientStatistic : Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControl
    {
        /// <summary>
        /// Form unique name, as registered.
        /// </summary>
        public const string UniqueName = "DocumentStatistic";

        private static readonly DS.TPropertyTag[] _Tags =
        {
            Entry.Attributes.User.Tag,
            Entry.Attributes.ActingUser.Tag,
            Entry.Attributes.FirstAccessTime.Tag,
            Entry.Attributes.LastAccessTime.Tag,
            Entry.Attributes.ReviewCount.Tag,
            Entry.Attributes.ReviewTime.Tag,
            Entry.Attributes.AmountOfChanges.Tag
        };

        private readonly Label[] _Labels = new Label[_Tags.Length];
        private readonly TextBox[] _Values = new TextBox[_Tags.Length];

        public ClientStatistic()
        {
            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Top;
            table.AutoSize = true;
            table.ColumnCount = 2;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            for (int i = 0; i < _Tags.Length; i++)
            {
                _Labels[i] = new Label();
                _Labels[i].AutoSize = true;
                _Labels[i].Anchor = AnchorStyles.Left;
                _Values[i] = new TextBox();
                _Values[i].ReadOnly = true;
                _Values[i].Dock = DockStyle.Fill;
                table.Controls.Add(_Labels[i], 0, i);
                table.Controls.Add(_Values[i], 1, i);
            }
            Controls.Add(table);
        }

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// Each row is captioned with the attribute's name in the entry's category; a value the
        /// entry does not hold is shown empty.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            for (int i = 0; i < _Tags.Length; i++)
            {
                IAttributeDescriptionHolder attribute = ObjectHolder.Category[_Tags[i]];
                _Labels[i].Text = attribute != null ? attribute.DisplayName : string.Empty;

                IObjectPropertyHolder property = ObjectHolder[_Tags[i]];
                _Values[i].Text = property != null && property.Exists ? _FormatValue(i, property) : string.Empty;
            }
        }

        private string _FormatValue(int index, IObjectPropertyHolder property)
        {
            switch (index)
            {
                case 0:
                case 1:
                    return _GetUserName(property.OID);
                case 2:
                case 3:
                    return property.DateValue.ToString();
                case 4:
                    return property.IntValue.ToString();
                case 5:
                    // The review time is kept as ticks.
                    return new TimeSpan(property.LongValue).ToString();
                default:
                    return InformationSizeFormatter.ToString(property.LongValue);
            }
        }

        /// <summary>
        /// Returns an empty string when the user no longer exists or the lookup fails.
        /// </summary>
        private string _GetUserName(DS.OID userOID)
        {
            try
            {
                if (ObjectHolder.Session.ObjectDataManager.GetExistance(userOID))
                {
                    return ObjectHolder.Session.GetObjectDisplayName(userOID);
                }
            }
            catch
            {
            }
            return string.Empty;
        }
    }
}
