using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    /// <summary>
	/// Extends plugin site for managing of forms.
	/// </summary>
    /// <remarks>
    /// Only object site implementing this interface can host inplace forms.
    /// </remarks>
    public interface IFormsSupport : IObjectSite3, IDisposable
    {
        /// <summary>
        /// Gets or sets the form context.
        /// </summary>
        FormContext FormContext { get; set; }
        /// <summary>
        /// Gets the current inplace form.
        /// </summary>
        /// <value>The current inplace form.</value>
        IInplaceFormCollectionContainer CurrentInplaceForm { get; }
        /// <summary>
        /// Gets or sets the shutdown mode for all opened inplace forms. 
        /// If is used outside inplace form context, this setting will
        /// be ignored.
        /// </summary>
        /// <value>The shutdown mode.</value>
        ShutdownMode InplaceFromShutdownMode { get; set; }
        /// <summary>
        /// Occurs before a form is installed.
        /// </summary>
        event BeforeInstallFormEventHandler BeforeInstallForm;
        /// <summary>
        /// Gets or sets the show linked document.
        /// </summary>
        /// <value>The show linked document.</value>
        bool ShowLinkedDocument { get; set; }
        /// <summary>
        /// Gets or sets the linked document parent OID.
        /// </summary>
        /// <value>The linked document parent OID.</value>
        DS.OID LinkedDocumentParentOID { get; set; }
        /// <summary>
        /// Occurs, when any inplace form is activated.
        /// </summary>
        event EventHandler InplaceFormActivated;
        /// <summary>
        /// Occurs, when any inplace form is deactivated.
        /// </summary>
        event EventHandler InplaceFormDeactivated;
        /// <summary>
        /// Occurs, when any inplace form is created.
        /// </summary>
        event EventHandler InplaceFormCreated;
		/// <summary>
		/// Gets a value indicating whether is inplace form instance created.
		/// </summary>
		/// <value>
		/// <c>true</c> if is inplace form instance created; otherwise, <c>false</c>.
		/// </value>
		bool IsInplaceFormInstanceCreated { get;}
    }
}
