/*
 * ObjectModel identifies one object by its OID string and records whether the client is mobile.
 * PartialContainerModel bundles such a model with a container tag and the edit and render modes,
 * so a partial container view receives them as one object.
 */
using System.Web;
using System.Web.Mvc;
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Modules.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using DS;
using JalmeZo.Web.Modules.Settings;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Helpers;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using JalmeZo.Web.Modules.Containers;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace JalmeZo.Web.Models
{
    public class ObjectModel
    {
        #region Properties

        public string ObjectOID { get; set; }

        public bool IsMobile { get; set; }

        #endregion
    }

    public class PartialContainerModel
    {
        public ObjectModel ObjectModel { get; set; }
        public string ContainerTag { get; set; }
        public EditMode EditMode { get; set; }
        public RenderMode RenderMode { get; set; }
    }
}
