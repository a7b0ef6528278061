/*
 * Shows and edits a script object's display name and debug flag. ActivateRoutine copies both
 * values from the object into the text box and the check box and keeps them as baselines. Only
 * then does it subscribe to the controls' change events, whose handlers report each edit through
 * ProcessValueChanged with the baseline as the old value and the control's value as the new one.
 * SaveCompleted moves the baselines to the saved values, and Shutdown unsubscribes.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Scripts
{
    using System.Windows.Forms;
    using System.ComponentModel;

    /// <summary>
    /// Инин-форма скрипта.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class ScriptInplaceForm : BasePropertiesControl
    {
        #region Constructor

        /// <summary>
        /// Конструктор.
        /// </summary>
        public ScriptInplaceForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent, once all child controls exist.
            FontApplier.ApplyFont(this);
        }

        #endregion

        #region Public Static Fields

        /// <summary>
        /// Уникальное имя.
        /// </summary>
        public static string UniqueName = typeof(ScriptInplaceForm).FullName;

        #endregion

        #region Fields
        /// <summary>
        /// Отладка.
        /// </summary>
        bool _Debug;
        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        string _DisplayName = string.Empty;
        #endregion

        #region Form Utility Methods

        /// <summary>
        /// Returns the empty string when the display name property is absent.
        /// </summary>
        private string _GetCurrentDisplayName()
        {
            if (ObjectHolder[PropertyTags.DisplayName].Exists)
            {
                return ObjectHolder[PropertyTags.DisplayName].StringValue;
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion

        #region Object Lifecycle

        #region Activation
        /// <summary>
        /// Выполняет инициализацию формы. 
        /// </summary>
        /// <remarks>Данные из текущего объекта <see cref="BasePropertiesControl.ObjectHolder"/> 
        /// загружаются в контролы отображения свойств.</remarks>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _TextBox_DisplayName.Text = _GetCurrentDisplayName();
            // The baseline is read back from the text box, so it matches exactly what the control
            // holds.
            _DisplayName = _TextBox_DisplayName.Text;                       
            // The debug property may be null or absent, and both cases fall back to false and an
            // unchecked box.
            IObjectPropertyHolder dbgObj = ObjectHolder[Script.Attributes.Debug.Tag];

            if ( dbgObj != null && dbgObj.Exists )
            {
                _Debug = dbgObj.BoolValue;
                _DebugCheckBox.Checked = _Debug;
            }
            else
            {
                _Debug = _DebugCheckBox.Checked = false;
            }
          // Subscribing after the controls are filled keeps the initial assignments from being
          // reported as user edits.
          _AdviceOnEvents();

        }

        /// <summary>
        /// Подписка на освещения возможных изменений данных, которые взаимодействуют с пользователем.
        /// </summary>
        void _AdviceOnEvents()
        {
            _DebugCheckBox.CheckedChanged += new EventHandler( _DebugCheckBox_CheckedChanged );
            _TextBox_DisplayName.TextChanged += new EventHandler( _TextBox_DisplayName_TextChanged );
        }
        private void _TextBox_DisplayName_TextChanged( object sender, EventArgs e )
        {
            string newInfo = _TextBox_DisplayName.Text;            
            // The old value passed is the baseline from activation or the last save, not the text
            // before the last keystroke.
            ProcessValueChanged<string>( PropertyTags.DisplayName, _DisplayName, newInfo );
        }


        /// <summary>
        /// Обработчик изменения флага отладки.
        /// </summary>
        void _DebugCheckBox_CheckedChanged( object sender, EventArgs e )
        {
            bool newInfo = _DebugCheckBox.Checked;
            // As with the name, the old value is the baseline from activation or the last save.
            ProcessValueChanged<bool>( Script.Attributes.Debug.Tag, _Debug, newInfo );
           
        }

        #endregion
      
        #region Saving

        /// <summary>
        /// Выполняет дополнительные шаги по завершении сохранения.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            // The saved values become the new baselines for later change reports.
            _Debug = _DebugCheckBox.Checked;
            _DisplayName = _TextBox_DisplayName.Text;
        }

        #endregion

        #region Shutdown


        /// <summary>
        /// Отписка от подписки на освещения возможных изменений данных, которые взаимодействуют с пользователем.
        /// </summary>
        void _UnadviceFromEvents()
        {
            // A new EventHandler over the same method and instance compares equal, so this removes
            // the handlers added in _AdviceOnEvents.
            _DebugCheckBox.CheckedChanged -= new EventHandler( _DebugCheckBox_CheckedChanged );
            _TextBox_DisplayName.TextChanged -= new EventHandler( _TextBox_DisplayName_TextChanged );
        }

        /// <summary>
        /// Закрытие формы.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
            _UnadviceFromEvents();
        }


        #endregion

        #endregion

        #region Joint Form Dispose

        /// <summary>
        /// Освобождает ресурсы формы.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The components container is disposed only on explicit disposal, not from a
            // finalizer.
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

    }
}
