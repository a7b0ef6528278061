/*
 * Describes the dictionaries module to its host: it reports a title and a fixed version, and each
 * registration method appends this module's form info types or dotted resource names to a
 * caller-supplied list, then lets the base class contribute. In the form, script and style methods
 * the base call comes last, so the module's entries precede the base ones; additional content runs
 * the base call first.
 */
namespace JalmeZo.Web.Dictionaries
{
    using System;
    using System.Collections.Generic;

    using JalmeZo.Web.Dictionaries.Models.DepartmentContianer;
    using JalmeZo.Web.Dictionaries.Models.StatisticContianer;
    using JalmeZo.Web.Dictionaries.Models.TypicalText;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Modules;

    /// <summary>
    /// Модуль справочников
    /// </summary>
    public class DictionariesModule : BaseModule
    {

        #region BaseModule

        public override string Title => "DictionariesModule";

        /// <summary>
        /// A new Version object is built on every read, so callers comparing versions should
        /// compare values, not references.
        /// </summary>
        public override Version Version => new Version(1, 0, 0, 0);


        public override void RegisterFormInfos(IList<Type> registeredFormInfos)
        {
            // The form info types registered here cover the department, statistic and typical text
            // containers and cards.
            registeredFormInfos.Add(typeof(DepartmentPartialContainerInfo));
            registeredFormInfos.Add(typeof(StatisticPartialContainerInfo));
            registeredFormInfos.Add(typeof(TypicalTextDocumentCardPartialFormInfo));
            registeredFormInfos.Add(typeof(TypicalTextGroupDocumentCardPartialFormInfo));
            registeredFormInfos.Add(typeof(TypicalTextContainerPartialContainerInfo));
            registeredFormInfos.Add(typeof(StatisticPartialFormInfo));
            base.RegisterFormInfos(registeredFormInfos);
        }


        public override void RegisterScript(IList<string> scriptLists)
        {
            // Entries go through _AddToList rather than Add on the list directly.
            this._AddToList(scriptLists, "Scripts.Dictionaries.js");
            this._AddToList(scriptLists, "Scripts.Localization.js");
            base.RegisterScript(scriptLists);
        }

        public override void RegisterStyle(IList<string> contentLists)
        {
            this._AddToList(contentLists, "Content.css.Dictionaries.css");
            base.RegisterStyle(contentLists);
        }

        public override void RegisterAdditionalContent(IList<String> contentLists)
        {
            // Base content is added before the module's images, the reverse of the other
            // registration methods.
            base.RegisterAdditionalContent(contentLists);
            this._AddToList(contentLists, "Content.Images.information_16.png");
            this._AddToList(contentLists, "Content.Images.Statistic_16.png");
            this._AddToList(contentLists, "Content.Images.Department_16.png");
            this._AddToList(contentLists, "Content.Images.favorites_delete_16.png");
            this._AddToList(contentLists, "Content.Images.favorites_add_16.png");
            this._AddToList(contentLists, "Content.Images.TypicalTextContainer_16.png");
            this._AddToList(contentLists, "Content.Images.TypicalText_16.png");
            this._AddToList(contentLists, "Content.Images.TypicalTextGroup_16.png");
        }

        #endregion BaseModule
    }
}
