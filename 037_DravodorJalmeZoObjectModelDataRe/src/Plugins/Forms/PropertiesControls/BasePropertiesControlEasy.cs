/*
 * Base for property-editing controls that splits activation, saving and shutdown into hooks a
 * derived control must override; each hook here, and FormUniqueName, throws
 * NotImplementedException until overridden. On activation it loads control values and subscribes
 * to control events, and it snapshots initial values only for existing objects. After a save it
 * refreshes that snapshot. CanSave validates only a dirty, activated form, and shutdown validates
 * and unsubscribes before the base teardown.
 */
using System;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.PropertiesControls
{
    [ToolboxItem(false)]
    public class BasePropertiesControlEasy : BasePropertiesControl
    {
        protected override string FormUniqueName
        {
            get { throw new NotImplementedException("Выдайте форме нормальное уникальное имя - перекройте эту функцию!"); }
        }

        public override void Activate()
        {
            base.Activate();
        }

        #region InitialValues....

        /// <summary>
        /// Эта часть - для сохранения и восстановления исходных данных.
        /// </summary>
        protected virtual void _InitialValuesSave()
        {
            throw new NotImplementedException("Сохраните начальные значения свойств, чтобы правильно использовать их в ProcessValueChanged - перекройте эту функцию!");
        }

        protected virtual void _InitialValuesRefresh()
        {
            throw new NotImplementedException("Когда прошел SaveCompleted, перезапишите начальные значения свойств новыми - перекройте эту функцию!");
        }

        /// <summary>
        /// The base save completion runs first. Then the derived control replaces its stored
        /// initial values, so later change checks compare against what was just saved.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            _InitialValuesRefresh();
        }
        #endregion


        /// <summary>
        /// For a new object, events are subscribed before values are loaded, so loading runs with
        /// handlers already attached. For an existing object, values are loaded and captured as
        /// initial values first, and events are subscribed only afterwards.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            if (IsNew)
            {
                _AdviseControlEventsInternal();
            }
            _LoadControlsValues();
            if (!IsNew)
            {
                _InitialValuesSave();
                _AdviseControlEventsInternal();
            }
        }

        /// <summary>
        /// Unsubscribes before subscribing, so repeated activation does not attach the same
        /// handlers twice. A derived _AdviseControlEvents must therefore not unsubscribe by itself.
        /// </summary>
        private void _AdviseControlEventsInternal()
        {
            _UnadviseControlEvents();
            _AdviseControlEvents();
        }

        protected virtual void _LoadControlsValues()
        {
            throw new NotImplementedException("Вам нужно загрузить значения в контролы - перекройте эту функцию!");
        }

        protected virtual void _AdviseControlEvents()
        {
            throw new NotImplementedException("Вам нужно подписаться на события контролов - перекройте эту функцию! Не вызвайте в ней _UnadviseControlEvents, это сделают без вас.");
        }

        protected virtual void _UnadviseControlEvents()
        {
            throw new NotImplementedException("Вам нужно отписаться от событий контролов - перекройте эту функцию!");
        }


        #region public override bool CanSave

        /// <summary>
        /// Если форма не "грязная" - возвращает true, иначе для активированной формы запускает валидацию и берет базовое значение.
        /// </summary>
        public sealed override bool CanSave
        {
            // A clean form can always be saved. A dirty inactive form skips validation and defers
            // to the base. A dirty active form must pass _ValidateForm(false) before the base is
            // asked.
            get
            {
                if (!this.Dirty)
                    return true;

                if (!this.Activated)
                    return base.CanSave;

                if (!_ValidateForm(false))
                    return false;

                return base.CanSave;
            }
        }

        protected virtual bool _ValidateForm(bool shutDown)
        {
            throw new NotImplementedException("Вам нужно здесь реализовать логику проверки валидности введенных значений - перекройте эту функцию!");
        }

        #endregion

        /// <summary>
        /// Validation runs with shutDown true before events are detached. Its result is ignored, so
        /// shutdown goes on either way.
        /// </summary>
        public override void Shutdown()
        {
            _ValidateForm(true);
            _UnadviseControlEvents();
            base.Shutdown();
        }

        

    }

}
