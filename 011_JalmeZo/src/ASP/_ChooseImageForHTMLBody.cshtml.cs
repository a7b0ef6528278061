#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using DS;
    using JalmeZo.Web.Extenders;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_ChooseImageForHTMLBody.cshtml")]
    public class _Views__ChooseImageForHTMLBody_cshtml : System.Web.Mvc.WebViewPage<string>
    {
        public _Views__ChooseImageForHTMLBody_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

  string prefixID = "ChooseImageDialog";

  string buttonAddID = prefixID + "-buttonAddID";
  string buttonDeleteID = prefixID + "-buttonDeleteID";
  string filesID = "Files-" + buttonAddID;

  ViewBag.Title = prefixID;

  var jalmeZoSession = ViewBag.JalmeZoSession;

  // Формирование ограничений для критериев фильтрации таблиц.
  DS.TableRestriction restriction = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(
    DS.resAND.ConstVal,
    new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resExist.ConstVal,
      new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.ExistRestrictionHelper(
        Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_HIDDEN)),
    new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(
      Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_HIDDEN, true, DS.relopEQ.ConstVal)).GetTableRestriction();

  // Формирование параметров объектного контейнера для вывода списка прикрепленных файлов.
  var containerSettings = new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings
  {
    // Объект контейнера.
    ObjectOID = Model,

    Tag = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Attributes.AttachedFiles.Tag.ToStringRepresentation(),
    PrefixID = prefixID,
    Restriction = restriction.ToJSString(),
    ShowCheckbox = true,
    SingleSelect = false,
    DontOpenObjects = false,
    DontUseReaded = true,
    ShowHiddenObjects = true,
    ShowNormalObjects = false,
    RowClickJSFunction = "RowClickFunction",
    ColumnSettings = new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerColumnSettings[]
    {
      new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerColumnSettings
      {          
          Columns = new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ColumnSettings[]
          {
            new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ColumnSettings
            {
              Tag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID.ToStringRepresentation(),
              Width = "24"
            },
            new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ColumnSettings
            {
              Tag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName.ToStringRepresentation(),
              Width = "400",
              Title = JalmeZo.Web.MailControls.Views.Resource.Name
            }
          },
          ShowCheckbox = true
      }
    }
  };

WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t$(\"#");

           Write(buttonDeleteID);

WriteLiteral(@""").button({
		text: true
	}).click(function (event) {
		event.preventDefault();

		var selectedOIDs = ");

                     Write(containerSettings.SelectesOIDs);

WriteLiteral(@";
		if(selectedOIDs.length == 0)
			return;

		$.ajax({
			type: ""POST"",
			url: getBaseURL() + 'Attachment/Remove',
			data: $.postify({ containerOID: '");

                                                Write(containerSettings.ObjectOID);

WriteLiteral("\', oids: selectedOIDs }),\r\n\t\t\tsuccess: function (data, textStatus) {\r\n" +
"\t\t\t\tif (data && data.errorMessage)\r\n\t\t\t\t\tShowException(\'");

                                            Write(JalmeZo.Web.MailControls.Views.Resource.Error);

WriteLiteral("\', data.errorMessage, data.exception);\r\n\t\t\t\telse\r\n\t\t\t\t\tReloadGrid2(\'");

                         Write(containerSettings.CurrentPageIndexID);

WriteLiteral("\', ");

                                                      Write(containerSettings.ModelInJSID);

WriteLiteral(", \'");

                                                                              Write(containerSettings.ObjectListID);

WriteLiteral("\', \'");

                                                                                                            Write(containerSettings.NavigationID);

WriteLiteral("\');\r\n\t\t\t}\r\n\t\t});\r\n\t});\r\n\r\n\t$(function() {\n\t\t$.fileUploader({\n\t\t\tURL: getBaseURL() + \'attachment/uploadh" +
"idden\',\n\t\t\tFormData: {\n\t\t\t\tObjectOIDText : \"");

                            Write(Model);

WriteLiteral("\",\n\t\t\t\tTagText: \"");

                  Write(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Attributes.AttachedFiles.Tag.ToStringRepresentation());

WriteLiteral("\"\n\t\t\t},\n\t\t\tFilesInputID : \'#");

                        Write(filesID);

WriteLiteral("\',\n\t\t\tButtonID: \'#");

                         Write(buttonAddID);

WriteLiteral("\',\n\t\t\tButtonSettings: {\n\t\t\t\ttext: true},\n\t\t\t\n\t\t\tCommplite : function (progressEvent) { \n" +
"\t\t\t\tvar response =  JSON.parse(progressEvent.currentTarget.response);\n\t\t\t\tif(response && response.result) {\n" +
"\t\t\t\t\tReloadGrid2(\'");

                         Write(containerSettings.CurrentPageIndexID);

WriteLiteral("\', ");

                                                      Write(containerSettings.ModelInJSID);

WriteLiteral(", \'");

                                                                              Write(containerSettings.ObjectListID);

WriteLiteral("\', \'");

                                                                                                            Write(containerSettings.NavigationID);

WriteLiteral("\');\n\t\t\t\t} else {\n\t\t\t\t\tShowException(\'");

                      Write(JalmeZo.Web.MailControls.Views.Resource.Error);

WriteLiteral("', response.errorMessage, response.exception);\n\t\t\t\t}\n\t\t\t}\n\t\t});\n\t});" +
"\n\n\tfunction RowClickFunction(currentOID){\n\t\tif(currentOID.length == 0)\r\n\t\t\tret" +
"urn;\r\n\r\n\t\tvar currentUrl = getBaseURL() + \"Attachment/GetAttachmentData?attachmentOID" +
"=\" + currentOID;\r\n\r\n\t\t$.ajax(\r\n\t\t\t\t{\r\n\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\turl: \'");

                Write(Url.Action("GetImageToInsert", "MailControls"));

WriteLiteral("\',\r\n\t\t\t\t\tdata: { \"objectOID\": currentOID, \"url\": currentUrl},\r\n\t\t\t\t\tdataType: \'json\',\r\n" +
"\t\t\t\t\tsuccess: function (data) {\r\n" +
"\t\t\t\t\t\ttinyMCE.activeEditor.selection.select(tinyMCE.activeEditor.dom.get(currentOID));\r\n" +
"\t\t\t\t\t\ttinyMCE.execCommand(\'mceReplaceContent\',false,data);\r\n\t\t\t\t\t},\r\n" +
"\t\t\t\t\terror: function (req, status, error) {\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\t\t\r\n\t\t\t}\n</script>\r\n\r\n<div>\r\n\t<div");

WriteLiteral(" class=\"toolbar-top\"");

WriteLiteral(">\r\n\t\t<input");

WriteLiteral(" id=\"");

           Write(filesID);

WriteLiteral("\"");

WriteLiteral(" multiple=\"\"");

WriteLiteral(" name=\"Files\"");

WriteLiteral(" class=\"attachmentListInput\"");

WriteLiteral(" type=\"file\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" />\r\n\t\t<button");

WriteLiteral(" id=\"");

          Write(buttonAddID);

WriteLiteral("\"");

WriteLiteral(" class=\"btn btn-default btn-sm\"");

WriteLiteral(" title=\"");

                                 Write(JalmeZo.Web.MailControls.Views.Resource.AddButton);

WriteLiteral("\"");

WriteLiteral(">\n\t\t\t<img");

WriteLiteral(" src=\"");

              Write(Url.Content("~/Content/Temp/JalmeZo.Web.Attachment.Content.Images.addAttachment.png"));

WriteLiteral("\"");

WriteLiteral(" alt=\"");

                                                                                            Write(JalmeZo.Web.MailControls.Views.Resource.AddButton);

WriteLiteral("\"");

WriteLiteral(" />\n\t\t</button>\r\n\t\t<button");

WriteLiteral(" id=\"");

          Write(buttonDeleteID);

WriteLiteral("\"");

WriteLiteral(" class=\"btn btn-default btn-sm\"");

WriteLiteral(" title=\"");

                                    Write(JalmeZo.Web.MailControls.Views.Resource.RemoveButton);

WriteLiteral("\"");

WriteLiteral(">\n\t\t\t<img");

WriteLiteral(" src=\"");

              Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.delete.png"));

WriteLiteral("\"");

WriteLiteral(" alt=\"");

                                                                                           Write(JalmeZo.Web.MailControls.Views.Resource.RemoveButton);

WriteLiteral("\"");

WriteLiteral(" />\n\t\t</button>\r\n\t</div>\r\n\r\n");

            Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", containerSettings);

WriteLiteral("\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t$(\"#");

           Write(buttonAddID);

WriteLiteral("\").tooltip({ placement: \'right\' });\r\n\t$(\"#");

           Write(buttonDeleteID);

WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

                                                Write(buttonDeleteID);

WriteLiteral("\' });\r\n</script>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
