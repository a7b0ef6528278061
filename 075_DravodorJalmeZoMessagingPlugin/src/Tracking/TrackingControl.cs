/*
 * Hosts an ObjectContainerControl that lists the recipients of a message with two extra tracking
 * columns. The constructor wraps the control's column value provider with ColumnValueProvider.
 * LoadRecipientTable then builds the columns from the session's recipient category before binding
 * the container, and Shutdown clears the columns and unbinds. The column order built here must
 * match the fixed indices that ColumnValueProvider checks.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.Messaging.Plugin.Interfaces.Tracking;
using OID = DS.OID;

namespace Dravodor.JalmeZo.Messaging.Plugin.Tracking
{
    class TrackingControl : UserControl, ITrackingControl
    {
        public TrackingControl()
        {
            InitializeComponent();

            // Wraps whatever provider the designer-created control already has, so standard
            // columns keep their values and only the two time columns are computed here.
            _ObjectContainerControl.ColumnValueProvider = new ColumnValueProvider(_ObjectContainerControl.ColumnValueProvider);
        }

        public IObjectContainer RecipientTableContainer { get; private set; }

        /// <summary>
        /// Инициализирует представление рассылок и помещает его в функциональный контейнер.
        /// </summary>
        /// <param name="recipientTable">Контейнер получателей для отображения рассылок.</param>
        public void LoadRecipientTable(IObjectContainer recipientTable)
        {
            // Columns are built before the container is assigned; the session comes from the
            // container itself.
            _InitializeView(recipientTable.Session);

            _ObjectContainerControl.ObjectContainer = RecipientTableContainer = recipientTable;
        }

        public void Shutdown()
        {
            // Clearing the columns lets a later LoadRecipientTable rebuild them from index 0,
            // which keeps the delivery and read columns at 2 and 3.
            RecipientTableContainer = null;
            _ObjectContainerControl.Columns.Clear();
            _ObjectContainerControl.ObjectContainer = null;
        }

        /// <summary>Инициализирует модель представления UI соответствующими UI-моделями атрибутов.</summary>
        /// <param name="session">Сессия для получения категорий.</param>
        void _InitializeView(IJalmeZoSession session)
        {
            var displayCategories = session.CategoriesManager.GetCategories(new OID[] { ApplicationServer.Messaging.Schema.Recipient.CategoryOID });
            // With no recipient category, no columns are added and the grid is bound with none.
            if (displayCategories == null || displayCategories.Length == 0 || displayCategories[0] == null) return;

            IAttributeDescriptionHolder categoryNameAttribute = displayCategories[0][PropertyTags.ObjectCategoryOID];
            // When the category lacks this attribute, a hidden text column takes its place, so the
            // next columns still land at indices 1, 2 and 3.
            if (categoryNameAttribute != null)
                _ObjectContainerControl.Columns.Add(categoryNameAttribute);
            else
                _ObjectContainerControl.Columns.Add(typeof(DataGridViewTextBoxColumn)).DataGridViewColumn.Visible = false;

            // Prefers the category's DisplayAttribute and falls back to the DisplayName property;
            // a hidden placeholder again keeps delivery at index 2.
            IAttributeDescriptionHolder displayNameAttribute = displayCategories[0].DisplayAttribute ?? displayCategories[0][PropertyTags.DisplayName];
            if (displayNameAttribute != null)
                _ObjectContainerControl.Columns.Add(displayNameAttribute);
            else
                _ObjectContainerControl.Columns.Add(typeof(DataGridViewTextBoxColumn)).DataGridViewColumn.Visible = false;

            // Plain text columns with no attribute behind them, whose cells are filled only by
            // ColumnValueProvider.QueryCellValue. Fill mode lets both share the remaining width.
            var columnDeliveryTime = _ObjectContainerControl.Columns.Add(typeof(DataGridViewTextBoxColumn));
            columnDeliveryTime.DisplayName = Resources.ColumnDeliveryTime;
            columnDeliveryTime.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            var columnReadTime = _ObjectContainerControl.Columns.Add(typeof(DataGridViewTextBoxColumn));
            columnReadTime.DisplayName = Resources.ColumnReadTime;
            columnReadTime.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }


        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _ObjectContainerControl;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._ObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this.SuspendLayout();
            // 
            // _ObjectContainerControl
            // 
            this._ObjectContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ObjectContainerControl.Location = new System.Drawing.Point(0, 0);
            this._ObjectContainerControl.Name = "_ObjectContainerControl";
            this._ObjectContainerControl.Size = new System.Drawing.Size(385, 230);
            this._ObjectContainerControl.SplitterDistance = 168;
            this._ObjectContainerControl.TabIndex = 0;
            // 
            // TrackingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ObjectContainerControl);
            this.Name = "TrackingControl";
            this.Size = new System.Drawing.Size(385, 230);
            this.ResumeLayout(false);

        }

        #endregion
    };
}
