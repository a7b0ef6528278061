/*
 * Declares two enumerations, Actions, a flat list of operation names, and BodyTypes, a list of
 * body kinds; with no explicit values, members number from 0 in declared order, so parseFPK is 0
 * and getMessageForSendBoxState is 32.
 */
namespace Dravodor.GalviNor.Provider.FPKProcessor
{
	public enum Actions
	{
		parseFPK,
		saveTo,
		saveReadReportTo,
		saveDeliveryReportTo,
		dirAdd,
		dirDelete,
		addRouteItem,
		getAbonentInfo,
		getSMTPGateActive,
		createAddress,
		getQueueFolderPath,
		getClientFolderPath,
		getX400GateName,
		getBoxFolderPath,
		getBadFolderPath,
		getGalviNorVersion,
		getHostAddress,
		getGalviNorPath,
		getRouteFolderPath,
		constructFpkPath,
		getRoutList,
		deleteAccount,
		checkDirectionIsLocked,
		dirGetByName,
		dirModify,
		getMessageForSend,
		reportSend,
		reportSendEx,
		newFpk,
		unPack,
		fpkDestroyPlugins,
		iniParserParse,
		getMessageForSendBoxState
	}

	public enum BodyTypes
	{
		Win1251,
		Rtf,
		Html,
		/// <summary>
		/// Win1251 is 0, Rtf 1, Html 2, so None is 3.
		/// </summary>
		None
	}
}
