/*
 * Builds the dashboard summary for the session's acting user: login name, mail counters with
 * recent unread mails, task counters with recent near-deadline and unread tasks, delegate users
 * and settings data. GetDashBoardInfo drives it. Its private helpers query the user's mail and
 * task folders through the object data manager, count the matching children, and pass at most
 * _CountObj of them to the shared TasksLoader or MailsLoader to get descriptors. Every helper
 * reads the user OID, count limit and loaders set once in the constructor.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using JalmeZo.WebApi.Data.Delegate;
using JalmeZo.WebApi.Data.Mails;
using JalmeZo.WebApi.Data.Resourses;
using JalmeZo.WebApi.Data.Settings;
using JalmeZo.WebApi.Data.Tasks;
using JalmeZo.WebApi.Interfaces.DashBoard;
using JalmeZo.WebApi.Interfaces.Mails;
using JalmeZo.WebApi.Interfaces.Tasks;
using System;
using System.Linq;

using ObjectDataManagmentSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using DS;

namespace JalmeZo.WebApi.Data.DashBoard
{
    public class DashBoardLoader
    {
        // Сессия
        private ISession _Session;
        // Менеджер объёктов
        private IObjectDataManager _ObjectDataManager;
        // ID пользователя
        private DS.OID _UserID;
        // Кол-во загружаемых объетов
        private int _CountObj;
        // Менеджер задачм
        private TasksLoader _TasksLoader;
        // Менеджер писем
        private MailsLoader _MailsLoader;

        public DashBoardLoader (ISession session, int countObj)
        {
            // A null session fails immediately with the session-null resource message; the manager
            // and both loaders are created from it once and reused for every board.
            _Session = session ?? throw new ApplicationException (Resource.SessionIsNull);
            _ObjectDataManager = _Session.ObjectDataManager;
            _CountObj = countObj;
            // All folder lookups below use the OID of the user the session currently acts as.
            _UserID = _Session.AccessControlManager.RoleManager.ActAsUserOID;
            _TasksLoader = new TasksLoader (_Session);
            _MailsLoader = new MailsLoader (_Session);
        }

        public DashBoardInfo GetDashBoardInfo ()
        {

            DelegateHelper requestDelegateHelper = new DelegateHelper (_Session);
            SettingsHelper settingsHelper = new SettingsHelper (_Session);

            // The initializer order sets the call order, so the mail board is built before the
            // task board. Task is null when the user has no task inbox property.
            DashBoardInfo dashBoardInfo = new DashBoardInfo {
                Login = _ObjectDataManager.GetObjectDisplayName (_UserID),
                Mail = _GetMailBoard (),
                Task = _GetTaskBoard (),
                DelegateUsers = requestDelegateHelper.GetDelegateUsers (),
                ServerLocalization = settingsHelper.GetServerLocalization (),
                HashUserSettings = settingsHelper.GetSettings().Hash
            };

            return dashBoardInfo;
        }

        // Заполняет информацию о задачах
        private TaskBoard _GetTaskBoard ()
        {
            TaskBoard taskBoard = new TaskBoard ();

            // The four folder properties come back by position in request order; each slot is
            // checked against its tag before its OID is read.
            var taskFolders = _ObjectDataManager.GetProperties (
                _UserID,
                new DS.TPropertyTag [] {
                    PropertyTags.User_TaskSubsystem.TaskInbox,
                    PropertyTags.User_TaskSubsystem.TaskInboxFinished,
                    PropertyTags.User_TaskSubsystem.TaskOutBox,
                    PropertyTags.User_TaskSubsystem.TaskOutBoxFinished
                });

            if (taskFolders == null || taskFolders.Length == 0) {
                throw new ApplicationException (string.Format (Resource.ObjectError, _UserID.ToStringRepresentation()));
            }

            // Without an incoming task folder the whole task board is abandoned and null is
            // returned; the three other folders are optional, and their counts keep default values
            // when missing.
            if (taskFolders[0].PropertyTag.IsEquals (PropertyTags.User_TaskSubsystem.TaskInbox)) {
                var incomingFolder = taskFolders [0].Value.GetoidVal ();
                taskBoard.IncomingCount = _ObjectDataManager.GetChildrenCount (incomingFolder, Folder.Attributes.Documents.Tag, default(DS.TableRestriction));
                // The deadline and new-task lists report their totals through out parameters,
                // while their arrays hold at most _CountObj entries.
                taskBoard.DeadlineTask = _GetDeadlineTask (incomingFolder, out int count);
                taskBoard.DeadlineTaskCount = count;
                taskBoard.NewTasks = _GetNewTask (incomingFolder, out int countN);
                taskBoard.IncomingNewCount = countN;
            } else return null;
            

            if (taskFolders[1].PropertyTag.IsEquals (PropertyTags.User_TaskSubsystem.TaskInboxFinished)) {
                var incomingFinishedFolder = taskFolders [1].Value.GetoidVal ();
                taskBoard.IncomingFinishedCount = _ObjectDataManager.GetChildrenCount (incomingFinishedFolder, Folder.Attributes.Documents.Tag, default(DS.TableRestriction));
            }

            if (taskFolders[2].PropertyTag.IsEquals (PropertyTags.User_TaskSubsystem.TaskOutBox)) {
                var outgoingFolder = taskFolders [2].Value.GetoidVal ();
                taskBoard.OutgoingCount = _ObjectDataManager.GetChildrenCount (outgoingFolder, Folder.Attributes.Documents.Tag, default(DS.TableRestriction));
            }



            if (taskFolders[3].PropertyTag.IsEquals (PropertyTags.User_TaskSubsystem.TaskOutBoxFinished)) {
                var outgoingFinishedFolder = taskFolders [3].Value.GetoidVal ();
                taskBoard.OutgoingFinishedCount = _ObjectDataManager.GetChildrenCount (outgoingFinishedFolder, Folder.Attributes.Documents.Tag, default(DS.TableRestriction));
            }


            return taskBoard;
        }

        // Возвращает просроченные задачи
        private TaskDescriptor[] _GetDeadlineTask (DS.OID incomingFolder, out int count)
        {
            // Both bounds are strict: with now at 10:00 Monday, tasks due after 10:00 Monday and
            // before 10:00 Thursday match, while overdue tasks and those due later are excluded.
            PropertyRestrictionHelper prRes1 = new PropertyRestrictionHelper (PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE,
                DateTime.Now.AddDays (3),
                DS.relopLT.ConstVal);
            TableRestrictionHelper tRes1 = new TableRestrictionHelper (DS.resAND.ConstVal, prRes1);

            PropertyRestrictionHelper prRes2 = new PropertyRestrictionHelper (PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE,
                DateTime.Now,
                DS.relopGT.ConstVal);
            TableRestrictionHelper tRes2 = new TableRestrictionHelper (DS.resAND.ConstVal, prRes2);

            // The two single-condition restrictions are combined with AND to form the date window.
            TableRestrictionHelper tRes6 = new TableRestrictionHelper (DS.resAND.ConstVal, tRes1, tRes2);

            var taskTable = _ObjectDataManager.GetChildren (new DS.OID[] { incomingFolder }, new DS.TPropertyTag[] { Folder.Attributes.Documents.Tag }, tRes6);

            // count is taken before trimming, so it reports every task in the window.
            count = taskTable.Count ();

            // Reversing and then taking keeps the last _CountObj children in reverse order: with
            // 10 children and _CountObj = 3, items 10, 9 and 8 are loaded. A _CountObj of zero or
            // less gives an empty array.
            taskTable = taskTable.Reverse().Take(_CountObj).ToArray();

            return _TasksLoader.LoadTask (taskTable);
        }

        // Создаёт информацию о почте
        private MailBoard _GetMailBoard ()
        {
            MailBoard mailBoard = new MailBoard ();

            // Both special folders are requested at once, and the result is read by position:
            // inbox first, sent messages second.
            var mailFolders = _Session.MessagingManager.GetSpecialMessagingFolders (
                new SpecialMessagingFolder [2]
                {
                    SpecialMessagingFolder.Inbox,
                    SpecialMessagingFolder.SentMessages
                });

            // Anything other than exactly two entries is an error, while a single folder reported
            // as Unspecified just leaves its counters at their defaults.
            if (mailFolders == null || mailFolders.Length != 2) {
                throw new ApplicationException (Resource.FolderError);
            }

            if (!mailFolders[0].IsEquals (OID.Unspecified)) {
                mailBoard.InboundCount = _ObjectDataManager.GetChildrenCount (mailFolders[0], Folder.Attributes.Documents.Tag, default(DS.TableRestriction));
                // Only the inbox gets a list of new mails; the sent folder contributes its count
                // alone.
                mailBoard.NewMails = _GetNewMail (mailFolders [0], out int count);
                mailBoard.InboundNewCount = count;
            }

            if (!mailFolders[1].IsEquals (OID.Unspecified)) {
                mailBoard.SentCount = _ObjectDataManager.GetChildrenCount (mailFolders[1], Folder.Attributes.Documents.Tag, default(DS.TableRestriction));
            }

            return mailBoard;
        }

        // Возвращает новые задачи
        private TaskDescriptor[] _GetNewTask( DS.OID incomingFolder, out int count)
        {
            // A document counts as new when its read flag is false or when it has no read flag at
            // all; the OR over these two restrictions covers both cases, so items never marked
            // read are included.
            PropertyRestrictionHelper prRes1 = new PropertyRestrictionHelper (
                    ObjectDataManagmentSchema.PropertyTags.ObjectReaded,
                    false,
                    DS.relopEQ.ConstVal);

            TableRestrictionHelper trRes1 = new TableRestrictionHelper (
                DS.resAND.ConstVal,
                prRes1);

            ExistRestrictionHelper erRes1 = new ExistRestrictionHelper (
                ObjectDataManagmentSchema.PropertyTags.ObjectReaded);

            TableRestrictionHelper trRes2 = new TableRestrictionHelper (
                DS.resNOT.ConstVal,
                erRes1);

            TableRestrictionHelper trRes = new TableRestrictionHelper (
                DS.resOR.ConstVal,
                trRes1,
                trRes2);

            var oidDocumemntArray = _ObjectDataManager.GetChildren (new[] { incomingFolder }, new[] { Folder.Attributes.Documents.Tag }, trRes);

            // This is the total of unread tasks, taken before the list is trimmed to the last
            // _CountObj children.
            count = oidDocumemntArray.Length;

            oidDocumemntArray = oidDocumemntArray.Reverse().Take(_CountObj).ToArray();

            return _TasksLoader.LoadTask (oidDocumemntArray);
        }


        // Возвращает новые письма
        private MailDescriptor[] _GetNewMail( DS.OID incomingFolder, out int count)
        {
            // This is the same unread filter as for tasks: a false read flag or no read flag.
            PropertyRestrictionHelper prRes1 = new PropertyRestrictionHelper (
                    ObjectDataManagmentSchema.PropertyTags.ObjectReaded,
                    false,
                    DS.relopEQ.ConstVal);

            TableRestrictionHelper trRes1 = new TableRestrictionHelper (
                DS.resAND.ConstVal,
                prRes1);

            ExistRestrictionHelper erRes1 = new ExistRestrictionHelper (
                ObjectDataManagmentSchema.PropertyTags.ObjectReaded);

            TableRestrictionHelper trRes2 = new TableRestrictionHelper (
                DS.resNOT.ConstVal,
                erRes1);

            TableRestrictionHelper trRes = new TableRestrictionHelper (
                DS.resOR.ConstVal,
                trRes1,
                trRes2);

            var oidDocumemntArray = _ObjectDataManager.GetChildren (new[] { incomingFolder }, new[] { Folder.Attributes.Documents.Tag }, trRes);

            count = oidDocumemntArray.Length;

            oidDocumemntArray = oidDocumemntArray.Reverse().Take(_CountObj).ToArray();

            // Unlike the task loader, the mail loader also receives the folder the mails were read
            // from.
            return _MailsLoader.LoadMails (oidDocumemntArray, incomingFolder);
        }


    }


}
