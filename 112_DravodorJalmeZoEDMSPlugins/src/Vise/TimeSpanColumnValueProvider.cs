/*
 * For rows whose deadline date is not set, replaces the text of the deadline column with the time
 * span of a stored date correction aimed at the route point's estimated finish date.
 * QueryCellValue deserializes the row's DateCorrections strings and returns the formatted text of
 * the first descriptor that has that target, a non-zero span and formats without error. In every
 * other case the base provider supplies the value.
 */
using System;
using System.Windows.Forms;

using Dravodor.FUIS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Dravodor.JalmeZo.ExternalModules.EDMS.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.EDMS.Plugins.Vise
{
    class TimeSpanColumnValueProvider : BaseColumnValueProvider
    {
        #region Создание экземпляров класса. Настройка

        /// <summary>
        /// Конструктор
        /// </summary>
        public TimeSpanColumnValueProvider(
                                        IObjectContainerView containerView,
                                        IColumnValueProvider columnValueProvider)
            : base(containerView, columnValueProvider)
        { }
        #endregion

        /// <summary>
        /// Переопределение поведения (ищем промежутки времени)
        /// </summary>
        public override object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            if (rowObject != null && columnFieldSettings != null && columnFieldSettings.Attribute != null)
            {
                if (PropertyTag.Equals(columnFieldSettings.Attribute.Tag, CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE)) // Дата в колонке сроков
                {
                    if (!rowObject[CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE].Exists) // Пустая дата (смотрим дальше)
                    {
                        IObjectPropertyHolder corrections = rowObject[EDMS_Routes_BasePoint.DateCorrections];
                        if (corrections != null && corrections.Exists) // Есть сдвиги (они записаны в промежутках)
                        {
                            string[] correctionsArray = corrections.StringValues;
                            // Обрабатываем
                            DateTimeCorrectionInfoHolder correctionHolder = new DateTimeCorrectionInfoHolder();
                            // Turns the stored strings into descriptors that the loop below walks
                            // in the holder's enumeration order.
                            correctionHolder.Deserialize(correctionsArray);
                            // Находим
                            foreach(DateTimeCorrectionDescriptor desc in correctionHolder)
                            {
                                // The first descriptor that matches and formats returns at once,
                                // so later corrections aimed at the same date are never read.
                                if (PropertyTag.Equals(desc.DstTag, RoutePoint.Attributes.EstimatedFinishDate.Tag))
                                {
                                    // A span of zero ticks is skipped, and the search moves on to
                                    // the next descriptor.
                                    if (desc.TimeSpan.Ticks != 0)
                                    {
                                        // A formatting failure is swallowed and the loop
                                        // continues; if no descriptor gives text, the cell falls
                                        // back to the base value.
                                        try
                                        {
                                            return (new Dravodor.FUIS.TimeSpanControl.TimeSpanAnalyser(desc.TimeSpan)).ToString();
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            // Reached for other columns, for rows that have a deadline date, for rows without
            // corrections, and when no descriptor gives usable text.
            return base.QueryCellValue(rowObject, columnFieldSettings, e);
        }
    }
}
