/*
 * Describes the departments container to the partial-container framework, exposing only fixed
 * metadata. Its name and description come from localized resources, and it sits at the top with
 * index 6. Display goes through the ObjectContainer controller's ShowReadOnly action. That route
 * is bound to the department dictionary's Departments attribute through ContainerTag, and
 * ContainerAttributeName gives the same attribute by its plain name. UniqueName returns the static
 * FormUniqueName, so code can refer to this container by name without creating an instance.
 */
namespace JalmeZo.Web.Dictionaries.Models.DepartmentContianer
{
    using DS;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using JalmeZo.Web.Controllers;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Modules;
    using JalmeZo.Web.Modules.Containers;
    using JalmeZo.Web.Modules.Forms;
    using System;

    public class DepartmentPartialContainerInfo : IPartialContainerInfo, JalmeZo.Web.Modules.IControllerFormInfo
    {
        /// <summary>
        /// Holds the full type name, so the identifier follows the class if it is renamed or moved
        /// to another namespace.
        /// </summary>
        public static string FormUniqueName = typeof(DepartmentPartialContainerInfo).FullName;

        public string ToolBarUrl
        {
            get { return String.Empty; }
        }

        public string URL
        {
            // Like the statistic container beside it, this one is shown through ControllerName and ActionName, not a view URL.
            get { throw new NotImplementedException(); }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Top; }
        }

        public String Name
        {
            // Name and Description are looked up through the resource manager on each read, using
            // Resources.Culture when it is set and the current UI culture otherwise.
            get { return Resources.DepartmentContainerName; }
        }

        public String Description
        {
            get { return Resources.DepartmentContainerDescription; }
        }

        public String UniqueName
        {
            get { return DepartmentPartialContainerInfo.FormUniqueName; }
        }

        public String Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.Routes.Content.Images.Department_16"; }
        }

        public int PositionIndex
        {
            get { return 6; }
        }

        public String[] CategoryNames
        {
            // Lists two category names, one for departments and one for the department dictionary.
            get { return new[] { "JalmeZo.Business logic.Department", "JalmeZo.Business logic.Department dictionary" }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return null;
        }

        public string ContainerTag
        {
            // Holds the tag's string form of the same Departments attribute that
            // ContainerAttributeName gives by name, so the two must be changed together.
            get { return DepartmentDictionary.Attributes.Departments.Tag.ToStringRepresentation(); }
        }

        public string ContainerAttributeName
        {
            get { return "Departments"; }
        }

        public string ControllerName
        {
            // ControllerName and ActionName together give the route that renders the container
            // read-only.
            get { return "ObjectContainer"; }
        }

        public string ActionName
        {
            get { return "ShowReadOnly"; }
        }

        public bool ShowInLoad { get { return false; } }
    }
}
