namespace ASP
{
    #line hidden
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using JalmeZo.Web.Extenders;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Buttons/_SelectContractButton.cshtml")]
    public class _Views_Buttons__SelectContractButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_Buttons__SelectContractButton_cshtml()
        {
        }
        public override void Execute()
        {
            
            
            #line 2 "..\..\Buttons\_SelectContractButton.cshtml"
  
    string buttonID = Model.Prefix + "-ButtonSelectContractCybevik";
    string correspondentControlID = Model.Prefix + Model.ObjectOID + "_0x50D50F00";
    string contractControlID = Model.Prefix + Model.ObjectOID + "_0x80D70F00";
    string objectCategoryName = String.Empty;
    using (Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder objectHolder = (Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder)ViewBag.JalmeZoSession.OpenObject(Model.ObjectOID.ToOID()))
    {
        objectCategoryName = objectHolder.Category.Name;
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 874), Tuple.Create("\"", 915)
            
            #line 16 "..\..\Buttons\_SelectContractButton.cshtml"
, Tuple.Create(Tuple.Create("", 879), Tuple.Create<System.Object, System.Int32>(buttonID + "-group"
            
            #line default
            #line hidden
, 879), false)
);

WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 927), Tuple.Create("\"", 955)
            
            #line 17 "..\..\Buttons\_SelectContractButton.cshtml"
, Tuple.Create(Tuple.Create("", 932), Tuple.Create<System.Object, System.Int32>(buttonID
            
            #line default
            #line hidden
, 932), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 980), Tuple.Create("\"", 1057)
            
            #line 17 "..\..\Buttons\_SelectContractButton.cshtml"
        , Tuple.Create(Tuple.Create("", 988), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Oblero.Views.Resource.ActionSelectContract
            
            #line default
            #line hidden
, 988), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1067), Tuple.Create("\"", 1174)
            
            #line 18 "..\..\Buttons\_SelectContractButton.cshtml"
, Tuple.Create(Tuple.Create("", 1073), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Oblero.Content.images.document_find.png")
            
            #line default
            #line hidden
, 1073), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1175), Tuple.Create("\"", 1250)
            
            #line 18 "..\..\Buttons\_SelectContractButton.cshtml"
                                                                                                                                   , Tuple.Create(Tuple.Create("", 1181), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Oblero.Views.Resource.ActionSelectContract
            
            #line default
            #line hidden
, 1181), false)
);

WriteLiteral(" /><span>");

            
            #line 18 "..\..\Buttons\_SelectContractButton.cshtml"
                                                                                                                                                                                                          Write(JalmeZo.Web.Oblero.Views.Resource.ActionSelectContract);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(\"#");

            
            #line 22 "..\..\Buttons\_SelectContractButton.cshtml"
Write(buttonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");

            
            #line 22 "..\..\Buttons\_SelectContractButton.cshtml"
                                                           Write(buttonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("' });\r\n\t$(\"#");

            
            #line 23 "..\..\Buttons\_SelectContractButton.cshtml"
Write(buttonID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\tvar $controlKorrespondent = $(\'#\' + \'");

            
            #line 26 "..\..\Buttons\_SelectContractButton.cshtml"
Write(correspondentControlID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\tif ($controlKorrespondent.length == 0) {\r\n\t\t\tShowError(\"");

            
            #line 28 "..\..\Buttons\_SelectContractButton.cshtml"
Write(JalmeZo.Web.Oblero.Views.Resource.ActionSelectContract);

            
            #line default
            #line hidden
WriteLiteral("\", \"");

            
            #line 28 "..\..\Buttons\_SelectContractButton.cshtml"
                                                                             Write(JalmeZo.Web.Oblero.Views.Resource.CorrespondentFieldNotFound);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n\t\t\treturn;\r\n\t\t}\r\n\r\n\t\tvar $controlContract = $(\'#\' + \'");

            
            #line 32 "..\..\Buttons\_SelectContractButton.cshtml"
Write(contractControlID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\tif ($controlContract.length == 0) {\r\n\t\t\tShowError(\"");

            
            #line 34 "..\..\Buttons\_SelectContractButton.cshtml"
Write(JalmeZo.Web.Oblero.Views.Resource.ActionSelectContract);

            
            #line default
            #line hidden
WriteLiteral("\", \"");

            
            #line 34 "..\..\Buttons\_SelectContractButton.cshtml"
                                                                             Write(JalmeZo.Web.Oblero.Views.Resource.ContractFieldNotFound);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n\t\t\treturn;\r\n\t\t}\r\n\r\n\t\tvar korrID = \'\';\r\n\r\n\t\tvar objectOIDs = $controlKorrespondent" +
".val();\r\n\t\tif (objectOIDs == null || objectOIDs.length == 0 ||objectOIDs == \'\'" +
") {\r\n\t\t\tShowWarring(\"");

            
            #line 41 "..\..\Buttons\_SelectContractButton.cshtml"
Write(JalmeZo.Web.Oblero.Views.Resource.ActionSelectContract);

            
            #line default
            #line hidden
WriteLiteral("\", \"");

            
            #line 41 "..\..\Buttons\_SelectContractButton.cshtml"
                                                                             Write(JalmeZo.Web.Oblero.Views.Resource.CorrespondentIsEmpty);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n\t\t\treturn;\r\n\t\t}\r\n\r\n\t\tkorrID = objectOIDs[0];\r\n\r\n\t\t$.simpleAcce" +
"ptDialog({\r\n\t\t\tTitle: \"");

            
            #line 47 "..\..\Buttons\_SelectContractButton.cshtml"
                       Write(JalmeZo.Web.Oblero.Views.Resource.SelectingContractTitle);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\tShowPage: function ($wizzardDialog, compliteCallBack) {\r\n\t\t\t\t$.ajax({\r\n\t" +
"\t\t\t\t\ttype: \"post\",\r\n\t\t\t\t\turl: getBaseURL() + \'Oblero/Create" +
"DialogSelectContract\',\r\n\t\t\t\t\tdata: $.postify({ \"korrID\": korrID, \"objectCateg" +
"oryName\": \'");

            
            #line 50 "..\..\Buttons\_SelectContractButton.cshtml"
                                           Write(objectCategoryName);

            
            #line default
            #line hidden
WriteLiteral("\'}),\r\n\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\t$wizzardDialog.setPageDat" +
"a(data);\r\n\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\r\n\t\t\t\tvar $che" +
"ckBox = $wizzardDialog.ApplayToAll.find(\'input\');\r\n\t\t\t\t$checkBox.hide();\r\n\t" +
"\t\t\t$wizzardDialog.showApplayToAll(true);\r\n\t\t\t},\r\n\t\t\tSavePage: function ($w" +
"izzardDialog, cancelCallBack, compliteCallBack) {\r\n\t\t\t\tvar contractID = $(\"#se" +
"lContractID\").val();\r\n\t\t\t\tif (contractID != null && contractID != \'\') {\r\n\t\t" +
"\t\t\tsetControlReferenceValue($controlContract, contractID);\r\n\t\t\t\t}\r\n\r\n\t" +
"\t\t\tcompliteCallBack();\r\n\t\t\t}\r\n\t\t});\r\n\t});\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
