namespace JalmeZo.Web.MailControls.Views.Buttons
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Script.Serialization;
    using System.Web.WebPages;
    
    using DS;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessClasses;
    using Dravodor.JalmeZo.ObjectModel.Data.RepositoryClasses;
    using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
    using Dravodor.JalmeZo.Web.Interfaces;
    
    using JalmeZo.Web.SimpleControls.Interfaces;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.MailControls.Models;
    using JalmeZo.Web.MailControls.Models.Buttons;
    using JalmeZo.Web.Models;

    
    [PageVirtualPath("~/Views/Buttons/_SignMessageButton.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    public class _Page_Views_Buttons__SignMessageButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_Buttons__SignMessageButton_cshtml()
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


		WriteLiteral("\r\n");


if(Model.EditMode == EditMode.ReadOnly) { return;}











		
		#line 26 "..\..\Views\Buttons\_SignMessageButton.cshtml"
  
    string prefix = Model.Prefix;
    string signButtonID = prefix + "-buttonSignature";

    var signaturesDict = Model.GetPartialPropertyValue(SignMessageActionFormInfo.FormUniqueName, "Signatures") as Dictionary<string, string>;
	
	string firstSignatureOID = Model.GetPartialPropertyStringValue(SignMessageActionFormInfo.FormUniqueName, "FirstSignatureOID");

	var webClientSetting = ViewBag.WebClientSettings as WebClientSettings;
	var showinnewwindow = webClientSetting.ShowDocumentInNewWindow;
  
		
        WriteLiteral("\r\n<div class=\"btn-group\" title=\"");


             Write(Resource.SignMessage);

        
        #line default
        #line hidden
WriteLiteral("\">\n\t<button id=\"");


           Write(signButtonID);

        
        #line default
        #line hidden
WriteLiteral("\" class=\"btn btn-default\">\r\n\t\t<img src=\"");


               Write(Url.Content("~/Content/Temp/JalmeZo.Web.MailControls.Content.images.signature.png"));

        
        #line default
        #line hidden
WriteLiteral("\" alt=\"");


                                                                                                 Write(Resource.SignMessage);

        
        #line default
        #line hidden
WriteLiteral("\" />&nbsp;\r\n\t\t");


               Write(Resource.SignMessage);

        
        #line default
        #line hidden
WriteLiteral("\r\n\t</button>\n\t<button type=\"button\" class=\"btn btn-default dropdown-toggle\" data-toggle=\"dropdown\">\r\n\t\t<span class=\"caret\"></span>\r\n\t</button>\r\n\t<ul id=\"signatures\" class=\"dropdown-menu\" role=\"menu\">\r\n");


	    if (signaturesDict != null) {
            foreach (var curSignatures in signaturesDict)
		    {

        
        #line default
        #line hidden
WriteLiteral("\t\t\t<li class=\"signatureItem\" data-oid=\"");


                                               Write(curSignatures.Value);

        
        #line default
        #line hidden
WriteLiteral("\"><a href=\"#\">");


                                                                         Write(curSignatures.Key);

        
        #line default
        #line hidden
WriteLiteral("</a></li>\r\n");


            }
            
        #line default
        #line hidden
WriteLiteral("\t\t<li class=\"divider\"></li>\r\n");


	    }
	
        
        #line default
        #line hidden
WriteLiteral("\t<li id=\"signaturesDialog\"><a href=\"#\">");


                                                  Write(Resource.Signatures);

        
        #line default
        #line hidden
WriteLiteral("</a></li>\r\n\r\n\t</ul>\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\t$(function () {\r\n\t\t$(\"#signatures li.signatureItem\").click(function(event) {\r\n\t\t\tevent.preventDefault();\r\n\t\t\tvar dataOID = $(this).data(\"oid\");\r\n\t\t\tif (dataOID == \'\'){\r\n\t\t\t\treturn;\r\n\t\t\t}\r\n\t\t\tappendSignature(dataOID);\r\n\t\t});\r\n\r\n\t\t$(\"#signaturesDialog\").click(function(event) {\r\n\t\t\tevent.preventDefault();\r\n\t\t\topenSignatureContainer();\r\n\t\t});\r\n\r\n\t\t$(\"#");


           Write(signButtonID);

        
        #line default
        #line hidden
WriteLiteral("\").parent().tooltip({ placement: \'bottom\', container: \'#");


                                                                             Write(signButtonID);

        
        #line default
        #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");


       Write(signButtonID);

        
        #line default
        #line hidden
WriteLiteral("\").click(function(event){\r\n\t\t\tevent.preventDefault();\r\n\t\t\tappendSignature(\'");


                        Write(firstSignatureOID);

        
        #line default
        #line hidden
WriteLiteral("\');\r\n\t\t});\r\n\t});\r\n\r\n\tfunction openSignatureContainer(){\r\n");

		
        
        #line default
        #line hidden

		    var selectSignature = Resource.SelectSignature;
		    var visualizeObjectOID = Model.JalmeZoSession.UserPrivateRootOID; 
        
        #line default
        #line hidden
WriteLiteral("\r\n\t\tshowSettingsDialog(\'");


                   Write(selectSignature);

        
        #line default
        #line hidden
WriteLiteral("\', \'");


                                     Write(visualizeObjectOID.ToStringRepresentation());

        
        #line default
        #line hidden
WriteLiteral("\', \'");


                                                                                    Write(prefix);

        
        #line default
        #line hidden
WriteLiteral("\' +  \'-SignatureListDialog\', function (selectedObjectOID){\r\n\t\t\tif(selectedObjectOID && selectedObjectOID.length == 1)\r\n\t\t\t\tappendSignature(selectedObjectOID[0]);\r\n\t\t});\r\n\t}\r\n\r\n\tfunction appendSignature(signatureOID)\r\n\t{\r\n\t\tif(signatureOID.length == 0)\r\n\t\t\treturn;\r\n\r\n\t\t$.ajax(\r\n\t\t\t\t{\r\n\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\turl: \'");


                          Write(Url.Action("GetSignaturesSource", "MailControls"));

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\t\t\tdata: { \"objectOID\": signatureOID },\r\n\t\t\t\t\tdataType: \'json\',\r\n\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\t//tinyMCE.activeEditor.dom.remove(\'signatureDivId\', false);\r\n\t\t\t\t\t\ttinyMCE.activeEditor.selection.select(tinyMCE.activeEditor.dom.get(\'signatureDivId\'));\r\n\t\t\t\t\t\ttinyMCE.execCommand(\'mceReplaceContent\',false,data);\r\n\t\t\t\t\t},\r\n\t\t\t\t\terror: function (req, status, error) {\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\t\t\r\n\t}\r\n\r\n\tfunction showSettingsDialog(title, objectOID, prefixID, callBackFunction) {\r\n\tvar containerID = prefixID + \'container\';\r\n\tvar dialogView = \"<div style=\'height:100%; width:100%;\'>\";\r\n\tdialogView += \"<div id=\'\" + containerID + \"\' class=\'ObjectFormsContainer\' data-onlyNewTab=\'true\'>\";\r\n\tdialogView += \"</div>\";\r\n\tdialogView += \"</div>\";\r\n\r\n\tvar $win = dialogTemplate(title, dialogView);\r\n\r\n\t$.get(getBaseURL() + \'MailControls/OpenSignaturesSettings\', { objectOIDText: objectOID }, function (data) {\r\n\t\treplaceData($win.find(\'#\' + containerID), data, ");


                            Write(showinnewwindow.ToString().ToLower());

        
        #line default
        #line hidden
WriteLiteral(");\r\n\t\t\r\n\t\t$win.find(\'.InplaceFormCollectionInternalContainer\').css(\'font-size\', \'\');\r\n\t});\r\n\r\n\tif (callBackFunction && typeof (callBackFunction) === \'function\') {\r\n\r\n\t\t$win.dialog({\r\n\t\t\twidth: Math.floor($(window).width() * .70),\r\n\t\t\theight: Math.floor($(window).height() * .65),\r\n\t\t\tmodal: true,\r\n\t\t\tcreate: function () {\r\n\t\t\t\tvar $dialog = $(this).closest(\'.ui-dialog\');\r\n\t\t\t\tshowReloader2($dialog.find(\'#\' + containerID), ");


                                                      Write(showinnewwindow.ToString().ToLower());

        
        #line default
        #line hidden
WriteLiteral(");\r\n\t\t\t\tfixModalDialog($(this), \'\', title);\r\n\t\t\t},\r\n\t\t\tbuttons: [\r\n\t\t\t\t\t\t{\tclass: \'btn btn-primary\',\r\n\t\t\t\t\t\t\tid: \'selectButtonChoose\',\r\n\t\t\t\t\t\t\ttext: \'OK\',\r\n\t\t\t\t\t\t\t\'data-dismiss\': \'modal\',\r\n\t\t\t\t\t\t\tclick: function () {\tvar $this = $(this);\r\n\t\t\t\t\t\t\t\t\t\t\t\t\tvar $container = $(\'#\' + containerID);\r\n\r\n\t\t\t\t\t\t\t\t\t\t\t\t\tvar selectesoids = $container.find(\'.SelectesOIDsInfo:first\').data(\"selectesoids\");\r\n\r\n\t\t\t\t\t\t\t\t\t\t\t\t\tcallBackFunction(window[selectesoids]);\r\n\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t$this.dialog(\'close\'); }\r\n\t\t\t\t\t\t\t},\r\n\t\t\t\t\t\t{\tclass: \'btn btn-default\',\r\n\t\t\t\t\t\t\ttext: localizationText.Cancel,\r\n\t\t\t\t\t\t\t\'data-dismiss\': \'modal\',\r\n\t\t\t\t\t\t\tclick: function () { $(this).dialog(\"close\"); }\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t],\r\n\t\t\tclose: function () {\r\n\t\t\t\t$win.remove();\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t} else {\r\n\t\t$win.dialog({\r\n\t\t\twidth: Math.floor($(window).width() * .70),\r\n\t\t\theight: Math.floor($(window).height() * .65),\r\n\t\t\tmodal: true,\r\n\t\t\tcreate: function () {\r\n\t\t\t\tvar $dialog = $(this).closest(\'.ui-dialog\');\r\n\t\t\t\tshowReloader2($dialog.find(\'#\' + containerID), ");


                                                      Write(showinnewwindow.ToString().ToLower());

        
        #line default
        #line hidden
WriteLiteral(");\r\n\t\t\t\tfixModalDialog($(this), \'\', title);\r\n\t\t\t},\r\n\t\t\tclose: function () {\r\n\t\t\t\t$win.remove();\r\n\t\t\t}\r\n\t\t});\r\n\t}\r\n}\r\n\r\n</script>");

        }
    }
}
