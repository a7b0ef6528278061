using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    /// <summary>
    /// Форма выбора тип задач, по умолчанию предлагаемых к выполнению от лица фактического лица/роли с последующим
    /// сохранением данных о выполнении последнего.
    /// </summary>
    public partial class SelectTaskTypesForActingInfoForm : Form
    {
        /// <summary>
        /// Типы задач для отображения, должны быть установлены до показа формы.
        /// </summary>
        internal TaskType[] TaskTypes { get; set; }

        /// <summary>
        /// Создаем форму.
        /// </summary>
        public SelectTaskTypesForActingInfoForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Загружаем элементы списка.
        /// </summary>
        private void SelectTaskTypesForActingInfoForm_Load(object sender, EventArgs e)
        {
            // EndUpdate sits in finally so that the early return for a missing list still resumes
            // painting of the list view.
            _ListViewTaskCategories.BeginUpdate();
            try
            {
                _ListViewTaskCategories.Items.Clear();
                // With no task types the list stays empty, and OK then changes nothing.
                if (TaskTypes == null || TaskTypes.Length == 0)
                    return;
                foreach (TaskType tt in TaskTypes)
                {
                    // Tag keeps the TaskType itself, so OK writes the check state back into the
                    // same object the caller passed in.
                    ListViewItem item = new ListViewItem
                    {
                        Tag = tt,
                        Text = tt.ToString(),
                        Checked = tt.StoreActingUserEnabled
                    };
                    _ListViewTaskCategories.Items.Add(item);
                }
            }
            finally
            {
                _ListViewTaskCategories.EndUpdate();
            }
        }

        /// <summary>
        /// Подтверждение выбора - обнавляем информацию о типах.
        /// </summary>
        private void _ButtonOK_Click(object sender, EventArgs e)
        {
            // Only the in-memory flag changes here; the category change happens later in
            // TaskType.ApplyChanges. Cancel leaves every flag as it was loaded.
            for (int i = 0; i < _ListViewTaskCategories.Items.Count; i++)
            {
                ListViewItem item = _ListViewTaskCategories.Items[i];
                ((TaskType)item.Tag).StoreActingUserEnabled = item.Checked;
            }
            Close();
        }
    }
}
