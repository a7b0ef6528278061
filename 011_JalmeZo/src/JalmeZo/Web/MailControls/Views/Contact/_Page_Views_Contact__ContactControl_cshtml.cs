/*
 * Renders the contact section of a mail form as HTML plus an inline script, for a PartialFormModel
 * whose ObjectOID prefixes every element id. Server code emits visible inputs and a set of hidden
 * editors, each bound through SimpleControlSettingsBuilder to a contact property tag, and writes
 * their EditorControlID values into the script text. In the browser, reloadNameParts, updateNames,
 * fillParts and reladFullName keep the visible full name, its combo box of orderings and the
 * hidden name parts in step. setEmailAddress and changeEmailAddress move values between one
 * visible email pair and three hidden slots, chosen by a shared currentEmailIndex.
 */
#pragma warning disable 1591

namespace JalmeZo.Web.MailControls.Views.Contact
{
    #line 1 "..\..\ContactControlResources\_ContactControl.cshtml"
	using System;

	using System.Web.Mvc;

	using JalmeZo.Web.Models;
    using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
    using MailControls.Models.Contact;
	using SimpleControls.Helpers;
	using SimpleControls.Model;
    
    #line default
    #line hidden

	
    /// <summary>
    /// The page is tied to the virtual path in PageVirtualPathAttribute and typed to
    /// PartialFormModel. Model inside Execute is therefore that form model, and its ObjectOID seeds
    /// every id built below.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/Contact/_ContactControl.cshtml")]
	public class _Page_Views_Contact__ContactControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
	{
        public _Page_Views_Contact__ContactControl_cshtml()
        {
        }
        /// <summary>
        /// Returns the HttpApplication for the current request, read from the page's Context and
        /// cast to that type.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
		{
			get
			{
				return (System.Web.HttpApplication)Context.ApplicationInstance;
			}
		}
        /// <summary>
        /// Writes the whole partial in document order. Fixed markup goes out through WriteLiteral,
        /// dynamic text through Write, which HTML-encodes strings, and editor markup through
        /// SimpleControlHelper calls that receive Html. The ids declared at the top and the
        /// settings objects created part-way down are reused later, when the script text embeds
        /// their values. Their declarations therefore have to stay ahead of those uses in this
        /// method.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("\n");

#line 12 "..\..\ContactControlResources\_ContactControl.cshtml"
  
    // Every id is derived from ObjectOID, which keeps ids apart between forms with different
    // ObjectOID values. For ObjectOID "X" this gives "X-contact", and the ids below become
    // "X-contact-beforeSaveDiv", "X-contact-FullNameEditorControl" and so on.
    string containerID = Model.ObjectOID + "-contact";
    string beforeSaveDivID = containerID + "-beforeSaveDiv";
    // Unlike the others, this id is built from ObjectOID directly with no hyphen, so "X" gives
    // "Xbutton-save". The endEdit handler in the script re-enables the element with exactly this
    // id. If no element carries it, that jQuery call matches nothing and does nothing.
    string saveButtonID = Model.ObjectOID + "button-save";

    // Ids for the visible full-name input, the select that lists orderings of the name, and the
    // button that opens the name-parts dialog. The script addresses all three only through these
    // strings.
    string fullNameEditorId = containerID + "-FullNameEditorControl";
    string fullNameComboBoxId = containerID + "-FullNameComboBoxControl";
    string fullNameButtonId  = containerID + "-FullNameButtonControl";

    // The main email button and the three dropdown links each pick an email slot: 1, 1, 2 and 3 in
    // the script. emailAddressId and displayNameEditorEmailId name the single visible address and
    // display-name pair, which shows whichever slot is current.
    string emailAddressButtonId = containerID + "-emailAddressButton";
    string emailAddressButton1Id = containerID + "-emailAddressButton1";
    string emailAddressButton2Id = containerID + "-emailAddressButton2";
    string emailAddressButton3Id = containerID + "-emailAddressButton3";
    string emailAddressId = containerID + "-emailAddress";
    string displayNameEditorEmailId = containerID + "-emailDisplayName";
    // ViewBag.WebClientSettings must hold a WebClientSettings instance. The as-cast yields null
    // for a missing or differently typed value, and the next line then throws
    // NullReferenceException. The flag read here is later written into the dialog script.
    WebClientSettings webClientSettings = ViewBag.WebClientSettings as WebClientSettings;
    bool showInNewWindow = webClientSettings.ShowDocumentInNewWindow;


#line default
#line hidden
// Starts hidden with display:none. The script's endEdit handler puts the FullNameIsEmpty message
// into it through showTestResultDIV when the full name is empty.
WriteLiteral("\t<div id=\"");

#line 41 "..\..\ContactControlResources\_ContactControl.cshtml"
      Write(beforeSaveDivID);

#line default
#line hidden
WriteLiteral("\" class=\"alert\" style=\"display:none; margin-top: 5px;\">\n");
WriteLiteral("\t</div>\n");
WriteLiteral("\t<div style=\"padding-top: 15px;\"></div>\n");
// Two columns hold personal and business details in fixed-height group boxes. With the Bootstrap
// grid classes, each column is full width on small screens and half width from the md breakpoint.
WriteLiteral("\t<div class=\"contact-field-table\">\n\t\t<div class=\"row\">\n\t\t\t<div class=\"col-xs-12 col-md-6\" " +
"style=\"padding-right: 15px;\">\n\t\t\t\t<fieldset class=\"groupBox\" style=\"height:" +
" 180px;\">\n\t\t\t\t\t<label class=\"groupBox-label\">");

#line 47 "..\..\ContactControlResources\_ContactControl.cshtml"
                                            Write(Resource.UserInfo);

#line default
#line hidden
WriteLiteral("</label>\n\n\t\t\t\t\t<div class=\"contact-field-table\">\n\t\t\t\t\t\t\n\t\t\t\t\t\t<div class=\"contact-field-row\">\n" +
"\t\t\t\t\t\t\t<div class=\"contact-field-row-cell-label\" style=\"vertical-align: middle; padding-bottom: 0px;padding-top: 0px;\">\n" +
"\t\t\t\t\t\t\t\t<button id=\"");

#line 52 "..\..\ContactControlResources\_ContactControl.cshtml"
                                     // This button opens the name-parts dialog. It has no type
                                     // attribute, so it acts as a submit button inside an
                                     // enclosing form, and its click handler in the script calls
                                     // preventDefault to stop that.
                                     Write(fullNameButtonId);

#line default
#line hidden
WriteLiteral("\" class=\"btn btn-default btn-sm\" name=\"Submit\">");

#line 52 "..\..\ContactControlResources\_ContactControl.cshtml"
                                                                                                      Write(Resource.FullName);

#line default
#line hidden
WriteLiteral("</button>\n");

#line 53 "..\..\ContactControlResources\_ContactControl.cshtml"
								// The name parts live in hidden editors bound to the prefix,
								// given-name, surname and middle-name tags. The user changes them
								// only through the full-name input or the dialog. The script reads
								// and writes them through each settings object's EditorControlID,
								// so these objects must exist before the script is written.
								SimpleControlSettings prefixNameEditor = SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_DISPLAY_NAME_PREFIX.Tag);
								prefixNameEditor.Hidden = true;
								SimpleControlHelper.SimpleControl(Html, prefixNameEditor);

#line default
#line hidden

#line 54 "..\..\ContactControlResources\_ContactControl.cshtml"
								// Given name is element 1 of the four-element name array:
								// reladFullName reads it into that slot, and fillParts writes that
								// slot back here.
								SimpleControlSettings givenNameEditor = SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_GIVEN_NAME.Tag);
								givenNameEditor.Hidden = true;
								SimpleControlHelper.SimpleControl(Html, givenNameEditor);

#line default
#line hidden

#line 55 "..\..\ContactControlResources\_ContactControl.cshtml"
								// Surname is element 3 of the name array. In a two-word name the
								// second word therefore lands here, and the middle name stays
								// empty.
								SimpleControlSettings surnameEditor = SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_SURNAME.Tag);
								surnameEditor.Hidden = true;
								SimpleControlHelper.SimpleControl(Html, surnameEditor);

#line default
#line hidden

#line 56 "..\..\ContactControlResources\_ContactControl.cshtml"
								// Middle name is element 2 of the name array. It is filled only
								// when the typed full name has three or more words.
								SimpleControlSettings middleNameEditor = SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_MIDDLE_NAME.Tag);
								middleNameEditor.Hidden = true;
								SimpleControlHelper.SimpleControl(Html, middleNameEditor);

#line default
#line hidden

#line 57 "..\..\ContactControlResources\_ContactControl.cshtml"
								// Display name is bound through a PropertyTags value rather than a
								// MailUser attribute tag. The script copies the chosen combo-box
								// ordering into it, and on load reladFullName selects the combo
								// entry equal to its stored value.
								SimpleControlSettings displayNameEditor = SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
								displayNameEditor.Hidden = true;
								SimpleControlHelper.SimpleControl(Html, displayNameEditor);

#line default
#line hidden
WriteLiteral("\t\t\t\t\t\t\t</div>\n");
WriteLiteral("\t\t\t\t\t\t\t<div class=\"contact-field-row-cell-editor\" style=\"vertical-align: middle;\">\n");
WriteLiteral("\t\t\t\t\t\t\t\t<input id=\"");

#line 61 "..\..\ContactControlResources\_ContactControl.cshtml"
                                        // Visible full-name input. It has no name attribute, so a
                                        // form post does not carry its text. Its content reaches
                                        // the contact only as the hidden parts and display name
                                        // that the script derives from it.
                                        Write(fullNameEditorId);

#line default
#line hidden
WriteLiteral("\" maxlength=\"450\" style=\"width: 100%;\" class=\"form-control input-sm\" type=\"text\"/>\n" +
"\t\t\t\t\t\t\t</div>\n\t\t\t\t\t\t</div>\n\n\t\t\t\t\t\t<div class=\"contact-field-row\">\n\t\t\t\t\t\t" +
"\t<div class=\"contact-field-row-cell-label\">\n\t\t\t\t\t\t\t\t<span>");

#line 66 "..\..\ContactControlResources\_ContactControl.cshtml"
                               Write(Resource.Nickname);

#line default
#line hidden
WriteLiteral("</span>\n\t\t\t\t\t\t\t</div>\n\t\t\t\t\t\t\t<div class=\"contact-field-row-cell-editor" +
"\">\n");

#line 68 "..\..\ContactControlResources\_ContactControl.cshtml"
                                 // Nickname, like the business fields and phone numbers below, is
                                 // a plain visible editor bound straight to its tag. No script in
                                 // this view reads or writes it.
                                 SimpleControlHelper.SimpleControl(Html, SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_NICKNAME.Tag));

#line default
#line hidden
WriteLiteral("\t\t\t\t\t\t\t</div>\n\t\t\t\t\t\t</div>\n\t\t\t\t\t\t\n\t\t\t\t\t\t\n\t\t\t\t\t\t<div class=\"cont" +
"act-field-row\">\n\t\t\t\t\t\t\t<div class=\"contact-field-row-cell-label\">\n\t\t\t\t\t\t" +
"\t\t<span>");

#line 75 "..\..\ContactControlResources\_ContactControl.cshtml"
                               Write(Resource.HowToKeep);

#line default
#line hidden
WriteLiteral(@"</span>
							</div>
							<div class=""contact-field-row-cell-editor"">
								<select id=""");

#line 77 "..\..\ContactControlResources\_ContactControl.cshtml"
                                     // Holds orderings of the current name, for example "Anna
                                     // Marie Smith" and "Smith, Anna Marie". updateNames refills
                                     // it, and its selected value is what the script copies into
                                     // the hidden display-name editor.
                                     Write(fullNameComboBoxId);

#line default
#line hidden
WriteLiteral("\" class=\"contact-field-row-cell-editor-combobox form-control input-sm\"></select>\n" +
"\t\t\t\t\t\t\t</div>\n\t\t\t\t\t\t</div>\n\t\t\t\t\t\t\n\t\t\t\t\t\t<div class=\"contact-field-row\">" +
"\n\t\t\t\t\t\t\t<div class=\"contact-field-row-cell-label\">\n\t\t\t\t\t\t\t\t<span>");

#line 81 "..\..\ContactControlResources\_ContactControl.cshtml"
                               Write(Resource.Birthday);

#line default
#line hidden
WriteLiteral("</span>\n\t\t\t\t\t\t\t</div>\n\t\t\t\t\t\t\t<div class=\"contact-field-row-cell-editor\">" +
"\n");

#line 83 "..\..\ContactControlResources\_ContactControl.cshtml"
                                 // Birthday editor. The Format value is handed to the helper
                                 // unchanged, with the rest of the settings.
                                 SimpleControlSettings birthdayEditor = SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_BIRTHDAY.Tag);
                                 birthdayEditor.Format = 1001;
                                 SimpleControlHelper.SimpleControl(Html, birthdayEditor);

#line default
#line hidden
WriteLiteral("\t\t\t\t\t\t\t</div>\n\t\t\t\t\t\t</div>\n\n\t\t\t\t\t</div>\n\t\t\t\t</fieldset>\n\t\t" +
"\t</div>\n\t\t\t<div class=\"col-xs-12 col-md-6\" style=\"padding-left: 15px;\">\n\t\t\t\t<fiel" +
"dset class=\"groupBox\" style=\"height: 180px;\">\n\t\t\t\t\t<label class=\"groupBox-label" +
"\">");

#line 89 "..\..\ContactControlResources\_ContactControl.cshtml"
                                            // The second column groups company, department and
                                            // title, each a visible editor bound directly to its
                                            // tag.
                                            Write(Resource.BusinessInfo);

#line default
#line hidden
WriteLiteral(@"</label>
					<div class=""contact-field-table"">

						<div class=""contact-field-row"">
							<div class=""contact-field-row-cell-label"">
								<span>");

#line 94 "..\..\ContactControlResources\_ContactControl.cshtml"
                               Write(Resource.Company);

#line default
#line hidden
WriteLiteral("</span>\n\t\t\t\t\t\t\t</div>\n\t\t\t\t\t\t\t<div class=\"contact-field-row-cell-editor\">" +
"\n");

#line 96 "..\..\ContactControlResources\_ContactControl.cshtml"
                                 SimpleControlHelper.SimpleControl(Html, SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_COMPANY_NAME.Tag));

#line default
#line hidden
WriteLiteral("\t\t\t\t\t\t\t</div>\n\t\t\t\t\t\t</div>\n\n\t\t\t\t\t\t<div class=\"contact-field-row\">\n\t\t\t" +
"\t\t\t\t<div class=\"contact-field-row-cell-label\">\n\t\t\t\t\t\t\t\t<span>");

#line 101 "..\..\ContactControlResources\_ContactControl.cshtml"
                               Write(Resource.Deparment);

#line default
#line hidden
WriteLiteral("</span>\n\t\t\t\t\t\t\t</div>\n\t\t\t\t\t\t\t<div class=\"contact-field-row-cell-editor\">" +
"\n");

#line 103 "..\..\ContactControlResources\_ContactControl.cshtml"
                                 SimpleControlHelper.SimpleControl(Html, SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_DEPARTMENT_NAME.Tag));

#line default
#line hidden
WriteLiteral("\t\t\t\t\t\t\t</div>\n\t\t\t\t\t\t</div>\n\t\t\t\t\t\t\n\t\t\t\t\t\t\n\t\t\t\t\t\t<div class=\"con" +
"tact-field-row\">\n\t\t\t\t\t\t\t<div class=\"contact-field-row-cell-label\">\n\t\t\t\t\t\t\t" +
"\t<span>");

#line 108 "..\..\ContactControlResources\_ContactControl.cshtml"
                               Write(Resource.Title);

#line default
#line hidden
WriteLiteral("</span>\n\t\t\t\t\t\t\t</div>\n\t\t\t\t\t\t\t<div class=\"contact-field-row-cell-editor\">" +
"\n");

#line 110 "..\..\ContactControlResources\_ContactControl.cshtml"
                                 SimpleControlHelper.SimpleControl(Html, SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_TITLE.Tag));

#line default
#line hidden
WriteLiteral("\t\t\t\t\t\t\t</div>\n\t\t\t\t\t\t</div>\n\n\t\t\t\t\t</div>\n\t\t\t\t</fieldset>\n\t\t\t</div>\n" +
"\t\t</div>\n\t</div>\n");
// Telephone numbers (office, home, business fax, mobile) are each a visible editor bound directly
// to one tag, with no script logic behind them.
WriteLiteral("\t<fieldset class=\"groupBox\">\n\t\t<label class=\"groupBox-label\">");

#line 119 "..\..\ContactControlResources\_ContactControl.cshtml"
                                           Write(Resource.Telephones);

#line default
#line hidden
WriteLiteral("</label>\n\t\t\n\t\t<div class=\"contact-field-table\">\n\t\t\t\t\t\t\n\t\t\t<div class=\"contact" +
"-field-row\">\n\t\t\t\t<div class=\"contact-field-row-cell-label\">\n\t\t\t\t\t<span>");

#line 124 "..\..\ContactControlResources\_ContactControl.cshtml"
                   Write(Resource.Business);

#line default
#line hidden
WriteLiteral("</span>\n\t\t\t\t</div>\n\t\t\t\t<div class=\"contact-field-row-cell-editor\">\n");

#line 126 "..\..\ContactControlResources\_ContactControl.cshtml"
                     SimpleControlHelper.SimpleControl(Html, SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_OFFICE_TELEPHONE_NUMBER.Tag));

#line default
#line hidden
WriteLiteral("\t\t\t\t</div>\n\t\t\t</div>\n\n\t\t\t<div class=\"contact-field-row\">\n\t\t\t\t<div class=\"contact-" +
"field-row-cell-label\">\n\t\t\t\t\t<span>");

#line 131 "..\..\ContactControlResources\_ContactControl.cshtml"
                   Write(Resource.Home);

#line default
#line hidden
WriteLiteral("</span>\n\t\t\t\t</div>\n\t\t\t\t<div class=\"contact-field-row-cell-editor\">\n");

#line 133 "..\..\ContactControlResources\_ContactControl.cshtml"
                     SimpleControlHelper.SimpleControl(Html, SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_HOME_TELEPHONE_NUMBER.Tag));

#line default
#line hidden
WriteLiteral("\t\t\t\t</div>\n\t\t\t</div>\n\n\t\t\t<div class=\"contact-field-row\">\n\t\t\t\t<div class=\"cont" +
"act-field-row-cell-label\">\n\t\t\t\t\t<span>");

#line 138 "..\..\ContactControlResources\_ContactControl.cshtml"
                   Write(Resource.Fax);

#line default
#line hidden
WriteLiteral("</span>\n\t\t\t\t</div>\n\t\t\t\t<div class=\"contact-field-row-cell-editor\">\n");

#line 140 "..\..\ContactControlResources\_ContactControl.cshtml"
                     SimpleControlHelper.SimpleControl(Html, SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_BUSINESS_FAX_NUMBER.Tag));

#line default
#line hidden
WriteLiteral("\t\t\t\t</div>\n\t\t\t</div>\n\n\t\t\t<div class=\"contact-field-row\">\n\t\t\t\t<div class=\"cont" +
"act-field-row-cell-label\">\n\t\t\t\t\t<span>");

#line 145 "..\..\ContactControlResources\_ContactControl.cshtml"
                   Write(Resource.Mobile);

#line default
#line hidden
WriteLiteral("</span>\n\t\t\t\t</div>\n\t\t\t\t<div class=\"contact-field-row-cell-editor\">\n");

#line 147 "..\..\ContactControlResources\_ContactControl.cshtml"
                     SimpleControlHelper.SimpleControl(Html, SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_MOBILE_TELEPHONE_NUMBER.Tag));

#line default
#line hidden
WriteLiteral("\t\t\t\t</div>\n\t\t\t</div>\n\n\t\t</div>\n\t</fieldset>\n");
// The Other group combines the three hidden email slots with one visible address and display-name
// pair that edits them.
WriteLiteral("\t<fieldset class=\"groupBox\">\n\t\t<label class=\"groupBox-label\">");

#line 153 "..\..\ContactControlResources\_ContactControl.cshtml"
                                           Write(Resource.Other);

#line default
#line hidden
WriteLiteral("</label>\n");

#line 154 "..\..\ContactControlResources\_ContactControl.cshtml"
// Each of the three email slots is a hidden triple of address, display name and address type. Only
// one slot at a time is shown through the visible pair below, and the script copies values in and
// out by EditorControlID.
SimpleControlSettings email1EmailAddressEditor = SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.Email1EmailAddress.Tag);
email1EmailAddressEditor.Hidden = true;
SimpleControlHelper.SimpleControl(Html, email1EmailAddressEditor);

#line default
#line hidden

#line 155 "..\..\ContactControlResources\_ContactControl.cshtml"
 SimpleControlSettings displayNameEditorEmail1 = SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.Email1DisplayName.Tag);
 displayNameEditorEmail1.Hidden = true;
 SimpleControlHelper.SimpleControl(Html, displayNameEditorEmail1);

#line default
#line hidden

#line 156 "..\..\ContactControlResources\_ContactControl.cshtml"
 // Address type for slot 1. changeEmailAddress writes 'SMTP' here only when isEmpty reports it
 // empty, so a type already stored is kept on later edits.
 SimpleControlSettings addressTypeEmail1Editor = SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.Email1EmailAddressType.Tag);
 addressTypeEmail1Editor.Hidden = true;
 SimpleControlHelper.SimpleControl(Html, addressTypeEmail1Editor);

#line default
#line hidden

#line 158 "..\..\ContactControlResources\_ContactControl.cshtml"
 // Slot 2 mirrors slot 1 with its own three tags. The script's case 2 branches address these
 // editors.
 SimpleControlSettings email2EmailAddressEditor = SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.Email2EmailAddress.Tag);
 email2EmailAddressEditor.Hidden = true;
 SimpleControlHelper.SimpleControl(Html, email2EmailAddressEditor);

#line default
#line hidden

#line 159 "..\..\ContactControlResources\_ContactControl.cshtml"
  SimpleControlSettings displayNameEditorEmail2 = SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.Email2DisplayName.Tag);
  displayNameEditorEmail2.Hidden = true;
  SimpleControlHelper.SimpleControl(Html, displayNameEditorEmail2);

#line default
#line hidden

#line 160 "..\..\ContactControlResources\_ContactControl.cshtml"
  SimpleControlSettings addressTypeEmail2Editor = SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.Email2EmailAddressType.Tag);
  addressTypeEmail2Editor.Hidden = true;
  SimpleControlHelper.SimpleControl(Html, addressTypeEmail2Editor);

#line default
#line hidden

#line 162 "..\..\ContactControlResources\_ContactControl.cshtml"
 // Slot 3 mirrors slot 1 with its own three tags. The script's case 3 branches address these
 // editors.
 SimpleControlSettings email3EmailAddressEditor = SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.Email3EmailAddress.Tag);
 email3EmailAddressEditor.Hidden = true;
 SimpleControlHelper.SimpleControl(Html, email3EmailAddressEditor);

#line default
#line hidden

#line 163 "..\..\ContactControlResources\_ContactControl.cshtml"
  SimpleControlSettings displayNameEditorEmail3 = SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.Email3DisplayName.Tag);
  displayNameEditorEmail3.Hidden = true;
  SimpleControlHelper.SimpleControl(Html, displayNameEditorEmail3);

#line default
#line hidden

#line 164 "..\..\ContactControlResources\_ContactControl.cshtml"
  SimpleControlSettings addressTypeEmail3Editor = SimpleControlSettingsBuilder.Create(Model, ContactPartialDocumentCardInfo.FormUniqueName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.Email3EmailAddressType.Tag);
  addressTypeEmail3Editor.Hidden = true;
  SimpleControlHelper.SimpleControl(Html, addressTypeEmail3Editor);

#line default
#line hidden
WriteLiteral("\n\t\t<div class=\"contact-field-row\">\n\t\t\t<div class=\"contact-field-row-cell-label\"" +
"  style=\"vertical-align: middle; padding-bottom: 1px;padding-top: 2px;\">\n\t\t\t\t<d" +
"iv class=\"btn-group\">\n\t\t\t\t\t<button id=\"");

#line 167 "..\..\ContactControlResources\_ContactControl.cshtml"
                              // The main email button and the dropdown share one btn-group. The
                              // main button selects slot 1, the same as the first menu entry, so
                              // the dropdown is needed only to reach slots 2 and 3.
                              Write(emailAddressButtonId);

#line default
#line hidden
WriteLiteral("\" class=\"btn btn-default btn-sm\">\r\n\t\t\t\t\t\t");

#line 168 "..\..\ContactControlResources\_ContactControl.cshtml"
                    Write(Resource.Email);

#line default
#line hidden
WriteLiteral("\r\n\t\t\t\t\t</button>\n\t\t\t\t\t<button type=\"button\" class=\"btn btn-default btn-s" +
"m dropdown-toggle\" data-toggle=\"dropdown\">\r\n\t\t\t\t\t\t<span class=\"caret\"></span>\r\n\t" +
"\t\t\t\t</button>\r\n\t\t\t\t\t<ul class=\"dropdown-menu\" role=\"menu\">\r\n\t\t\t\t\t\t<li>\r\n\t\t\t" +
"\t\t\t\t<a href=\"#\" id=\"");

#line 176 "..\..\ContactControlResources\_ContactControl.cshtml"
                                            Write(emailAddressButton1Id);

#line default
#line hidden
WriteLiteral("\">\r\n\t\t\t\t\t\t\t\t");

#line 177 "..\..\ContactControlResources\_ContactControl.cshtml"
                           Write(Resource.Email);

#line default
#line hidden
WriteLiteral("\r\n\t\t\t\t\t\t\t</a>\r\n\t\t\t\t\t\t</li>\r\n\t\t\t\t\t\t<li>\r\n\t\t\t\t\t\t\t<a href=\"#\" id=\"");

#line 180 "..\..\ContactControlResources\_ContactControl.cshtml"
                                               Write(emailAddressButton2Id);

#line default
#line hidden
WriteLiteral("\">\r\n\t\t\t\t\t\t\t\t");

#line 181 "..\..\ContactControlResources\_ContactControl.cshtml"
                           Write(Resource.Email);

#line default
#line hidden
// Slots 2 and 3 are labelled with the Email resource followed by " 2" or " 3". Slot 1 uses the
// bare resource.
WriteLiteral(" 2\r\n\t\t\t\t\t\t\t</a>\r\n\t\t\t\t\t\t</li>\r\n\t\t\t\t\t\t<li>\r\n\t\t\t\t\t\t\t<a href=\"#" +
"\" id=\"");

#line 184 "..\..\ContactControlResources\_ContactControl.cshtml"
                                               Write(emailAddressButton3Id);

#line default
#line hidden
WriteLiteral("\">\r\n\t\t\t\t\t\t\t\t");

#line 185 "..\..\ContactControlResources\_ContactControl.cshtml"
                           Write(Resource.Email);

#line default
#line hidden
WriteLiteral(" 3\r\n\t\t\t\t\t\t\t</a>\r\n\t\t\t\t\t\t</li>\r\n\t\t\t\t\t</ul>\n\t\t\t\t</div>\n\t\t\t</div>\n" +
"\t\t\t<div class=\"contact-field-row-cell-editor\"  style=\"vertical-align: middle;\">\n" +
"\t\t\t\t<input id=\"");

#line 191 "..\..\ContactControlResources\_ContactControl.cshtml"
                    // Visible address input for the current slot. It has no name attribute, so
                    // edits reach the hidden slot editors only through changeEmailAddress.
                    Write(emailAddressId);

#line default
#line hidden
WriteLiteral("\" maxlength=\"450\" style=\"width: 100%;\" type=\"text\" class=\"form-control input-sm\"" +
"/>\n\t\t\t</div>\n\t\t</div>\n\n\t\t<div class=\"contact-field-row\">\n\t\t\t<div class=\"contact-" +
"field-row-cell-label\">\n\t\t\t\t<span>");

#line 196 "..\..\ContactControlResources\_ContactControl.cshtml"
               Write(Resource.ShortName);

#line default
#line hidden
WriteLiteral("</span>\n\t\t\t</div>\n\t\t\t<div class=\"contact-field-row-cell-editor\">\n\t\t\t\t<input" +
" id=\"");

#line 198 "..\..\ContactControlResources\_ContactControl.cshtml"
                    // Display name for the current email slot. When the address changes, the
                    // script overwrites this field with the combo's name followed by the address
                    // in parentheses.
                    Write(displayNameEditorEmailId);

#line default
#line hidden
WriteLiteral("\" maxlength=\"450\" style=\"width: 100%;\" type=\"text\" class=\"form-control input-sm\"" +
"/>\n\t\t\t</div>\n\t\t</div>\n\t</fieldset>\n");
// Subscribes to the endEdit form event on the full-name input. When its value is exactly the empty
// string, the handler calls preventDefault, shows FullNameIsEmpty in the alert div with the
// alert-danger style, and re-enables the save button so the user can correct the name and save
// again.
WriteLiteral("\t<script type=\"text/javascript\">\r\n\r\n\t\tsubscribeFormEvent(\r\n\t\t\t$(\'#");

#line 207 "..\..\ContactControlResources\_ContactControl.cshtml"
            Write(fullNameEditorId);

#line default
#line hidden
WriteLiteral("\'),\r\n\t\t\t\'endEdit\',\r\n\t\t\tfunction (e, eventInfo) {\r\n\t\t\t\tif ($(\'#");

#line 210 "..\..\ContactControlResources\_ContactControl.cshtml"
                Write(fullNameEditorId);

#line default
#line hidden
WriteLiteral("\').val() == \'\') {\r\n\t\t\t\t\te.preventDefault();\r\n\r\n\t\t\t\t\tshowTestResultDIV($" +
"(\"#");

#line 213 "..\..\ContactControlResources\_ContactControl.cshtml"
                   Write(beforeSaveDivID);

#line default
#line hidden
WriteLiteral("\"), \'");

#line 213 "..\..\ContactControlResources\_ContactControl.cshtml"
                                     Write(Resource.FullNameIsEmpty);

#line default
#line hidden
WriteLiteral("\', \"alert-danger\");\r\n\r\n\t\t\t\t\t$(\'#");

#line 215 "..\..\ContactControlResources\_ContactControl.cshtml"
                Write(saveButtonID);

#line default
#line hidden
// At page ready, reladFullName first rebuilds the visible full name and the combo from the stored
// parts. After that, a change to the full-name input re-splits the typed text into parts through
// reloadNameParts. jQuery raises change on user edits, not when the script sets the value with
// .val().
WriteLiteral("\').attr(\"disabled\", false);\r\n\t\t\t\t}\n\t\t\t});\r\n\n\t\t$(function () {\n\t\t\treladFullN" +
"ame();\n\n\t\t\t$(\'#");
                Write(fullNameEditorId);

WriteLiteral("\').change(function () {\n\t\t\t\tvar $this = $(this);\n\t\t\t\treloadNameParts($this.val())" +
";\n\t\t\t});\n\n\t\t\t$(\'#");

#line 225 "..\..\ContactControlResources\_ContactControl.cshtml"
                Write(fullNameButtonId);

#line default
#line hidden
// .button() applies the jQuery UI button widget before the click handler is bound. The handler
// opens the name-parts dialog.
WriteLiteral("\').button().click(function (event) {\n\t\t\t\tevent.preventDefault();\n\t\t\t\tshowFullNameEd" +
"itorDialog();\n\t\t\t});\r\n\r\n\t\t\t$(\'#");

#line 231 "..\..\ContactControlResources\_ContactControl.cshtml"
                Write(emailAddressButtonId);

#line default
#line hidden
// Each email selector loads its slot into the visible pair through setEmailAddress. preventDefault
// stops the href="#" links from jumping to the top of the page and stops the main button from
// submitting.
WriteLiteral("\').click(function (event){\n\t\t\t\tevent.preventDefault();\n\t\t\t\tsetEmailAddress(1);\n\t\t\t});\r\n\r\n\t\t\t$(\'#");

#line 236 "..\..\ContactControlResources\_ContactControl.cshtml"
                Write(emailAddressButton1Id);

#line default
#line hidden
WriteLiteral("\').click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tsetEmailAddress(1);\r\n" +
"\t\t\t});\r\n\r\n\t\t\t$(\'#");

#line 241 "..\..\ContactControlResources\_ContactControl.cshtml"
                Write(emailAddressButton2Id);

#line default
#line hidden
WriteLiteral("\').click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tsetEmailAddress(2);\r" +
"\n\t\t\t});\r\n\r\n\t\t\t$(\'#");

#line 246 "..\..\ContactControlResources\_ContactControl.cshtml"
                Write(emailAddressButton3Id);

#line default
#line hidden
WriteLiteral("\').click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tsetEmailAddress(3);\r" +
"\n\t\t\t});\n\n\n\n\t\t\t$(\'#");

#line 253 "..\..\ContactControlResources\_ContactControl.cshtml"
                Write(emailAddressId);

#line default
#line hidden
// When the address changes, the display name is rebuilt from the combo's current text and the new
// address, overwriting anything typed there. With combo "Anna Smith" and address E, it becomes
// "Anna Smith (E)". The pair is then stored into the current slot.
WriteLiteral("\').change(function () {\n\t\t\t\tvar emailAdress = $(\'#");

#line 254 "..\..\ContactControlResources\_ContactControl.cshtml"
                                Write(emailAddressId);

#line default
#line hidden
WriteLiteral("\').val();\n\n\t\t\t\tvar fullName = $(\'#");

#line 256 "..\..\ContactControlResources\_ContactControl.cshtml"
                           Write(fullNameComboBoxId);

#line default
#line hidden
WriteLiteral("\').val();\n\n\t\t\t\tvar shortName = fullName + \" (\" + emailAdress + \")\";\n\n\t\t\t\t$(\'#" +
"");
                Write(displayNameEditorEmailId);

WriteLiteral("\').val(shortName);\n\n\t\t\t\tchangeEmailAddress();\n\t\t\t});\n\n\t\t\t$(\'#");

#line 263 "..\..\ContactControlResources\_ContactControl.cshtml"
                Write(displayNameEditorEmailId);

#line default
#line hidden
// A display-name edit alone is stored into the current slot without touching the address.
// setEmailAddress(1) runs at ready, so slot 1 is shown first.
WriteLiteral("\').change(function () {\n\t\t\t\tchangeEmailAddress();\n\t\t\t});\n\n\t\t\tsetEmailAddress(1)" +
";\n\n\t\t\t$(\'#");

#line 268 "..\..\ContactControlResources\_ContactControl.cshtml"
                // Choosing another ordering in the combo copies it straight into the hidden
                // display-name editor.
                Write(fullNameComboBoxId);

#line default
#line hidden
WriteLiteral("\').change(function () {\n\t\t\t\tvar fullName = $(\'#");

#line 269 "..\..\ContactControlResources\_ContactControl.cshtml"
                           Write(fullNameComboBoxId);

#line default
#line hidden
WriteLiteral("\').val();\n\n\t\t\t\tvar $displayNameEditor = $(\'#");

#line 271 "..\..\ContactControlResources\_ContactControl.cshtml"
                                     Write(displayNameEditor.EditorControlID);

#line default
#line hidden
// currentEmailIndex starts at 1 and is declared at the script's top level. setEmailAddress sets
// it, and changeEmailAddress reads it to choose which slot receives the visible values.
// setEmailAddress copies slot n's hidden address and display name into the visible pair. An index
// outside 1 to 3 still updates currentEmailIndex but copies nothing.
WriteLiteral("\');\n\n\t\t\t\t$displayNameEditor.val(fullName);\n\t\t\t});\n\t\t});\n\n\t\tvar currentEmailI" +
"ndex = 1;\n\n\t\tfunction setEmailAddress(emailIndex) {\n\t\t\tcurrentEmailIndex = emailIndex;" +
"\n\n\t\t\tvar $emailAddress = $(\'#");

#line 280 "..\..\ContactControlResources\_ContactControl.cshtml"
                             Write(emailAddressId);

#line default
#line hidden
WriteLiteral("\');\n\t\t\tvar $emailDisplayName = $(\'#");

#line 281 "..\..\ContactControlResources\_ContactControl.cshtml"
                                 Write(displayNameEditorEmailId);

#line default
#line hidden
WriteLiteral("\');\n\n\t\t\tswitch (emailIndex) {\n\t\t\tcase 1:\n\t\t\t\t{\n\t\t\t\t\tvar $email1Address" +
" = $(\'#");

#line 285 "..\..\ContactControlResources\_ContactControl.cshtml"
                                 // Slot 1's address type is not copied into the visible pair. It
                                 // is only read and defaulted when values are written back.
                                 Write(email1EmailAddressEditor.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\t\t\tvar $email1DisplayName = $(\'#");

#line 286 "..\..\ContactControlResources\_ContactControl.cshtml"
                                         Write(displayNameEditorEmail1.EditorControlID);

#line default
#line hidden
WriteLiteral(@"');

					$emailAddress.val($email1Address.val());
					$emailDisplayName.val($email1DisplayName.val());
				}
				break;
			case 2:
				{
					var $email2Address = $('#");

#line 293 "..\..\ContactControlResources\_ContactControl.cshtml"
                                 Write(email2EmailAddressEditor.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\t\t\tvar $email2DisplayName = $(\'#");

#line 294 "..\..\ContactControlResources\_ContactControl.cshtml"
                                         Write(displayNameEditorEmail2.EditorControlID);

#line default
#line hidden
WriteLiteral(@"');

					$emailAddress.val($email2Address.val());
					$emailDisplayName.val($email2DisplayName.val());
				}
				break;
			case 3:
				{
					var $email3Address = $('#");

#line 301 "..\..\ContactControlResources\_ContactControl.cshtml"
                                 Write(email3EmailAddressEditor.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\t\t\tvar $email3DisplayName = $(\'#");

#line 302 "..\..\ContactControlResources\_ContactControl.cshtml"
                                         Write(displayNameEditorEmail3.EditorControlID);

#line default
#line hidden
WriteLiteral(@"');

					$emailAddress.val($email3Address.val());
					$emailDisplayName.val($email3DisplayName.val());
				}
				break;
			default:
			}
		}

		function changeEmailAddress() {
			var $emailAddress = $('#");

#line 312 "..\..\ContactControlResources\_ContactControl.cshtml"
                             Write(emailAddressId);

#line default
#line hidden
WriteLiteral("\');\n\t\t\tvar $emailDisplayName = $(\'#");

#line 313 "..\..\ContactControlResources\_ContactControl.cshtml"
                                 Write(displayNameEditorEmailId);

#line default
#line hidden
WriteLiteral("\');\n\n\t\t\tswitch (currentEmailIndex) {\n\t\t\t\tcase 1:\n\t\t\t\t\t{\n\t\t\t\t\t\tvar $e" +
"mail1Address = $(\'#");

#line 316 "..\..\ContactControlResources\_ContactControl.cshtml"
                                         Write(email1EmailAddressEditor.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\t\t\t\tvar $email1DisplayName = $(\'#");

#line 317 "..\..\ContactControlResources\_ContactControl.cshtml"
                                                 Write(displayNameEditorEmail1.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\t\t\t\tvar $email1Type = $(\'#");

#line 318 "..\..\ContactControlResources\_ContactControl.cshtml"
                                         Write(addressTypeEmail1Editor.EditorControlID);

#line default
#line hidden
// The 'SMTP' default is applied only after the address is copied. An emptied address therefore
// still leaves the type set once it has been defaulted.
WriteLiteral(@"');

						$email1Address.val($emailAddress.val());
						$email1DisplayName.val($emailDisplayName.val());
						if (isEmpty($email1Type.val()))
							$email1Type.val('SMTP');
					}
					break;
				case 2:
					{
						var $email2Address = $('#");

#line 326 "..\..\ContactControlResources\_ContactControl.cshtml"
                                         Write(email2EmailAddressEditor.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\t\t\t\tvar $email2DisplayName = $(\'#");

#line 327 "..\..\ContactControlResources\_ContactControl.cshtml"
                                                 Write(displayNameEditorEmail2.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\t\t\t\tvar $email2Type = $(\'#");

#line 328 "..\..\ContactControlResources\_ContactControl.cshtml"
                                         Write(addressTypeEmail2Editor.EditorControlID);

#line default
#line hidden
WriteLiteral(@"');

						$email2Address.val($emailAddress.val());
						$email2DisplayName.val($emailDisplayName.val());
						if (isEmpty($email2Type.val()))
							$email2Type.val('SMTP');
					}
					break;
				case 3:
					{
						var $email3Address = $('#");

#line 336 "..\..\ContactControlResources\_ContactControl.cshtml"
                                         Write(email3EmailAddressEditor.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\t\t\t\tvar $email3DisplayName = $(\'#");

#line 337 "..\..\ContactControlResources\_ContactControl.cshtml"
                                                 Write(displayNameEditorEmail3.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\t\t\t\tvar $email3Type = $(\'#");

#line 338 "..\..\ContactControlResources\_ContactControl.cshtml"
                                         Write(addressTypeEmail3Editor.EditorControlID);

#line default
#line hidden
// Builds the dialog markup as one string with four rows: a prefix select, then name, middle-name
// and surname inputs. The fixed ids inside it are later found with $win.find, which searches only
// within this dialog's element.
WriteLiteral(@"');

						$email3Address.val($emailAddress.val());
						$email3DisplayName.val($emailDisplayName.val());
						if (isEmpty($email3Type.val()))
							$email3Type.val('SMTP');
					}
					break;
				default:
			}
		}

		function showFullNameEditorDialog() {
			var dialogView = ""<div class='contact-field-table' style='display: table; height:100px; width:100%;'>"";

			dialogView += ""<div class='contact-field-row'>"";
			dialogView += ""<div class='contact-field-row-cell-label'>"";
			dialogView += ""<span>");

#line 354 "..\..\ContactControlResources\_ContactControl.cshtml"
                        Write(Resource.Prefix);

#line default
#line hidden
WriteLiteral("</span>\";\n\t\t\tdialogView += \"</div>\";\n\t\t\tdialogView += \"<div class=\'contact-field" +
"-row-cell-editor\'>\";\n\t\t\tdialogView += \"<select id=\'prefixEditorField\' class=\'form-co" +
"ntrol input-sm\' style=\'width: 100%; color: #000000; border: 1px solid #cccccc;\'>\";\n" +
"\t\t\tdialogView += \"<option value=\'");

#line 357 "..\..\ContactControlResources\_ContactControl.cshtml"
                       // Each prefix option uses the same localized resource for value and text.
                       // The stored prefix is therefore the localized word, and
                       // comboBoxSelectValue matches it by that word when the dialog opens.
                       Write(Resource.Mister);

#line default
#line hidden
WriteLiteral("\'>");

#line 357 "..\..\ContactControlResources\_ContactControl.cshtml"
                                                      Write(Resource.Mister);

#line default
#line hidden
WriteLiteral("</option>\";\n\t\t\tdialogView += \"<option value=\'");

#line 358 "..\..\ContactControlResources\_ContactControl.cshtml"
                       Write(Resource.Miss);

#line default
#line hidden
WriteLiteral("\'>");

#line 358 "..\..\ContactControlResources\_ContactControl.cshtml"
                                                    Write(Resource.Miss);

#line default
#line hidden
WriteLiteral("</option>\";\n\t\t\tdialogView += \"<option value=\'");

#line 359 "..\..\ContactControlResources\_ContactControl.cshtml"
                       Write(Resource.Professor);

#line default
#line hidden
WriteLiteral("\'>");

#line 359 "..\..\ContactControlResources\_ContactControl.cshtml"
                                                         Write(Resource.Professor);

#line default
#line hidden
WriteLiteral("</option>\";\n\t\t\tdialogView += \"<option value=\'");

#line 360 "..\..\ContactControlResources\_ContactControl.cshtml"
                       Write(Resource.Comrade);

#line default
#line hidden
WriteLiteral("\'>");

#line 360 "..\..\ContactControlResources\_ContactControl.cshtml"
                                                        Write(Resource.Comrade);

#line default
#line hidden
WriteLiteral("</option>\";\n\t\t\tdialogView += \"<option value=\'");

#line 361 "..\..\ContactControlResources\_ContactControl.cshtml"
                       Write(Resource.Doctor);

#line default
#line hidden
WriteLiteral("\'>");

#line 361 "..\..\ContactControlResources\_ContactControl.cshtml"
                                                       Write(Resource.Doctor);

#line default
#line hidden
WriteLiteral("</option>\";\n\t\t\tdialogView += \"</select>\";\n\t\t\tdialogView += \"</div>\";\n\t\t\tdial" +
"ogView += \"</div>\";\n\n\t\t\tdialogView += \"<div class=\'contact-field-row\'>\";\n\t\t\tdialogVi" +
"ew += \"<div class=\'contact-field-row-cell-label\'>\";\n\t\t\tdialogView += \"<span>");

#line 368 "..\..\ContactControlResources\_ContactControl.cshtml"
                        Write(Resource.Name);

#line default
#line hidden
WriteLiteral("</span>\";\n\t\t\tdialogView += \"</div>\";\n\t\t\tdialogView += \"<div class=\'contact-field" +
"-row-cell-editor\'>\";\r\n\t\t\tdialogView += \"<input id=\'nameEditorField\' class=\'form-contro" +
"l input-sm\' maxlength=\'450\' style=\'width: 100%;\' type=\'text\'/>\";\n\t\t\tdialogView += \"</di" +
"v>\";\n\t\t\tdialogView += \"</div>\";\n\n\t\t\tdialogView += \"<div class=\'contact-field-row\'>\";" +
"\n\t\t\tdialogView += \"<div class=\'contact-field-row-cell-label\'>\";\n\t\t\tdialogView += \"<sp" +
"an>");

#line 374 "..\..\ContactControlResources\_ContactControl.cshtml"
                        Write(Resource.MiddleName);

#line default
#line hidden
WriteLiteral("</span>\";\n\t\t\tdialogView += \"</div>\";\n\t\t\tdialogView += \"<div class=\'contact-field" +
"-row-cell-editor\'>\";\r\n\t\t\tdialogView += \"<input id=\'middleNameEditorField\' class=\'form-c" +
"ontrol input-sm\' maxlength=\'450\' style=\'width: 100%;\' type=\'text\'/>\";\n\t\t\tdialogView += \"<" +
"/div>\";\n\t\t\tdialogView += \"</div>\";\n\n\t\t\tdialogView += \"<div class=\'contact-field-row\'>\"" +
";\n\t\t\tdialogView += \"<div class=\'contact-field-row-cell-label\'>\";\n\t\t\tdialogView += \"<span" +
">");

#line 380 "..\..\ContactControlResources\_ContactControl.cshtml"
                        Write(Resource.Surname);

#line default
#line hidden
WriteLiteral("</span>\";\n\t\t\tdialogView += \"</div>\";\n\t\t\tdialogView += \"<div class=\'contact-field" +
"-row-cell-editor\'>\";\r\n\t\t\tdialogView += \"<input id=\'surNameEditorField\' class=\'form-cont" +
"rol input-sm\' maxlength=\'450\' style=\'width: 100%;\' type=\'text\'/>\";\n\t\t\tdialogView += \"</div" +
">\";\n\t\t\tdialogView += \"</div>\";\n\n\t\t\tdialogView += \"</div>\";\n\n\t\t\tvar $win = dialogTempl" +
"ate(\'");

#line 388 "..\..\ContactControlResources\_ContactControl.cshtml"
// dialogTemplate receives the FullNameVerification title and the markup string, and returns the
// element that is turned into a jQuery UI dialog below.
Write(Resource.FullNameVerification);

#line default
#line hidden
WriteLiteral("\', dialogView);\n\n\t\t\tvar $prefixNameEditor = $(\'#");

#line 390 "..\..\ContactControlResources\_ContactControl.cshtml"
                                  // These are the hidden part editors of the form itself, not the
                                  // dialog fields. The dialog's create handler reads them to
                                  // prefill the fields.
                                  Write(prefixNameEditor.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\tvar $nameEditor = $(\'#");

#line 391 "..\..\ContactControlResources\_ContactControl.cshtml"
                         Write(givenNameEditor.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\tvar $middleNameEditor = $(\'#");

#line 392 "..\..\ContactControlResources\_ContactControl.cshtml"
                               Write(middleNameEditor.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\tvar $surNameEditor = $(\'#");

#line 393 "..\..\ContactControlResources\_ContactControl.cshtml"
                            Write(surnameEditor.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\tvar $fullNameEditor = $(\'#");

#line 394 "..\..\ContactControlResources\_ContactControl.cshtml"
                             Write(fullNameEditorId);

#line default
#line hidden
// The dialog is modal, 500 by 300 pixels and not resizable. The dialog fields are looked up inside
// $win, while the hidden editors above are looked up across the whole page.
WriteLiteral("\');\n\n\t\t\tvar $prefixEditorField = $win.find(\'#prefixEditorField\');\n\t\t\tvar $nameEdi" +
"torField = $win.find(\'#nameEditorField\');\n\t\t\tvar $middleNameEditorField = $win.find" +
"(\'#middleNameEditorField\');\n\t\t\tvar $surNameEditorField = $win.find(\'#surNameEditorFiel" +
"d\');\n\n\t\t\t$win.dialog({\r\n\t\t\t\twidth: 500,\r\n\t\t\t\theight: 300,\r\n\t\t\t\tmodal: true" +
",\r\n\t\t\t\tresizable: false,\r\n\t\t\t\tcreate: function () {\r\n\t\t\t\t\tvar $dialog = $(this)." +
"closest(\'.ui-dialog\');\r\n\t\t\t\t\tshowReloader2($dialog.find(\'#\' + containerID), ");

#line 406 "..\..\ContactControlResources\_ContactControl.cshtml"
                                              // showInNewWindow is written as the text "true" or
                                              // "false", which the script receives as a JavaScript
                                              // boolean literal.
                                              Write(showInNewWindow.ToString().ToLower());

#line default
#line hidden
// OK collects [prefix, given, middle, surname] from the dialog and stores them through fillParts.
// It then rebuilds the visible name: the prefix and a space always lead, the other parts are
// appended when not empty, and $.trim removes edge spaces. For example "Dr", "Anna", "", "Smith"
// gives "Dr Anna Smith". Setting the value with .val() raises no change event, so reloadNameParts
// does not re-split this text.
WriteLiteral(");\r\n\t\t\t\t},\r\n\t\t\t\tbuttons: [\r\n\t\t\t\t\t\t{ class: \'btn btn-primary\',\r\n\t\t\t" +
"\t\t\t\tid: \'selectButtonChoose\',\r\n\t\t\t\t\t\t\ttext: \'OK\',\r\n\t\t\t\t\t\t\t\'data-dismiss" +
"\': \'modal\',\r\n\t\t\t\t\t\t\tclick: function () {\r\n\t\t\t\t\t\t\t\tvar names = [$prefixEditorFi" +
"eld.val(), $nameEditorField.val(), $middleNameEditorField.val(), $surNameEditorField" +
".val()];\r\n\t\t\t\t\t\t\t\tfillParts(names);\r\n\r\n\t\t\t\t\t\t\t\tvar fullName = names[0] + " +
"\" \";\r\n\t\t\t\t\t\t\t\tif (!isEmpty(names[1]))\r\n\t\t\t\t\t\t\t\t\tfullName += names[1] + \" \";" +
"\r\n\t\t\t\t\t\t\t\tif (!isEmpty(names[2]))\r\n\t\t\t\t\t\t\t\t\tfullName += names[2] + \" \";\r\n\t\t\t" +
"\t\t\t\t\tif (!isEmpty(names[3]))\r\n\t\t\t\t\t\t\t\t\tfullName += names[3];\r\n\t\t\t\t\t\t\t\t$full" +
"NameEditor.val($.trim(fullName));\r\n\t\t\t\t\t\t\t\t$(this).dialog(\'close\');\r\n\t\t\t\t\t\t\t}\r\n" +
"\t\t\t\t\t\t},\r\n\t\t\t\t\t\t{ class: \'btn btn-default\',\r\n\t\t\t\t\t\t\ttext: localizationText" +
".Cancel,\r\n\t\t\t\t\t\t\t\'data-dismiss\': \'modal\',\r\n\t\t\t\t\t\t\tclick: function () { $(this" +
").dialog(\"close\"); }\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t],\r\n\t\t\t\tcreate: function () {\r\n\t\t\t\t\tfixMo" +
"dalDialog($(this), \'\', \'");

#line 432 "..\..\ContactControlResources\_ContactControl.cshtml"
                            Write(Resource.FullNameVerification);

#line default
#line hidden
// The create handler sets the dialog title and copies the hidden parts into the dialog fields.
// close removes the element, so each open builds a fresh dialog. reloadNameParts trims the typed
// name, splits it on single spaces and drops empty pieces, so "Anna  Marie Smith" becomes ["Anna",
// "Marie", "Smith"] before fillParts.
WriteLiteral("\');\r\n\r\n\t\t\t\t\tcomboBoxSelectValue($prefixEditorField, $prefixNameEditor.val());\r" +
"\n\t\t\t\t\t$nameEditorField.val($nameEditor.val());\r\n\t\t\t\t\t$middleNameEditorField.val" +
"($middleNameEditor.val());\r\n\t\t\t\t\t$surNameEditorField.val($surNameEditor.val());\r" +
"\n\t\t\t\t},\r\n\t\t\t\tclose: function () {\r\n\t\t\t\t\t$win.remove();\r\n\t\t\t\t}\r\n\t\t\t});\n\t\t" +
"}\n\n\t\tfunction reloadNameParts(fullName) {\n\t\t\tvar parts = $.trim(fullName).split(" +
"\" \");\n\n\t\t\tvar names = [ ];\n\n\t\t\tvar index = 0;\n\n\t\t\tfor (var i in parts)\n\t\t\t{\n\t\t\t" +
"\tvar value = $.trim(parts[i]);\n\t\t\t\tif (isEmpty(value))\n\t\t\t\t\tcontinue;\n\t\t\t\tnames[in" +
"dex] = value;\n\t\t\t\tindex++;\n\t\t\t}\n\n\t\t\tfillParts(names);\n\t\t}\n\n\t\tfunction updateName" +
"s(names)\n\t\t{\n\t\t\tfullNameComboBoxClear();\n\n\t\t\tswitch (names.length)\n\t\t\t{\n\t\t\t\tcase" +
" 0:\n\t\t\t\t\tnames = [ null, null, null, null ];\n\t\t\t\t\tbreak;\n\t\t\t\tcase 1:\n\t\t\t\t\tnames = [ null, names[0], null, null ];\n\t\t\t\t" +
"\tfullNameComboBoxAdd(names[1]);\n\t\t\t\t\tbreak;\n\t\t\t\tcase 2:\n\t\t\t\t\tnames = [null, names[" +
"0], null, names[1] ];\n\t\t\t\t\tfullNameComboBoxAdd(names[1] +\" \" + names[3]);\n\t\t\t\t\tbre" +
"ak;\n\t\t\t\tcase 3:\n\t\t\t\t\tnames = [ null, names[0], names[1], names[2] ];\n\t\t\t\t\tfullNa" +
"meComboBoxAdd(names[1] + \" \" + names[2] + \" \" + names[3]);\n\t\t\t\t\tfullNameComboBoxAdd(n" +
"ames[3] + \", \" + names[1] + \" \" + names[2]);\n\t\t\t\t\tbreak;\n\t\t\t\tcase 4:\n\t\t\t\t\tnames" +
" = [ names[0], names[1], names[2], names[3] ];\n\t\t\t\t\tfullNameComboBoxAdd(names[1] + \" " +
"\" + names[2] + \" \" + names[3]);\n\t\t\t\t\tfullNameComboBoxAdd(names[3] + \", \" + names[1] " +
"+ \" \" + names[2]);\n\t\t\t\t\tbreak;\n\t\t\t\tdefault:\n\t\t\t\t\tnames = [names[0], names[1], " +
"names[2], names.slice(3).join(\" \")];\n\t\t\t\t\tfullNameComboBoxAdd(name" +
"s[1] + \" \" + names[2] + \" \" + names[3]);\n\t\t\t\t\tfullNameComboBoxAdd(names[3] + \", \" + na" +
"mes[1] + \" \" + names[2]);\n\t\t\t\t\tbreak;\n\t\t\t}\n\n\t\t\treturn names;\n\t\t}\n\n\t\tfunction fillPa" +
"rts(names) {\n\t\t\tnames = updateNames(names);\n\n\t\t\tvar $prefixNameEditorID = $(\'#");

#line 492 "..\..\ContactControlResources\_ContactControl.cshtml"
                          // updateNames clears the combo and maps a word list onto [prefix, given,
                          // middle, surname] by count. None gives four nulls; ["Anna"] gives a
                          // given name only; ["Anna", "Smith"] adds "Anna Smith". Three words fill
                          // given, middle and surname and add "Anna Marie Smith" and "Smith, Anna
                          // Marie". Four are taken as they stand, the first being the prefix.
                          // Longer lists join the tail into the surname, so [Dr, Anna, Marie, van,
                          // Berg] gives "van Berg". A typed name thus gets a prefix only from four
                          // words up.
                          Write(prefixNameEditor.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\tvar $nameEditorID = $(\'#");

#line 493 "..\..\ContactControlResources\_ContactControl.cshtml"
                       Write(givenNameEditor.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\tvar $middleNameEditorID = $(\'#");

#line 494 "..\..\ContactControlResources\_ContactControl.cshtml"
                             Write(middleNameEditor.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\tvar $surNameEditorID = $(\'#");

#line 495 "..\..\ContactControlResources\_ContactControl.cshtml"
                          Write(surnameEditor.EditorControlID);

#line default
#line hidden
// fillParts writes each normalised part into its hidden editor, writing '' wherever isEmpty
// reports the part empty. Parts missing from a shorter name therefore clear any value left from an
// earlier name.
WriteLiteral("\');\n\n\t\t\tif (isEmpty(names[0])) {\n\t\t\t\t$prefixNameEditorID.val(\'\');\n\t\t\t} else {\n");
WriteLiteral("\t\t\t\t$prefixNameEditorID.val(names[0]);\n\t\t\t}\n\n\t\t\tif (isEmpty(names[1])) {\n");
WriteLiteral("\t\t\t\t$nameEditorID.val(\'\');\n\t\t\t} else {\n");
WriteLiteral("\t\t\t\t$nameEditorID.val(names[1]);\n\t\t\t}\n\n\t\t\tif (isEmpty(names[2])) {\n");
WriteLiteral("\t\t\t\t$middleNameEditorID.val(\'\');\n\t\t\t} else {\n");
WriteLiteral("\t\t\t\t$middleNameEditorID.val(names[2]);\n\t\t\t}\n\n\t\t\tif (isEmpty(names[3])) {\n");
WriteLiteral("\t\t\t\t$surNameEditorID.val(\'\');\n\t\t\t} else {\n");
WriteLiteral("\t\t\t\t$surNameEditorID.val(names[3]);\r\n\t\t\t}\r\n\r\n\t\t\tvar fullName = $(\'#");

#line 524 "..\..\ContactControlResources\_ContactControl.cshtml"
                       // After the parts are written, the display name is set from the combo's
                       // current value, which updateNames has just rebuilt. When there were no
                       // words, the combo has no entries to take a value from.
                       Write(fullNameComboBoxId);

#line default
#line hidden
WriteLiteral("\').val();\r\n\t\t\tvar $displayNameEditor = $(\'#");

#line 525 "..\..\ContactControlResources\_ContactControl.cshtml"
                                 Write(displayNameEditor.EditorControlID);

#line default
#line hidden
// These wrappers apply comboBoxClear, comboBoxAdd and comboBoxSelectValue to this form's combo
// box, looked up by fullNameComboBoxId each time they run.
WriteLiteral("\');\r\n\t\t\t$displayNameEditor.val(fullName);\n\t\t}\n\n\t\tfunction fullNameComboBoxClear" +
"() {\n\t\t\tcomboBoxClear($(\'#");

#line 530 "..\..\ContactControlResources\_ContactControl.cshtml"
                                   Write(fullNameComboBoxId);

#line default
#line hidden
WriteLiteral("\'));\n\t\t}\n\n\t\tfunction fullNameComboBoxAdd(value) {\n\t\t\tcomboBoxAdd($(\'#");

#line 534 "..\..\ContactControlResources\_ContactControl.cshtml"
                                 Write(fullNameComboBoxId);

#line default
#line hidden
WriteLiteral("\'), value);\n\t\t}\n\n\t\tfunction fullNameComboBoxSelectValue(value) {\n\t\t\tcomboBoxSele" +
"ctValue($(\'#");

#line 538 "..\..\ContactControlResources\_ContactControl.cshtml"
                                            Write(fullNameComboBoxId);

#line default
#line hidden
// reladFullName rebuilds the visible name from the hidden parts at page ready. The four stored
// values fill array slots 0 to 3, so updateNames always takes its four-element branch and
// repopulates the combo. Prefix '', given 'Anna', middle 'Marie' and surname 'Smith' end up shown
// as "Anna Marie Smith".
WriteLiteral("\'), value);\n\t\t}\n\n\t\tfunction reladFullName() {\n\n\t\t\tvar $fullNameEditor = $(\'#");

#line 542 "..\..\ContactControlResources\_ContactControl.cshtml"
                             Write(fullNameEditorId);

#line default
#line hidden
WriteLiteral("\');\n\t\t\tvar $prefixNameEditor = $(\'#");

#line 543 "..\..\ContactControlResources\_ContactControl.cshtml"
                                  Write(prefixNameEditor.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\tvar $nameEditor = $(\'#");

#line 544 "..\..\ContactControlResources\_ContactControl.cshtml"
                         Write(givenNameEditor.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\tvar $middleNameEditor = $(\'#");

#line 545 "..\..\ContactControlResources\_ContactControl.cshtml"
                               Write(middleNameEditor.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\tvar $surNameEditor = $(\'#");

#line 546 "..\..\ContactControlResources\_ContactControl.cshtml"
                            Write(surnameEditor.EditorControlID);

#line default
#line hidden
WriteLiteral("\');\n\t\t\tvar $displayNameEditor = $(\'#");

#line 547 "..\..\ContactControlResources\_ContactControl.cshtml"
                                 Write(displayNameEditor.EditorControlID);

#line default
#line hidden
// The loop compacts the same array in place, moving each non-empty value to the next free index
// before length is cut to the count kept. The combo entry equal to the stored display name is then
// selected, so a saved ordering such as "Smith, Anna Marie" is shown again.
WriteLiteral(@"');

			var fullName = [];

			fullName[1] = $nameEditor.val();
			fullName[3] = $surNameEditor.val();
			fullName[2] = $middleNameEditor.val();
			fullName[0] = $prefixNameEditor.val();

			fullName = updateNames(fullName);

			var currentIndex = 0;
			for(var index in fullName)
			{
				if(isEmpty(fullName[index]))
					continue;

				fullName[currentIndex] = fullName[index];
				currentIndex++;
			}
			fullName.length = currentIndex;

			$fullNameEditor.val($.trim(fullName.join("" "")));

			fullNameComboBoxSelectValue($displayNameEditor.val());
		}

	</script>
");

        }
    }
}
#pragma warning restore 1591
