using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    /// <summary>
    /// Shutingdown status.
    /// </summary>
    public enum ShutdownStatus
    {
        /// <summary>
        /// All procedure passed through.
        /// </summary>
        Done,
        /// <summary>
        /// User canceled shuting down process.
        /// </summary>
        UserCancel,
        /// <summary>
        /// User want to forget changes.
        /// </summary>
        UserWantForgetChanges,
        /// <summary>
        /// User want to save changes.
        /// </summary>
        UserWantSaveChanges
    }

    /// <summary>
    /// Provides should I save unsaved objects during shut downing or not.
    /// (Ignored in QuerySaveChanges)
    /// </summary>
    public enum ShutdownMode
    {
        /// <summary>
        /// Shows query to user.
        /// </summary>
        QuerySaveChanges,
        /// <summary>
        /// Unsaved data will be saved.
        /// </summary>
        SaveChanges,
        /// <summary>
        /// Unsaved data won't be saved.
        /// </summary>
        ForgetChanges
    }

    /// <summary>
    /// Manage opened forms.
    /// </summary>
    public interface IFormManager
    {
        /// <summary>
        /// Hide/show all forms.
        /// </summary>
        void HideForms(bool hide);
        /// <summary>
        /// Open form for object with OID objectOID and initialize
        /// it with parentObject.
        /// </summary>
        /// <param name="parentObject">Container for objectOID.</param>
        /// <param name="containerAttribute">Owner of the objectOID.</param>
        /// <param name="objectOID">OID of the object, which should be
        /// initialized.</param>
        /// <param name="parentForm">Optional form with is schoding the child one.
        /// This parameter means association between this child form
        /// ancestor form. If parent form will be closed, the 
        /// child one will closed too.</param>
        /// <returns>Form with opened objectOID.</returns>
        IWindowForm OpenForm(
            IObjectHolder parentObject,
            IAttributeDescriptionHolder containerAttribute,
            DS.OID objectOID,
            IForm parentForm);
        /// <summary>
        /// Open form for object with OID objectOID and initialize
        /// it with parentObject.
        /// </summary>
        /// <param name="session">Session for opening object</param>
        /// <param name="containerAttribute">jalmeZoSession for opening and initialitsin objectOID.</param>
        /// <param name="objectOID">OID of the object, which should be
        /// initialized.</param>
        /// <param name="parentForm">Optional form with is schoding the child one.
        /// This parameter means association between this child form
        /// ancestor form. If parent form will be closed, the 
        /// child one will closed too.</param>
        /// <param name="showForm">Show form after call this function.</param>
        /// <returns>Form with opened objectOID.</returns>
        IWindowForm OpenForm(
            IJalmeZoSession session,
            IAttributeDescriptionHolder containerAttribute,
            DS.OID objectOID,
            IForm parentForm,
            bool showForm);

        /// <summary>
        /// Opens a form for object with OID <see cref="objectOID"/> and initialize it with a null parent object.
        /// </summary>
        /// <param name="session">Session for opening object</param>
        /// <param name="containerAttribute">Context container attribute</param>
        /// <param name="objectOID">OID of the object, which should be initialized.</param>
        /// <param name="parentForm">Optional form with is schoding the child one. This parameter means association between this child 
        /// form ancestor form. If parent form will be closed, the child one will closed too.</param>
        /// <param name="customFormCategory">Custom form category.</param>
        /// <param name="showForm">If true, shows immediatelly form.</param>
        /// <param name="formContext">Manager context for this action.</param>
        /// <returns>Form with opened objectOID.</returns>
        IWindowForm OpenFormEx(
            IJalmeZoSession session,
            IAttributeDescriptionHolder containerAttribute,
            DS.OID objectOID,
            ICategoryDescriptionHolder customFormCategory,
            IForm parentForm,
            bool showForm,
            FormContext formContext);

        /// <summary>
        /// Opens a form for object with OID <see cref="objectOID"/> and initialize it with a null parent object.
        /// </summary>
        /// <param name="session">Session for opening object</param>
        /// <param name="containerAttribute">Context container attribute</param>
        /// <param name="objectOID">OID of the object, which should be initialized.</param>
        /// <param name="parentForm">Optional form with is schoding the child one. This parameter means association between this child 
        /// form ancestor form. If parent form will be closed, the child one will closed too.</param>
        /// <param name="customFormCategory">Custom form category.</param>
        /// <param name="showForm">If true, shows immediatelly form.</param>
        /// <param name="formContext">Manager context for this action.</param>
        /// <param name="openedObject">Opened object.</param>
        /// <returns>Form with opened objectOID.</returns>
        IWindowForm OpenFormEx(
            IJalmeZoSession session,
            IAttributeDescriptionHolder containerAttribute,
            DS.OID objectOID,
            ICategoryDescriptionHolder customFormCategory,
            IForm parentForm,
            bool showForm,
            FormContext formContext,
            out IObjectHolder openedObject);

        /// <summary>
        /// Creates new empty form.
        /// </summary>
        /// <param name="parentObject">Container for new object.</param>
        /// <param name="containerAttribute">Container attribute for new objecy.</param>
        /// <param name="newObjectCategoryDescription">New object category.</param>
        /// <param name="parentForm">Optional form with is schoding the child one.
        /// This parameter means association between this child form
        /// ancestor form. If parent form will be closed, the 
        /// child one will closed too.</param>
        /// <param name="createdObject">Created object.</param>
        /// <returns>New empty form.</returns>
        IWindowForm CreateNewForm(
            IObjectHolder parentObject,
            IAttributeDescriptionHolder containerAttribute,
            ICategoryDescriptionHolder newObjectCategoryDescription,
            IForm parentForm,
            out IObjectHolder createdObject);
        
        /// <summary>
        /// Creates new empty form.
        /// </summary>
        /// <param name="parentObject">Container for new object.</param>
        /// <param name="containerAttribute">Container attribute for new objecy.</param>
        /// <param name="newObjectCategoryDescription">New object category.</param>
        /// <param name="parentForm">Optional form with is schoding the child one.
        /// This parameter means association between this child form
        /// ancestor form. If parent form will be closed, the 
        /// child one will closed too.</param>
        /// <param name="showForm">Show form after call this function.</param>
        /// <param name="createdObject">Object, which eventualy can be created for <see cref="newObjectCategoryDescription"/> param.</param>
        IWindowForm CreateNewForm(
            IObjectHolder parentObject,
            IAttributeDescriptionHolder containerAttribute,
            ICategoryDescriptionHolder newObjectCategoryDescription,
            IForm parentForm,
            bool showForm,
            out IObjectHolder createdObject);

        /// <summary>
        /// Creates new empty form.
        /// </summary>
        /// <param name="parentForm">Optional form with is schoding the child one.
        /// This parameter means association between this child form
        /// ancestor form. If parent form will be closed, the 
        /// child one will closed too.</param>
        /// <param name="showForm">Show form after call this function.</param>
        /// <param name="createdObject">Object, which eventualy can be created for <see cref="newObjectCategoryDescription"/> param.</param>
        IWindowForm CreateNewForm(
            IForm parentForm,
            bool showForm,
            IObjectHolder createdObject);
        /// <summary>
		/// Tries 
        /// to close all existing forms. Return true, when there's no changed
        /// data in the forms or if use chooses some action (Saving or
        /// forgeting of data). After the function return true, there
        /// shouldn't be any dirty forms. The called code will became
        /// responsible for saving data in the forms, when the function
        /// return false.
		/// </summary>
        ShutdownStatus QueryShutdown(ShutdownMode shutdownMode);
        /// <summary>
        /// This function is called before the aplication's main
        /// form is closed. After the shutdown is called all opened
        /// forms will be closed. Caller should be sure, that all opened forms have no unsaved
        /// changes (for example during call form.Shutdown()).
        /// </summary>
        void Shutdown();

        /// <summary>
        /// This method can be used only if FormSattingsPlugIn supports IFormSettingsLoaded.
        /// This method first loads IFormBasics from database, than loads from database
        /// FormSettingsPlugIn (only if supports IFormSettingsLoaded). The specific actions are:
        /// <para>1) It gets the FormInfo and IFormsSupport using OpenFormEx(...).</para>
        /// <para>2) It gets FormSettingsPlugIn and IFormBasics from database using OID and FormSettingsPlugInInfo.</para>
        /// <para>3) Calls FrameworkPopulateControls() first for IFormBasics and than for FormSettingsPlugIn</para>
        /// <para>4) Opens the form.</para>
        /// </summary>
        IWindowForm OpenForm(
            IJalmeZoSession jalmeZoSession,
            IAttributeDescriptionHolder contextContainerAttribute,
            DS.OID objectOID,
            IForm parentForm,
            bool showForm,
            out IObjectHolder openedObject);
        
        /// <summary>
        /// Gets the default form manager site.
        /// </summary>
        IFormManagerSite DefaultFormManagerSite { get; }

        /// <summary>
        /// Gets or sets the form manager site.
        /// </summary>
        IFormManagerSite FormManagerSite { get; set; }

        /// <summary>
        /// Pripoji externi okno tak, aby jej spravce mohl zavrit aniz by se nejak dozvedel,
        /// ze je externi.
        /// </summary>
        /// <param name="formObject">Objekt, ktery je v otevrenem okne editovany.</param>
        /// <param name="form">Pripojene externi okno.</param>
        void AttachExternalWindowForm(IObjectHolder formObject, IWindowForm form);
    }
}
