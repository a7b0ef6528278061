using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Windows.Forms;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.ActiveDirectory.Plugin
{
    /// <summary>
    /// Lists the users of the server's domain, its subdomains and their organisational units (through the
    /// directory integration module) and makes JalmeZo users of the checked ones: full name, login (with the
    /// domain's prefix) and account options. Constructing the form fails when the server offers no directory
    /// integration.
    /// </summary>
    public class ImportUsersToJalmeZoForm : Form
    {
        private const string UserFilter = "(&(objectCategory=person)(objectClass=user))";
        private const string OUFilter = "(objectClass=organizationalUnit)";

        private readonly IJalmeZoSession _Session;
        private readonly IActiveDirectoryManager _Manager;
        private readonly TreeView _DomainsTreeView = new TreeView { Dock = DockStyle.Left, Width = 240, HideSelection = false };
        private readonly CustomDataGridView _UsersGridView = new CustomDataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
        private readonly ToolStripStatusLabel _StatusLabel = new ToolStripStatusLabel();
        private readonly DataGridViewCheckBoxColumn _CheckColumn = new DataGridViewCheckBoxColumn { Width = 30 };
        private readonly DataGridViewTextBoxColumn _NameColumn = new DataGridViewTextBoxColumn { HeaderText = Resources.NameText, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };
        private readonly DataGridViewTextBoxColumn _LoginColumn = new DataGridViewTextBoxColumn { HeaderText = "Login", Width = 150 };
        private readonly DataGridViewTextBoxColumn _CreationColumn = new DataGridViewTextBoxColumn { HeaderText = Resources.CreationDateText, ReadOnly = true, Width = 120 };
        private readonly DataGridViewButtonAndTextBoxEditorColumn _OptionsColumn = new DataGridViewButtonAndTextBoxEditorColumn { HeaderText = "Account options", Width = 220 };

        public ImportUsersToJalmeZoForm(IJalmeZoSession session)
        {
            if (session == null)
                throw new ArgumentNullException("session");
            _Session = session;
            _Manager = (IActiveDirectoryManager)session.ExternalModuleManager.GetExternalModuleInterface(
                ExternalModules.DirectoryIntegration.Schema.ExternalModule.Name, typeof(IActiveDirectoryManager).FullName);

            Text = Resources.ImportOfEmployeesFromActiveDirectoryInServer;
            Icon = Resources.icons_ImportUsersFromActiveDirectory_32x32;
            Size = Properties.Settings.Default.ExportUsersToJalmeZoForm_Size;
            _UsersGridView.Columns.AddRange(new DataGridViewColumn[] { _CheckColumn, _NameColumn, _LoginColumn, _CreationColumn, _OptionsColumn });

            var importButton = new Button { Text = Resources.UserCreation, AutoSize = true };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { cancelButton, importButton });
            var status = new StatusStrip();
            status.Items.Add(_StatusLabel);
            var prefixMenu = new ContextMenuStrip();
            prefixMenu.Items.Add(Resources.DomianMenuItemText, null, (s, e) => _ChangePrefix());
            _DomainsTreeView.ContextMenuStrip = prefixMenu;

            Controls.Add(_UsersGridView);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(_DomainsTreeView);
            Controls.Add(buttons);
            Controls.Add(status);
            CancelButton = cancelButton;

            FontApplier.ApplyFont(this);

            importButton.Click += (s, e) => _Import();
            _DomainsTreeView.AfterSelect += (s, e) => _ShowUsers(e.Node);
            _DomainsTreeView.BeforeExpand += (s, e) => _LoadFolders(e.Node);
            _UsersGridView.CustomKeyDown += (s, e) => _ToggleCurrentRow();
            _UsersGridView.CellEndEdit += _UsersGridView_CellEndEdit;
            FormClosed += (s, e) =>
            {
                Properties.Settings.Default.ExportUsersToJalmeZoForm_Size = Size;
                Properties.Settings.Default.Save();
            };

            _LoadDomains();
        }

        /// <summary>
        /// The server's domain with its subdomains; each gets a node whose children (the organisational units)
        /// are read when it is expanded.
        /// </summary>
        private void _LoadDomains()
        {
            var domain = _Manager.Domain;
            if (domain == null)
            {
                MessageBox.Show(Resources.YourComputerNoInDomain, Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var holder = new DomainDescriptorHolder(new DomainDescriptorEx(domain));
            var subDomains = _Manager.GetSubDomains(domain) ?? new DomainDescriptor[0];
            holder.SubDomains = Array.ConvertAll(subDomains, d => new DomainDescriptorEx(d));

            var root = _AddDomainNode(_DomainsTreeView.Nodes, holder.Domain);
            foreach (var subDomain in holder.SubDomains)
                _AddDomainNode(root.Nodes, subDomain);
            root.Expand();
        }

        private static TreeNode _AddDomainNode(TreeNodeCollection nodes, DomainDescriptorEx domain)
        {
            var node = nodes.Add(domain.ToString());
            node.Tag = domain;
            node.Nodes.Add(string.Empty); // read on expanding
            return node;
        }

        private void _LoadFolders(TreeNode node)
        {
            var domain = node.Tag as DomainDescriptorEx;
            if (domain == null || node.Nodes.Count == 0 || node.Nodes[0].Tag != null)
                return;
            node.Nodes.RemoveAt(0);
            foreach (var ou in _Manager.FindObjects(domain.Domian, OUFilter, SearchScope.OneLevel, "name", "adsPath"))
                node.Nodes.Add(new TreeNode(_Value(ou, "name")) { Tag = new DomainOUFolder(_Value(ou, "name"), _Value(ou, "adsPath"), domain) });
        }

        /// <summary>
        /// Lists the users of the selected domain (all of it) or organisational unit (its own users).
        /// </summary>
        private void _ShowUsers(TreeNode node)
        {
            ActiveDirectoryResultPropertyCollection[] users;
            DomainDescriptorEx domain;
            using (new Dravodor.FUIS.SystemWaitCursor())
            {
                _StatusLabel.Text = Resources.ToolStripStatusLabel_Text;
                Refresh();
                var folder = node.Tag as DomainOUFolder;
                if (folder != null)
                {
                    domain = folder.Domain;
                    users = _Manager.FindObjects2(folder.Path, UserFilter, SearchScope.OneLevel, "displayName", "sAMAccountName", "whenCreated");
                }
                else
                {
                    domain = (DomainDescriptorEx)node.Tag;
                    users = _Manager.FindObjects(domain.Domian, UserFilter, SearchScope.Subtree, "displayName", "sAMAccountName", "whenCreated");
                }
                _StatusLabel.Text = string.Empty;
            }

            _UsersGridView.Rows.Clear();
            foreach (var user in users)
            {
                var login = _Value(user, "sAMAccountName");
                var name = _Value(user, "displayName");
                var employee = new EmployeeInfo(string.IsNullOrEmpty(name) ? login : name, (domain.Prefix ?? string.Empty) + login,
                    ApplicationServer.Converters.OID.Unspecified, ApplicationServer.Converters.OID.Unspecified, ApplicationServer.Converters.OID.Unspecified, null);
                int index = _UsersGridView.Rows.Add(false, employee.UserInfo.FullName, employee.UserInfo.Login,
                    _Value(user, "whenCreated"), new AccountOptionsDescriptor(employee.UserInfo.AccountOptions));
                _UsersGridView.Rows[index].Tag = employee;
            }
        }

        private static string _Value(ActiveDirectoryResultPropertyCollection properties, string name)
        {
            if (!properties.Contains(name) || properties[name]._Objects == null || properties[name]._Objects.Length == 0)
                return string.Empty;
            return Convert.ToString(properties[name][0]);
        }

        private void _ChangePrefix()
        {
            var domain = _DomainsTreeView.SelectedNode == null ? null : _DomainsTreeView.SelectedNode.Tag as DomainDescriptorEx;
            if (domain == null)
                return;
            using (var form = new ChangeDomianPrefixForm(domain.Prefix))
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                domain.Prefix = form.Prefix;
            }
            _ShowUsers(_DomainsTreeView.SelectedNode);
        }

        private void _ToggleCurrentRow()
        {
            var row = _UsersGridView.CurrentRow;
            if (row != null)
                row.Cells[_CheckColumn.Index].Value = !Convert.ToBoolean(row.Cells[_CheckColumn.Index].Value);
        }

        /// <summary>
        /// Account options chosen for a checked row may be given to every checked row.
        /// </summary>
        private void _UsersGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != _OptionsColumn.Index)
                return;
            var row = _UsersGridView.Rows[e.RowIndex];
            var options = row.Cells[e.ColumnIndex].Value as AccountOptionsDescriptor;
            if (options == null || !Convert.ToBoolean(row.Cells[_CheckColumn.Index].Value) || _CheckedRows().Count < 2)
                return;
            if (MessageBox.Show(this, Resources.AccepToAllChecedText, Resources.MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            foreach (var checkedRow in _CheckedRows())
                checkedRow.Cells[e.ColumnIndex].Value = new AccountOptionsDescriptor(options.Options);
        }

        private List<DataGridViewRow> _CheckedRows()
        {
            var rows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in _UsersGridView.Rows)
                if (Convert.ToBoolean(row.Cells[_CheckColumn.Index].Value))
                    rows.Add(row);
            return rows;
        }

        /// <summary>
        /// Makes a JalmeZo user of every checked row, with the name, login and account options shown in it.
        /// </summary>
        private void _Import()
        {
            _UsersGridView.EndEdit();
            var employees = new List<EmployeeInfo>();
            foreach (var row in _CheckedRows())
            {
                var employee = (EmployeeInfo)row.Tag;
                employee.UserInfo.FullName = Convert.ToString(row.Cells[_NameColumn.Index].Value);
                employee.UserInfo.Login = Convert.ToString(row.Cells[_LoginColumn.Index].Value);
                var options = row.Cells[_OptionsColumn.Index].Value as AccountOptionsDescriptor;
                employee.UserInfo.AccountOptions = options == null ? AccountOptions.None : options.Options;
                if (string.IsNullOrWhiteSpace(employee.UserInfo.Login) || string.IsNullOrWhiteSpace(employee.UserInfo.FullName))
                {
                    _UsersGridView.CurrentCell = row.Cells[_LoginColumn.Index];
                    MessageBox.Show(this, Resources.ValueInCellIsNoCorrect, Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                employees.Add(employee);
            }

            using (new Dravodor.FUIS.SystemWaitCursor())
            {
                foreach (var employee in employees)
                {
                    try
                    {
                        _Session.AccessControlManager.UserManagment.Create(employee.UserInfo);
                    }
                    catch (Exception exc)
                    {
                        ExceptionForm.ShowException(exc, Resources.UserCreation);
                        return;
                    }
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
