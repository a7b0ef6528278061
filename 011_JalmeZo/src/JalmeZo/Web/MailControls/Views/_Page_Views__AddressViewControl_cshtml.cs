#pragma warning disable 1591
#region Using Statements

using System;
using System.CodeDom.Compiler;
using System.Linq;

using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;

using Dravodor.JalmeZo.ApplicationServer.Messaging;
using JalmeZo.Web.Extenders;

#endregion

namespace JalmeZo.Web.MailControls.Views
{
	#line 3 "..\..\Views\_AddressViewControl.cshtml"
	using JalmeZo.Web.MailControls.Helpers;
	using JalmeZo.Web.MailControls.Models;

	#line default
	#line hidden

	[GeneratedCode("MvcRazorClassGenerator", "1.0")]
	[PageVirtualPath("~/Views/_AddressViewControl.cshtml")]
    public class _Page_Views__AddressViewControl_cshtml : WebViewPage<JalmeZo.Web.Models.PartialFormModel>
	{
        public _Page_Views__AddressViewControl_cshtml()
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

			
			#line 5 "..\..\Views\_AddressViewControl.cshtml"
  
	// This view expects the following to be defined as declared either on the page this is called from, or here:
	//Model declarations: 
	//	a PartialFormModel whose Value objects are set by an AddressesPartialContainerObjectController


	AddressDescription2	adSender	= Model.GetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "Sender") as AddressDescription2;		
	AddressDescription2	adSentFor	= Model.GetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "SentRepresenting") as AddressDescription2;		
	AddressDescription[] adDescTos	= Model.GetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "ToAddresses") as AddressDescription[];		
	AddressDescription[] adCopyTo	= Model.GetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "CcAddresses") as AddressDescription[];		

	Model.GetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "BcAddresses");		

	#region Section for display or not
	// test for not even there
	bool	DisplaySendFor	= false;	
	if (adSender != null && adSentFor != null)
	{
		// The sent for address is only displayed when it differs from the sender address.
		DisplaySendFor		= (0 != String.Compare(adSender.Address, adSentFor.Address, System.StringComparison.OrdinalIgnoreCase));

	}

	#endregion 

#line default
#line hidden
WriteLiteral("<div class=\"mailInfoContainer-table\">\n");

			
			#line 32 "..\..\Views\_AddressViewControl.cshtml"
	  if (adSender != null)
	  {

#line default
#line hidden
WriteLiteral("\t\t<div class=\"mailInfoContainer-row\">\n\t\t\t<div class=\"mailInfoContainer-cell-hea" +
"der\">");

            
            #line 35 "..\..\Views\_AddressViewControl.cshtml"
                                     Write(Resource.FromInbound);

            
            #line default
            #line hidden
WriteLiteral("</div>\n\t\t\t<div class=\"mailInfoContainer-cell-editor editor-field\">");


            
            #line 36 "..\..\Views\_AddressViewControl.cshtml"
                                                                                Write(Html.Raw(AddressViewerControlHelper.AddressViewerControl(Html, "Sender", new AddressDescription[] { adSender })));

            
            #line default
            #line hidden
WriteLiteral("</div>\n\t\t</div>\n");


			
			#line 38 "..\..\Views\_AddressViewControl.cshtml"
	  }

#line default
#line hidden
WriteLiteral("\n");

			
			#line 40 "..\..\Views\_AddressViewControl.cshtml"
	  if (adSentFor != null)
	  {
		  if (DisplaySendFor)
		  {

#line default
#line hidden
WriteLiteral("\t\t<div class=\"mailInfoContainer-row\">\n\t\t\t<div class=\"mailInfoContainer-cell-hea" +
"der\">");

            
            #line 44 "..\..\Views\_AddressViewControl.cshtml"
                                     Write(Resource.FromRepresentingInbound);

            
            #line default
            #line hidden
WriteLiteral("</div>\n\t\t\t<div class=\"mailInfoContainer-cell-editor editor-field\">");


            
            #line 45 "..\..\Views\_AddressViewControl.cshtml"
                                                                                Write(Html.Raw(AddressViewerControlHelper.AddressViewerControl(Html, "SentRepresenting", new AddressDescription[] { adSentFor })));

            
            #line default
            #line hidden
WriteLiteral("</div>\n\t\t</div>\n");


			
			#line 47 "..\..\Views\_AddressViewControl.cshtml"
		  }
	  }

#line default
#line hidden
WriteLiteral("\n");

			
			#line 50 "..\..\Views\_AddressViewControl.cshtml"
	  if (adDescTos != null && adDescTos.Length > 0)
	  {
		  

#line default
#line hidden
WriteLiteral("\t\t<div class=\"mailInfoContainer-row\">\n\t\t\t<div class=\"mailInfoContainer-cell-hea" +
"der\">");

            
            #line 54 "..\..\Views\_AddressViewControl.cshtml"
                                     Write(Resource.ToInbound);

            
            #line default
            #line hidden
WriteLiteral("</div>\n\t\t\t<div class=\"mailInfoContainer-cell-editor editor-field\">");


            
            #line 55 "..\..\Views\_AddressViewControl.cshtml"
                                                                                Write(Html.Raw(AddressViewerControlHelper.AddressViewerControl(Html, "AddressDescriptionToAddresses", adDescTos)));

            
            #line default
            #line hidden
WriteLiteral("</div>\n\t\t</div>\r\n");


			
			#line 57 "..\..\Views\_AddressViewControl.cshtml"
	  }

#line default
#line hidden
WriteLiteral("\n");

			
			#line 59 "..\..\Views\_AddressViewControl.cshtml"
	  if (adCopyTo != null && adCopyTo.Length > 0)
	  {
		  

#line default
#line hidden
WriteLiteral("\t\t<div class=\"mailInfoContainer-row\">\n\t\t\t<div class=\"mailInfoContainer-cell-hea" +
"der\">");

            
            #line 63 "..\..\Views\_AddressViewControl.cshtml"
                                     Write(Resource.CCInbound);

            
            #line default
            #line hidden
WriteLiteral("</div>\n\t\t\t<div class=\"mailInfoContainer-cell-editor editor-field\">");


            
            #line 64 "..\..\Views\_AddressViewControl.cshtml"
                                                                                Write(Html.Raw(AddressViewerControlHelper.AddressViewerControl(Html, "AddressDescriptionCopyAddresses", adCopyTo)));

            
            #line default
            #line hidden
WriteLiteral("</div>\n\t\t</div>\r\n");


			
			#line 66 "..\..\Views\_AddressViewControl.cshtml"
  	  }

#line default
#line hidden
WriteLiteral("</div>");


		}
	}
}
#pragma warning restore 1591
