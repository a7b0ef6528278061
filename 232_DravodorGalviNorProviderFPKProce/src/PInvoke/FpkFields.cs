using System;

// ReSharper disable once CheckNamespace

namespace Dravodor.GalviNor.Provider.FPKProcessor.PInvoke
{
	/// <summary>
	/// Field keys of an FPK package; most are a dot-prefixed tag, and the BCC/CC postfixes are
	/// appended to recipient entries.
	/// </summary>
	public static class FpkFields
	{
		// IHXX-
		// IUID
		public const string ID = ".IN";
		// YYYYMMDD HH:MM:SS
		public const string ReceivedTime = ".IT";

		// YYYYMMDD HH:MM:SS
		public const string TimeToCreate = ".ST";
		// строка для ST различных платформ
		public const string TimeToCreateSource = ".ST_O";

		// YYYYMMDD HH:MM:SS
		public const string MaxTimeToReceive = ".ET";
		// YYYYMMDD HH:MM:SS
		public const string MinTimeToReceive = ".DT";

		public const string ApplicationID = ".VD";
		public const string Type = ".TYPE";

		// тема
		// может быть хоть каким
		public const string Subject = ".TH";
		// любое целое, принятое в СВТ *.AT (как только получим такой, сбросит до 0), см. FTN
		public const string AddressType = ".AT";
		/// <summary>
		/// Count of transit nodes; each node's details sit under TransitNodeInfoPrefix followed by
		/// its sequence number.
		/// </summary>
		public const string TransitNodeCount = ".TC";
		// Тран по порядку номера без префикса
		public const string TransitNodeInfoPrefix = ".T";
		// строка из двух символов
		public const string ReportType = ".RT";
		// 0/1
		// 0 - не сжимать (Legacy Platform не может это использовать)
		// 1 - сжимать
		public const string CompressFlag = ".AR";
		// 1..9 || 0 = 5
		public const string Priority = ".PR";
		// ответное сообщение (его ID), оно свяалось с нами (это сообщение)
		// это FPK пакет с одним сообщением.ID которого указан в .OT
		// ответ может быть передан вместе с сообщением (в одном конверте) - т.е. может не быть в отдельном пакете данного сообщения.                
		public const string Answer = ".OT"; // 5070:037_857E.0B0
		// > 0
		public const string BodyNumber = ".NBODY";
		// идентификационный номер ШРО - может быть любая строка - в оригинале
		public const string RouterCode = ".RCODE";
		public const string UnpackCode = ".ERCODE";
		// основной метод
		public const string AttachedFile = ".FL";
		// если >0, то многотомный, имена .in0, .in1 и т.д.
		public const string BigAttachedFile = ".LNN";

		// получатели
		// Адресное поле получателя, т.е. адрес получателя, 
		// а также вся необходимая информация для его обработки. 
		// Реквизит ‘.RP’ описывается так же, как реквизит ‘.DL’.
		// Получатель может иметь свое имя отдельным реквизитом (т.е. его может не быть)
		// Может иметь группу получателей (т.е. несколько записей в одном реквиите)
		// Предпочт. это тот адрес - на кто будет отправляться отчет (что дошел и т.п.)
		public const string Recipient = ".RP";
		// необяз к использ - если авторизация не удалась
		public const string RecipientNames = ".RP_N";

		// отправитель
		// адрес отправителя
		public const string Sender = ".DL";
		// имя отправителя
		public const string SenderName = ".DL_N";
		// адрес, от имени которого отправлено сообщение
		public const string SenderRepresenting = ".DL_R";
		// имя, от имени которого отпарвлено сообщение
		public const string SenderRepresentingName = ".DL_RN";

		// получатели слепых копий (у этих реквизитов отсут имя и пер)
		public const string BCCPostfix = "/RT:BCC"; // может и отсуствовать
		// получатели копий (у этих реквизитов отсут имя и пер) // в том числе адрес оригинального получателя
		public const string CCPostfix = "/RT:CC"; // может и отсуствовать

		// оригинальный получатель подставляется в Recipient
		public const string RecipientDeclarative = ".*RP";
		/// <summary>
		/// Names paired with the RecipientDeclarative addresses, whose original recipient is placed
		/// into Recipient.
		/// </summary>
		public const string RecipientDeclarativeNames = ".*RP_N";

		// должно быть два кода идентификации. сделали один
		public const string RecipientAddrTypes = ".*RP_T";
	}
}
