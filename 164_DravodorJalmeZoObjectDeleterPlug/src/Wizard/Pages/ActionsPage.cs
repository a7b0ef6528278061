/*
 * Wizard page that performs the deletion as a progress action. Perform walks the wizard's selected
 * categories in order and shows each category's display name. It unlocks that category's mapped
 * objects and deletes them in batches of up to 100. Before each delete, it drops OIDs that the
 * server does not report as existing, or that are empty or unspecified.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard;
using System.Linq;

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.Wizard.Pages
{
    class ActionsPage : Dravodor.FUIS.Wizard.Blocks.ActionsPage, Dravodor.FUIS.Wizard.Blocks.IActionSupplier, Dravodor.FUIS.Wizard.Blocks.IAction
    {
        public string Description
        {
            get { return Resources.DeletingInProgress; }
        }

        public void BeginTransaction()
        {
          
        }

        public void Perform(INotificatable actionProgressNotificatable)
        {
            var wizard = Master as ObjectDeleterWizard;

            actionProgressNotificatable.CanCancel = true;

            var categories = wizard.SelectedCategories;
            // One property row comes back per category, in the same order, so properites[i][0] is
            // the display name of categories[i], with NoName used when that name does not exist.
            var properites = wizard.Session.GetObjectsProperties(
                categories,
                new[] { PropertyTags.DisplayName });

            var map = wizard.Category2ObjectsMap;

            var count = categories.Length;

            for (var i = 0; i < categories.Length; i++)
            {
                // The indexer throws KeyNotFoundException for a selected category that has no map
                // entry.
                var entries = map[categories[i]].ToArray();

                actionProgressNotificatable.Description = String.Format(Dravodor.JalmeZo.ObjectDeleter.Plugin.Resources.DeletingTemplate, (properites[i][0].Exists ? properites[i][0].Property.GetstrVal() : Resources.NoName));
                actionProgressNotificatable.Progress = (i * 100) / count;

                var start = (i * 100) / count;
                // Each category gets an equal share of 0 to 100. For example, with 3 categories, i
                // = 1 gives start 33 and delta 66 - 33 = 33, because integer division rounds down.
                var delta = ((i + 1) * 100) / count - start;

                var removeOIDs = new System.Collections.Generic.List<DS.OID>();

                if (entries != null && entries.Length > 0)
                {
                    // Objects are unlocked before their deletes are sent.
                    wizard.Session.ObjectDataManager.UnlockObjects(entries);
                    for (var j = 0; j < entries.Length; j++)
                    {
                        removeOIDs.Add(entries[j]);
                        // A batch is sent once it holds 100 OIDs or when the category's last entry
                        // is reached.
                        if (removeOIDs.Count == 100 || j == (entries.Length - 1))
                        {
                            // Progress moves within the category's share. For example, with start
                            // 33, delta 33 and 250 entries, the batch ending at j = 99 shows 33 +
                            // 3267 / 250 = 46.
                            actionProgressNotificatable.Progress = start + (j * delta / entries.Length);
                            var existanceOIDs = this._ValidateExistance(wizard.Session, removeOIDs.ToArray());

                            if (existanceOIDs != null && existanceOIDs.Length > 0)
                            {
                                wizard.Session.ObjectDataManager.DeleteObjects(existanceOIDs);
                                removeOIDs.Clear();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// GetExistance's flags are read index by index against the input, so they must line up
        /// with it. An OID is kept only if its flag is true and it is not empty or unspecified.
        /// Empty input returns an empty array without a server call.
        /// </summary>
        private DS.OID[] _ValidateExistance(IJalmeZoSession session, DS.OID[] removeOIDs)
        {
            if (removeOIDs.Length == 0)
                return new DS.OID[0];

            var existsOIDs = session.ObjectDataManager.GetExistance(removeOIDs);
            var existsRemoveOIDs = new System.Collections.Generic.List<DS.OID>();
            for (var i = 0; i < existsOIDs.Length; i++)
            {
                if (existsOIDs[i] && !Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(removeOIDs[i]))
                    existsRemoveOIDs.Add(removeOIDs[i]);
            }

            return existsRemoveOIDs.ToArray();
        }

        public void CommitTransaction()
        {
           
        }

        public void RollbackTransaction()
        {
          
        }

        void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ActionsPage
            // 
            this.Name = "ActionsPage";
            this.ResumeLayout(false);
        }
    }
}
