using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.FieldSettings
{
    /// <summary>
    /// Inplace form of a category: the order and visibility of the fields of its document card.
    /// An administrator edits the shared settings, any other user his own.
    /// </summary>
    [ToolboxItem(false), Browsable(false)]
    public class DocumentCardFieldSettingsInplaceForm : BasePropertiesControl
    {
        public static readonly string UniqueName = typeof(DocumentCardFieldSettingsInplaceForm).FullName;

        private readonly ListViewFieldSettingsControl _ListViewFieldSettingsControl;
        private FieldSettingsHelper _FieldSettingsHelper;

        public DocumentCardFieldSettingsInplaceForm()
        {
            var buttonsPanel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = false };
            var upButton = new Button { Text = Resource.MoveUpText, AutoSize = true };
            var downButton = new Button { Text = Resource.MoveDownText, AutoSize = true };
            var defaultButton = new Button { Text = Resource.DefaultSettingsText, AutoSize = true };
            upButton.Click += (sender, e) => _ListViewFieldSettingsControl.SelectedItemUp();
            downButton.Click += (sender, e) => _ListViewFieldSettingsControl.SelectedItemDown();
            defaultButton.Click += (sender, e) => _ListViewFieldSettingsControl.SetDefaultSettings();
            buttonsPanel.Controls.AddRange(new Control[] { upButton, downButton, defaultButton });

            _ListViewFieldSettingsControl = new ListViewFieldSettingsControl { Dock = DockStyle.Fill };
            _ListViewFieldSettingsControl.DirtyChanged += (sender, e) => RaiseDirtyChanged(EventArgs.Empty);

            Controls.Add(_ListViewFieldSettingsControl);
            Controls.Add(buttonsPanel);
            FontApplier.ApplyFont(this);
        }

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            _FieldSettingsHelper = new FieldSettingsHelper(Session, ObjectHolder.Id);
            _FieldSettingsHelper.ShowPersonalFieldSettings = !_FieldSettingsHelper.IsAdministrator;
            _ListViewFieldSettingsControl.LoadFieldSettings(_FieldSettingsHelper);
        }

        public override bool Dirty
        {
            get { return base.Dirty || _ListViewFieldSettingsControl.Dirty; }
        }

        protected override void SaveRoutine()
        {
            base.SaveRoutine();
            var collection = _ListViewFieldSettingsControl.FieldSettingsCollection;
            if (_ListViewFieldSettingsControl.Dirty && collection != null)
            {
                Session.BusinessLogicManager.DocumentTypeFieldSettingsManager.Save(ObjectHolder, null, collection,
                                                                                  !_FieldSettingsHelper.ShowPersonalFieldSettings);
            }
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();
            if (_FieldSettingsHelper != null)
            {
                _FieldSettingsHelper.ResetAllFieldSettigns();
                _ListViewFieldSettingsControl.LoadFieldSettings(_FieldSettingsHelper);
            }
        }
    }
}
