/*
 * Checks that the recent tags data can be read for the session by asking RecentTags for its
 * ATTACHED_FILES value. Any exception makes the result false with one fixed error message. It has
 * no warnings, no settings or result pages, and no repair.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Drawing;
namespace Dravodor.JalmeZo.DatabaseValidator.Plugin {
    using SB.Shared;
    using Resource = Validators.RecentTagsValidator.Resource;
    using Converters = ApplicationServer.Converters;
    using ManagerC = ApplicationServer.ObjectDataManagment.Categories;

    internal class SolutionTagsValidator : IValidator{
        string[] _Errors;
        bool _Result;
        public string Name {
            get { return Resources.SOLUTIONTAGS_NAME; }
        }

        public string Description {
            get { return Resources.SOLUTIONTAGS_DESC; }
        }

        public System.Drawing.Image Icon {
            get { return Resources.attrs; }
        }

        public Dravodor.FUIS.Wizard.Page SettingsPage {
            get { return null; }
        }

        public Dravodor.FUIS.Wizard.Page ResultPage {
            get { return null; }
        }

        public string[] Warnings {
            get { return null; }
        }

        public string[] Errors {
            get { return _Errors; }
        }

        public bool Result {
            get { return _Result; }
        }

        public void Validate(Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession session) { 
            try {
                // Only whether this read throws matters; the value itself is not used.
                var x = RecentTags.GetInstance(session).ATTACHED_FILES;
                _Result = true;
            } catch(Exception) {
                _Result = false;
                // On failure the only error is one fixed message from the recent tags validator's
                // resources.
                _Errors = new string[] { Resource.Error };
            }
        }

        public bool CanRepair {
            get { return false; }
        }

        public void Repair() {
            
        }
    }
}
