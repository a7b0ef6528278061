namespace ASP
{
    using System;
    using DS;
    using JalmeZo.Web.Extenders;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Buttons/_SignMessageButton.cshtml")]
    public class _Views_Buttons__SignMessageButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_Buttons__SignMessageButton_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 1 "..\..\Views\Buttons\_SignMessageButton.cshtml"
  
    if(Model.EditMode == JalmeZo.Web.Models.EditMode.ViewOnly)
    {
            return;
    }
    var PrefixInternal = Model.Prefix;
    var signatureControlID = Model.Prefix + "-buttonSignature";
    var signaturesObject = Model.GetPartialPropertyValue(JalmeZo.Web.MailControls.Models.Buttons.SignMessageActionFormInfo.FormUniqueName, "Signatures") as System.Collections.Generic.Dictionary<string, string>;
    var firstSignature = Model.GetPartialPropertyStringValue(JalmeZo.Web.MailControls.Models.Buttons.SignMessageActionFormInfo.FormUniqueName, "FirstSignatureOID");
    var showDocumentInNewWindow = (ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings).ShowDocumentInNewWindow;

#line default
#line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"btn-group\"");

WriteAttribute("title", Tuple.Create(" title=\"", 1029), Tuple.Create("\"", 1089)
            
            #line 24 "..\..\Views\Buttons\_SignMessageButton.cshtml"
       , Tuple.Create(Tuple.Create("", 1037), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.MailControls.Views.Resource.SignMessage
            
            #line default
            #line hidden
, 1037), false)
);

WriteLiteral(">\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 1100), Tuple.Create("\"", 1121)
            
            #line 25 "..\..\Views\Buttons\_SignMessageButton.cshtml"
  , Tuple.Create(Tuple.Create("", 1105), Tuple.Create<System.Object, System.Int32>(signatureControlID
            
            #line default
            #line hidden
, 1105), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1155), Tuple.Create("\"", 1250)
            
            #line 26 "..\..\Views\Buttons\_SignMessageButton.cshtml"
       , Tuple.Create(Tuple.Create("", 1161), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.MailControls.Content.images.signature.png")
            
            #line default
            #line hidden
, 1161), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1251), Tuple.Create("\"", 1309)
            
            #line 26 "..\..\Views\Buttons\_SignMessageButton.cshtml"
                                                                                                                  , Tuple.Create(Tuple.Create("", 1257), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.MailControls.Views.Resource.SignMessage
            
            #line default
            #line hidden
, 1257), false)
);

WriteLiteral(" />&nbsp;\r\n");

WriteLiteral("\t\t");

            
            #line 28 "..\..\Views\Buttons\_SignMessageButton.cshtml"
   Write(JalmeZo.Web.MailControls.Views.Resource.SignMessage);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t</button>\n\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default dropdown-toggle\"");

WriteLiteral(" data-toggle=\"dropdown\"");

WriteLiteral(">\r\n\t\t<span");

WriteLiteral(" class=\"caret\"");

WriteLiteral("></span>\r\n\t</button>\r\n\t<ul");

WriteLiteral(" id=\"signatures\"");

WriteLiteral(" class=\"dropdown-menu\"");

WriteLiteral(" role=\"menu\"");

WriteLiteral(">\r\n");

            
            #line 34 "..\..\Views\Buttons\_SignMessageButton.cshtml"
         if(signaturesObject != null)
        {
            foreach(var signatureObject in signaturesObject)
            {

#line default
#line hidden
WriteLiteral("\t\t\t<li");

WriteLiteral(" class=\"signatureItem\"");

WriteLiteral(" data-oid=\"");

            
            #line 37 "..\..\Views\Buttons\_SignMessageButton.cshtml"
                                                     Write(signatureObject.Value);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 37 "..\..\Views\Buttons\_SignMessageButton.cshtml"
                                                                                               Write(signatureObject.Key);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

            
            #line 38 "..\..\Views\Buttons\_SignMessageButton.cshtml"
            }

#line default
#line hidden
WriteLiteral("\t\t<li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n");

            
            #line 40 "..\..\Views\Buttons\_SignMessageButton.cshtml"
        }

#line default
#line hidden
WriteLiteral("\t<li");

WriteLiteral(" id=\"signaturesDialog\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 41 "..\..\Views\Buttons\_SignMessageButton.cshtml"
                                                      Write(JalmeZo.Web.MailControls.Views.Resource.Signatures);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n\r\n\t</ul>\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(function () {\r\n\t\t$(\"#signatures li.signatureItem\").click(function(event) {\r\n" +
"\t\t\tevent.preventDefault();\r\n\t\t\tvar dataOID = $(this).data(\"oid\");\r\n\t\t\tif (dataOID == \'\'){\r\n" +
"\t\t\t\treturn;\r\n\t\t\t}\r\n\t\t\tappendSignature(dataOID);\r\n\t\t});\r\n\r\n" +
"\t\t$(\"#signaturesDialog\").click(function(event) {\r\n\t\t\tevent.preventDefault();\r\n" +
"\t\t\topenSignatureContainer();\r\n\t\t});\r\n\r\n\t\t$(\"#");

            
            #line 59 "..\..\Views\Buttons\_SignMessageButton.cshtml"
          Write(signatureControlID);

            
            #line default
            #line hidden
WriteLiteral("\").parent().tooltip({ placement: \'bottom\', container: \'#");

            
            #line 59 "..\..\Views\Buttons\_SignMessageButton.cshtml"
                                                                                                         Write(signatureControlID);

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 60 "..\..\Views\Buttons\_SignMessageButton.cshtml"
         Write(signatureControlID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function(event){\r\n\t\t\tevent.preventDefault();\r\n\t\t\tappendSi" +
"gnature(\'");

            
            #line 62 "..\..\Views\Buttons\_SignMessageButton.cshtml"
                         Write(firstSignature);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t});\r\n\t});\r\n\r\n\tfunction openSignatureContainer(){\r\n");

            
            #line 67 "..\..\Views\Buttons\_SignMessageButton.cshtml"
   var selectSignatureResource = JalmeZo.Web.MailControls.Views.Resource.SelectSignature;
    var myUserPrivateRootOID = base.Model.JalmeZoSession.UserPrivateRootOID;

#line default
#line hidden
WriteLiteral("\r\n\r\n\t\tshowSettingsDialog(\'");

            
            #line 70 "..\..\Views\Buttons\_SignMessageButton.cshtml"
                     Write(selectSignatureResource);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 70 "..\..\Views\Buttons\_SignMessageButton.cshtml"
                                                         Write(myUserPrivateRootOID.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 70 "..\..\Views\Buttons\_SignMessageButton.cshtml"
                                                                                                                                       Write(PrefixInternal);

            
            #line default
            #line hidden
WriteLiteral("\' +  \'-SignatureListDialog\', function (selectedObjectOID){\r\n" +
"\t\t\tif(selectedObjectOID && selectedObjectOID.length == 1)\r\n" +
"\t\t\t\tappendSignature(selectedObjectOID[0]);\r\n\t\t});\r\n\t}\r\n\r\n" +
"\tfunction insertAtCaret(areaId,text) {\r\n\t\tvar txtarea = document.getElementById(areaId);\r\n" +
"\t\tvar scrollPos = txtarea.scrollTop;\r\n\t\tvar strPos = 0;\r\n" +
"\t\tvar br = ((txtarea.selectionStart || txtarea.selectionStart == \'0\') ? \r\n" +
"\t\t\t\"ff\" : (document.selection ? \"ie\" : false ) );\r\n" +
"\t\tif (br == \"ie\") { \r\n\t\t\ttxtarea.focus();\r\n\t\t\tvar range = document.selection.createRange();\r\n" +
"\t\t\trange.moveStart (\'character\', -txtarea.value.length);\r\n\t\t\tstrPos = range.text.length;\r\n\t\t}\r\n" +
"\t\telse if (br == \"ff\") strPos = txtarea.selectionStart;\r\n\r\n" +
"\t\tvar front = (txtarea.value).substring(0,strPos);  \r\n" +
"\t\tvar back = (txtarea.value).substring(strPos,txtarea.value.length); \r\n" +
"\t\ttxtarea.value=front+text+back;\r\n\t\tstrPos = strPos + text.length;\r\n" +
"\t\tif (br == \"ie\") { \r\n\t\t\ttxtarea.focus();\r\n\t\t\tvar range = document.selection.createRange();\r\n" +
"\t\t\trange.moveStart (\'character\', -txtarea.value.length);\r\n" +
"\t\t\trange.moveStart (\'character\', strPos);\r\n\t\t\trange.moveEnd (\'character\', 0);\r\n" +
"\t\t\trange.select();\r\n\t\t}\r\n" +
"\t\telse if (br == \"ff\") {\r\n\t\t\ttxtarea.selectionStart = strPos;\r\n" +
"\t\t\ttxtarea.selectionEnd = strPos;\r\n\t\t\ttxtarea.focus();\r\n\t\t}\r\n" +
"\t\ttxtarea.scrollTop = scrollPos;\r\n\t}\r\n\r\n" +
"\tfunction appendSignature(signatureOID)\r\n\t{\r\n\t\tif(signatureOID.length == 0)\r\n\t\t\treturn;\r\n\r\n" +
"\t\t$.ajax(\r\n\t\t\t\t{\r\n\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\turl: \'");

            
            #line 122 "..\..\Views\Buttons\_SignMessageButton.cshtml"
                     Write(Url.Action("GetSignaturesSource", "MailControls"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\tdata: { \"objectOID\": \'");

            
            #line 123 "..\..\Views\Buttons\_SignMessageButton.cshtml"
                                    Write(((JalmeZo.Web.Models.ObjectModel)Model).ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \"signatureOID\": signatureOID },\r\n\t\t\t\t\tdataType: \'json\',\r\n" +
"\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\t\r\n" +
"\t\t\t\t\t\tvar id = \'signatureDivId\'+\'");

            
            #line 127 "..\..\Views\Buttons\_SignMessageButton.cshtml"
                                               Write(((JalmeZo.Web.Models.ObjectModel)Model).ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\';\r\n\r\n\t\t\t\t\t\tvar valPlainText = $(\'#IsPlainText\').val();\r\n" +
"\t\t\t\t\t\tif (valPlainText === \'true\' || valPlainText === \'True\') {\r\n" +
"\t\t\t\t\t\t\tvar contentFieldID=\'PartialProperties_JalmeZo_Web_MailControls_Models_MailBodyViewerPartialDocumentCardInfo__Content_\';\r\n" +
"\t\t\t\t\t\t\tvar $contentField = $(\'#\'+ contentFieldID);\r\n" +
"\t\t\t\t\t\t\tvar text = $contentField.text();\r\n" +
"\t\t\t\t\t\t\tif (text.indexOf(id) >= 0)\r\n\t\t\t\t\t\t\t{\r\n" +
"\t\t\t\t\t\t\t\tvar $text = $(\'<div />\').append(text);\r\n" +
"\t\t\t\t\t\t\t\t$text.find(\'#\' + id).replaceWith($(data).text());\r\n" +
"\t\t\t\t\t\t\t\t$contentField.val($text.html());\r\n" +
"\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\telse\r\n\t\t\t\t\t\t\t{\r\n" +
"\t\t\t\t\t\t\t\tinsertAtCaret(contentFieldID, $(data).text());\r\n" +
"\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t\telse\r\n\t\t\t\t\t\t{\r\n" +
"\t\t\t\t\t\t\tvar content = tinyMCE.activeEditor.getContent();\r\n" +
"\t\t\t\t\t\t\tif (content.indexOf(id) >= 0)\r\n\t\t\t\t\t\t\t{\r\n" +
"\t\t\t\t\t\t\t\tvar $content = $(\'<div />\').append(content);\r\n" +
"\t\t\t\t\t\t\t\t$content.find(\'#\' + id).replaceWith($(data));\r\n" +
"\t\t\t\t\t\t\t\ttinyMCE.activeEditor.setContent($content.html());\r\n" +
"\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\telse\r\n\t\t\t\t\t\t\t{\r\n" +
"\t\t\t\t\t\t\t\ttinyMCE.activeEditor.selection.select(tinyMCE.activeEditor.dom.get(id));\r\n" +
"\t\t\t\t\t\t\t\ttinyMCE.execCommand(\'mceReplaceContent\',false,\'<br />\' + data + \'<br />\');\r\n" +
"\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t},\r\n" +
"\t\t\t\t\terror: function (req, status, error) {\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\t\t\r\n\t}\r\n\r\n" +
"\tfunction showSettingsDialog(title, objectOID, prefixID, callBackFunction) {\r\n" +
"\tvar containerID = prefixID + \'container\';\r\n" +
"\tvar dialogView = \"<div style=\'height:100%; width:100%;\'>\";\r\n" +
"\tdialogView += \"<div id=\'\" + containerID + \"\' class=\'ObjectFormsContainer\' data-onlyNewTab=\'true\'>\";\r\n" +
"\tdialogView += \"</div>\";\r\n\tdialogView += \"</div>\";\r\n\r\n" +
"\tvar $win = dialogTemplate(title, dialogView);\r\n\r\n" +
"\t$.post(getBaseURL() + \'MailControls/OpenSignaturesSettings\', { objectOIDText: objectOID }, function (data) {\r\n" +
"\t\treplaceData($win.find(\'#\' + containerID), data, ");

            
            #line 176 "..\..\Views\Buttons\_SignMessageButton.cshtml"
                                          Write(showDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(");\r\n\t\t\r\n\t\t$win.find(\'.InplaceFormCollectionInternalContainer\').css(\'font-size\', \'\');\r\n" +
"\t});\r\n\r\n" +
"\tif (callBackFunction && typeof (callBackFunction) === \'function\') {\r\n\r\n" +
"\t\t$win.dialog({\r\n" +
"\t\t\twidth: Math.floor($(window).width() * .70),\r\n" +
"\t\t\theight: Math.floor($(window).height() * .65),\r\n" +
"\t\t\tmodal: true,\r\n" +
"\t\t\tcreate: function () {\r\n" +
"\t\t\t\tvar $dialog = $(this).closest(\'.ui-dialog\');\r\n" +
"\t\t\t\tshowReloader2($dialog.find(\'#\' + containerID), ");

            
            #line 187 "..\..\Views\Buttons\_SignMessageButton.cshtml"
                                                          Write(showDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(");\r\n\t\t\t\tfixModalDialog($(this), \'\', title);\r\n\t\t\t},\r\n\t\t\tbuttons: [\r\n" +
"\t\t\t\t\t\t{\t\'class\': \'btn btn-primary\',\r\n" +
"\t\t\t\t\t\t\t\'id\': \'selectButtonChoose\',\r\n" +
"\t\t\t\t\t\t\t\'text\': \'OK\',\r\n" +
"\t\t\t\t\t\t\t\'data-dismiss\': \'modal\',\r\n" +
"\t\t\t\t\t\t\t\'click\': function () {\tvar $this = $(this);\r\n" +
"\t\t\t\t\t\t\t\t\t\t\t\t\tvar $container = $(\'#\' + containerID);\r\n\r\n" +
"\t\t\t\t\t\t\t\t\t\t\t\t\tvar selectesoids = $container.find(\'.SelectesOIDsInfo:first\').data(\"selectesoids\");\r\n\r\n" +
"\t\t\t\t\t\t\t\t\t\t\t\t\tcallBackFunction(window[selectesoids]);\r\n\r\n" +
"\t\t\t\t\t\t\t\t\t\t\t\t\t$this.dialog(\'close\'); }\r\n" +
"\t\t\t\t\t\t\t},\r\n" +
"\t\t\t\t\t\t{\t\'class\': \'btn btn-default\',\r\n" +
"\t\t\t\t\t\t\t\'text\': localizationText.Cancel,\r\n" +
"\t\t\t\t\t\t\t\'data-dismiss\': \'modal\',\r\n" +
"\t\t\t\t\t\t\t\'click\': function () { $(this).dialog(\"close\"); }\r\n" +
"\t\t\t\t\t\t}\r\n" +
"\t\t\t\t\t],\r\n" +
"\t\t\tclose: function () {\r\n" +
"\t\t\t\t$win.remove();\r\n" +
"\t\t\t}\r\n" +
"\t\t});\r\n\r\n" +
"\t} else {\r\n" +
"\t\t$win.dialog({\r\n" +
"\t\t\twidth: is_mobile_device() ? Math.floor($(window).width()) : Math.floor($(window).width() * .70),\r\n" +
"\t\t\theight: Math.floor($(window).height() * .65),\r\n" +
"\t\t\tmodal: true,\r\n" +
"\t\t\tcreate: function () {\r\n" +
"\t\t\t\tvar $dialog = $(this).closest(\'.ui-dialog\');\r\n" +
"\t\t\t\tshowReloader2($dialog.find(\'#\' + containerID), ");

            
            #line 224 "..\..\Views\Buttons\_SignMessageButton.cshtml"
                                                          Write(showDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(");\r\n" +
"\t\t\t\tfixModalDialog($(this), \'\', title);\r\n" +
"\t\t\t},\r\n" +
"\t\t\tclose: function () {\r\n" +
"\t\t\t\t$win.remove();\r\n" +
"\t\t\t}\r\n" +
"\t\t});\r\n" +
"\t}\r\n" +
"}\r\n\r\n" +
"</script>");
        }
    }
}
#pragma warning restore 1591
