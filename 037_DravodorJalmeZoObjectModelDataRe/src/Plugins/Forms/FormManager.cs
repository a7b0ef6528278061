/*
 * Keeps track of editor forms opened on data objects and ties each form's lifetime to the object
 * holder it edits. To open an existing object, the code sets the thread culture and asks the form
 * manager site for the object. If a form is already registered for that holder, the code activates
 * it; otherwise it gets a form for the category, gives it the view site and an object site, loads
 * the object, shows the form and registers the pair. The creation paths build the form from the
 * category's FormInfoManager, call InitNewObject and register only the form-to-info entry. When a
 * tracked form raises OnAfterShutdown, its entries are removed and its form and holder are
 * disposed. The site calls go through either a lazily created default site or an assigned site
 * wrapped so that any exception falls back to the default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Exceptions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;

using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
	internal class FormManager : IFormManager, IDisposable
	{
		private IViewSite _ViewSite;

		/// <summary>
		/// A null view site is rejected only here; ResetViewSite stores whatever it is given.
		/// </summary>
		public FormManager(IViewSite viewSite)
		{
			if (viewSite == null)
			{
				throw new ArgumentNullException("viewSite");
			}

			_ViewSite = viewSite;
		}

		/// <summary>
		/// Pairs a form with the holder it edits so both are released together when the form shuts
		/// down. Dispose clears each field after disposing it, so a second call does nothing.
		/// </summary>
		private class OpenedFormInfo : IDisposable
		{
			private IWindowForm _WindowForm;
			private IObjectHolder _ObjectHolder;

			public OpenedFormInfo(IWindowForm windowForm, IObjectHolder objectHolder)
			{
				_WindowForm = windowForm;
				_ObjectHolder = objectHolder;
			}

			public void Dispose()
			{
				if (_WindowForm != null)
				{
					_WindowForm.Dispose();
					_WindowForm = null;
				}

				if (_ObjectHolder != null)
				{
					_ObjectHolder.Dispose();
					_ObjectHolder = null;
				}
			}

			internal IObjectHolder ObjectHolder
			{
				get { return _ObjectHolder; }
			}
		}

		// Ассоциация открытого объекта с корректной формой
		private readonly Dictionary<IObjectHolder, IWindowForm> _OpenedObjectsOnForms = new Dictionary<IObjectHolder, IWindowForm>();
		// Информация об открытых формах
		private readonly Dictionary<IWindowForm, OpenedFormInfo> _OpenedFormsInfo = new Dictionary<IWindowForm, OpenedFormInfo>();

		/// <summary>
		/// When this is null, _InitUICulture leaves the thread cultures as they are.
		/// </summary>
		public System.Globalization.CultureInfo ServerCultureInfo { get; set; }

		/// <summary>
		/// Only forms in _OpenedObjectsOnForms are affected. Forms registered by the CreateNewForm
		/// overloads are in _OpenedFormsInfo alone, so they are neither hidden nor shown here.
		/// </summary>
		public void HideForms(bool hide)
		{
			foreach (KeyValuePair<IObjectHolder, IWindowForm> pair in _OpenedObjectsOnForms)
			{
				pair.Value.Form.Visible = !hide;
			}
		}

        /// <summary>
        /// The default site gets the new view site only if it already exists. The current site is
        /// reset separately unless it is the default site itself, which happens after the
        /// FormManagerSite getter has fallen back to it, so that instance is not reset twice.
        /// </summary>
        public void ResetViewSite(IViewSite viewSite)
        {
            _ViewSite = viewSite;
            if (_DefaultFormManagerSite != null)
            {
                _DefaultFormManagerSite.ResetViewSite(viewSite);
            }
            if (_FormManagerSite != null && _FormManagerSite != _DefaultFormManagerSite)
            {
                _FormManagerSite.ResetViewSite(viewSite);
            }
        }

        /// <summary>
        /// Same as the overload below, but the opened holder is discarded. Once a form is
        /// registered, the holder belongs to its OpenedFormInfo.
        /// </summary>
        public IWindowForm OpenFormEx(IJalmeZoSession session, IAttributeDescriptionHolder containerAttribute, OID objectOID, 
                                        ICategoryDescriptionHolder customFormCategory, IForm parentForm, bool showForm, FormContext formContext)
        {
            IObjectHolder unused = null;
            return _OpenForm(session, containerAttribute, objectOID, customFormCategory, parentForm, showForm, formContext, out unused);
        }

        public IWindowForm OpenFormEx(IJalmeZoSession session, IAttributeDescriptionHolder containerAttribute, OID objectOID, 
                                        ICategoryDescriptionHolder customFormCategory, IForm parentForm, bool showForm, FormContext formContext, out IObjectHolder openedObject)
        {
            return _OpenForm(session, containerAttribute, objectOID, customFormCategory, parentForm, showForm, formContext, out openedObject);
        }

        /// <summary>
        /// A null category makes _OpenForm use the object's own category, and the context comes
        /// from the FormContext property.
        /// </summary>
        public IWindowForm OpenForm(IJalmeZoSession session, IAttributeDescriptionHolder containerAttribute, OID objectOID, IForm parentForm, bool showForm, out IObjectHolder openedObject)
        {
            return _OpenForm(session, containerAttribute, objectOID, null, parentForm, showForm, FormContext, out openedObject);
        }

        public IWindowForm OpenForm(IJalmeZoSession session, IAttributeDescriptionHolder containerAttribute, OID objectOID, IForm parentForm, bool showForm)
		{
            IObjectHolder unused = null;
			return _OpenForm(session, containerAttribute, objectOID, null, parentForm, showForm, FormContext, out unused);
		}

		// Открыть форму на указанный объект
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private IWindowForm _OpenForm(IJalmeZoSession session, IAttributeDescriptionHolder containerAttribute, OID objectOID, 
                                        ICategoryDescriptionHolder customFormCategory, IForm parentForm, bool showForm, FormContext formContext, out IObjectHolder openedObject)
		{
			IWindowForm openedForm = null;
            openedObject = null;

			try
			{
                // The culture is set before the site and the form are touched, so both run under
                // ServerCultureInfo when it is set.
                _InitUICulture();
                
				using (new SystemWaitCursor())
				{
                    // A wrapped external site falls back to the default site if OpenObject throws.
                    openedObject = FormManagerSite.OpenObject(session, objectOID);

                    // The lookup uses the holder's own Equals and GetHashCode, so a freshly opened
                    // holder finds the existing form only if it compares equal to the registered
                    // one. The new holder is then disposed, because the registered one is already
                    // owned by that form's OpenedFormInfo.
                    if (_OpenedObjectsOnForms.TryGetValue(openedObject, out openedForm))
                    {
                        openedObject.Dispose();
                        openedObject = null;

                        openedForm.Form.Activate();
                        return openedForm;
                    }

                    if (customFormCategory == null)
                    {
                        customFormCategory = openedObject.Category;
                    }

                    openedForm = FormManagerSite.OpenForm(customFormCategory, formContext, parentForm);

					IPersistObject openedFormAsPersistObject = openedForm as IPersistObject;
					// The thrown ArgumentException is caught by the general handler below. The
					// user sees it as a form-opening error, and the method returns null.
					if (openedForm == null || openedFormAsPersistObject == null) // Нет формы -- что-то пошло не так
					{
						throw new ArgumentException();
					}

					// Редактор имеет SITE
					IViewSite rootSite = FormManagerSite.ViewSite;
					// The site is set before LoadObject, so the form already has its view site
					// while loading.
					openedForm.SetSite(rootSite);

					// Открываем ОК
                    IObjectSite objectSite;
                    // The object site is obtained for this particular form and holder before the
                    // load.
                    FormManagerSite.GetObjectSite(openedFormAsPersistObject, openedObject, out objectSite);

                    openedFormAsPersistObject.LoadObject(openedObject, containerAttribute, objectSite);

					if (showForm)
					{
						openedForm.Show();
					}

                    // Registration happens last, so a form that fails in any earlier step is never
                    // tracked and gets no shutdown handler.
                    _InternalAttachWindowForm(openedObject, openedForm);
                }
			}
			catch (ShutdownFormException) // Нормально обрабатываем события закрытия окон
			{
                // A shutdown raised while opening is not reported to the user; the holder is
                // released and null is returned.
                if (openedObject != null)
                {
                    openedObject.Dispose();
                    openedObject = null;
                }
				
				return null;
			}
            catch (Exception ex)
            {
                if (openedObject != null)
                {
                    openedObject.Dispose();
                    openedObject = null;
                }

                // The form is shut down and cleared, so the method returns null after any other
                // failure.
                if (openedForm != null)
                {
                    openedForm.Shutdown();
                    openedForm = null;
                }

                // The error is shown to the user rather than rethrown; null is returned after a
                // failure.
                ExceptionForm.ShowException(ExceptionHelper2.GetExceptionMessage(ex, null), ex.ToString(), Resource.FormManagerFormOpening);
            }

			return openedForm;
		}

	    /// <summary>
	    /// Sets both the formatting culture and the UI culture on the calling thread, and both stay
	    /// in effect after the call returns.
	    /// </summary>
	    private void _InitUICulture()
        {
            if (ServerCultureInfo != null)
            {
                Thread.CurrentThread.CurrentCulture = ServerCultureInfo;
                Thread.CurrentThread.CurrentUICulture = ServerCultureInfo;
            }
        }

        /// <summary>
		/// Установка ассоциации объекта и формы
		/// </summary>
        /// <remarks>Обратите внимание, для того, чтобы деассоциация прошла корректно, необходимо 
        /// на форму повесить обработчик события в формато: </remarks>
		/// <example>
        /// using (SystemWaitCursor wc = new SystemWaitCursor())
        /// {
        ///     IWindowForm windowForm = _DefaultFormManagerSite.FormManager.CreateNewForm(_DefaultFormManagerSite.ViewSite, null, _DefaultFormManagerSite.ViewSite.Session.TypeManager["FTPFileObject"], _DefaultFormManagerSite.ViewSite, true) as IWindowForm;
        ///     if (windowForm is IFTPFileObjectEditorForm)
        ///     {
        ///         windowForm.OnAfterShutdown += new EventHandler(_FormControl_OnAfterShutdown);
        ///         _OpenedForms[windowForm] = _DefaultFormManagerSite.ViewSite.Session;
        ///
        ///         _OpenedFTPFileObjectsForms.Add(windowForm);
        ///     }
        /// }
        /// </example>
        /// <param name="formObject">Объект на форме (TypeManager.CreateObjectInstanceForm)</param>
		/// <param name="form">Исходная форма</param>
		public void AttachExternalWindowForm(IObjectHolder formObject, IWindowForm form)
		{
			// The caller must pass a holder and form that are not yet registered. Otherwise
			// Dictionary.Add throws.
			_InternalAttachWindowForm(formObject, form);
		}

		private void _InternalAttachWindowForm(IObjectHolder openedObject, IWindowForm windowForm)
		{
            // With a null holder nothing is recorded, so the form is not tracked and gets no
            // shutdown handler from this manager.
            if (openedObject == null)
            {
                return;
            }

            // The holder is added first. If it is already a key, Add throws before the handler is
            // attached or the info entry is created.
            _OpenedObjectsOnForms.Add(openedObject, windowForm);

			windowForm.OnAfterShutdown += new EventHandler(windowForm_OnAfterShutdown);
			// From here on, the OpenedFormInfo owns both the form and the holder, and disposes
			// them when the form shuts down.
			_OpenedFormsInfo.Add(windowForm, new OpenedFormInfo(windowForm, openedObject));
		}

        /// <summary>
        /// The parent object supplies only the session, and the form is always shown.
        /// </summary>
        public IWindowForm OpenForm(IObjectHolder parentObject, IAttributeDescriptionHolder containerAttribute, OID objectOID, IForm parentForm)
        {
            if (parentObject == null)
            {
                throw new ArgumentNullException("parentObject");
            }

            IObjectHolder unused = null;
            return _OpenForm(parentObject.Session, containerAttribute, objectOID, null, parentForm, true, FormContext, out unused);
        }

        public IWindowForm CreateNewForm(IObjectHolder parentObject, IAttributeDescriptionHolder containerAttribute, ICategoryDescriptionHolder newObjectCategoryDescription, IForm parentForm, out IObjectHolder createdObject)
        {
            // The four-argument CreateNewForm overload always shows the new form.
            return CreateNewForm(parentObject, containerAttribute, newObjectCategoryDescription, parentForm, true, out createdObject);
        }

        /// <summary>
        /// Builds a form for a holder the caller already has. The form comes from the holder
        /// category's FormInfoManager rather than from the site. A null createdObject throws inside
        /// the try block and is reported by the general handler.
        /// </summary>
        public IWindowForm CreateNewForm(IForm parentForm, bool showForm, IObjectHolder createdObject)
        {
            IWindowForm newForm = null;
            try
            {
                using (new SystemWaitCursor())
				{
                    newForm = createdObject.Category.FormInfoManager.OpenForm(FormContext, parentForm) as IWindowForm;

					IPersistObject newFormAsPersistObject = newForm as IPersistObject;
					if (newForm == null || newFormAsPersistObject == null) // Нет формы -- что-то пошло не так
					{
						throw new ArgumentException();
					}

					// Редактор имеет SITE
					IViewSite rootSite = FormManagerSite.ViewSite;
					newForm.SetSite(rootSite);

                    IObjectSite objectSite;
                    FormManagerSite.GetObjectSite(newFormAsPersistObject, createdObject, out objectSite);

					// No container attribute is passed, so the new object is initialized without
					// one.
					newFormAsPersistObject.InitNewObject(createdObject, null, objectSite);

					if (showForm)
					{
                        newForm.Show();
					}

                    newForm.OnAfterShutdown += new EventHandler(windowForm_OnAfterShutdown);
                    // Only the form-to-info map gets the entry, so OpenForm will not find this
                    // holder as already open. The holder is still disposed with the form when it
                    // shuts down.
                    _OpenedFormsInfo.Add(newForm, new OpenedFormInfo(newForm, createdObject));
                }
            }
            catch (ShutdownFormException)
            {
                return null;
            }
            catch (Exception ex)
            {
                if (newForm != null)
                {
                    newForm.Shutdown();
                }

                // Unlike the other paths, the caller's holder is not disposed here.
                ExceptionForm.ShowException(ex, Resource.FormManagerFormOpening);
            }

            return newForm;
        }

        protected FormContext FormContext
        {
            // If the site does not implement IFormManagerSite2, all three contexts are allowed
            // together. An assigned site is always wrapped in FormManagerSiteExceptionHandler, so
            // it always reaches fms2.FormContext.
            get
            {
                IFormManagerSite2 fms2 = FormManagerSite as IFormManagerSite2;
                if (fms2 == null)
                {
                    return (FormContext.Window | FormContext.Inplace | FormContext.InplaceContainer);
                }

                return fms2.FormContext;
            }
        }

		// Создать новый объект указанного типа
		public IWindowForm CreateNewForm(IObjectHolder parentObject, IAttributeDescriptionHolder containerAttribute, ICategoryDescriptionHolder newObjectCategoryDescription, IForm parentForm, bool showForm, out IObjectHolder createdObject)
		{
            IWindowForm createdForm = null;
            createdObject = null;

			try
			{
                // This exception is thrown inside the try block, so it is shown to the user and
                // the method returns null instead of throwing to the caller.
                if (parentObject == null)
                {
                    throw new ArgumentNullException("parentObject");
                }

                // With no category given, the user picks one. If the dialog returns null, the
                // method returns null without an error message.
                if (newObjectCategoryDescription == null)
                {
                    ChildCategoriesForm f = new ChildCategoriesForm();
                    newObjectCategoryDescription = f.ChooseCategoryToCreate(
                        parentObject, containerAttribute, new IWin32Window[0]);

                    if (newObjectCategoryDescription == null)
                    {
                        return createdForm;
                    }
				}

				using (new SystemWaitCursor())
				{
                    // The form comes from the chosen category's FormInfoManager, not from the
                    // site. The site is used afterwards to create the object itself.
                    createdForm = newObjectCategoryDescription.FormInfoManager.OpenForm(FormContext, parentForm) as IWindowForm;

					IPersistObject createdFormAsPersistObject = createdForm as IPersistObject;
					if (createdForm == null || createdFormAsPersistObject == null) // Нет формы -- что-то пошло не так
					{
						throw new ArgumentException();
					}

					// Редактор имеет SITE
					IViewSite rootSite = FormManagerSite.ViewSite;
					createdForm.SetSite(rootSite);

                    IObjectSite objectSite;
                    // The site creates both the new holder and its object site, and a wrapped site
                    // falls back to the default if this throws.
                    FormManagerSite.GetNewObjectSite(newObjectCategoryDescription, createdFormAsPersistObject, parentObject, containerAttribute, out createdObject, out objectSite);

					createdFormAsPersistObject.InitNewObject(createdObject, containerAttribute, objectSite);

					if (showForm)
					{
                        createdForm.Show();
					}

                    createdForm.OnAfterShutdown += new EventHandler(windowForm_OnAfterShutdown);
                    // As in the other CreateNewForm, only _OpenedFormsInfo is updated.
                    _OpenedFormsInfo.Add(createdForm, new OpenedFormInfo(createdForm, createdObject));
                }
			}
			catch (ShutdownFormException) // Нормально обрабатываем события закрытия окон
			{
                // The out parameter is cleared in both handlers, so the caller never gets a holder
                // that was disposed here.
                if (createdObject != null)
                {
                    createdObject.Dispose();
                }
                createdObject = null;

				return null;
			}
            catch (Exception ex)
            {
                if (createdObject != null)
                {
                    createdObject.Dispose();
                }
                createdObject = null;

                if (createdForm != null)
                {
                    createdForm.Shutdown();
                }

                ExceptionForm.ShowException(ex, Resource.FormManagerFormOpening);
            }

			return createdForm;
		}

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void windowForm_OnAfterShutdown(object sender, EventArgs e)
		{
            // Only registered forms have their entries removed and their OpenedFormInfo disposed.
            // The sender form is disposed whether or not it was registered.
            IWindowForm windowForm = sender as IWindowForm;

            if (windowForm != null)
            {
                OpenedFormInfo ofi;
                if (_OpenedFormsInfo.TryGetValue(windowForm, out ofi))
                {
                    _OpenedFormsInfo.Remove(windowForm);
                    // For forms from CreateNewForm the holder was never added to this map, so this
                    // Remove finds nothing.
                    _OpenedObjectsOnForms.Remove(ofi.ObjectHolder);
                    ofi.Dispose();
                }
                windowForm.Dispose();
            }
        }

        /// <summary>
        /// Each tracked form is asked in turn, and the first UserCancel ends the loop, so later
        /// forms are not asked. With no tracked forms the result is Done.
        /// </summary>
        public ShutdownStatus QueryShutdown(ShutdownMode shutdownMode)
        {
            foreach (KeyValuePair<IWindowForm, OpenedFormInfo> pair in _OpenedFormsInfo)
            {
                if (pair.Key.QueryShutdown(shutdownMode) == ShutdownStatus.UserCancel)
                {
                    return ShutdownStatus.UserCancel;
                }
            }

            return ShutdownStatus.Done;
        }

        public void Shutdown()
        {
            // The keys are copied before any form is shut down. If a form's Shutdown raises
            // OnAfterShutdown, the handler removes it from _OpenedFormsInfo, and changing the
            // dictionary while enumerating it would throw.
            IWindowForm[] keys = new IWindowForm[_OpenedFormsInfo.Keys.Count];
            _OpenedFormsInfo.Keys.CopyTo(keys, 0);

            for (int i = 0; i < keys.Length; i++)
            {
                keys[i].Shutdown();
            }
            // Only the form-to-info map is cleared here; _OpenedObjectsOnForms keeps any entries
            // the handler did not remove.
            _OpenedFormsInfo.Clear();
        }

        public void Dispose()
        {
            // Disposing only shuts down the tracked forms; the sites are not disposed.
            Shutdown();
        }

        #region Реализация интерфейса IFormManager
        /// <summary>
        /// External site
        /// </summary>
        private IFormManagerSite _DefaultFormManagerSite;
        public IFormManagerSite DefaultFormManagerSite
        {
            get
            {
                // The default site is built with the view site current at first access, and
                // ResetViewSite keeps it updated after that.
                if (_DefaultFormManagerSite == null)
                {
                    _DefaultFormManagerSite = new DefaultFormManagerSite(_ViewSite);
                }
                return _DefaultFormManagerSite;
            }
        }

        /// <summary>
        /// External site
        /// </summary>
        private IFormManagerSite _FormManagerSite;
        public IFormManagerSite FormManagerSite
        {
            // The fallback is stored in _FormManagerSite, so later reads return the same default
            // instance.
            get { return _FormManagerSite ?? (_FormManagerSite = DefaultFormManagerSite); }
            // Assigning null still stores a wrapper; every call on it then fails inside the
            // wrapper and goes to the default site.
            set
            {
                // Whatever this site sets, we're going to utilize it with some exception handlers wrapped around
                _FormManagerSite = new FormManagerSiteExceptionHandler(value, DefaultFormManagerSite as IFormManagerSite2);
            }
        }

        /// <summary>
        /// External site that handles all exceptions
        /// and goes to default site after a failure
        /// </summary>
        private class FormManagerSiteExceptionHandler : IFormManagerSite2
        {
            private IFormManagerSite _Other;
            private IFormManagerSite2 _DefaultSite;

            public FormManagerSiteExceptionHandler(IFormManagerSite other, IFormManagerSite2 defaultSite)
            {
                _Other = other;
                _DefaultSite = defaultSite;
            }

            #region IFormManagerSite2 Members

            public FormContext FormContext
            {
                get
                {
                    try
                    {
                        // If the assigned site has no FormContext of its own, the default site's
                        // context is used, just as it is after a failure.
                        if (_Other is IFormManagerSite2)
                        {
                            return ((IFormManagerSite2)_Other).FormContext;
                        }
                    }
                    catch
                    { }

                    return _DefaultSite.FormContext;
                }
            }

            #endregion

            #region IFormManagerSite Members

            public IObjectHolder OpenObject(IJalmeZoSession session, OID objectOID)
            {
                try
                {
                    return _Other.OpenObject(session, objectOID);
                }
                catch { }

                return _DefaultSite.OpenObject(session, objectOID);
            }

            public IWindowForm OpenForm(ICategoryDescriptionHolder customFormCategory, FormContext formContext, IForm parentForm)
            {
                try
                {
                    return _Other.OpenForm(customFormCategory, formContext, parentForm);
                }
                catch { }

                return _DefaultSite.OpenForm(customFormCategory, formContext, parentForm);
            }

            public IViewSite ViewSite
            {
                get
                {
                    try
                    {
                        return _Other.ViewSite;
                    }
                    catch { }

                    return _DefaultSite.ViewSite;
                }
            }

            public void GetObjectSite(IPersistObject persist, IObjectHolder openedObject, out IObjectSite objectSite)
            {
                try
                {
                    // If this call throws, the default site assigns objectSite again, so the out
                    // value always comes from one site.
                    _Other.GetObjectSite(persist, openedObject, out objectSite);
                    return;
                }
                catch { }

                _DefaultSite.GetObjectSite(persist, openedObject, out objectSite);
            }

            public void GetNewObjectSite(ICategoryDescriptionHolder newObjectCategoryDescription, IPersistObject persist, IObjectHolder parentObject, IAttributeDescriptionHolder containerAttribute, out IObjectHolder createdObject, out IObjectSite objectSite)
            {
                try
                {
                    // After a failure, both out values are replaced by those from the default
                    // site.
                    _Other.GetNewObjectSite(newObjectCategoryDescription, persist, parentObject, containerAttribute, out createdObject, out objectSite);
                    return;
                }
                catch { }

                _DefaultSite.GetNewObjectSite(newObjectCategoryDescription, persist, parentObject,
                    containerAttribute, out createdObject, out objectSite);
            }

            public void ResetViewSite(IViewSite viewSite)
            {
                try
                {
                    // The default site is reset here only if the assigned site throws.
                    // ResetViewSite in the manager has already reset the default site directly.
                    _Other.ResetViewSite(viewSite);
                    return;
                }
                catch { }

                _DefaultSite.ResetViewSite(viewSite);
            }

            #endregion
        }
        #endregion
    }
}
