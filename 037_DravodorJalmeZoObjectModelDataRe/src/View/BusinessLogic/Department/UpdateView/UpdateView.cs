namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department.UpdateView
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Dravodor.FUIS.ErrorUI;
    using Dravodor.JalmeZo.BusinessLogic;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using DepartmentDictionary = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary;
    using OID = DS.OID;

    /// <summary>
    /// Page of the department dictionary that brings every department in line with its template
    /// (IDepartmentManagement.UpdateDepartment: the template is applied again, the department's
    /// folders and their views are refreshed). A button and the form's action do it. Built in code.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class UpdateView : BasePropertiesControl
    {
        /// <summary>
        /// Unique name of the form (its full type name).
        /// </summary>
        public static string UniqueName = typeof(UpdateView).FullName;

        private readonly Button _UpdateButton;

        public UpdateView()
        {
            var infoLabel = new Label { Dock = DockStyle.Top, Height = 60, Padding = new Padding(8), Text = Resources.InfoText };
            _UpdateButton = new Button { Text = Resources.ActionUpdateViewsText, AutoSize = true, Location = new Point(8, 68) };
            _UpdateButton.Click += (s, e) => _UpdateViews();
            Controls.Add(_UpdateButton);
            Controls.Add(infoLabel);
        }

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == UpdateViewActions.ActionUpdateViewsName)
                _UpdateViews();
        }

        private void _UpdateViews()
        {
            if (ObjectHolder == null)
                return;
            if (MessageBox.Show(this, Resources.ConfirmText, Resources.ActionUpdateViewsText,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            try
            {
                int count = 0;
                using (new FUIS.SystemWaitCursor())
                {
                    IJalmeZoSession session = ObjectHolder.Session;
                    OID[] departments = session.ObjectDataManager.GetChildren(ObjectHolder.Id, DepartmentDictionary.Attributes.AllDepartments.Tag);
                    if (departments == null || departments.Length == 0)
                        departments = session.ObjectDataManager.GetChildren(new[] { ObjectHolder.Id },
                            new[] { DepartmentDictionary.Attributes.Departments.Tag }, default(DS.TableRestriction), false);
                    var businessLogic = (IBusinessLogic2)session.ExternalModuleManager.GetExternalModuleInterface("Business logic", "Business logic 2");
                    using (businessLogic)
                    {
                        foreach (OID department in departments ?? new OID[0])
                        {
                            businessLogic.DepartmentManagement.UpdateDepartment(department);
                            count++;
                        }
                    }
                }
                MessageBox.Show(this, string.Format(Resources.DoneText, count), Resources.ActionUpdateViewsText,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, Resources.ActionUpdateViewsText);
            }
        }
    }
}
