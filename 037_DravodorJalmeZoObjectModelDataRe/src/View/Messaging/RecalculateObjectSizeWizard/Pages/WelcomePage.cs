using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.RecalculateObjectSizeWizard.Pages
{
    /// <summary>
    /// Начальная страница мастера пересчёта размеров объектов.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    internal partial class WelcomePage : Page
    {
        /// <summary>
        /// Простой конструктор.
        /// </summary>
        public WelcomePage()
            : base()
        {
            // The label text and exterior layout come from the page resources set in the designer.
            InitializeComponent();
        }
    }
}
