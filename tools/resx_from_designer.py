#!/usr/bin/env python3
"""Writes the .resx behind each strongly typed resource class (Resource(s).Designer.cs) of a part.

    python3 tools/resx_from_designer.py PART_FOLDER [PART_FOLDER ...]

The first commit has the designer classes but not the .resx they were made from. Each string's text stands
in the designer's own comment ("Looks up a localized string similar to ..."); a comment that the designer cut
short keeps the text it gives; a second piece of the class (159's Resource.RussianTexts.Designer.cs) gives the texts
the first one's comments leave out. Images, icons and cursors get small blank placeholders of the type the code casts to.

The .resx is written beside its designer file (Resource.Designer.cs -> Resource.resx). When the part folder
holds a .csproj, its item group labelled "DesignerResources" is rewritten so that each .resx is embedded under
the manifest name that its ResourceManager asks for.
"""
import base64, glob, html, os, re, struct, sys, zlib

HEADER = '''<?xml version="1.0" encoding="utf-8"?>
<root>
  <resheader name="resmimetype"><value>text/microsoft-resx</value></resheader>
  <resheader name="version"><value>2.0</value></resheader>
  <resheader name="reader"><value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
  <resheader name="writer"><value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
'''
# The designer's comment before each string, as the versions of Visual Studio write it in English, Russian and German.
PREFIX = re.compile(r'(Looks up a localized string similar to|Ищет локализованную строку, (?:похожую на|подобную|аналогичную)'
                    r'|(?:Выполняет поиск|Поиск) локализованной строки, похожей на|Найти локализованную строку, похожую на'
                    r'|Sucht eine lokalisierte Zeichenfolge, die) ')
# Strings whose text stands in no file (their designer comment gives none, or only a placeholder) and that a menu, tab or
# title shows: a short text from the name and its caller. (manifest name, key) -> text.
TEXTS = {
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'FolderFormName'): 'Messages folder',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'FolderFormDescription'): 'The messages of the folder',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'MailGlobalSettinsControlText'): 'Mail',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'MailGlobalSettinsControlDescription'): 'Mail settings',
    ('Dravodor.JalmeZo.ObjectDeleter.Plugin.Resources', 'Name'): 'Delete objects...',
    ('Dravodor.JalmeZo.GenderApplyer.Plugin.Resource', 'Name'): 'Apply genders...',
    ('JalmeZo.Web.EDMS.Models.Version.Resource', 'VersionContainerControlName'): 'Versions',
    ('JalmeZo.Web.EDMS.Models.Version.Resource', 'VersionContainerControlDescription'): "The document's versions journal",
    # The texts of commands and settings pages that no file gives (Tools > Settings lists them).
    ('Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources', 'ActionAddCollaboratorsText'): 'Add collaborators',
    ('Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources', 'ActionDeleteCollaboratorsText'): 'Delete collaborators',
    ('Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources', 'AddAdditionalApprovers_Text'): 'Add approvers',
    ('Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources', 'AddAdditionalApprovers_Description'): 'Add approvers to the point',
    ('Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources', 'DeleteAdditionalApprovers_Text'): 'Delete approvers',
    ('Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources', 'DeleteAdditionalApprovers_Description'): 'Delete approvers from the point',
    ('Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources', 'СhangeContentsTask_Text'): 'Change task contents',
    ('Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources', 'СhangeContentsTask_Description'): 'Change the contents of the task',
    ('Dravodor.JalmeZo.EDMS.Plugins.Controllable.Resources', 'ActionReloadTasksName'): 'Reload tasks',
    ('Dravodor.JalmeZo.EDMS.Plugins.Controllable.Resources', 'ActionReloadTasksDescription'): 'Reload the tasks of the folder',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionComboRecipientsControlView_Text'): 'Recipients',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionParametersInboundMessageDesc'): 'Message parameters',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionParametersOutboundMessageDesc'): 'Message parameters',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionForward'): 'Forward',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionMoveToWastebasket'): 'Delete',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionMoveToWastebasketDesc'): 'Move to the wastebasket',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionPrintText'): 'Print',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionPriorityMax_Description'): 'High importance',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionPriorityMin_Description'): 'Low importance',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionReply'): 'Reply',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionReplyToAll'): 'Reply to all',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionResolve_Description'): 'Check names',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionSignMessageDescription'): 'Sign the message',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionToolStripButtonShowBCC_Text'): 'Bcc',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionToolStripButtonShowFrom_Text'): 'From',
    ('Dravodor.JalmeZo.MSWordTemplate.Plugin.Resources', '_Action_EditTemplate_Text'): 'Edit template',
    ('Dravodor.JalmeZo.MSWordTemplate.Plugin.Resources', '_Action_ImportTemplate_Text'): 'Import template',
    ('Dravodor.JalmeZo.MSWordTemplate.Plugin.Resources', '_Action_ImportTemplate_Desc'): 'Import a Word document as the template',
    ('Dravodor.JalmeZo.MSWordTemplate.Plugin.Resources', 'ActionInsertAttachmentFromTemplateText'): 'Insert from template',
    ('Dravodor.JalmeZo.MSWordTemplate.Plugin.Resources', 'CompareText'): 'Compare',
    ('Dravodor.JalmeZo.MSWordTemplate.Plugin.Resources', 'ConvertToPDFExtensionName'): 'Convert to PDF',
    ('Dravodor.JalmeZo.MSWordTemplate.Plugin.Resources', 'FillTemplateExtensionName'): 'Fill template',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.NotificationConfigurator.Resource', 'ActionRemoveUserSettings'): 'Remove user settings',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.NotificationConfigurator.Resource', 'ActionRemoveUserSettingsDescr'): "Remove the user's notification settings",
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'ApproveDocument'): 'Approve',
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'ManagementFormName'): 'EDI settings',
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'RejectDocument'): 'Reject',
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'RejectDocumentDescr'): 'Reject the document',
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'SendDocument'): 'Send',
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'SendDocumentDescr'): 'Send the document',
    ('BrimeTro.Plugin.Resource', 'CreateXMLFile'): 'Create XML file',
    ('BrimeTro.Plugin.Resource', 'CreateXMLFileDescr'): "Create the document's XML file",
    ('BrimeTro.Plugin.Resource', 'ExportAcksXMLFiles'): 'Export receipts',
    ('BrimeTro.Plugin.Resource', 'ExportAcksXMLFilesDescr'): "Export the receipts' XML files",
    ('BrimeTro.Plugin.Resource', 'ForceLoadOBTELIXPortalDocuments'): 'Load portal documents',
    ('BrimeTro.Plugin.Resource', 'ForceLoadOBTELIXPortalDocumentsDescription'): 'Load the documents of the OBTELIX portal now',
    ('BrimeTro.Plugin.Resource', 'ImportFromXML'): 'Import from XML',
    ('BrimeTro.Plugin.Resource', 'ImportFromXMLDescription'): 'Import a document from an XML file',
    ('BrimeTro.Plugin.Resource', 'ManagementFormName'): 'Management',
    ('BrimeTro.Plugin.Resource', 'RejectDocument'): 'Reject',
    ('BrimeTro.Plugin.Resource', 'RejectDocumentDescr'): 'Reject the document',
    ('BrimeTro.Plugin.Resource', 'SendDocument'): 'Send',
    ('BrimeTro.Plugin.Resource', 'SendDocumentDescr'): 'Send the document',
    ('BrimeTro.Plugin.Resource', 'SendEmailOBTELIX'): 'Send by e-mail',
    ('BrimeTro.Plugin.Resource', 'SendEmailOBTELIXDescription'): 'Send the document by e-mail through OBTELIX',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.AllActions.Resource', 'DisplayName'): 'All actions',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.DistributionDelegated.Resources', 'DistributionDelegatedText'): 'Distribution delegation',
    # The messaging plug-in's message windows (075 with 110): tabs, commands, recipient lines and messages; a reply's or forward's
    # quoted header (RtfCaption opens the RTF that RtfBody(CC) closes, their braces doubled for Format).
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionAttachFile_Description'): 'Attach a file to the message',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionAttachFile_Name'): 'Attach file',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionComboRecipientsControlView_Name'): 'Recipients',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionForceRecieveMail'): 'Receive mail',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionOpenRecipientsText'): 'Recipients...',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionPriorityMax_Name'): 'High importance',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionPriorityMin_Name'): 'Low importance',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionResolve_Name'): 'Check names',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionSend_Description'): 'Send the message',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionSend_Name'): 'Send',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionShowHeaders'): 'Show headers',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionSignaturesName'): 'Signatures',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionSignaturesText'): 'Signatures',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionSignMessageName'): 'Sign',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionToolStripButtonParams_Name'): 'Parameters',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionToolStripButtonParams_Text'): 'Parameters',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionToolStripButtonShowBCC_Name'): 'Bcc',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionToolStripButtonShowFrom_Name'): 'From',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'BodyType_Html'): 'HTML',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'BodyType_None'): 'None',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'BodyType_PlainText'): 'Plain text',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'BodyType_Rtf'): 'Rich text',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'BodyTypeChangingToPlainTextWarningText'): 'Changing to plain text loses the formatting of the message. Go on?',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'Caption'): 'Message',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ChangeTextFormatMessage'): 'Changing the text format may lose some of the formatting. Go on?',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'CopyText'): 'Copy',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'CutText'): 'Cut',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'DistributionListContainsManyNotExistingAddressesErrorText'): 'The distribution list "{0}" holds {1} addresses that do not exist. Send anyway?',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'DistributionListContainsNotExistingAddressesErrorText'): 'The distribution list "{0}" holds addresses that do not exist: {1}. Send anyway?',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ErrorOccured'): 'An error occurred',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'FindRelatedMessages'): 'Find related messages',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'FormText'): 'Message',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ForwardHintTetx'): 'Forwarded {0}',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'HintMessageOnLink'): 'Click to open the message',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'InboundFormDesc'): 'The received message',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'InboundFormText'): 'Message',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'MenuActionsText'): 'Actions',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'MoveDocumentToWastebasketQuestion'): 'Move the message to the wastebasket?',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'NewFormText'): 'New message',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'NoRecipients'): 'The message has no recipients.',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'NoSubject'): '(no subject)',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'NotifyOnDeliveryMessagesText'): 'Notify when the messages are delivered',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'NotifyOnDeliveryThisMessageText'): 'Notify when this message is delivered',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'NotifyWhenMessagesAreReadText'): 'Notify when the messages are read',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'NotifyWhenThisMessageAreReadText'): 'Notify when this message is read',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'NoUsersInDistributionGroups'): 'The distribution groups hold no users.',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'OtherEmail'): 'Other address...',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'OutboundFormCreationCaption'): 'New message',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'OutboundFormDesc'): 'The message being written',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'OutboundFormMainCaption'): 'Message',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'OutboundFormText'): 'Message',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'OutboundMassageForm_Name'): 'Message',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'PasteText'): 'Paste',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'PrePrintQuestionText'): 'The message is saved before it is printed. Go on?',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'RecipientControlBCopy_CaptionInb'): 'Bcc:',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'RecipientControlBCopy_CaptionOutb'): 'Bcc...',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'RecipientControlCopy_CaptionInb'): 'Cc:',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'RecipientControlCopy_CaptionOutb'): 'Cc...',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'RecipientControlFrom_CaptionInb'): 'From:',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'RecipientControlFrom_CaptionOutb'): 'From...',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'RecipientControlOnBenaf_CaptionInb'): 'On behalf of:',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'RecipientControlTo_CaptionInb'): 'To: ',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'RecipientControlTo_CaptionOutb'): 'To...',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'RelatedMessagesFolderName'): 'Related messages',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ResolveFailed'): 'Some names could not be checked.',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'RtfCaption'): '{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Microsoft Sans Serif;}}\\f0\\fs17 ',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'RtfBody'): '\\par -----Original message-----\\par From: {0} [{1}]\\par To: {2}\\par Subject: {3}\\par\\par }}',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'RtfBodyCC'): '\\par -----Original message-----\\par From: {0} [{1}]\\par To: {2}\\par Cc: {3}\\par Subject: {4}\\par\\par }}',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'SaveAsButtonText'): 'Save as...',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'SaveFileDialogFilter'): 'Text files (*.txt)|*.txt|All files (*.*)|*.*',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'SourseMessageHeaderFormat'): '\r\n-----Original message-----\r\nFrom: {0} [{1}]\r\nTo: {2}\r\nSubject: {3}\r\n\r\n',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'SourseMessageHeaderFormatCC'): '\r\n-----Original message-----\r\nFrom: {0} [{1}]\r\nTo: {2}\r\nCc: {3}\r\nSubject: {4}\r\n\r\n',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'SpecifyReplacementText'): 'Specify the replacement',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'SpellCheckCaption'): 'Spelling',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'SpellCheckNoProblemsFound'): 'The spelling check found no problems.',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'StoreExceptionString'): 'The message store could not be read.',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'SubjectEmpty'): 'The message has no subject. Send it anyway?',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'SubjectPrefix'): 'Subject: ',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'SubjectPrefixFw'): 'Fw: ',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'SubjectPrefixRe'): 'Re: ',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'SubjectSaveFormat'): 'Subject: {0}',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'WastebasketFolderNotFound'): 'The wastebasket folder is not found.',
    # Plug-in forms that 110's received message shows beside its own page.
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'DocumentFormName'): 'Document',
    ('BrimeTro.Express.Plugin.Resource', 'DocumentFormName'): 'Document',
    # The server's external modules (133): what the console shows of a module's start, stop and errors.
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'AdministratorsPermissionsNeed'): 'Only administrators may manage external modules.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ApplyConfigFinish'): 'The configuration of the external modules is applied.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ApplyConfigStart'): 'Applying the configuration of the external modules.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'AssemblyDownloadError'): 'The assembly of the external module could not be downloaded.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'AssemblyExternalModule'): 'External module assembly',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'AssemblyInvalidPointed'): 'The type "{0}" is not found in the assembly "{1}".',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'AssemblyNotContainTypeExternalModuleInterface'): 'The assembly "{0}" holds no type that implements the external module interface.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'AssemblyNotFound'): 'The assembly of the external module is not found: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'AssemblyTypeMissmatch'): 'The type "{0}" is not an external module.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'AssemblyTypeWithoutEmptyConstructor'): 'The external module type "{0}" has no constructor without parameters.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'AttemptingToRecoverConnection'): 'Attempting to recover the connection to the external module "{0}".',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ConnectionCheck'): 'Checking the connections to the external modules.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ConnectionCheckEndedSuccessfully'): 'The connections to the external modules are checked.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ConnectionCheckThreadUnexpectedError'): 'Unexpected error in the thread that checks the connections to the external modules.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ConnectionCheckUnexpectedError'): 'Unexpected error while checking the connections to the external modules.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ConnectionLost'): 'The connection to the external module "{0}" is lost: {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'CreatedExternalModule'): 'The external module "{0}" is created.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExtermoduleStartError'): 'The external module at "{0}" could not be started: {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleAttached'): 'The external module "{0}" is attached.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleAttachError'): 'The external module could not be attached.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleAttaching'): 'Attaching the external module.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleCreationError'): 'The external module could not be created.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleDoesNotSupportInterface'): 'The external module "{0}" does not support the interface "{1}".',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleDownloadError'): 'The external module could not be downloaded.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleException'): 'External module error',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleLaunch'): 'The external module "{0}" is started.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleLaunchError'): 'The external module "{0}" could not be started: {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleLaunching'): 'Starting the external module {0}.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleLinkNotRemoved'): 'The link to the external module could not be removed.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleNotFound'): 'The external module "{0}" is not found.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleNotStarted'): 'The external module "{0}" is not started.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModulesControlNotAllowedInTransaction'): 'External modules cannot be started or stopped inside a transaction.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleStartedAlready'): 'The external module is already started.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleStartedAlreadyName'): 'The external module "{0}" is already started.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleStartedLaunchedAlreadyName'): 'The external module "{0}" is already being started.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleStartError'): 'The external module "{0}" could not be started: {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleStartMethodError'): 'The start method of the external module failed.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleStopped'): 'The external module "{0}" is stopped.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleStoppingError'): 'The external module {0} could not be stopped: {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ExternalModuleURLForDeleting'): 'The address of the external module to delete',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'LocalExternalModuleStartError'): 'The local external module is not found: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'MalformedExtrnalModuleConfig'): 'The configuration of the external module is malformed.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'OBJECT_NOT_EXISTS'): 'The object does not exist.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'PermissionsAbsent'): 'You have no permission for this.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'ReconnectionError'): 'The external module could not be reconnected.',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'RecoverConnectionError'): 'The connection to the external module "{0}" could not be recovered: {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'StatusErrorExternalModuleStarting'): 'Error while the external module started',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'StatusErrorExternalModuleStopping'): 'Error while the external module stopped',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'UnavailableFindLoader'): 'No loader is found for the external module at "{0}".',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'URLBuilInServiceFormatInvalid'): 'The address of the built-in service is not valid: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'URLInvalid'): 'The address of the external module is not valid: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'URLLocalServiceFormatInvalid'): 'The address of the local service is not valid: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'URLParameterNotUniq'): 'The parameter "{0}" stands more than once in the address {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource', 'URLParametersInvalid'): 'The parameters of the address are not valid: {0}',
    # The server's built-in groups (133), named and described as the schema validator creates them.
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'PublishingEditorGroupName'): 'Publishing editors',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'PublishingEditorGroupNameDescription'): 'Users who edit the published folders',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'SharedFolderEditorGroupName'): 'Shared folder editors',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'SharedFolderEditorGroupNameDescription'): 'Users who edit the shared folders',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'GuestsGroupName'): 'Guests',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'GuestsGroupNameDescription'): 'Guest users',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'SchemaOperatorsGroupName'): 'Schema operators',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'SchemaOperatorsGroupDescription'): 'Users who change the schema',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ValidationGroupStartedText'): 'Checking the group "{0}".',
    ('JalmeZo.Web.EDI.Views.Resource', 'DocumentNotDeliveredEDIText'): 'The document is not delivered through EDI.',
    ('JalmeZo.Web.Vchasno.Views.Resource', 'DocumentNotDeliveredVchasnoText'): 'The document is not delivered through Vchasno.',
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'SendDone'): 'The document is sent.',
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'NotRegistrationFolderErrorText'): 'The folder is not a registration folder.',
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'DateRangeIsIncorrectErrorText'): 'The date range is incorrect.',
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'WorkCompletedMessText'): 'The work is completed.',
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'OtherDepartmentHasSameEDRPOU'): 'Another department has the same EDRPOU code.',
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'CannotChooseSelfDepartmentForEDI'): 'A department cannot be its own EDI department.',
    # Texts with the {n} slots their callers fill, and texts of files whose other texts are Russian.
    ('Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.ObjectDescriptionEmitterResource', 'ChildCopiedDescription'): 'Скопирован {0} в «{1}»',
    ('Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.ObjectDescriptionEmitterResource', 'ChildCreatedDescription'): 'Создан {0} в «{1}»',
    ('Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.ObjectDescriptionEmitterResource', 'ChildCreatedDescriptionParent'): 'Создан в {0} («{1}»)',
    ('Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.ObjectDescriptionEmitterResource', 'ChildMovedToDescription'): 'Перемещён {0} в «{1}» из «{2}» объекта {4} категории «{3}»',
    ('Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.ObjectDescriptionEmitterResource', 'ChildRemovedDescription'): 'Удалён {0} из «{1}»',
    ('BrimeTro.Plugin.Resource', 'DashboardInfoMsg'): 'Dashboard info: {0}, {1}',
    ('BrimeTro.Plugin.Resource', 'DelovodUserFoundInDB'): 'Delovod user found in DB: {0}, {1}',
    ('BrimeTro.Plugin.Resource', 'SubjectFullRegNumberAndDate'): 'Subject full reg number and date: {0}, {1}, {2}',
    ('BrimeTro.Plugin.Resource', 'SubjectFullRegNumberOnly'): 'Subject full reg number only: {0}, {1}',
    ('BrimeTro.Plugin.Resource', 'XMLImportError'): 'XML import error: {0}, {1}',
    ('Dravodor.InternetMail.SMimeCryptoProvider.Resource', 'CertificateExpired'): 'The certificate {0} has expired.',
    ('Dravodor.InternetMail.SMimeCryptoProvider.Resource', 'CertificateNotStarted'): 'The certificate {0} is valid only from {1}.',
    ('Dravodor.JalmeZo.ApplicationServer.AccessControl.Resource', 'CurrentUserNotInAuthorityToManageObject'): 'Current user not in authority to manage object: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.AccessControl.Resource', 'UserWithLoginNotExists'): 'User with login not exists: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment.Resource', 'ErrorDuringUserSessionDictionaryRightsFixing'): 'Error during user session dictionary rights fixing: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Filestream.Resource', 'ProcessingRecords'): 'Processing records: {0}, {1}, {2}',
    ('Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.Reports.Resources', 'DeliveryReportBodyRecipLine'): 'Delivery report body recip line: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.Reports.Resources', 'UnDeliveryReportBodyRecipLine'): 'Un delivery report body recip line: {0}, {1}, {2}',
    ('Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.Resource', 'ReadTableFormat'): 'Read: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.Resource', 'UnreadTableFormat'): 'Not read: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ResourceInternal', 'LoginHasOneOfForbiddenChars'): 'Login has one of forbidden chars: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ResourceInternal', 'String2'): 'String 2: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'AccessDeniedObjectReadMessage'): 'Access denied object read message: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'AnErrorOccupiedWhileAnalisysObject'): 'An error occupied while analisys object: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'AttrbuteNameNotPresented'): 'Attrbute name not presented: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'AttributeCategoryOIDHasBadBase'): 'Attribute category OID has bad base: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'AttributeCreationError'): 'Attribute creation error: {0}, {1}, {2}, {3}, {4}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'AttributeDuplicateOID'): 'Attribute duplicate OID: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'AttributeOIDHasBadBase'): 'Attribute OID has bad base: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'AttributeReferenceWillBeDeleted'): 'Attribute reference will be deleted: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'AttributeWillChangeOID'): 'Attribute will change OID: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'AttributeWithNameExists'): 'Attribute with name exists: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'BinaryPropertyNotFoundInResourceManager'): 'Binary property not found in resource manager: {0}, {1}, {2}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'CategoryCategoryOIDHasBadBase'): 'Category category OID has bad base: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'CategoryNotBelongToCategories'): 'Category not belong to categories: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'CategoryOIDHasBadBase'): 'Category OID has bad base: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'CategoryWillChangeOID'): 'Category will change OID: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'CategoryWithNameExists'): 'Category with name exists: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ContainedCategoryOIDHasBadBase'): 'Contained category OID has bad base: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'DeniedObjectReadonlyWriteMessage'): 'Denied object readonly write message: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'DeserialisationError'): 'Deserialisation error: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ErrorObjectSaving'): 'Error object saving: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'FilterPropertiGettingError'): 'Filter properti getting error: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'FilterWithInvalidData'): 'Filter with invalid data: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'GroupAlreadyExists'): 'Group already exists: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'IndexInArray'): 'Index in array: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'InterfaceClassMissed'): 'Interface class missed: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'NotObjectPropertyAttributeDefined'): 'Not object property attribute defined: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'NotObjectTypeAttributeDefined'): 'Not object type attribute defined: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'NotObjectTypeAttributeDefinedForDictionaryOID'): 'Not object type attribute defined for dictionary OID: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'NotReferenceTagType'): 'Not reference tag type: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ObjectAlreadyExistsAndWillChangeOID'): 'Object already exists and will change OID: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ObjectCategoryCacheCleanUp'): 'Object category cache clean up: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ObjectCategoryUsingNotFound'): 'Object category using not found: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ObjectDubleInObjectsToMoveArray'): 'Object duble in objects to move array: {0}, {1}, {2}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ObjectIsNotBelongToAttributes'): 'Object is not belong to attributes: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ObjectIsVirtualContainer'): 'Object is virtual container: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ObjectLockedByUserEx'): 'Object locked by user ex: {0}, {1}, {2}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ObjectNotExists'): 'Object not exists: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ObjectParentCannotBeItself'): 'Object parent cannot be itself: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ObjectSubscribedByInvalidCategory'): 'Object subscribed by invalid category: {0}, {1}, {2}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ObjectWasNotLocked'): 'Object was not locked: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ObjectWillBecomeAttribute'): 'Object will become attribute: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ObjectWillBecomeCategory'): 'Object will become category: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ObjectWithIDIsNotBelongToFilters'): 'Object with ID is not belong to filters: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ParentCategoryNotRemoved'): 'Parent category not removed: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ParentObjectAlreadyExists'): 'Parent object already exists: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ParentObjectNotExists'): 'Parent object not exists: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'PermissionsDeniedObjectAdding'): 'Permissions denied object adding: {0}, {1}, {2}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'PermissionsDeniedObjectDeleting'): 'Permissions denied object deleting: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'PermissionsDeniedObjectModifiyng'): 'Permissions denied object modifiyng: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'PermissionsDeniedObjectPropertyGetting'): 'Permissions denied object property getting: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'PermissionsDeniedSubobjectDeleting'): 'Permissions denied subobject deleting: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'RemovedCategoryIsObjectLinked'): 'Removed category is object linked: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'SchemaCategoryDownLoadError'): 'Schema category down load error: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'SectionAlreadyCreated'): 'Section already created: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'SectionNotFound'): 'Section not found: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'SectionWasAlreadyCreated'): 'Section was already created: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'SeveralAttributesWithSameName'): 'Several attributes with same: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'SeveralAttributesWithSameOID'): 'Several attributes with same OID: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'SeveralCategoriesWithSameName'): 'Several categories with same: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'SeveralCategoriesWithSameOID'): 'Several categories with same OID: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'SeveralParentCategoriesWithSameOID'): 'Several parent categories with same OID: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'SkipAttributeReferenceDeploying'): 'Skip attribute reference deploying: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'SollutionImportWithTool'): 'Sollution import with tool: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'SollutionIsNotAbleForImport'): 'Sollution is not able for import: {0}, {1}, {2}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'UnableToMoveBecauseOfParentDuplicate'): 'Unable to move because of parent duplicate: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'UnableToReadConfigurationFromObject'): 'Unable to read configuration from object: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'UnavailableActorPermissionSet'): 'Unavailable actor permission set: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'UnavailableRemoveActorInGroup'): 'Unavailable remove actor in group: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'UnsupportedSectionType'): 'Unsupported section type: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ValidationGroupFinishedText'): 'Validation group finished: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'ViewCategoryOIDHasBadBase'): 'View category OID has bad base: {0}, {1}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'VirtualContainerFiltersConverting'): 'Virtual container filters converting: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'WholeReindexingErrorOccupied'): 'Whole reindexing error occupied: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource', 'WholeReindexingProgressTransaction'): 'Whole reindexing progress transaction: {0}',
    ('Dravodor.JalmeZo.ApplicationServer.Resource', 'False'): 'Нет',
    ('Dravodor.JalmeZo.ApplicationServer.Resource', 'True'): 'Да',
    ('Dravodor.JalmeZo.ChangeParentForObjects.Plugin.Resource', 'InfoText'): 'Change the parent of "{0}"',
    ('Dravodor.JalmeZo.EDMS.Contacts.Plugin.Resource', 'SendEmail'): 'Отправить письмо',
    ('Dravodor.JalmeZo.EDMS.Plugins.Approval.Resources', 'SignatureCheck_Invalid'): 'Подпись недействительна',
    ('Dravodor.JalmeZo.EDMS.Plugins.Approval.Resources', 'Signing'): 'Подписание',
    ('Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration.Resources', 'DoNotRegistrationDocumentText'): 'The document {0} is not registered.',
    ('Dravodor.JalmeZo.EDMS.Plugins.LinkedDocuments.Resource', 'InsertError'): 'Не удалось добавить ссылку.',
    ('Dravodor.JalmeZo.EDMS.Plugins.Resource', 'MoveTasksCheckBoxText'): 'Перенести задачи',
    ('Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources', 'StatusText'): 'Status of {0}',
    ('Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReport2.Resource', 'GenerateReport'): 'Сформировать отчёт',
    ('Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReport2.Resource', 'HtmlFilter'): 'Файлы HTML (*.html)|*.html',
    ('Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReport2.Resource', 'InvalidReportPeriod'): 'Неверно задан период отчёта.',
    ('Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReport2.Resource', 'ReportSettingsFileNotFoundCreateSample'): 'Файл настроек отчёта не найден. Создать образец?',
    ('Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReport2.Resource', 'ReportTemplateOrSettingsFileNotFound'): 'Не найден шаблон или файл настроек отчёта.',
    ('Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReport2.Resource', 'SaveReport'): 'Сохранить отчёт',
    ('Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorsStatisticsByPeriod.Resource', 'ReportTemplateOrSettingsFileNotFound'): 'Не найден шаблон или файл настроек отчёта.',
    ('Dravodor.JalmeZo.EDMS.Reporting.Plugin.OutgoingLetters.Resource', 'ActionGenerateReport_Description'): 'Сформировать отчёт',
    ('Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport.Resource', 'AggregatedDataOfAppealsReceivedByTheExecutiveCommitteeIzyumskyCityCouncilIn'): 'Aggregated data of the appeals received by the executive committee of Izyum city council in {0}',
    ('Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport.Resource', 'FromCount'): '{0} of {1}',
    ('Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport.Resource', 'QueryDocumentsInfo'): 'Querying the documents of {0} folders: {1}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.Numeration.TypeNumeration.Resource', 'NumeratorName'): 'Numerator: {0}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.Resources', 'GroupName'): 'Group: {0}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource', 'NextFoldersWillBeDeleted'): 'У пользователя {0} будут удалены папки:{1}{2}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Resources', 'CategoryRouteDoesNotExistErrorText'): 'Category route does not exist error: {0}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Resources', 'CategoryRoutePointDoesNotExistErrorText'): 'Category route point does not exist error: {0}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Resources', 'DepartmentHasNoHeadUser'): 'Department has no head user: {0}, {1}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Resources', 'ErrorClosingObject'): 'Error closing object: {0}, {1}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Resources', 'ErrorHandlingEvent'): 'Error handling event: {0}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Resources', 'ExistRouteTemplateText'): 'Exist route template: {0}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Resources', 'LinkToDepartmentNotFoundInDepartmentHeadRecord'): 'Link to department not found in department head record: {0}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Resources', 'LonelyPointFound'): 'Lonely point found: {0}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Resources', 'NoPoints'): 'No points: {0}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Resources', 'NoRightsToRemoveRoute'): 'No rights to remove route: {0}, {1}, {2}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Resources', 'NotAllowedByLicense'): 'Not allowed by license: {0}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Resources', 'ObjectIsNotARoute'): 'Object is not AR oute: {0}, {1}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Resources', 'ObjectNotExists'): 'Object not exists: {0}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Resources', 'RouteHasBeenAlreadyStartedOrNoPointsFound'): 'Route has been already started or no points found: {0}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Resources', 'RouteHasNoAuthor'): 'Route has no author: {0}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.ServerTasks.Tasks.Resource', 'Update numerators succesed'): 'Нумераторы обновлены',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.WordTemplates.Resources', 'MissingTemplateXMLFile'): 'Не найден XML-файл шаблона.',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Resources', 'AdviseOnBeginWorkError'): 'Advise on begin work error: {0}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Resources', 'ConvertedRecords'): 'Converted records: {0}, {1}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Resources', 'DocumentCount'): 'Document count: {0}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Resources', 'ErrorWhileBeginningActAs'): 'Error while beginning act as: {0}, {1}, {2}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Resources', 'ErrorWhileBeginningActAsFromNotSystemAccount'): 'Error while beginning act as from not system account: {0}, {1}, {2}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Resources', 'ErrorWhileEndingActAs'): 'Error while ending act as: {0}, {1}, {2}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Resources', 'ErrorWhileSessionClonning'): 'Error while session clonning: {0}, {1}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Resources', 'ErrorWhileUpdatingAccessRights'): 'Error while updating access rights: {0}, {1}, {2}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Resources', 'ErrorWhileUpdatingFileCard'): 'Error while updating file card: {0}, {1}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Resources', 'StatisticsUpdateFinished'): 'Statistics update finished: {0}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Resources', 'StatisticsUpdateRecords'): 'Statistics update records: {0}',
    ('Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Resources', 'StatisticsUpdateStarted'): 'Statistics update started: {0}',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.Components.Resources', 'DocumentLockedByUser'): 'The document is locked by {0}.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.Components.Resources', 'ObjectCategoryNotSpecified'): 'The category of the object {0} is not specified.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.Components.Resources', 'ObjectNotExists'): 'Object not exists: {0}',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.Components.Resources', 'ObjectParentNotSpecified'): 'The parent of the object {0} is not specified.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.Components.Resources', 'PropertyNotFound'): 'The property {0} of the object {1} is not found.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Resource', 'ExecuteError'): 'Execute error: {0}, {1}, {2}',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'AcceptToExecutionCoExecutorsNotSpecified'): 'Не указаны соисполнители.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'AcceptToExecutionExecutorIsNotDepartmentAndCoExecutorsNotSpecified'): 'Исполнитель «{0}» не является подразделением, и соисполнители не указаны.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'AcceptToExecutionExecutorNotFound'): 'Исполнитель не найден.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'AcceptToExecutionPointLockedByUser'): 'Точка маршрута заблокирована пользователем {0}.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'AcceptToExecutionRoutePointNotActive'): 'Точка маршрута не активна.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'AutomaticallyChangedExecutorText'): 'В точке {0} исполнитель {1} ({2}) автоматически заменён на {3} ({4}).',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'CreatingExternalModule'): 'Создание внешнего модуля',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'DeploySchemeStarted'): '{0}: развёртывание схемы на сервере {1} начато.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'MSG_TASK_INFO'): 'Сведения о задаче',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'NoCategoryBusinesslogic'): 'Категория бизнес-логики не найдена.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'NoRecordsInDictionaryText'): 'Для исполнителя {0} в справочнике нет записей.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'NotActiveExecutorText'): 'В точке {0} исполнитель {1} ({2}) не активен.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'NotActiveUsersText'): 'Пользователь {0} ({1}) не активен.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'PointWasAutomaticallyCompletedSystemText'): 'Точка {0} завершена системой автоматически.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'ProcessedSystemReactionTimeOutReportText'): 'Обработано системой по истечении срока реакции.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'ProcessedSystemReactionTimeOutWithApprovalResultReportText'): 'Обработано системой по истечении срока реакции с результатом: {0}.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'ProcessingTasksColoring'): 'Выделение задач цветом',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'ProcessingTasksColoringDone'): 'Выделение задач цветом завершено',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'TaskAlreadyClosed'): 'Задача уже закрыта.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'TaskCancelledByUser'): 'Задача отменена пользователем {0}: {1}',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'TaskClosed'): 'Задача от {0} закрыта: {1} ({2})',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'TaskColoringDueDateApproachingLogMsg'): 'Выделены задачи, срок которых приближается',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'TaskColoringForTodayLogMsg'): 'Выделены задачи со сроком на сегодня',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'TaskColoringOverdueLogMsg'): 'Выделены просроченные задачи',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'TaskColoringRemoveAllLogMsg'): 'Выделение снято со всех задач',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'TaskColoringRemoveFarFromDueDateLogMsg'): 'Выделение снято с задач, до срока которых далеко',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'TaskColoringRemoveNotDeadlinedAndNotTodayLogMsg'): 'Выделение снято с задач без срока и не на сегодня',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'TaskExpiredNotificationContent'): 'Срок задачи истёк.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'TaskTermApproachNotificationContent'): 'Срок задачи приближается.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'UnableDetermineAddressErrorText'): 'Не удалось определить адрес.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'UnableToStartModule'): 'Не удалось запустить модуль {0}.',
    ('Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources', 'ValidatingExternalModulesInformation'): 'Проверка сведений о внешних модулях',
    ('Dravodor.JalmeZo.ExternalModules.EventLogger.Properties.Resource', 'EventLoggerStarted'): 'Event logger started: {0}',
    ('Dravodor.JalmeZo.ExternalModules.EventLogger.Properties.Resource', 'EventLoggerStopped'): 'Event logger stopped: {0}',
    ('Dravodor.JalmeZo.ExternalModules.EventLogger.Properties.Resource', 'EventSubscribe'): 'Event subscribe: {0}, {1}',
    ('Dravodor.JalmeZo.ExternalModules.EventLogger.Properties.Resource', 'EventUnsubscribe'): 'Event unsubscribe: {0}, {1}',
    ('Dravodor.JalmeZo.ExternalModules.EventLogger.Properties.Resource', 'ServerSessionCreated'): 'Server session created: {0}, {1}',
    ('Dravodor.JalmeZo.ExternalModules.EventLogger.Properties.Resource', 'ServerSessionDestroyed'): 'Server session destroyed: {0}, {1}',
    ('Dravodor.JalmeZo.ExternalModules.EventLogger.Properties.Resource', 'UnableToGetMetadata'): 'Unable to get metadata: {0}, {1}, {2}, {3}, {4}',
    ('Dravodor.JalmeZo.ExternalModules.EventLogger.Properties.Resource', 'UnableToLogBecauseOfConnectionLost'): 'Unable to log because of connection lost: {0}, {1}',
    ('Dravodor.JalmeZo.ExternalModules.EventLogger.Properties.Resource', 'UnableToLogBecauseOfSessionDestroyed'): 'Unable to log because of session destroyed: {0}, {1}',
    ('Dravodor.JalmeZo.ExternalModules.EventLogger.Properties.Resource', 'UnexpectedExceptionWhileTraceEvents'): 'Unexpected exception while trace events: {0}, {1}, {2}',
    ('Dravodor.JalmeZo.ExternalModules.EventLogger.Properties.Resource', 'UnknownEvent'): 'Unknown event: {0}',
    ('Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.ObjectDescriptionEmitterResource', 'ChildCopiedDescriptionMultiVal'): 'Скопирован {0} в «{1}»',
    ('Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.ObjectDescriptionEmitterResource', 'ChildCreatedDescriptionMultiVal'): 'Создан {0} в «{1}»',
    ('Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.ObjectDescriptionEmitterResource', 'ChildCreatedDescriptionParentMultiVal'): 'Создан в {0} («{1}»)',
    ('Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.ObjectDescriptionEmitterResource', 'ChildMovedFromDescription'): 'Перемещён {0} из «{1}» в «{2}» объекта {4} категории «{3}»',
    ('Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.ObjectDescriptionEmitterResource', 'ChildMovedFromDescriptionMultiVal'): 'Перемещён {0} из «{1}» в «{2}» объекта {4} категории «{3}»',
    ('Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.ObjectDescriptionEmitterResource', 'ChildMovedToDescriptionMultiVal'): 'Перемещён {0} в «{1}» из «{2}» объекта {3}',
    ('Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.ObjectDescriptionEmitterResource', 'ChildRefCopiedDescription'): 'Ссылка на объект {0} добавлена в «{1}»',
    ('Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.ObjectDescriptionEmitterResource', 'ChildRefCopiedDescriptionMultiVal'): 'Ссылка на объект {0} добавлена в «{1}»',
    ('Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.ObjectDescriptionEmitterResource', 'ChildRefDeletedDescription'): 'Ссылка на объект {0} удалена из «{1}»',
    ('Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.ObjectDescriptionEmitterResource', 'ChildRefDeletedDescriptionMultiVal'): 'Ссылка на объект {0} удалена из «{1}»',
    ('Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.ObjectDescriptionEmitterResource', 'ChildRemovedDescriptionMultiVal'): 'Удалён {0} из «{1}»',
    ('Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.ObjectDescriptionEmitterResource', 'ObjectModifiedPropertiesDeleteDescription'): 'Удалены значения: {0}',
    ('Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.ObjectDescriptionEmitterResource', 'ObjectModifiedPropertiesSetDescription'): 'Изменены значения: {0}',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyAbsent'): 'не задано',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyAnyTime'): 'в любое время',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyBetween'): 'между',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyContains'): 'содержит',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyCurrentMonth'): 'в этом месяце',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyCurrentWeek'): 'на этой неделе',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyDoesNotContain'): 'не содержит',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyEquals'): 'равно',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyEqualsExact'): 'точно равно',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyEqualsI'): 'равно (без учёта регистра)',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyExists'): 'задано',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyGreater'): 'больше',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyLast7Days'): 'за последние 7 дней',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyLess'): 'меньше',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyNext7Days'): 'в следующие 7 дней',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyNextMonth'): 'в следующем месяце',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyNextWeek'): 'на следующей неделе',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyNotAfter'): 'не позже',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyNotBefore'): 'не раньше',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyNotEquals'): 'не равно',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyNotGreater'): 'не больше',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyNotLess'): 'не меньше',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyPreviousMonth'): 'в прошлом месяце',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyPreviousWeek'): 'на прошлой неделе',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyToday'): 'сегодня',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyTomorrow'): 'завтра',
    ('Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource', 'PropertyYesterday'): 'вчера',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.Resource', 'MODULE'): 'Модуль',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.DistributionDelegated.Resources', 'UsersWhoPerformDutiesText'): 'Users who perform the duties of {0}:',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentSignature.Resource', 'DocumentSignatureInplaceForm_DisplayNameFormat'): 'Signature of {0} of {1}',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript.Resource', 'NotGreaterThan'): 'not greater than {0}',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript.Resource', 'NotGreaterThanCharacters'): 'not more than {0} characters',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript.Resource', 'NotLessThan'): 'not less than {0}',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript.Resource', 'NotLessThanCharacters'): 'not less than {0} characters',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.Resources', 'AdvancedMode'): 'Расширенный режим',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Nomenclature.Resource', 'EntryDisplayNameFormat'): '{0}, case {1}{2}{3}{4}',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Nomenclature.Resource', 'MessageAskDeleteNomenclature'): 'Delete the nomenclature "{0}"?',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator.Resources', 'MessageBoxFormattedCaption'): 'Numerator "{0}"',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.RecalculateObjectSizeWizard.Resources', 'DescriptionAction'): 'Recalculate the size of the folder "{0}"',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.RecalculateObjectSizeWizard.Resources', 'RecalcForUser'): 'Recalculating for {0}',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import.Resource', 'CreatedUsersCount'): 'Users created: {0}',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import.Resource', 'NoDepartmentDisplayName'): 'The department {0} has no name.',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import.Resource', 'NoDepartmentProperty'): 'The department {0} has no properties.',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import.Resource', 'UpdatedUsersCount'): 'Users updated: {0}',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import.Resource', 'UserCountWithOutManager'): 'Users without a manager: {0}',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import.Resource', 'UserCountWithWrongDepartment'): 'Users with a wrong department: {0}',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import.Resource', 'UserCountWithWrongTemplate'): 'Users with a wrong template: {0}',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import.Resource', 'UserCreated'): 'User created: {0}',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import.Resource', 'UserUpdated'): 'User updated: {0}',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import.Resource', 'WrongDepartment'): '{0}: the department is not found',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import.Resource', 'WrongFewDepartments'): '{0}: several departments are found',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import.Resource', 'WrongUserTemplate'): '{0}: the user template is not found',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import.Resource', 'sFileLoading2Srv'): 'Loading the file to {0}...',
    ('Dravodor.JalmeZo.QRCodes.Plugin.Resource', 'DeveloperText'): 'Разработчик',
    ('Dravodor.JalmeZo.Scanning.Plugin.Resources', 'PerformingOCRForCountFiles'): 'Recognizing text in {0} files...',
    ('Dravodor.JalmeZo.Scanning.Plugin.Resources', 'UploadAndOCRFile'): 'Uploading and recognizing {0}...',
    ('Dravodor.JalmeZo.Scanning.Plugin.Resources', 'UploadingFile'): 'Uploading {0}...',
    ('Dravodor.JalmeZo.VelveLin.Resource', 'AddressContainsNoBox'): 'Address contains no box: {0}',
    ('Dravodor.JalmeZo.VelveLin.Resource', 'ErrorSendingReportForFPK'): 'Error sending report for FPK: {0}, {1}',
    ('Dravodor.JalmeZo.VelveLin.Resource', 'ErrorShemeLoading'): 'Error sheme loading: {0}',
    ('Dravodor.JalmeZo.VelveLin.Resource', 'FPKReceived'): 'FPK received: {0}, {1}, {2}, {3}, {4}',
    ('Dravodor.JalmeZo.VelveLin.Resource', 'InboundFPKCommitted'): 'Inbound FPK committed: {0}, {1}',
    ('Dravodor.JalmeZo.VelveLin.Resource', 'MessageReceptionCriticalError'): 'Message reception critical error: {0}',
    ('Dravodor.JalmeZo.VelveLin.Resource', 'MoveFpkToBadFailed'): 'Move fpk to bad failed: {0}, {1}',
    ('Dravodor.JalmeZo.VelveLin.Resource', 'MovingFpkToBad'): 'Moving fpk to bad: {0}',
    ('Dravodor.JalmeZo.VelveLin.Resource', 'PossibleBadFpkDelayLoad'): 'Possible bad fpk delay load: {0}',
    ('Dravodor.JalmeZo.VelveLin.Resource', 'ReceivingFPK'): 'Receiving FPK: {0}, {1}',
    ('Dravodor.JalmeZo.VelveLin.Resource', 'SendFpk'): 'Send fpk: {0}, {1}, {2}, {3}, {4}',
    ('Dravodor.JalmeZo.VelveLin.UserSynchronization.Resources', 'DeleteAccountError'): 'Delete account error: {0}',
    ('Dravodor.JalmeZo.VelveLin.UserSynchronization.Resources', 'DeletedAccount'): 'Deleted account: {0}',
    ('Dravodor.JalmeZo.VelveLin.UserSynchronization.Resources', 'DeleteingAccount'): 'Deleteing account: {0}',
    ('Dravodor.JalmeZo.VelveLin.UserSynchronization.Resources', 'SyncError'): 'Sync error: {0}',
    ('Dravodor.JalmeZo.VelveLin.UserSynchronization.Resources', 'SyncUser'): 'Sync user: {0}',
    ('JalmeZo.Web.Mail.Views.MailSettings.Resource', 'CPD'): 'ЦПД',
    ('JalmeZo.Web.Mail.Views.OutboundMessage.Buttons.Resource', 'CPD'): 'ЦПД',
    ('JalmeZo.Web.Vchasno.Models.Resources', 'FailedGetPropsCorrError'): 'Failed get props corr error: {0}',
    ('JalmeZo.Web.Vchasno.Models.Resources', 'SendingToText'): 'Sending to: {0}',
    ('JalmeZo.Web.Vchasno.Views.Resource', 'ContactAdminForInfoText'): 'Contact admin for info: {0}',
    ('JalmeZo.Web.Vchasno.Views.Resource', 'DigitalSignaturesSendedText'): 'Digital signatures sended: {0}, {1}',
    ('JalmeZo.Web.Vchasno.Views.Resource', 'DocumentNotSignedOwnerAndExistYourSignText'): 'Document not signed owner and exist your sign: {0}, {1}',
    ('JalmeZo.Web.Vchasno.Views.Resource', 'DocumentRejectedUserText'): 'Document rejected user: {0}, {1}, {2}',
    ('JalmeZo.Web.Vchasno.Views.Resource', 'WaitingForSignaturesOfOtherContragents'): 'Waiting for signatures of other contragents: {0}, {1}',
    ('RalteVan.ExternalModule.Resources', 'LicenseViolation'): 'Нарушение лицензии',
    ('RalteVan.ExternalModule.Resources', 'UnableToStartModule'): 'Не удалось запустить модуль {0}.',
}
# Names kept as their own values: addresses, contacts and the maker's names that no file gives (README lists them).
KEPT = {
    'Dravodor.AdministratorWizard.UI.ExternalModules.Resource': {'BusinesLogicModuleURL', 'DirectoryIntegrationModuleURL', 'EDMSModuleURL', 'EventLoggerModuleURL', 'GalviNorModuleURL', 'HistoryModuleURL', 'InternetMailModuleURL'},
    'Dravodor.AdministratorWizard.UI.Resources': {'AssemblyCompanyName', 'Copyright'},
    'RalteVan.ExternalModule.Resources': {'FeedbackPage', 'Forum', 'Site', 'SupportEmail'},
}
BYTES = 'application/x-microsoft.net.object.bytearray.base64'
TYPES = {
    'Bitmap': 'System.Drawing.Bitmap, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a',
    'Icon': 'System.Drawing.Icon, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a',
    'byte[]': 'System.Byte[], mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089',
}


def png(size=16):
    """A blank (transparent) RGBA PNG."""
    def chunk(kind, data):
        return struct.pack('>I', len(data)) + kind + data + struct.pack('>I', zlib.crc32(kind + data) & 0xffffffff)
    raw = b''.join(b'\0' + b'\0\0\0\0' * size for _ in range(size))
    return (b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', size, size, 8, 6, 0, 0, 0))
            + chunk(b'IDAT', zlib.compress(raw)) + chunk(b'IEND', b''))


def ico(kind=1, size=16):
    """A blank 32-bit icon (kind 1) or cursor (kind 2) with a classic DIB image."""
    xor = b'\0\0\0\0' * size * size
    mask = b'\xff\xff\0\0' * size  # rows padded to 32 bits; all transparent
    dib = struct.pack('<IiiHHIIiiII', 40, size, size * 2, 1, 32, 0, len(xor) + len(mask), 0, 0, 0, 0) + xor + mask
    hot = (1, 32) if kind == 1 else (0, 0)
    return struct.pack('<HHH', 0, kind, 1) + struct.pack('<BBBBHHII', size, size, 0, 0, hot[0], hot[1], len(dib), 22) + dib


def comment_text(lines):
    """The text of a '///   Looks up a localized string similar to X.' comment, over its continuation lines."""
    text = '\n'.join(lines)
    text = text[PREFIX.match(text).end():]
    text = re.sub(r'\s*\[rest of string was truncated\]', '', text)
    if text.endswith('.'):
        text = text[:-1]
    if text.endswith(' ähnelt'):
        text = text[:-len(' ähnelt')]
    text = html.unescape(text)
    return text.replace('\r\n', '\n').replace('\n', '\r\n')


def parse(source):
    """(manifest name, [(name, kind, value)]) of a designer class."""
    m = re.search(r'ResourceManager\(\s*((?:"[^"]*"\s*\+\s*)*"[^"]*")', source)
    if not m:
        return None, []
    manifest = ''.join(re.findall(r'"([^"]*)"', m.group(1)))
    items, summary = [], []
    lines = source.splitlines()
    i = 0
    while i < len(lines):
        line = lines[i].strip()
        if line == '/// <summary>':
            summary = []
            i += 1
            while i < len(lines) and lines[i].strip() != '/// </summary>':
                s = lines[i].strip()[3:]
                summary.append(s.lstrip() if not summary else s)
                i += 1
        prop = re.match(r'(?:public|internal) static (?:global::)?([\w.\[\]]+) (\w+)\s*(?:\{|$)', line)
        if prop:
            ptype, name = prop.groups()
            j = i
            while j < len(lines) and 'return ' not in lines[j]:
                j += 1
            call = re.search(r'ResourceManager\.Get(String|Object|Stream)\("([^"]+)"', '\n'.join(lines[i:j + 1]))
            if call:
                key = call.group(2)
                if call.group(1) == 'String':
                    first = next((k for k, s in enumerate(summary) if PREFIX.match(s)), None)
                    items.append((key, 'string', comment_text(summary[first:]) if first is not None else name))
                elif ptype.endswith('Icon'):
                    items.append((key, 'Icon', ico(1)))
                elif ptype == 'byte[]':
                    items.append((key, 'byte[]', ico(2)))
                else:
                    items.append((key, 'Bitmap', png()))
            summary = []
        i += 1
    return manifest, items


def resx(items):
    out = [HEADER]
    for key, kind, value in items:
        if kind == 'string':
            out.append('  <data name="%s" xml:space="preserve">\n    <value>%s</value>\n  </data>\n'
                       % (html.escape(key), html.escape(value, quote=False)))
        else:
            out.append('  <data name="%s" type="%s" mimetype="%s">\n    <value>%s</value>\n  </data>\n'
                       % (html.escape(key), TYPES[kind], BYTES, base64.b64encode(value).decode()))
    out.append('</root>\n')
    return ''.join(out)


def name_text(manifest, key):
    """The text of a string that no file gives: TEXTS', else its name's words without the kind its name ends in."""
    if (manifest, key) in TEXTS:
        return TEXTS[(manifest, key)]
    if re.fullmatch(r'[A-ZА-ЯЁ]?[a-zа-яё]+', key) or key in KEPT.get(manifest, ()):
        return key
    core = re.sub(r'^(Action|_Action_|s|Msg_?)(?=[A-Z])|(?<=[a-z])_?(Name|Text|Tetx|Caption|Description|Desc|Descr|Title|String|Msg|LogMsg)$', '',
                  key.title() if key.isupper() else key)
    core = re.sub(r'(?<=[a-z])_?(Form|Control)$', '', core) or core
    question = re.search(r'(?<=[a-z])_?Question$', core)
    from form_resx import words   # form_resx imports this module
    text = words(core[:question.start()] if question else core or key, False)
    return text + '?' if question else text


def mend_names(paths):
    """Gives each value of an existing .resx that is its own name the text name_text gives."""
    for path in paths:
        base = path[:-len('.resx')]
        source = next((f for f in (base + '.Designer.cs', base + '.cs') if os.path.exists(f)), None)
        manifest = parse(open(source, encoding='utf-8-sig').read())[0] if source else None
        with open(path, encoding='utf-8-sig', newline='') as f:
            text = f.read()
        def mend(m):
            key = html.unescape(m.group(2))
            if html.unescape(m.group(4)) != key:
                return m.group(0)
            return m.group(1) + m.group(3) + html.escape(name_text(manifest, key), quote=False) + m.group(5)
        mended = re.sub(r'(<data name="([^"]+)"(?: xml:space="preserve")?>)(\s*<value>)([^<]*)(</value>)', mend, text)
        if mended != text:
            with open(path, 'w', encoding='utf-8', newline='') as f:
                f.write(mended)
            print(path)


def main(parts):
    for part in parts:
        embedded = []
        # Designer classes, and the few that stand in a plain Resource(s).cs without a .resx beside them.
        plain = [f for name in ('Resource.cs', 'Resources.cs') for f in glob.glob(os.path.join(part, '**', name), recursive=True)
                 if not os.path.exists(f[:-len('.cs')] + '.resx')]
        designers = sorted(glob.glob(os.path.join(part, '**', '*.[Dd]esigner.cs'), recursive=True) + plain)
        # A second piece of a designer class (Resource.RussianTexts.Designer.cs beside Resource.Designer.cs) gives the
        # texts that the first one's comments leave out; it gets no .resx of its own.
        pieces = {d: re.sub(r'\.RussianTexts(\.[Dd]esigner\.cs)$', r'\1', d) for d in designers}
        for designer in designers:
            if pieces[designer] != designer and pieces[designer] in designers:
                continue
            with open(designer, encoding='utf-8-sig') as f:
                manifest, items = parse(f.read())
            texts = {}
            for piece in (d for d in designers if d != designer and pieces[d] == designer):
                with open(piece, encoding='utf-8-sig') as f:
                    texts.update((key, value) for key, kind, value in parse(f.read())[1] if kind == 'string' and value != key)
            items = [(key, kind, TEXTS.get((manifest, key), texts.get(key, name_text(manifest, key))) if kind == 'string' and value == key
                      else value) for key, kind, value in items]
            if not manifest or 'ComponentResourceManager' in manifest:
                continue
            target = designer[:-len('.Designer.cs') if designer.lower().endswith('.designer.cs') else -len('.cs')] + '.resx'
            with open(target, 'w', encoding='utf-8', newline='\r\n') as f:
                f.write(resx(items))
            embedded.append((os.path.relpath(target, part), manifest))
            print('%s -> %s (%d)' % (target, manifest, len(items)))
        for project in glob.glob(os.path.join(part, '*.csproj')) if embedded else []:
            with open(project, encoding='utf-8') as f:
                text = f.read()
            group = '  <ItemGroup Label="DesignerResources">\n%s  </ItemGroup>\n' % ''.join(
                '    <EmbeddedResource Update="%s" LogicalName="%s.resources" />\n' % (path.replace('/', '\\'), name)
                for path, name in embedded)
            text = re.sub(r'  <ItemGroup Label="DesignerResources">.*?</ItemGroup>\n', '', text, flags=re.S)
            text = text.replace('</Project>', group + '</Project>')
            with open(project, 'w', encoding='utf-8') as f:
                f.write(text)


if __name__ == '__main__':
    mend_names(sys.argv[2:]) if sys.argv[1:2] == ['--names'] else main(sys.argv[1:])
