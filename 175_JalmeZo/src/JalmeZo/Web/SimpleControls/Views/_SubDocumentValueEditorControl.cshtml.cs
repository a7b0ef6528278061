namespace JalmeZo.Web.SimpleControls.Views
{
	using System.Linq;
	using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.Mvc.Html;

	using DS;

	using JalmeZo.Web.Helpers;
	using JalmeZo.Web.SimpleControls.Model;

	using global::Dravodor.JalmeZo.ApplicationServer.Converters;
	using global::Dravodor.JalmeZo.ObjectModel.Data;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/_SubDocumentValueEditorControl.cshtml")]
	public class _Page_Views__SubDocumentValueEditorControl_cshtml : System.Web.Mvc.WebViewPage<ObjectReferenceEditControlSettings>
	{
		public _Page_Views__SubDocumentValueEditorControl_cshtml()
		{
		}
		protected System.Web.HttpApplication ApplicationInstance
		{
			get
			{
				return this.Context.ApplicationInstance;
			}
		}
		public override void Execute()
		{
WriteLiteral("\n");


			var session = Session["JalmeZoSession"] as IJalmeZoSession;

			if (null == session)
			{
				return;
			}

			var value = string.Empty;
			var displayValue = string.Empty;

			var oid = WebTypeConverter.ToOID(Model.Property);

			if (oid.HasValue && false == oid.Value.IsEmptyOrUnspecified())
			{
				var oidValue = oid.Value;
				displayValue = session.GetObjectsDisplayNames(new DS.OID[] { oidValue })[0];
				value = oidValue.ToStringRepresentation();
			}

			DS.OID categoryOID = global::Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			if (null != Model.AttributeDescription)
			{
				categoryOID = Model.AttributeDescription.ContainedCategoryOID;
			}


			var modifyButtonID = Model.EditorControlID + "_modifyButtonID";
			var hiddenControlID = Model.EditorControlID + "_hiddden";

WriteLiteral("\t<div class=\"SubDocumentValueEditorControl\">\n");


WriteLiteral("\t\t<span>\r\n\t\t\t");


           Write(Html.TextBox("none", displayValue, new { style = "width: 100%; resize:none;", id = @Model.EditorControlID, @class = "form-control input-sm JalmeZoSubDocument", @readonly = "readonly" }));

WriteLiteral("\n\t\t</span>\n\t\t<button id=\"");


              Write(modifyButtonID);

WriteLiteral("\" class=\"btn btn-default modifyButton\" type=\"button\">\r\n\t\t\t<img src=\"");


             Write(Url.Content("~/Content/Temp/JalmeZo.Web.SimpleControls.Content.Images.createDocument.png"));

WriteLiteral("\" alt=\"");


                                                                                                     Write(Resource.Select);

WriteLiteral("\" />\r\n\t\t</button>\n");


WriteLiteral("\t\t<input type=\"hidden\" id =\"");


                     Write(hiddenControlID);

WriteLiteral("\" name=\"");


                                      Write(Model.PropertyName);

WriteLiteral("\" value=\"");


                                                                     Write(value);

WriteLiteral("\" />\n\t</div>\n");


WriteLiteral("\t<script type=\"text/javascript\">\r\n\r\n\t\t$.subDocumentValueEditorManager(\n\t\t\t{\n" +
"\t\t\t\teditorControlID : \'");


                                 Write(Model.EditorControlID);

WriteLiteral("\',\r\n\t\t\t\tmodifyButtonID: \'");


                            Write(modifyButtonID);

WriteLiteral("\',\r\n\t\t\t\thiddenControlID: \'");


                             Write(hiddenControlID);

WriteLiteral("\',\r\n\t\t\t\tcreateDocumentImageUrl: \'");


                                  Write(Url.Content("~/Content/Temp/JalmeZo.Web.SimpleControls.Content.Images.createDocument.png"));

WriteLiteral("\',\r\n\t\t\t\tcreateDocumentDisabledImageUrl: \'");


                                          Write(Url.Content("~/Content/Temp/JalmeZo.Web.SimpleControls.Content.Images.createDocumentDisabled.png"));

WriteLiteral("\',\r\n\t\t\t\topenDocumentImageUrl: \'");


                                  Write(Url.Content("~/Content/Temp/JalmeZo.Web.SimpleControls.Content.Images.openDocument.png"));

WriteLiteral("\',\r\n\t\t\t\tdeleteDocumentImageUrl: \'");


                                   Write(Url.Content("~/Content/Temp/JalmeZo.Web.SimpleControls.Content.Images.deleteDocument.png"));

WriteLiteral("\',\r\n\t\t\t\tdocumentOID: \'");


                         Write(Model.ObjectOID);

WriteLiteral("\',\r\n\t\t\t\ttag: \'");


                     Write(Model.Tag.ToStringRepresentation());

WriteLiteral("\',\r\n\t\t\t\tcategoryOID: \'");


                          Write(categoryOID.ToStringRepresentation());

WriteLiteral("\'\n\t\t\t}\r\n\t\t);\r\n\r\n\t</script>\n");


		}
	}
}
