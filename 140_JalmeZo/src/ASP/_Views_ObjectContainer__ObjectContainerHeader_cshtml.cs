namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings;
    using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Attachments;
    using DS;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/_ObjectContainerHeader.cshtml")]
    public class _Views_ObjectContainer__ObjectContainerHeader_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHeaderSettings>
    {
        public _Views_ObjectContainer__ObjectContainerHeader_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
  
    var settings = Model.ObjectContainerSettings;
    var isGuest = ViewBag.IsCurrentUserGuest is bool ? (bool)ViewBag.IsCurrentUserGuest : false;
    
    var checkBoxID = settings.MainDivID + "checkboxID";
    var tableID = "x" + JalmeZo.Web.Helpers.HashCodeHelper.GetStringHashCode(settings.MainDivID) + "ObjectContainer-Columns";

            
            #line default
            #line hidden
WriteLiteral("\n\n<input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id =\"");

            
            #line 11 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                    Write(Model.ObjectContainerSettings.ViewOIDHiddenID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"ViewOIDHidden\" value=\"");

            
            #line 11 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                                                                                                              Write(Model.ObjectContainerColumnSettings.ViewObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\"/>\n<input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id =\"");

            
            #line 12 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                    Write(Model.ObjectContainerSettings.UserViewHiddenID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"UserViewHidden\" value=\"");

            
            #line 12 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                                                                                                           Write(Model.ObjectContainerColumnSettings.UserView.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral("\"/>\n<input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"ShowCheckBoxHidden\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1028), Tuple.Create("\"", 1099)
            
            #line 13 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
, Tuple.Create(Tuple.Create("", 1036), Tuple.Create<System.Object, System.Int32>(Model.ObjectContainerColumnSettings.ShowCheckbox.ToJSBoolean()
            
            #line default
            #line hidden
, 1036), false)
);

WriteLiteral("/>\n\n<colgroup>\r\n");

            
            #line 17 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    if (Model.ObjectContainerColumnSettings.ShowCheckbox) {

            
            #line default
            #line hidden
WriteLiteral("\t\t<col");

WriteLiteral(" style=\"width: 24px;\"");

WriteLiteral(" />\r\n");

            
            #line 19 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
	}

            
            #line default
            #line hidden
WriteLiteral("\t\r\n");

            
            #line 21 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
    if (Model != null && Model.ObjectContainerColumnSettings.Columns != null)
	{
		var columns = new List<ColumnSettings>( Model.ObjectContainerColumnSettings.Columns );
		
		
		if (Model.ObjectContainerColumnSettings.AutoSize)
		{
			int fixedSizedWidthsSum = 0;
			for (int x = 0; x < columns.Count; x++) 
            {
				if (!columns[x].IsFixedSize) { 
					fixedSizedWidthsSum += columns[x].RealWidth; 
				}
			}

			for (int i = 0; i < columns.Count; i ++ )
			{
				if (columns[i].IsFixedSize) 
                {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t<col");

WriteAttribute("style", Tuple.Create(" style=\"", 1728), Tuple.Create("\"", 1769)
, Tuple.Create(Tuple.Create("", 1736), Tuple.Create("width:", 1736), true)
, Tuple.Create(Tuple.Create(" ", 1742), Tuple.Create<System.Object, System.Int32>(columns[i].RealWidth
            
            #line 34 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
, 1743), false)
, Tuple.Create(Tuple.Create("", 1766), Tuple.Create("px;", 1766), true)
);

WriteLiteral(" />\r\n");

            
            #line 35 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
				}
				else if (fixedSizedWidthsSum != 0)
				{
					int width = System.Convert.ToInt32(System.Math.Ceiling(( 100.0 / fixedSizedWidthsSum  ) * columns[i].RealWidth));

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t<col");

WriteAttribute("style", Tuple.Create(" style=\"", 1961), Tuple.Create("\"", 1992)
, Tuple.Create(Tuple.Create("", 1969), Tuple.Create("width:", 1969), true)
, Tuple.Create(Tuple.Create(" ", 1975), Tuple.Create<System.Object, System.Int32>(width
            
            #line 38 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
, 1976), false)
, Tuple.Create(Tuple.Create("", 1990), Tuple.Create("%;", 1990), true)
);

WriteLiteral(" />\r\n");

            
            #line 39 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
				}
			}
		}
		else
		{
			for (int i = 0; i < columns.Count; i++)
            {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t<col");

WriteAttribute("style", Tuple.Create(" style=\"", 2080), Tuple.Create("\"", 2121)
, Tuple.Create(Tuple.Create("", 2088), Tuple.Create("width:", 2088), true)
, Tuple.Create(Tuple.Create(" ", 2094), Tuple.Create<System.Object, System.Int32>(columns[i].RealWidth
            
            #line 44 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
, 2095), false)
, Tuple.Create(Tuple.Create("", 2118), Tuple.Create("px;", 2118), true)
);

WriteLiteral(" />\r\n");

            
            #line 45 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
			}
		}
	}

            
            #line default
            #line hidden
WriteLiteral("</colgroup>\n\n<thead");

WriteLiteral(" class=\"ObjectContainer-Columns\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2193), Tuple.Create("\"", 2217)
, Tuple.Create(Tuple.Create("", 2198), Tuple.Create<System.Object, System.Int32>(tableID
, 2198), false)
);

WriteLiteral(">\r\n\t<tr>\n");

            
            #line 52 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
		if (Model.ObjectContainerColumnSettings.ShowCheckbox)
		{

            
            #line default
            #line hidden
WriteLiteral("\t\t<th");

WriteLiteral(" class=\"CheckBoxCell\"");

WriteLiteral(">\n\t\t\t<input");

WriteLiteral(" type=\"checkbox\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2339), Tuple.Create("\"", 2355)
, Tuple.Create(Tuple.Create("", 2344), Tuple.Create<System.Object, System.Int32>(checkBoxID
, 2344), false)
);

WriteLiteral(" />\n\t\t\t<span");

WriteLiteral(" class='FakeSpan'");

WriteLiteral("/>\n\t\t</th>\n");

WriteLiteral("\t\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\n\t\t\t\n\t\t\tsubscribeColumnCheckBoxClick(\n");

WriteLiteral("\t\t\t\t");

            
            #line 62 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
Write((!settings.SingleSelect).ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(",\n\t\t\t\t\'");

            
            #line 63 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
Write(checkBoxID);

            
            #line default
            #line hidden
WriteLiteral("\',\n");

WriteLiteral("\t\t\t\t");

            
            #line 64 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
Write(settings.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral(",\n\t\t\t\t\'");

            
            #line 65 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
Write(settings.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\t\'");

            
            #line 66 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
Write(settings.Tag);

            
            #line default
            #line hidden
WriteLiteral("\'\n\t\t\t);\n\t\t\t\n\t\t</script>\n");

            
            #line 69 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
   }

            
            #line default
            #line hidden
WriteLiteral("\t");

            
            #line 70 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
       if (Model != null && Model.ObjectContainerColumnSettings.Columns != null)
		{
			var columns = new List<ColumnSettings>( Model.ObjectContainerColumnSettings.Columns );
			for (int i = 0; i < columns.Count; i++)
			{
				string stringTag = columns[i].Tag;
				TPropertyTag tag = stringTag.ToPropertyTag();

				if (TPropertyTagExtensions.IsEquals(tag, PropertyTags.ObjectCategoryOID)) {
                  
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t<th>\n\t\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\'", 3136), Tuple.Create("\'", 3258)
            
            #line 75 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
, Tuple.Create(Tuple.Create("", 3142), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Helpers.AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.ImageCategoryIcon.png")
            
            #line default
            #line hidden
, 3142), false)
);

WriteLiteral("/>\n\t\t\t\t\t\t<span");

WriteLiteral(" class=\'FakeSpan\'");

WriteLiteral("/>\n\t\t\t\t\t</th>\n");

            
            #line 77 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"

				}
				else if (TPropertyTagExtensions.IsEquals(tag, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_IMPORTANCE)) {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t<th");

WriteAttribute("JalmeZoTag", Tuple.Create(" JalmeZoTag=\"", 3433), Tuple.Create("\"", 3454)
            
            #line 79 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
, Tuple.Create(Tuple.Create("", 3446), Tuple.Create<System.Object, System.Int32>(stringTag
, 3446), false)
);

WriteLiteral(">\n\t\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\'", 3467), Tuple.Create("\'", 3586)
            
            #line 80 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
, Tuple.Create(Tuple.Create("", 3473), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Helpers.AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.importace16x16.png")
            
            #line default
            #line hidden
, 3473), false)
);

WriteLiteral("/>\n\t\t\t\t\t\t<span");

WriteLiteral(" class=\'FakeSpan\'");

WriteLiteral("/>\n\t\t\t\t\t</th>\n");

            
            #line 82 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"

				}
				else if (TPropertyTagExtensions.IsEquals(tag, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_HAS_ATTACH)) {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t<th");

WriteAttribute("JalmeZoTag", Tuple.Create(" JalmeZoTag=\"", 3761), Tuple.Create("\"", 3782)
            
            #line 84 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
, Tuple.Create(Tuple.Create("", 3774), Tuple.Create<System.Object, System.Int32>(stringTag
, 3774), false)
);

WriteLiteral(">\n\t\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\'", 3795), Tuple.Create("\'", 3910)
            
            #line 85 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
, Tuple.Create(Tuple.Create("", 3801), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Helpers.AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.Attachment.png")
            
            #line default
            #line hidden
, 3801), false)
);

WriteLiteral("/>\n\t\t\t\t\t\t<span");

WriteLiteral(" class=\'FakeSpan\'");

WriteLiteral("/>\n\t\t\t\t\t</th>\n");

            
            #line 87 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"

				}
				else if (TPropertyTagExtensions.IsEquals(tag, AttachedFileExtender.Attributes.MainAttachment.Tag)) {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t<th");

WriteAttribute("JalmeZoTag", Tuple.Create(" JalmeZoTag=\"", 4128), Tuple.Create("\"", 4149)
            
            #line 89 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
, Tuple.Create(Tuple.Create("", 4141), Tuple.Create<System.Object, System.Int32>(stringTag
, 4141), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 4150), Tuple.Create("\"", 4175)
            
            #line 89 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                        , Tuple.Create(Tuple.Create("", 4158), Tuple.Create<System.Object, System.Int32>(columns[i].Title
            
            #line default
            #line hidden
, 4158), false)
);

WriteLiteral(">\n\t\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\'", 4188), Tuple.Create("\'", 4305)
            
            #line 90 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
, Tuple.Create(Tuple.Create("", 4194), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Helpers.AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.MainAttach16.png")
            
            #line default
            #line hidden
, 4194), false)
);

WriteLiteral("/>\n\t\t\t\t\t\t<span");

WriteLiteral(" class=\'FakeSpan\'");

WriteLiteral("/>\n\t\t\t\t\t</th>\n");

            
            #line 92 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
				}
				else if (TPropertyTagExtensions.IsEquals(tag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings.Attributes.PR_FLAG_ICON.Tag)) {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t<th");

WriteAttribute("JalmeZoTag", Tuple.Create(" JalmeZoTag=\"", 4510), Tuple.Create("\"", 4531)
            
            #line 94 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
, Tuple.Create(Tuple.Create("", 4523), Tuple.Create<System.Object, System.Int32>(stringTag
, 4523), false)
);

WriteLiteral(">\n\t\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\'", 4544), Tuple.Create("\'", 4659)
            
            #line 95 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
, Tuple.Create(Tuple.Create("", 4550), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Helpers.AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.flag_empty.png")
            
            #line default
            #line hidden
, 4550), false)
);

WriteLiteral(" />\n\t\t\t\t\t\t<span");

WriteLiteral(" class=\'FakeSpan\'");

WriteLiteral("/>\n\t\t\t\t\t</th>\n");

            
            #line 97 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
				}
				else
				{
                

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t<th");

WriteAttribute("JalmeZoTag", Tuple.Create(" JalmeZoTag=\"", 4736), Tuple.Create("\"", 4757)
            
            #line 100 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
, Tuple.Create(Tuple.Create("", 4749), Tuple.Create<System.Object, System.Int32>(stringTag
, 4749), false)
);

WriteAttribute("SortOrder", Tuple.Create(" SortOrder=\"", 4758), Tuple.Create("\"", 4791)
            
            #line 100 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                                  , Tuple.Create(Tuple.Create("", 4770), Tuple.Create<System.Object, System.Int32>(columns[i].SortOrder
            
            #line default
            #line hidden
, 4770), false)
);

WriteLiteral(">\n\t\t\t\t\t<span");

WriteAttribute("title", Tuple.Create(" title=\"", 4804), Tuple.Create("\"", 4829)
            
            #line 101 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
              , Tuple.Create(Tuple.Create("", 4812), Tuple.Create<System.Object, System.Int32>(columns[i].Title
            
            #line default
            #line hidden
, 4812), false)
);

WriteLiteral(">");

            
            #line 101 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                                          Write(columns[i].Title);

            
            #line default
            #line hidden
WriteLiteral("</span>\n");

            
            #line 102 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                     if(columns[i].SortIndex != -1) {
						if (columns[i].SortOrder == 1){

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t\t\t<span");

WriteLiteral(" class=\"CellSort CellSort-Ascending CellSort-Opera pull-right\"");

WriteLiteral(" />\r\n");

            
            #line 104 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
						}
						else if(columns[i].SortOrder == 2){

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t\t\t<span");

WriteLiteral(" class=\"CellSort CellSort-Descending CellSort-Opera pull-right\"");

WriteLiteral(" />\r\n");

            
            #line 106 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
						}
					}

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t</th>\n");

            
            #line 109 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
				}
			}
		}

            
            #line default
            #line hidden
WriteLiteral("\n\t</tr>\n</thead>\n\n");

            
            #line 116 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
  if (!Model.ObjectContainerSettings.DisableSorting)
  {

            
            #line default
            #line hidden
WriteLiteral("\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t\t$(function () {\r\n\t\t\tsubscribeObjectContainerColumnsEvents($.objectContainerAcce" +
"ssor({ elementInTable: $(\"#");

            
            #line 119 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                                                                                                               Write(Model.ObjectContainerSettings.MainDivInternalContainerID);

            
            #line default
            #line hidden
WriteLiteral("\") }), ");

            
            #line 119 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
                                                                                                                                                                                               Write(isGuest.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(");\r\n\t\t});\r\n\n\t</script>\r\n");

            
            #line 122 "..\..\Views\ObjectContainer\_ObjectContainerHeader.cshtml"
  }

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
