/*
 * Administers which route point categories act as additional approvers. It lists the child
 * categories of the route point category, and the user ticks those that should have the assistant
 * point category as a parent. ActivateRoutine fills a dictionary and the list view in the same
 * order, so each PointCategory's integer key equals its list item index, which the ItemCheck
 * handler relies on. Ticks change only the in-memory state. SaveRoutine appends or removes the
 * parent category for each changed entry and resets the baseline, and Shutdown clears both
 * collections together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Assistants;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

namespace Dravodor.JalmeZo.EDMS.Plugins.Assistants
{
    /// <summary>
    /// Форма администрирования дополнительных согласующих
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    internal partial class AssistantsForm : BasePropertiesControl
    {
        /// <summary>
        /// Словарь категорий. Тут будут находится те категории, которые не требуется отображать в дополнительных согласующих
        /// </summary>
        private static Dictionary<DS.OID, object> ExclusionCategory = new Dictionary<DS.OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance)
        {
            {Dravodor.JalmeZo.ExternalModules.EDMS.Schema.EDMS_Routes_CopyReferencePoint.CategoryID,null},
            {Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.ScriptRoutePoint.Category.OID,null},
            {Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.PublicationOfDocumentInFolder.Category.OID,null},
            {Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.ApprovalWithAddOthers.Category.ID,null},
            {Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.ExaminationPoint.Category.OID,null},
        };

        /// <summary>
        /// Categories in this set are shown even when abstract, but ExclusionCategory still removes
        /// a category regardless. Both dictionaries are used only as sets, and their values are
        /// null.
        /// </summary>
        private static Dictionary<DS.OID, object> _IncludeCategory = new Dictionary<DS.OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance)
        {
            { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CA_Task.CategoryId,null},
        };

        /// <summary>
        /// Словарь используется для ассоцианцаци категории и трой их состояний (старое и новое значение)
        /// </summary>
        private Dictionary<int, PointCategory> PointsCategory = new Dictionary<int, PointCategory>();

        public AssistantsForm():base()
        {
            InitializeComponent();

            PointsCategoryListView.SmallImageList = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.ImageList;
        }

        /// <summary>
        /// Инициализация формы
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            //Получаем категории дочерние к маршуртной точке
            IManager catManager = Session.ObjectDataManager.CategoriesManager;

            DS.OID[] oidArray = catManager.GetChildCategories(RoutePoint.Category.OID, false);

            CategoryDescription[] cdArray =
                catManager.GetCategoryDescriptions(oidArray,
                                                   (CategoryDescription.Fields)1503,
                                                   (AttributeDescription.Fields)1535, true);

            // With no descriptions the list stays empty and Dirty stays false.
            if (cdArray == null || cdArray.Length == 0)
            {
                return;
            }

            int i = 0;
            foreach (CategoryDescription cd in cdArray)
            {
                // Example: an abstract category is skipped unless it is CA_Task, and a concrete
                // one is shown unless it is in ExclusionCategory.
                if (cd.Abstract == false || _IncludeCategory.ContainsKey(cd.CategoryOID))
                {
                    if (!ExclusionCategory.ContainsKey(cd.CategoryOID))
                    {
                        PointCategory pointCategory = new PointCategory(cd);
                        // i grows only for categories that are shown, so each key equals the
                        // item's position in the list. This assumes the dictionary starts empty,
                        // which Shutdown ensures.
                        PointsCategory.Add(i++, pointCategory);

                        ListViewItem item = new ListViewItem(pointCategory.DisplayName);
                        item.ImageIndex = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.GetIconIndex(Session, pointCategory.OID);
                        item.Tag = pointCategory;
                        // The initial tick comes from PointCategory, which sets both State and
                        // OldState to true when the category already has the assistant point as a
                        // parent.
                        item.Checked = pointCategory.State;
                        PointsCategoryListView.Items.Add(item);
                    }
                }
            }
        }

        private void listView1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            PointCategory pointCategory;
            // e.Index is used directly as the dictionary key, which holds only while the list
            // items keep their insertion order.
            if (PointsCategory.TryGetValue(e.Index, out pointCategory) == true)
            {
                // ItemCheck is raised before the checkbox changes, so the new state is taken from
                // NewValue rather than from the item's Checked value.
                if (e.NewValue == CheckState.Checked)
                {
                    pointCategory.State = true;
                }
                else
                {
                    pointCategory.State = false;
                }
            }

            // The event is raised on every check change, but Dirty is recomputed each time, so
            // unticking and then reticking an item leaves Dirty false.
            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Проверяет список категорий на наличие коректировок состоянии категории
        /// </summary>
        /// <returns></returns>
        private bool _CheckDirty()
        {
            foreach (KeyValuePair<int, PointCategory> pair in PointsCategory)
            {
                // Change is true when State differs from OldState, so a single differing entry is
                // enough to make the form dirty.
                if(pair.Value.Сhange == true)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Перегружаемый метод указывает есть ли у нас корректировки
        /// </summary>
        public override bool Dirty
        {
            get
            {
                return _CheckDirty();
            }
        }

        /// <summary>
        /// Производит сохранение корректировок
        /// </summary>
        protected override void SaveRoutine()
        {
            base.SaveRoutine();

            foreach (KeyValuePair<int, PointCategory> pair in PointsCategory)
            {
                PointCategory pointCategory = pair.Value;
                //Пользователь пер коректировал
                if (pointCategory.OldState == true && pointCategory.State == false)
                {
                    Session.ObjectDataManager.CategoriesManager.RemoveParentCategories(pointCategory.OID, new DS.OID[] { AssistPoint.Category.ID });
                }
                //Пользователь пер коректировал
                if (pointCategory.OldState == false && pointCategory.State == true)
                {
                    Session.ObjectDataManager.CategoriesManager.AppendParentCategories(pointCategory.OID, new DS.OID[] { AssistPoint.Category.ID });
                }
                // Resetting the baseline after each entry makes Dirty false once all entries are
                // saved, and a second save makes no calls.
                pointCategory.OldState = pointCategory.State;
            }
        }

        public override void Shutdown()
        {
            // Both collections are cleared together, so keys and list indexes restart from zero on
            // the next activation.
            PointsCategory.Clear();
            PointsCategoryListView.Items.Clear();

            base.Shutdown();
        }

        private void listView1_Resize(object sender, EventArgs e)
        {
            const int smalSize = 15;
            // Keeps the single column 15 pixels narrower than the list; for example, a
            // 300-pixel-wide list gets a 285-pixel column.
            PointsCategoryListView.Columns[0].Width = PointsCategoryListView.Width - smalSize;
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
    }
}
