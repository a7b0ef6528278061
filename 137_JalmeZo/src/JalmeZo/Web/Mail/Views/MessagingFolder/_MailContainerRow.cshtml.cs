#pragma warning disable 1591

namespace JalmeZo.Web.Mail.Views.MessagingFolder
{
    using System;
    using DS;
    using JalmeZo.Web.ObjectContainer.Extenders;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MessagingFolder/_MailContainerRow.cshtml")]
    public class _Page_Views_MessagingFolder__MailContainerRow_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerRowSettings>
    {
        public _Page_Views_MessagingFolder__MailContainerRow_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.WebPages.WebPageExecutingBase)this).Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {



            #line 1 "..\..\Views\MessagingFolder\_MailContainerRow.cshtml"
 
  var objH = Model.ObjectHolder;
  var settings = Model.ObjectContainerSettings;
  var rowId = settings.GetRowID(objH.Id);
  bool isReaded = false;
  if (objH[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded].Exists)
  {
    isReaded = objH[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded].BoolValue;
  }
  JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ColumnInfo[] columns = JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHelper.GetColumnInfos(Model.ObjectContainerColumnSettings);

            
            #line default
            #line hidden
WriteLiteral("<tr  ");


            
            #line 10 "..\..\Views\MessagingFolder\_MailContainerRow.cshtml"
      Write(isReaded ? string.Empty : "class=NotReaded");

            
            #line default
            #line hidden
WriteLiteral(" data-oid=\"");


            
            #line 10 "..\..\Views\MessagingFolder\_MailContainerRow.cshtml"
                                                       Write(objH.Id.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\" data-index=\"");


            
            #line 10 "..\..\Views\MessagingFolder\_MailContainerRow.cshtml"
                                                                                     Write(Model.Index);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\r\n\t");


            
            #line 12 "..\..\Views\MessagingFolder\_MailContainerRow.cshtml"
Write(Html.ObjectContainerSelectRowInput(settings, objH));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 14 "..\..\Views\MessagingFolder\_MailContainerRow.cshtml"
 foreach (var ci in columns)
 {
   if (ci.Tag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID))
   {
       var fileName = JalmeZo.Web.Mail.Helpers.MessageIconHelper.DetermMessageImageFileName(objH);

       if (String.IsNullOrWhiteSpace(fileName))
       {

            
            #line default
            #line hidden
            
            #line 20 "..\..\Views\MessagingFolder\_MailContainerRow.cshtml"
  Write(Html.ObjectContainerCategoryIconCellControl(objH));

            
            #line default
            #line hidden
            
            #line 20 "..\..\Views\MessagingFolder\_MailContainerRow.cshtml"
                                                      
       }
       else
       {
         string iconName = JalmeZo.Web.Helpers.AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.Mail.Content.images." + fileName);

            
            #line default
            #line hidden
            
            #line 24 "..\..\Views\MessagingFolder\_MailContainerRow.cshtml"
  Write(Html.ObjectContainerIconCellControl(iconName, true));

            
            #line default
            #line hidden
            
            #line 24 "..\..\Views\MessagingFolder\_MailContainerRow.cshtml"
                                                            
       }
   }
   else
   {

            
            #line default
            #line hidden
            
            #line 28 "..\..\Views\MessagingFolder\_MailContainerRow.cshtml"
Write(Html.ObjectContainerCellControl(ci, objH));

            
            #line default
            #line hidden
            
            #line 28 "..\..\Views\MessagingFolder\_MailContainerRow.cshtml"
                                              
   }
 }

            
            #line default
            #line hidden
WriteLiteral("\r\n</tr>");


        }
    }
}
#pragma warning restore 1591
