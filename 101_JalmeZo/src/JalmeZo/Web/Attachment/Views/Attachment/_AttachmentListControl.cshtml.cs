namespace JalmeZo.Web.Attachment.Views.Attachment
{
    using DS;
    using JalmeZo.Web.Extenders;

    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Attachment/_AttachmentListControl.cshtml")]
    public class _Page_Views_Attachment__AttachmentListControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
public _Page_Views_Attachment__AttachmentListControl_cshtml()
{
}
protected System.Web.HttpApplication ApplicationInstance
{
    get
    {
        return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
    }
}
public override void Execute()
{



WriteLiteral("\n");




  
    string listElementId = Model.ObjectOID + "-attachmentList";
    bool isCurrentUserGuestAndAttachmentsGetsMore = (ViewBag.IsCurrentUserGuest is bool && (bool)ViewBag.IsCurrentUserGuest) || Model.EditMode == JalmeZo.Web.Models.EditMode.ViewOnly;
    string newAttachmentInputId = Model.ObjectOID + "-hiddenAttachReplaceID";

  
WriteLiteral("<div id=\"");


           Write(listElementId);


WriteLiteral("\" class=\"attachmentList\"></div>\n<div>\n\t<input id=\"");


             Write(newAttachmentInputId);


WriteLiteral("\" name=\"replaceMyFile\" class=\"attachmentListInput newInput\" type=\"file\" value=\"\" " +
"/>\n</div>\n\n<script type=\"text/javascript\">\r\n\r\n\tvar reloadAttchmentsL" +
"istStop = false;\r\n\r\n\t$(function () {\r\n\t\treloadAttachmentsList();\r\n\r\n" +
"\t\tvar $attachmentListDiv = $('#");


                            Write(listElementId);


WriteLiteral("');\r\n\t\t$attachmentListDiv.on('show.bs.dropdown', '.attachment-group-b" +
"uttons', function () {\r\n\t\t\treloadAttchmentsListStop = true;\r\n\t\t});\r\n" +
"\r\n\t\t$attachmentListDiv.on('hidden.bs.dropdown', '.attachment-group-buttons', functi" +
"on () {\r\n\t\t\treloadAttchmentsListStop = false;\r\n\t\t}); \r\n\t});\r\n\r\n" +
"\tfunction reloadAttachmentsList() {\r\n\r\n\t\tif (reloadAttchmentsListStop)\r\n" +
"\t\t\treturn;\r\n\r\n\t\t$.ajax({\r\n\t\t\ttype: \"POST\",\r\n\t\t\turl: '");


              Write(Url.Action("AttachmentList", "Attachment"));


WriteLiteral("',\r\n\t\t\tdata: { \"objectOID\": \"");


                       Write(Model.ObjectOID);


WriteLiteral("\" },\r\n\t\t\tsuccess: function (attachmentListString) {\r\n\r\n\t\t\t\tif" +
" (reloadAttchmentsListStop)\r\n\t\t\t\t\treturn;\r\n\r\n\t\t\t\tvar atta" +
"chmentsListElemets = \"\";\r\n\t\t\t\tvar $attachmentListDiv = $('#");


                                     Write(listElementId);


WriteLiteral("');\r\n\t\t\t\t$attachmentListDiv.empty();\r\n\t\t\t\tvar attachment" +
"List = $.parseJSON(attachmentListString);\r\n\t\t\t\tif (attachmentList && atta" +
"chmentList.length > 0) {\r\n\t\t\t\t\tfor (var index in attachmentList) {\r\n" +
"\t\t\t\t\t\tattachmentsListElemets += createAttachmentListItem(attachmentList[" +
"index], ");


  Write(isCurrentUserGuestAndAttachmentsGetsMore.ToJSBoolean());


WriteLiteral(");\r\n\t\t\t\t\t}\r\n\t\t\t\t}\r\n\r\n\t\t\t\t$attachmentLi" +
"stDiv.append(attachmentsListElemets);\r\n\t\t\t\tsubscribeAttachmentsFunctions(" +
"$attachmentListDiv, '");


                                                Write(Model.ObjectOID);


WriteLiteral("', '");


                                                                   Write(newAttachmentInputId);


WriteLiteral("', '");


                                                                                             Write(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Attributes.AttachedFiles.Tag.ToStringRepresentation());


WriteLiteral("', ('");


                                                                                                                                                                                                                                       Write(Model.IsNew);


WriteLiteral("').toLowerCase() == 'true');\r\n\r\n" +
"\t\t\t\tattchmentReadOnlyStateInternal('', '");


                                             Write(Model.ObjectOID);


WriteLiteral("');\r\n\r\n\t\t\t\tdisableAttachmentCheckBoxes('', '");


                                          Write(Model.ObjectOID);


WriteLiteral("', ");


                                                    Write(isCurrentUserGuestAndAttachmentsGetsMore.ToJSBoolean());


WriteLiteral(");\r\n\t\t\t}\r\n\t\t});\r\n\t}\r\n\r\n</script>");


}
    }
}
#pragma warning restore 1591
