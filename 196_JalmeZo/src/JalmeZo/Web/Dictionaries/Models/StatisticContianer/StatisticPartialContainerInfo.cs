/*
 * Describes a document-statistics component in two parts. StatisticPartialContainerInfo is fixed
 * metadata for a container bound to the StatisticsEntries attribute and shown through the
 * ObjectContainer controller's ShowReadOnly action. StatisticPartialFormInfo describes a form
 * rendered from the _Show view and creates a StatisticPartialObjectController for it. After
 * loading and again before saving, that controller asks the session whether the current user
 * belongs to the statistics operators group. If the user does not, it hides this form's holder in
 * the partial form model. Both descriptions return the same name, description, icon, position
 * index and category, but each has its own unique name.
 */
using Microsoft.CSharp.RuntimeBinder;
using static Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document;
using System;
using System.Web;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Controllers;
using Dravodor.JalmeZo.ApplicationServer;
using JalmeZo.Web.Dictionaries.Controllers;
using JalmeZo.Web.DocumentCard.Models.DocumentCard;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.Dictionaries.Models.StatisticContianer
{
    /// <summary>
    /// Описание компонента
    /// </summary>
    public class StatisticPartialContainerInfo : JalmeZo.Web.Modules.Containers.IPartialContainerInfo, JalmeZo.Web.Modules.IControllerFormInfo
    {
        /// <summary>
        /// Holds the class's full type name, set once during static initialisation; UniqueName
        /// returns it, so the identifier changes if the class is renamed or moved to another
        /// namespace.
        /// </summary>
        public static string FormUniqueName = typeof(StatisticPartialContainerInfo).FullName;
        /// <summary>
        /// URL панели инструментов.
        /// </summary>
        public string ToolBarUrl
        {
            get { return string.Empty; }
        }
        /// <summary>
        /// URL 
        /// </summary>
        public string URL
        {
            get { throw new NotImplementedException(); }
        }
        /// <summary>
        /// Позиция
        /// </summary>
        public PositionEnum Position
        {
            get { return PositionEnum.Center; }
        }
        /// <summary>
        /// Название
        /// </summary>
        public string Name
        {
            // Name and Description read the same resource strings as StatisticPartialFormInfo, so
            // the container and the form show identical text.
            get { return Resources.StatisticContainerName; }
        }
        /// <summary>
        /// Описание
        /// </summary>
        public string Description
        {
            get { return Resources.StatisticContainerDescription; }
        }
        /// <summary>
        /// Уникальное имя
        /// </summary>
        public string UniqueName
        {
            get { return FormUniqueName; }
        }
        /// <summary>
        /// Иконка
        /// </summary>
        public string Icon
        {
            get
            {
                // Uses the same icon path as StatisticPartialFormInfo.
                return "/Content/Temp/JalmeZo.Web.Dictionaries.Content.Images.Statistic_16.png";
            }
        }


        /// <summary>
        ///  Позиция в форме
        /// </summary>
        public int PositionIndex
        {

            get
            {
                // Returns the same fixed value, 16, as StatisticPartialFormInfo.
                return 16;
            }
        }


        /// <summary>
        /// Категория в форме загрузки.
        /// </summary>
        public string[] CategoryNames
        {
            // A new array is built on every get, so a caller that changes the returned array does
            // not affect later reads.
            get { return new string[] { "JalmeZo.Business logic.Statistics.Document" }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return null;
        }
        /// <summary>
        /// Тег для контейнера
        /// </summary>
        public string ContainerTag
        {
            get
            {
                // Converts the schema attribute's tag to text with ToStringRepresentation, the
                // same text form that the model classes such as RootInfo parse back with
                // PropertyTag.FromString.
                return DS.TPropertyTagExtensions.ToStringRepresentation(Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.StatisticsEntries.Tag);
            }
        }

        /// <summary>
        ///  Название атрибута в атрибуте с которым может работать этот контейнер.
        /// </summary>
        public string ContainerAttributeName
        {
            // Taken from the same schema attribute as ContainerTag, so the tag and the attribute
            // name always describe one attribute.
            get { return Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.StatisticsEntries.Name; }
        }


        /// <summary>
        /// Наименование контроллера
        /// </summary>
        public string ControllerName
        {
            // Together with ActionName, this routes the component to the ShowReadOnly action of
            // the ObjectContainer controller.
            get { return "ObjectContainer"; }
        }

        /// <summary>
        /// Наименование действия
        /// </summary>
        public string ActionName
        {
            get { return "ShowReadOnly"; }
        }
        /// <summary>
        /// Признак показа в форме загрузки.
        /// </summary>
        public bool ShowInLoad
        {
            get { return false; }
        }
    }


    /// <summary>
    /// Описание формы
    /// </summary>
    public class StatisticPartialFormInfo : IPartialFormInfo
    {
        /// <summary>
        /// Built from this class's own full name, so it differs from
        /// StatisticPartialContainerInfo.FormUniqueName and the two descriptions keep separate
        /// identities.
        /// </summary>
        public static string FormUniqueName = typeof(StatisticPartialFormInfo).FullName;
        /// <summary>
        /// URL
        /// </summary>
        public string URL
        {
            get
            {
                // An application-relative view path; the leading "~" is resolved against the site
                // root.
                return "~/Views/StatisticContianer/_Show.cshtml";
            }
        }
        /// <summary>
        /// Позиция
        /// </summary>
        public PositionEnum Position
        {
            get { return PositionEnum.Center; }
        }


        /// <summary>
        /// Название
        /// </summary>
        public string Name
        {
            get { return Resources.StatisticContainerName; }
        }
        /// <summary>
        /// Описание
        /// </summary>
        public string Description
        {
            get { return Resources.StatisticContainerDescription; }
        }
        /// <summary>
        /// Уникальное имя
        /// </summary>
        public string UniqueName
        {
            get { return FormUniqueName; }
        }
        /// <summary>
        /// Иконка
        /// </summary>
        public string Icon
        {
            get
            {
                return "/Content/Temp/JalmeZo.Web.Dictionaries.Content.Images.Statistic_16.png";
            }
        }
        /// <summary>
        ///  Позиция в форме
        /// </summary>
        public int PositionIndex
        {
            get { return 16; }
        }
        /// <summary>
        /// Категория в форме загрузки.
        /// </summary>
        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.Business logic.Statistics.Document" }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // Passes itself as the form info, so the controller it creates is tied to this form
            // description.
            return new StatisticPartialObjectController(this, applicationController, partialFormModel);
        }
    }

    /// <summary>
    /// Контроллер представления объекта
    /// </summary>
    class StatisticPartialObjectController : BasePartialViewObjectController
    {
        public StatisticPartialObjectController(IFormInfo formInfo, ApplicationController applicationController, PartialFormModel partialFormModel) :
            base(formInfo, applicationController, partialFormModel)
        {
        }

        /// <summary>
        /// The visibility check runs only after the base load has finished.
        /// </summary>
        public override void AfterLoad()
        {
            base.AfterLoad();
            _HideCurrentFormIfNeed();
        }

        /// <summary>
        /// Repeats the visibility check before the base save work, so the form is hidden again at
        /// the save stage as well.
        /// </summary>
        public override void BeforeSave()
        {
            base.BeforeSave();
            _HideCurrentFormIfNeed();
        }

        /// <summary>
        /// Returns the form description's unique name, so the controller and
        /// StatisticPartialFormInfo report the same identity.
        /// </summary>
        public override string UniqueName
        {
            get { return StatisticPartialFormInfo.FormUniqueName; }
        }

        /// <summary>
        /// Asks the session about group membership. If the user is in the operators group, it
        /// returns false and changes nothing. Otherwise it walks FormInfosHolders, sets Visible to
        /// false on the first holder whose FormInfo is _ViewFormInfo, and returns true. It returns
        /// false if no holder matches.
        /// </summary>
        private bool _HideCurrentFormIfNeed()
        {
            // Sends an array holding one group OID, so element [0] of the result is the answer for
            // that group.
            var isStatUser = _PartialFormModel.ObjectHolder.Session.IsUserInGroups(new[] { Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.OperatorsGroup.OID })[0];
            if (isStatUser)
                return false;
            // Stops at the first holder that matches, so any later holders with the same form info
            // keep their visibility.
            foreach (var Holder in _PartialFormModel.FormInfosHolders)
            {
                if (Holder.FormInfo == _ViewFormInfo)
                {
                    Holder.Visible = false;
                    return true;
                }
            }
            return false;
        }
    }
}
