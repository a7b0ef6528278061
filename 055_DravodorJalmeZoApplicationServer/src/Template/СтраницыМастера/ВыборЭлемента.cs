using System;
using System.Windows.Forms;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.СтраницыМастера
{
    /// <summary>
    /// Базовая управляющий элемент для страниц мастера, используемых для выбора элемента из списка.
    /// </summary>
    internal partial class ВыборЭлемента : Базовая
    {
        /// <summary>
        /// Добавка к автозавершению выбранного элемента.
        /// </summary>
        private string[] _ДобавкаКАвтозавершениюВыбранногоЭлемента;

        /// <summary>
        /// Создаёт экземпляр класса.
        /// </summary>
        public ВыборЭлемента()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Устанавливает состояние управляющих элементов для отображения
        /// в соответствии с заданным состоянием получения элементов.
        /// </summary>
        /// <param name="получениеЭлементовНачато">
        /// Если имеет значение <b>true</b>, получение элементов начато; иначе - завершено.
        /// </param>
        /// <param name="элементы">
        /// Полученные элементы.
        /// </param>
        private void _УстановитьСостояниеСпискаПолученныхЭлементов(bool получениеЭлементовНачато, string[] элементы)
        {
            // While fetching, the list and the refresh button are disabled so the user cannot pick
            // from items about to be cleared or restart the fetch mid-way.
            СписокЭлементов.Enabled = КнопкаОбновленияСпискаЭлементов.Enabled = !получениеЭлементовНачато;
            if (получениеЭлементовНачато)
            {
                // Switching the style away from Marquee and back restarts the marquee animation
                // each time a fetch begins.
                ИндикаторПрогрессаПолученияЭлементов.Style = ProgressBarStyle.Blocks;
                ИндикаторПрогрессаПолученияЭлементов.Style = ProgressBarStyle.Marquee;
            }
            МеткаИндикатораПрогрессаПолученияЭлементов.Visible = ИндикаторПрогрессаПолученияЭлементов.Visible = получениеЭлементовНачато;

            // The autocomplete source is rebuilt on every call: the added extra values always come
            // first, and fetched items are appended only once fetching has finished, so during a
            // fetch only the extras are offered.
            ТекстовоеПолеВыбранногоЭлемента.AutoCompleteCustomSource.Clear();
            if (_ДобавкаКАвтозавершениюВыбранногоЭлемента != null)
            {
                ТекстовоеПолеВыбранногоЭлемента.AutoCompleteCustomSource.AddRange(_ДобавкаКАвтозавершениюВыбранногоЭлемента);
            }
            СписокЭлементов.BeginUpdate();
            try
            {
                СписокЭлементов.Items.Clear();
                // A null or empty result leaves the list empty, which in turn disables the select
                // button below.
                if (!получениеЭлементовНачато && элементы != null && элементы.Length != 0)
                {
                    ТекстовоеПолеВыбранногоЭлемента.AutoCompleteCustomSource.AddRange(элементы);
                    СписокЭлементов.Items.AddRange(элементы);
                    // Only an exact, case-sensitive match of the current text is preselected and
                    // scrolled into view; otherwise nothing is selected.
                    int индекс = СписокЭлементов.Items.IndexOf(ТекстовоеПолеВыбранногоЭлемента.Text);
                    if (индекс != -1)
                    {
                        СписокЭлементов.SelectedIndex = индекс;
                        СписокЭлементов.TopIndex = индекс;
                    }
                }
            }
            finally { СписокЭлементов.EndUpdate(); }

            // Clearing and refilling the list changes its selection and item count, so the button
            // state must be recalculated afterwards.
            _ОбновитьСостояниеКнопкиВыбораЭлементаИзСписка();
        }

        /// <summary>
        /// Обновляет состояние кнопка выбора элемента из списка.
        /// </summary>
        private void _ОбновитьСостояниеКнопкиВыбораЭлементаИзСписка()
        {
            // With no items there is nothing to copy, whatever the selection state.
            if (СписокЭлементов.Items.Count == 0)
            {
                КнопкаВыбораЭлементаИзСписка.Enabled = false;
                return;
            }

            object выбранныйЭлемент = СписокЭлементов.SelectedItem;
            // The button stays disabled when the selected item already equals the text, since
            // copying it would change nothing.
            КнопкаВыбораЭлементаИзСписка.Enabled = (выбранныйЭлемент != null) &&
                (выбранныйЭлемент.ToString() != ТекстовоеПолеВыбранногоЭлемента.Text);
        }

        /// <summary>
        /// Переводит управляющие элементы в состояние начатого получения списка элементов.
        /// </summary>
        protected void ПолучениеСпискаЭлементовНачато()
        {
            _УстановитьСостояниеСпискаПолученныхЭлементов(true, null);
        }

        /// <summary>
        /// Устанавливает список полученных элементов.
        /// </summary>
        /// <param name="элементы">
        /// Полученные элементы.
        /// </param>
        protected void УстановитьСписокПолученныхЭлементов(string[] элементы)
        {
            _УстановитьСостояниеСпискаПолученныхЭлементов(false, элементы);
        }

        /// <summary>
        /// Получает или задаёт выбранный элемент.
        /// </summary>
        protected string ВыбранныйЭлемент
        {
            get
            {
                // The property may be read from a background thread, so the read is marshalled to
                // the UI thread and the caller waits for the result.
                if (this.InvokeRequired)
                {
                    return SynchronizeInvoker.Invoke<string>(this, new SynchronizeInvoker.Invoker<string>(() => ВыбранныйЭлемент));
                }

                return ТекстовоеПолеВыбранногоЭлемента.Text;
            }
            set
            {
                // Writes from a background thread are likewise marshalled, because the text box
                // may only be touched on the thread that created it.
                if (this.InvokeRequired)
                {
                    SynchronizeInvoker.Invoke(this, new SynchronizeInvoker.VoidInvoker(() => { ВыбранныйЭлемент = value; }));
                }
                else
                {
                    ТекстовоеПолеВыбранногоЭлемента.Text = value;
                }
            }
        }

        /// <summary>
        /// Выбирает элемент из списка.
        /// </summary>
        private void _ВыбратьЭлементИзСписка()
        {
            object выбранныйЭлемент = СписокЭлементов.SelectedItem;
            // A double-click on empty space or a click with no selection copies nothing and leaves
            // the text unchanged.
            if (выбранныйЭлемент != null)
            {
                ТекстовоеПолеВыбранногоЭлемента.Text = выбранныйЭлемент.ToString();
            }
        }

        /// <summary>
        /// Получает или задаёт массив значений, каждое из которых является добавкой к автозавершению выбранного элемента.
        /// </summary>
        /// <returns>
        /// Массив значений, каждое из которых является добавкой к автозавершению выбранного элемента.
        /// </returns>
        public string[] ДобавкаКАвтозавершениюВыбранногоЭлемента
        {
            get { return _ДобавкаКАвтозавершениюВыбранногоЭлемента; }
            set { _ДобавкаКАвтозавершениюВыбранногоЭлемента = value; }
        }

        private void КнопкаОбновленияСпискаЭлементов_Click(object sender, EventArgs e)
        {
            // This only switches the controls into the fetching state; nothing in this handler
            // fetches items itself.
            ПолучениеСпискаЭлементовНачато();
        }

        private void КнопкаВыбораЭлементаИзСписка_Click(object sender, EventArgs e)
        {
            _ВыбратьЭлементИзСписка();
        }

        private void СписокЭлементов_SelectedIndexChanged(object sender, EventArgs e)
        {
            _ОбновитьСостояниеКнопкиВыбораЭлементаИзСписка();
        }

        private void ТекстовоеПолеВыбранногоЭлемента_TextChanged(object sender, EventArgs e)
        {
            _ОбновитьСостояниеКнопкиВыбораЭлементаИзСписка();
        }

        private void СписокЭлементов_DoubleClick(object sender, EventArgs e)
        {
            _ВыбратьЭлементИзСписка();
        }

        private void ВыборЭлемента_Load(object sender, EventArgs e)
        {
            // In the designer the autocomplete settings are skipped, so they apply only at run
            // time.
            if (DesignMode)
                return;

            // The source must be CustomSource for the list built in the state method to be used
            // for suggestions.
            ТекстовоеПолеВыбранногоЭлемента.AutoCompleteSource = AutoCompleteSource.CustomSource;
            ТекстовоеПолеВыбранногоЭлемента.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }
    }
}
