/*
 * Loads the module's data schema into the database through the session's object data manager,
 * tracing each stage to the given source. Two embedded XML resources are imported first, then the
 * outbound message category is made to inherit from the message category if it does not already.
 * Any failure is traced and rethrown as an ApplicationException that carries the original
 * exception's text.
 */
using System;
using System.Diagnostics;
using System.Reflection;

using DS;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

using Dravodor.JalmeZo.VelveLin;
using Dravodor.JalmeZo.VelveLin.FMSchema;

namespace Dravodor.JalmeZo.VelveLin.Components.Schema
{
    /// <summary>
    /// Класс для загрузки схемы данных для корректной работы модуля VelveLinComponents
    /// </summary>
    public static class SchemaLoader
    {
        /// <summary>
        /// Загружает схему данных в базу данных
        /// </summary>
        /// <param name="session">Сессия, в которой производить загрузку</param>
        /// <param name="source">Трейс для записи информации о ходе загрузки схемы</param>
        public static void LoadSchema(Dravodor.JalmeZo.ApplicationServer.ISession session, TraceSource source)
        {
            // Resource names below are looked up in this assembly, so the XML files must be
            // embedded in it.
            Assembly asm = Assembly.GetExecutingAssembly();
            IObjectDataManager odm = session.ObjectDataManager;

            source.TraceInformation(Resource.SchemeLoading);
            try
            {
                source.TraceInformation(Resource.SchemeCategoriesLoading);
                SchemaVersionUpdater.ImportXMLData(odm, asm, "Dravodor.JalmeZo.VelveLin.Components.Schema.Scheme.xml", "Dravodor.JalmeZo.VelveLin.Components.Schema.Scheme", true);
                // Runs after the base scheme import and passes the same namespace string and flag.
                SchemaVersionUpdater.ImportXMLData(odm, asm, "Dravodor.JalmeZo.VelveLin.Components.Schema.Category.MessageExt.xml", "Dravodor.JalmeZo.VelveLin.Components.Schema.Scheme", true);

                IManager catManager = odm.CategoriesManager;
                // The check stops a repeated load from appending the same parent category twice.
                if (!catManager.IsOrInheritedFrom(OutboundMessage.CategoryOID, FMSchema.Message.Category.ID))
                    catManager.AppendParentCategories(OutboundMessage.CategoryOID, new OID[] { FMSchema.Message.Category.ID });


                source.TraceInformation(Resource.SchemeCategoriesLoadingFinished);
            }
            catch (Exception ex)
            {
                // ex.ToString() puts the stack trace and inner exceptions into the message.
                string errStr = String.Format(Resource.ErrorShemeLoading, ex.ToString());
                source.TraceInformation(errStr);
                // The original exception is not attached as an inner exception; only its text
                // survives.
                throw new ApplicationException(errStr);
            }
        }
    }
}
