/*
 * Defines enums for message state and reporting: combinable message flags, an icon index,
 * importance levels, tracking states, delivery-failure diagnostic codes and report delivery
 * points.
 */
using System;
using FD;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
	/// <summary>
	/// Each flag is its own bit, so flags combine; READ | HASATTACH gives 0x11, and None is the
	/// empty set.
	/// </summary>
	[Flags]
	public enum MessageFlags : uint
	{
		None = 0,

		MSGFLAG_READ = 0x00000001,
		MSGFLAG_UNMODIFIED = 0x00000002,
		MSGFLAG_SUBMIT = 0x00000004,
		MSGFLAG_UNSENT = 0x00000008,
		MSGFLAG_HASATTACH = 0x00000010,
		MSGFLAG_FROMME = 0x00000020,
		MSGFLAG_ASSOCIATED = 0x00000040,
		MSGFLAG_RESEND = 0x00000080,
		MSGFLAG_RN_PENDING = 0x00000100,
		MSGFLAG_NRN_PENDING = 0x00000200
	}

	public enum IconIndex
	{
		/// <summary>
		/// -1 marks no icon, outside the non-negative index that ReportAvailable uses.
		/// </summary>
		None = -1,

		ReportAvailable = 270,
	}

	/// <summary>
	/// Low is 0, so it is the enum's default value.
	/// </summary>
	public enum MessageImportance
	{
		Low				= 0,

		Medium			= 1,

		High			= 2,
	}

	/// <summary>
	/// States run from 0 to 7, with olTrackingNone as 0, the default.
	/// </summary>
	public enum TrackingStatus
	{
		olTrackingNone = 0,

		olTrackingDelivered = 1,

		olTrackingNotDelivered = 2,

		olTrackingNotRead = 3,

		olTrackingRecallFailure = 4,

		olTrackingRecallSuccess = 5,

		olTrackingRead = 6,

		olTrackingReplied = 7
	}

	/// <summary>
	/// Members are not in numeric order. Each code from 0 to 46 appears once, with NoDiagnostic at
	/// -1. Because OrNameUnrecognized is 0, an uninitialised value reads as that code rather than
	/// NoDiagnostic.
	/// </summary>
	public enum NondeliveryReportDiagnosticCode
	{
		OrNameAmbiguous = 1,
		OrNameUnrecognized = 0,
		RecipientUnavailable = 4,

		MailRecipientUnknown = 35,
		MailOrganizationExpired = 37,
		MailRefused = 38,
		MailUnclaimed = 39,
		MailRecipientMoved = 40,
		MailRecipientTravelling = 41,
		MailRecipientDeparted = 42,
		MailNewAddressUnknown = 43,
		MailForwardingUnwanted = 44,
		MailForwardingProhibited = 45,
		SecureMessagingError = 46,

		MtsCongested = 2,

		TooManyRecipients = 16,
		SubmissionProhibited = 29,

		RenditionUnsupported = 31,
		MailOfficeIncorrectOrInvalid = 33,
		MailAddressIncorrect = 32,
		LoopDetected = 3,
		MailAddressIncomplete = 34,
		MailRecipientDeceased = 36,

		NoDiagnostic = -1,
		ConversionUnsubscribed = 10,
		ParametersInvalid = 11,
		PictorialSymbolLost = 22,
		PunctuationSymbolLost = 23,
		ExpansionFailed = 30,
		EpansionProhibited = 28,
		ConversionLossProhibited = 19,
		ProhibitedToConvert = 9,
		RedirectionLoopDetected = 27,
		ContentTypeUnsupported = 15,
		AlphabeticCharacterLost = 24,
		ReassignmentProhibited = 26,
		MaximumTimeExpired = 5,
		NumberConstraintViolated = 14,
		LengthConstraintViolated = 13,
		MultipleInfoLosses = 25,
		PageTooLong = 21,
		ContentTooLong = 7,
		LineTooLong = 20,
		ContentSyntaxInError = 12,
		NoBilateralAgreement = 17,
		ImpracticalToConvert = 8,
		EITSUnsupported = 6,
		CriticalFunctionUnsupported = 18
	}

	/// <summary>
	/// Points are numbered 0 to 6; PUBLIC_UA, as 0, is the default value.
	/// </summary>
	public enum ReportDeliveryPoint
	{
		PUBLIC_UA = 0,
		PRIVATE_UA = 1,
		MS = 2,
		ML = 3,
		PDAU = 4,
		PDS_PATRON = 5,
		OTHER_AU = 6,
	}
}
