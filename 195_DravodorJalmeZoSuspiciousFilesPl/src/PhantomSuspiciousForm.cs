/*
 * Attaches a shared suspicious-file checker to an attachment in-place form without showing any UI
 * of its own. PhantomSuspiciousFormInfo describes the form to the host as a low-priority in-place
 * form for one category, and creates PhantomSuspiciousForm instances. On Init the form creates a
 * SuspiciousFileChecker, collects the in-place form views from its container, and gives the
 * checker to the first one whose form implements IAttachmentInplaceForm. Shutdown drops the
 * references taken in Init.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ServerLibraries;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;


namespace Dravodor.JalmeZo.SuspiciousFiles.Plugin
{
    /// <summary>
    /// Keeps the class out of the designer's property browsing and the toolbox.
    /// </summary>
    [Browsable(false), ToolboxItem(false)]
    public class PhantomSuspiciousForm : BasePropertiesControl
    {
        public PhantomSuspiciousForm()
        {
        }

        /// <summary>
        /// The base Init runs first, and only then is InplaceFormCollectionContainer read; each
        /// call creates a fresh checker and hands it out again.
        /// </summary>
        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, Boolean creation)
        {
            base.Init(objectHolder, objectSite, creation);

            _ObjectHolder = objectHolder;
            _ObjectSite = objectSite;

            _SuspiciousFileChecker = new SuspiciousFileChecker();
            IInplaceFormView[] inplaceFormViews = _GetInplaceFormView(InplaceFormCollectionContainer);
            // Only the first attachment form found gets the checker, because the break ends the
            // loop; later attachment forms keep whatever checker they already had.
            if (inplaceFormViews != null && inplaceFormViews.Length > 0)
            {
                for (Int32 i = 0; i < inplaceFormViews.Length; i++)
                {
                    IAttachmentInplaceForm attachmentInplaceForm = inplaceFormViews[i].InplaceForm as IAttachmentInplaceForm;
                    if (attachmentInplaceForm != null)
                    {
                        attachmentInplaceForm.SuspiciousFileChecker = _SuspiciousFileChecker;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null, so this form supplies no visible control of its own.
        /// </summary>
        public override Control Control
        {
            get { return null; }
        }

        protected override String FormUniqueName
        {
            get { return PhantomSuspiciousFormInfo.UniqueName; }
        }

        /// <summary>
        /// Only this form's own references are cleared; the attachment form keeps the checker it
        /// was given in Init.
        /// </summary>
        public override void Shutdown()
        {
            _ObjectHolder = null;
            _ObjectSite = null;
            _SuspiciousFileChecker = null;
        }

        /// <summary>
        /// Filters the container by type and skips any item that is not an IInplaceFormView; with
        /// no matching item the result is an empty array, not null.
        /// </summary>
        private IInplaceFormView[] _GetInplaceFormView(IInplaceFormCollectionContainer container)
        {
            List<IInplaceFormView> inplaceFormViews = new List<IInplaceFormView>();
            foreach (Object obj in container)
            {
                IInplaceFormView inplaceFormView = obj as IInplaceFormView;
                if (inplaceFormView != null)
                {
                    inplaceFormViews.Add(inplaceFormView);
                }
            }
            return inplaceFormViews.ToArray();
        }

        private IObjectHolder _ObjectHolder;
        private IObjectSite _ObjectSite;
        /// <summary>
        /// Same instance that Init assigns to the attachment form.
        /// </summary>
        private ISuspiciousFileChecker _SuspiciousFileChecker;
    }

    /// <summary>
    /// Registration data read by the host to decide where and how to create PhantomSuspiciousForm.
    /// </summary>
    public class PhantomSuspiciousFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        /// <summary>
        /// One value serves FormUniqueName, the explicit IExtensionContextInfo.UniqueName and Name,
        /// so the three always agree.
        /// </summary>
        public static readonly String UniqueName = "SuspiciousFilesChecker.PhantomForm";

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Low; }
        }

        public IForm CreateInstance()
        {
            return new PhantomSuspiciousForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get { return null; }
        }

        String IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        public String Name
        {
            get { return UniqueName; }
        }

        public String Description
        {
            get { return String.Empty; }
        }

        public String[] CategoryNames
        {
            get { return new String[] { "JalmeZo.System.Messaging.Object with attached file" }; }
        }

        public String[] GetCategoryAttributeNames(String categoryName)
        {
            return null;
        }

        /// <summary>
        /// Builds a new array on each read from BasePropertiesControlActions.ActionInfos; changing
        /// the returned array does not change that source collection.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo> actionInfos = new List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);
                return actionInfos.ToArray();
            }
        }
    }
}
