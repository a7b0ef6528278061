namespace JalmeZo.Web.ObjectForm
{
    using System;
    using System.Collections.Generic;

    /// <summary>Model of object form.</summary>
    public class ObjectFormModule : Modules.BaseModule
    {
        #region Properties

        /// <summary>Title of module.</summary>
        public override string Title
        {
            get { return "ObjectFormModule"; }
        }

        /// <summary>Version of module.</summary>
        public override Version Version
        {
            get { return new Version(1, 0, 0, 0); }
        }

        #endregion Properties

        #region Methods
        /// <summary>Register additional content.</summary>
        /// <param name="contentLists">List of resources.</param>
        public override void RegisterAdditionalContent(IList<string> contentLists)
        {
            // Each name is a resource path relative to this assembly; the object properties icon
            // is served as "JalmeZo.Web.ObjectForm.Content.Images.otheroptions.png", so renaming
            // a file here breaks that icon path.
            _AddToList(contentLists, "Content.Images.document_Edit_16x16.png");
            _AddToList(contentLists, "Content.Images.document_preferences_small.png");
            _AddToList(contentLists, "Content.Images.formNotFound_16.png");
            _AddToList(contentLists, "Content.Images.lock.png");
            _AddToList(contentLists, "Content.Images.otheroptions.png");
            _AddToList(contentLists, "Content.Images.save.png");
            _AddToList(contentLists, "Content.Images.stop_16.png");

            // The base call runs after this module's own entries, so base entries land after these
            // in the list.
            base.RegisterAdditionalContent(contentLists);
        }

        /// <summary>Register additional styles.</summary>
        /// <param name="styleLists">List of resources.</param>
        public override void RegisterStyle(IList<string> styleLists)
        {
            // The button stylesheet is added after the general form stylesheet, so where both set
            // the same rule with equal specificity, the button one wins.
            _AddToList(styleLists, "Content.css.ObjectForm.css");
            _AddToList(styleLists, "Content.css.ObjectForm-Buttons.css");

            base.RegisterStyle(styleLists);
        }

        /// <summary>Register additional scripts.</summary>
        /// <param name="scriptLists">List of resources.</param>
        public override void RegisterScript(IList<string> scriptLists)
        {
            // The form script is listed before the localization script; if load order follows the
            // list, the form script cannot use localization at load time.
            _AddToList(scriptLists, "Scripts.ObjectForm.js");
            _AddToList(scriptLists, "Scripts.Localization.js");

            base.RegisterScript(scriptLists);
        }

        /// <summary>Register forms.</summary>
        public override void RegisterFormInfos(IList<Type> registeredFormInfos)
        {
            // Only types are registered here; the host creates the form info instances. Every type
            // listed must implement the form info contract the host expects.
            registeredFormInfos.Add(typeof(Models.ObjectProperties.ObjectPropertiesPartialFormInfo));
            registeredFormInfos.Add(typeof(Models.ObjectForm.EditButtonActionFormInfo));
            registeredFormInfos.Add(typeof(Models.FormNotFound.FormNotFoundPartialFormInfo));
            // The two test forms are registered alongside the real ones and so can appear wherever
            // their categories match.
            registeredFormInfos.Add(typeof(Models.TestErrorForm.TestErrorPartialFormInfo));
            registeredFormInfos.Add(typeof(Models.TestErrorForm.TestErrorMessagePartialFormInfo));

            base.RegisterFormInfos(registeredFormInfos);
        }

        #endregion Methods
    }
}
