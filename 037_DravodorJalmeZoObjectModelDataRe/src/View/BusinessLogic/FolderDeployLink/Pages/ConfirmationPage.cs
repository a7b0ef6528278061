namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployLink.Pages
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using Dravodor.FUIS.Wizard.Blocks;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.TemplateLibrary;
    using DS;
    using SelectActors = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployWizard.Pages.SelectActors;

    /// <summary>
    /// Confirmation page of the link wizard: who gets a link (chosen, without a link yet) and who
    /// loses it (has a link, no longer chosen). <see cref="UsersAdd"/> and <see cref="UsersRemove"/>
    /// are what the progress page does.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class ConfirmationPage : ActionsConfirmationPage, IActionsConfirmationPageSupplier
    {
        private readonly IJalmeZoSession _JalmeZoSession;
        private readonly string _FolderDisplayName;

        /// <summary>
        /// Users who get a link.
        /// </summary>
        public OID[] UsersAdd = new OID[0];

        /// <summary>
        /// Users whose link is removed.
        /// </summary>
        public OID[] UsersRemove = new OID[0];

        public ConfirmationPage(IJalmeZoSession jalmeZoSession, string folderDisplayName)
        {
            _JalmeZoSession = jalmeZoSession;
            _FolderDisplayName = folderDisplayName;
        }

        public string[] ActionConfirmationDescriptions
        {
            get
            {
                var selectActors = (SelectActors)GetPreviousPage(typeof(SelectActors));
                var welcomePage = (WelcomePage)GetPreviousPage(typeof(WelcomePage));

                var selected = new HashSet<OID>(selectActors.SelectedActors, ApplicationServer.Converters.OID.EqualityComparer.Instance);
                var having = new HashSet<OID>(Sets.GetKeyArray(welcomePage.UserOnFolders), ApplicationServer.Converters.OID.EqualityComparer.Instance);

                var add = new List<OID>();
                foreach (OID user in selected)
                    if (!having.Contains(user))
                        add.Add(user);
                var remove = new List<OID>();
                foreach (OID user in having)
                    if (!selected.Contains(user))
                        remove.Add(user);
                UsersAdd = add.ToArray();
                UsersRemove = remove.ToArray();

                var descriptions = new string[2];
                if (UsersAdd.Length > 0)
                    descriptions[0] = _Describe(Resources.ActionAddLinks, UsersAdd);
                if (UsersRemove.Length > 0)
                    descriptions[1] = _Describe(Resources.ActionRemoveLinks, UsersRemove);
                if (UsersAdd.Length == 0 && UsersRemove.Length == 0)
                {
                    descriptions[0] = Resources.ActionNothing;
                    Master.NextEnabled = false;
                }
                return descriptions;
            }
        }

        private string _Describe(string format, OID[] users)
        {
            var text = new System.Text.StringBuilder(string.Format(format, _FolderDisplayName));
            string[] names = _JalmeZoSession.GetObjectsDisplayNames(users);
            for (int i = 0; i < users.Length; i++)
                text.Append('\n').Append(names != null && i < names.Length ? names[i] : string.Empty);
            return text.ToString();
        }
    }
}
