/*
 * Manages licensing for the recurrent tasks module and whether the reminder category is abstract.
 * Each time a server session is requested, the license is checked for that session. The reminder
 * category's Abstract schema flag is set to true when the check fails and to false when it passes.
 * A failed check then throws, and a passed check returns a new ServerSession. The constructor
 * aligns the thread's UI culture, activates assembly version inheritance and traces the module's
 * creation.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer;
using SchemaReminder = Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schema.Reminder;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using System.Threading;
using System.Collections.Concurrent;
using System.ComponentModel;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks
{
    public class ExternalModule : ExternalModuleBase
    {
        //==========================================================================
        public ExternalModule()
            : base(TraceSources.Main.Instance, "JalmeZo/EDMS.Recurrent tasks")
        {
            // Copies the current culture into the UI culture so that resource lookups on this
            // thread, such as the trace message below, use the same culture as formatting.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            ApplicationServer.AssembliesVersionInheritance.Activate();

            TraceSources.Main.Instance.TraceInformation(Resource.CreatingExternalModule, "EDMS.Recurrent tasks");
        }

        //==========================================================================
        protected override ServerSessionBase CreateServerSession(FD.IUserSession internalSession, string locationString)
        {
            if (Licensing.CheckLicense((ApplicationServer.ISession)internalSession) == false)
            {
                // The category is marked abstract before the exception is thrown, so the flag is
                // already written when the caller sees the license error.
                _AbstractApplyToRecurrentTask((ApplicationServer.ISession)internalSession, true);
                throw new ApplicationException(Resource.LicenseViolation);
            }

            // On success the flag is cleared, which undoes a true value left by an earlier failed
            // check.
            _AbstractApplyToRecurrentTask((ApplicationServer.ISession)internalSession, false);

            return new ServerSession(internalSession, locationString);
        }

        //==========================================================================
        private void _AbstractApplyToRecurrentTask(ApplicationServer.ISession session, bool setAbstract)
        {
            // Only the Abstract tag is requested for the reminder category; a null result means no
            // write is attempted.
            DS.ObjectProperty[] properties = session.ObjectDataManager.GetProperties(SchemaReminder.Category.OID, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Abstract);

            if (properties == null)
                return;

            bool isAbstract = false;

            // Only the first returned property is examined; if its tag is not Abstract, isAbstract
            // stays false.
            if (properties[0].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Abstract))
            {
				isAbstract = properties[0].Value.GetbVal();
            }

            // Writes only when the stored value differs: stored true with setAbstract false writes
            // false, while stored false with setAbstract false does nothing.
            if (isAbstract != setAbstract)
            {
                DS.ObjectProperty property = ObjectPropertyBuilder.Create(setAbstract, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Abstract);
                session.ObjectDataManager.SetProperties(SchemaReminder.Category.OID, property);
			}
        }
    };
};
