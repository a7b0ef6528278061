/*
 * Serves authenticated AJAX posts for mail editing: it turns client identifier strings into
 * recipient address lists returned as JSON, resolves typed recipient names against the session's
 * address book, and builds HTML fragments that insert images and signatures into a message body.
 * The address actions first convert the strings with ToOIDs, then load them through a
 * MailAddressesHelper or the MessagingManager of the current session, and return an empty string
 * when no identifier converts. Only the three address actions catch exceptions and report them
 * through JsonError. ResolveName is static and takes the session as a parameter, and ResolveNames
 * calls it with the controller's own session.
 */
using JalmeZo.Web.Controllers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dravodor.JalmeZo.Messaging.Plugin;
using JalmeZo.Web.MailControls.Models;
using JalmeZo.Web.MailControls.Models.Signature;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.MailControls.Helpers;

namespace JalmeZo.Web.MailControls.Controllers
{
    /// <summary>
    /// Every action here requires an authenticated user, including those without their own
    /// attributes.
    /// </summary>
    [Authorize]
    public class MailControlsController : ApplicationController
    {
        [HttpPost]
        public ActionResult GetAddressesDictionary(string[] addressStringOIDs)
        {
            try
            {
                var addressOIDs = addressStringOIDs.ToOIDs();
                // When no identifier converts, the client receives an empty string rather than an
                // object, so callers must handle both shapes.
                if (addressOIDs.Length == 0) return JsonResult(string.Empty, JsonRequestBehavior.AllowGet);
                Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts.MailAddressesHelper mailAddressesHelper2 =
                    new Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts.MailAddressesHelper(SessionJalmeZo.Session);
                mailAddressesHelper2.Load(addressOIDs);

                var addressBlocks = new Dictionary<string, AddressDescriptionHolder[]>();

                // The loop is bounded by Address0 and reads Address1 to Address3 at the same
                // index, and addressStringOIDs[i] supplies the key for that index.
                for (int i = 0; i < mailAddressesHelper2.Address0.Length; i++)
                {
                    var addresses = new List<AddressDescriptionHolder>();
                    if (mailAddressesHelper2.Address0[i] != null)
                        addresses.Add(AddressDescriptionHolder.FromAddressDescription(mailAddressesHelper2.Address0[i]));
                    if (mailAddressesHelper2.Address1[i] != null)
                        addresses.Add(AddressDescriptionHolder.FromAddressDescription(mailAddressesHelper2.Address1[i]));
                    if (mailAddressesHelper2.Address2[i] != null)
                        addresses.Add(AddressDescriptionHolder.FromAddressDescription(mailAddressesHelper2.Address2[i]));
                    if (mailAddressesHelper2.Address3[i] != null)
                        addresses.Add(AddressDescriptionHolder.FromAddressDescription(mailAddressesHelper2.Address3[i]));
                    // Dictionary.Add throws on a key that is already present, so a repeated input
                    // string ends in the catch block and JsonError; for example, if only
                    // Address0[0] and Address2[0] are non-null, the first input string maps to two
                    // holders.
                    addressBlocks.Add(addressStringOIDs[i], addresses.ToArray());
                }

                return JsonResult(addressBlocks, JsonRequestBehavior.AllowGet); 
            }
            catch (Exception ex)
            {
                return JsonError(ex, JsonRequestBehavior.AllowGet);
            }
        }

        [HttpPost]
        public ActionResult GetAddresses(string[] addressStringOIDs)
        {
            try
            {
                var addressOIDs = addressStringOIDs.ToOIDs();
                if (addressOIDs.Length == 0) return JsonResult(string.Empty, JsonRequestBehavior.AllowGet);
                Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts.MailAddressesHelper mailAddressesHelper2 =
                    new Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts.MailAddressesHelper(SessionJalmeZo.Session);
                mailAddressesHelper2.Load(addressOIDs);

                // Keeps one array per index, even when all four slots are null, so empty arrays
                // appear in the output.
                var addressBlocks=new List<Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2[]>();

                for (int i = 0; i < mailAddressesHelper2.Address0.Length; i++)
                {
                    var addresses = new List<Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2>();
                    if (mailAddressesHelper2.Address0[i] != null)
                        addresses.Add(mailAddressesHelper2.Address0[i]);
                    if (mailAddressesHelper2.Address1[i] != null)
                        addresses.Add(mailAddressesHelper2.Address1[i]);
                    if (mailAddressesHelper2.Address2[i] != null)
                        addresses.Add(mailAddressesHelper2.Address2[i]);
                    if (mailAddressesHelper2.Address3[i] != null)
                        addresses.Add(mailAddressesHelper2.Address3[i]);
                    addressBlocks.Add(addresses.ToArray());
                }
                var json=string.Empty;
                // Falls back to GetAddressDescriptions only when the helper produced no rows at
                // all, that is, when Address0 was empty.
                if(!addressBlocks.Any())
                {
                     var addresses = SessionJalmeZo.Session.MessagingManager.GetAddressDescriptions(addressOIDs);
                     var ser = new System.Web.Script.Serialization.JavaScriptSerializer();
                     json = ser.Serialize(addresses);
                }
                else
                {
                    var ser = new System.Web.Script.Serialization.JavaScriptSerializer();
                    json = ser.Serialize(addressBlocks.ToArray());
                }
                // The text is already serialized here and is handed to JsonResult as a string,
                // whereas GetAddressesDictionary passes the dictionary object itself.
                return JsonResult(json, JsonRequestBehavior.AllowGet); 
            }
            catch (Exception ex)
            {
                return JsonError(ex, JsonRequestBehavior.AllowGet);
            }
        }

        [HttpPost]
        public ActionResult GetAddressDescriptionHolders(string[] addressStringOIDs)
        {
            try
            {
                var addressOIDs = addressStringOIDs.ToOIDs();
                if (addressOIDs.Length == 0) return JsonResult(string.Empty, JsonRequestBehavior.AllowGet);
                var addresses = SessionJalmeZo.Session.MessagingManager.GetAddressDescriptions(addressOIDs);
                // Null entries are removed before serializing; if none remain, the empty-string
                // reply below is used.
                addresses = _ValidateAddresses(addresses);
                if (addresses == null || addresses.Length == 0) return JsonResult(string.Empty, JsonRequestBehavior.AllowGet);
                var ser = new System.Web.Script.Serialization.JavaScriptSerializer();
                var json = ser.Serialize(AddressDescriptionHolder.FromAddressDescription(addresses));
                return JsonResult(json, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return JsonError(ex, JsonRequestBehavior.AllowGet);
            }
        }

        private Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription[] _ValidateAddresses(Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription[] addresses)
        {
            // A null or empty array is returned as it is; otherwise a new array without null
            // entries is built.
            if (addresses == null || addresses.Length == 0) return addresses;
            return addresses.Where(addressDescription => (addressDescription != null)).ToArray();
        }

        public static ResolveNameInfo[] ResolveName(Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession jalmeZoSession, string names)
        {
            // The raw text is split into individual names, and the arrays below stay aligned with
            // namesArray by index.
            var namesArray = BaseMailMessageHelper.ParsAddress(names);
            Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2[][] addressDescription2;
            // ResolveNames2 returns one flag per name and fills addressDescription2 with that
            // name's candidate addresses.
            var resolved = jalmeZoSession.Session.MessagingManager.AddressBook.ResolveNames2(namesArray, out addressDescription2);

            var resolveNames = new List<ResolveNameInfo>();
            for (int i = 0; i < resolved.Length; i++)
            {
                if (!resolved[i])
                {
                    // An unresolved name gets a placeholder address that carries only the typed
                    // name.
                    resolveNames.Add(new ResolveNameInfo()
                    {
                        Name = namesArray[i],
                        Resolved = false,
                        Address = new[] { (new Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription() { Name = namesArray[i] }) },
                        NotResolved = new Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription() { Name = namesArray[i] }
                    });
                }
                else
                {
                    // Each candidate is copied into an AddressDescription from its address, type
                    // and name.
                    var address = addressDescription2[i].Select(address2 => new Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription(address2.Address, address2.Type, address2.Name)).ToArray();
                    resolveNames.Add(new ResolveNameInfo()
                    {
                        Name = namesArray[i],
                        Resolved = address.Length == 1,
                        Address = address,
                        NotResolved = new Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription() { Name = namesArray[i] }
                    });
                }
            }
            return resolveNames.ToArray();
        }

        [HttpPost]
        public ActionResult ResolveNames(string names)
        {
            // Blank input is answered through the base Json method with an empty string, without
            // touching the address book.
            if (string.IsNullOrWhiteSpace(names)) return Json(string.Empty);
            // The client sends the names URL-encoded, so they are decoded before ParsAddress
            // splits them.
            names = HttpUtility.UrlDecode(names);
            var resolveNames = ResolveName(SessionJalmeZo, names);
            return JsonResult(resolveNames, JsonRequestBehavior.AllowGet);
        }
        
        #region Choose image

        public ActionResult ChooseImageForHTMLBody(string objectOIDText)
        {
            _InitializeViewBag();
            // The raw identifier text is passed on as the partial view's model.
            return PartialView("~/Views/_ChooseImageForHTMLBody.cshtml",objectOIDText);
        }

        [HttpPost]
        public ActionResult GetImageToInsert(string objectOID, string url)
        {
            // Both values are attribute-encoded, and the wrapping div takes the object identifier
            // as its id.
            var strToInsert = "<br /><div id=\"" + HttpUtility.HtmlAttributeEncode(objectOID) + "\"><br /><img src=\"" + HttpUtility.HtmlAttributeEncode(url) + "\"/></div><br />";
            return Json(strToInsert);
        }
        
        [HttpPost]
        public ActionResult GetImagesToInsert(string[] objectOIDs, string baseUrl)
        {
            var strToInsert = string.Empty;
            // A null objectOIDs array throws here, since this action has no catch; an empty array
            // returns an empty string.
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                // Each src is baseUrl followed directly by the identifier, so baseUrl "/img/" and
                // identifier "x" give "/img/x".
                strToInsert += "<br /><div id=\"" + HttpUtility.HtmlAttributeEncode(objectOIDs[i]) + "\"><br /><img src=\"" + HttpUtility.HtmlAttributeEncode(baseUrl + objectOIDs[i]) + "\"/></div><br />";
            }

            return Json(strToInsert);  
        }
        
        #endregion

        #region Insert Signature

        [HttpPost]
        public ActionResult GetSignaturesSource(string objectOID, string signatureOID)
        {
            // The signature object is opened by converting signatureOID with OID.FromString, and
            // its Content is read through WebMailHelper.
            var signature = new WebMailHelper(SessionJalmeZo.OpenObject(Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(signatureOID)));
            // Only objectOID is encoded; the signature Content is inserted as raw HTML inside a
            // div whose id starts with "signatureDivId".
            var strToInsert = "<div id=\"signatureDivId" + HttpUtility.HtmlAttributeEncode(objectOID) + "\">" + signature.Content + "</div>";
            return Json(strToInsert); 
        }

        public ActionResult OpenSignaturesSettings(string objectOIDText)
        {
            _InitializeViewBag();

            // The model carries the caller's identifier text and sets SingleSelect to true, and
            // the view is then loaded from the mail plugin's embedded path.
            var model = new SignatureModel(){OID = objectOIDText, SingleSelect = true};
            return PartialView("~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Signature._SignaturesControl.cshtml", model);
        }

        #endregion 

    }
}
