// Not in the first commit: DigitalSignatureDialogFormInfo.URL names this view and no file held it (an administrator's card of an
// object with digital signatures died rendering its toolbar). The card's script of the signatures: recheckDigitalSignatureTimer,
// which the check buttons call (DigitalSignatureController.ReCheckingDigitalSignature, then CheckingDigitalSignatureComplite until
// the check has completed, then the signatures' container reloads). Stand-in part: signing in the browser reads the user's key
// and signs on the user's machine with a signing library that the site does not hold, so signDialogManager stays null, as the
// callers that test it before signing (074's route point toolbar, 152's document signatures) expect when it is not there.
namespace ASP
{
    using System;
    using System.Web.Mvc;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DigitalSignature/Dialog/_DigitalSignatureDialogForm.cshtml")]
    public class _Views_DigitalSignature_Dialog__DigitalSignatureDialogForm_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public override void Execute()
        {
            WriteLiteral(@"
<script type=""text/javascript"">

	var signDialogManager = window.signDialogManager || null;
	var digitalSignatureContainers = window.digitalSignatureContainers || {};

	function recheckDigitalSignatureTimer(documentOID, objectContainerSelector) {
		$.ajax({ type: 'POST', url: getBaseURL() + 'DigitalSignature/ReCheckingDigitalSignature', dataType: 'json', data: $.postify({ documentOID: documentOID }),
			success: function (data) {
				if ($.isArray(data.result)) waitDigitalSignatureCheck(data.result, objectContainerSelector);
				else if (data.message) ShowError('', data.message);
			} });
	}

	function waitDigitalSignatureCheck(signatureOIDs, objectContainerSelector) {
		$.ajax({ type: 'POST', url: getBaseURL() + 'DigitalSignature/CheckingDigitalSignatureComplite', dataType: 'json', data: $.postify({ signatureOIDs: signatureOIDs }),
			success: function (data) {
				if (data.message) ShowError('', data.message);
				else if (data.result !== true) setTimeout(function () { waitDigitalSignatureCheck(signatureOIDs, objectContainerSelector); }, 1000);
				else if (digitalSignatureContainers[objectContainerSelector]) digitalSignatureContainers[objectContainerSelector]();
			} });
	}

</script>
");
        }
    }
}
