namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    /// <summary>
    /// Non delivery repors diagnostic codes
    /// </summary>
    public enum NondeliveryReportDiagnosticCode
    {
        /// <summary>
        /// 0 (unrecognized OR name)
        /// </summary>
        OrNameUnrecognized,

        /// <summary>
        /// 1 (ambiguous OR name)
        /// </summary>
        OrNameAmbiguous,

        /// <summary>
        /// 2 (MTS congested)
        /// </summary>
        MtsCongested,

        /// <summary>
        /// 3 (loop detected)
        /// </summary>
        LoopDetected,

        /// <summary>
        /// 4 (recipient unavailable)
        /// </summary>
        RecipientUnavailable,

        /// <summary>
        /// 5 (maximum time expired)
        /// </summary>
        MaximumTimeExpired,

        /// <summary>
        /// 6 (encoded information types unsupported)
        /// </summary>
        EITSUnsupported,

        /// <summary>
        /// 7 (content too long)
        /// </summary>
        ContentTooLong,

        /// <summary>
        /// 8 (conversion impractical)
        /// </summary>
        ImpracticalToConvert,

        /// <summary>
        /// 9 (conversion prohibited)
        /// </summary>
        ProhibitedToConvert,

        /// <summary>
        /// 10 (conversion not subscribed)
        /// </summary>
        ConversionUnsubscribed,

        /// <summary>
        /// 11 (parameters invalid)
        /// </summary>
        ParametersInvalid,

        /// <summary>
        /// 12 (content syntax in error)
        /// </summary>
        ContentSyntaxInError,

        /// <summary>
        /// 13 (length constraint violated)
        /// </summary>
        LengthConstraintViolated,

        /// <summary>
        /// 14 (number of constraint violated)
        /// </summary>
        NumberConstraintViolated,

        /// <summary>
        /// 15 (content type unsupported)
        /// </summary>
        ContentTypeUnsupported,

        /// <summary>
        /// 16 (too many recipients)
        /// </summary>
        TooManyRecipients,

        /// <summary>
        /// 17 (no bilateral agreement)
        /// </summary>
        NoBilateralAgreement,

        /// <summary>
        /// 18 (critical function unsupported)
        /// </summary>
        CriticalFunctionUnsupported,

        /// <summary>
        /// 19 (conversion with loss prohibited)
        /// </summary>
        ConversionLossProhibited,

        /// <summary>
        /// 20 (line too long)
        /// </summary>
        LineTooLong,

        /// <summary>
        /// 21 (page too long)
        /// </summary>
        PageTooLong,

        /// <summary>
        /// 22 (pictorial symbol lost)
        /// </summary>
        PictorialSymbolLost,

        /// <summary>
        /// 23 (punctuation symbol lost)
        /// </summary>
        PunctuationSymbolLost,

        /// <summary>
        /// 24 (alphabetic character lost)
        /// </summary>
        AlphabeticCharacterLost,

        /// <summary>
        /// 25 (multiple information losses)
        /// </summary>
        MultipleInfoLosses,

        /// <summary>
        /// 26 (reassignment prohibited)
        /// </summary>
        ReassignmentProhibited,

        /// <summary>
        /// 27 (redirection loop detected)
        /// </summary>
        RedirectionLoopDetected,

        /// <summary>
        /// 28 (expansion prohibited)
        /// </summary>
        EpansionProhibited,

        /// <summary>
        /// 29 (submission prohibited)
        /// </summary>
        SubmissionProhibited,

        /// <summary>
        /// 30 (expansion failed)
        /// </summary>
        ExpansionFailed,

        /// <summary>
        /// 31 (rendition unsupported)
        /// </summary>
        RenditionUnsupported,

        /// <summary>
        /// 32 (mail address incorrect)
        /// </summary>
        MailAddressIncorrect,

        /// <summary>
        /// 33 (mail office incorrect or invalid)
        /// </summary>
        MailOfficeIncorrectOrInvalid,

        /// <summary>
        /// 34 (mail address incomplete)
        /// </summary>
        MailAddressIncomplete,

        /// <summary>
        /// 35 (mail recipient unknown)
        /// </summary>
        MailRecipientUnknown,

        /// <summary>
        /// 36 (mail recipient deceased)
        /// </summary>
        MailRecipientDeceased,

        /// <summary>
        /// 37 (mail organization expired)
        /// </summary>
        MailOrganizationExpired,

        /// <summary>
        /// 38 (mail refused)
        /// </summary>
        MailRefused,

        /// <summary>
        /// 39 (mail unclaimed)
        /// </summary>
        MailUnclaimed,

        /// <summary>
        /// 40 (mail recipient moved)
        /// </summary>
        MailRecipientMoved,

        /// <summary>
        /// 41 (mail recipient traveling)
        /// </summary>
        MailRecipientTravelling,

        /// <summary>
        /// 42 (mail recipient departed)
        /// </summary>
        MailRecipientDeparted,

        /// <summary>
        /// 43 (mail new address unknown)
        /// </summary>
        MailNewAddressUnknown,

        /// <summary>
        /// 44 (mail forwarding unwanted)
        /// </summary>
        MailForwardingUnwanted,

        /// <summary>
        /// 45 (mail forwarding prohibited)
        /// </summary>
        MailForwardingProhibited,

        /// <summary>
        /// 46 (secure messaging error)
        /// </summary>
        SecureMessagingError,

        /// <summary>
        /// -1 (no diagnostic)
        /// </summary>
        NoDiagnostic = -1
    }
}
