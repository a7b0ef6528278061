#!/usr/bin/env python3
"""Writes the layout .resx of each form and user control that reads a ComponentResourceManager.

    python3 tools/form_resx.py PART_FOLDER [PART_FOLDER ...]     (no folder: every part under the repository)

The first commit has the InitializeComponent methods but not the .resx files that the designer kept their
localizable properties in (Location, Size, Text, TabIndex, Dock, ClientSize, ...). Without them a screen throws
before it shows (a null cast to int or an enum, a combo box item that is null, a missing manifest resource).
This script reads each method that makes `new ComponentResourceManager(typeof(X))` and writes the plainest
working .resx for X:
- every control that ApplyResources names gets a Location and Size inside its parent: strips dock, a lone child
  fills its parent, the others stand in rows (a label beside its field, buttons side by side, lists and panels
  across the whole width), each container sized to hold its children; TabIndex follows the order of creation;
- a Text where the control shows one, from what the code says (a caption set in code, a resource string, a quoted
  or short comment beside the control), else the control's name in words (one named only by its type and a number
  takes what it labels: see placeholder_texts); `$this` gets its client size and title;
- GetString/GetObject keys get values of the type the code casts to: ToolTip texts, empty Error texts,
  ErrorIconAlignment and padding, combo box items, blank PNG/ICO placeholders, and an ImageListStreamer with as
  many blank 16x16 images as the code names (SetKeyName);
- a property that the code itself sets is left to the code.
The .resx stands beside the file whose first class is X (X.cs -> X.resx, or X.Designer.cs -> X.Designer.resx),
so that the SDK's dependent-upon convention embeds it as X's full name. Forms whose layout rows cannot serve
are mended in HAND below.
"""
import base64, glob, html, os, re, struct, sys

sys.path.insert(0, os.path.dirname(os.path.abspath(__file__)))
from resx_from_designer import BYTES, HEADER, TYPES, ico, png, parse as parse_designer  # noqa: E402

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
WF = ', System.Windows.Forms'
DR = ', System.Drawing'
BINARY = 'application/x-microsoft.net.object.binary.base64'
STREAMER = 'System.Windows.Forms.ImageListStreamer, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089'

# Windows Forms types by what the layout does with them.
KINDS = {
    'label': 'Label LinkLabel',
    'button': 'Button',
    'check': 'CheckBox RadioButton',
    'input': 'TextBox MaskedTextBox ComboBox DateTimePicker NumericUpDown DomainUpDown ProgressBar HScrollBar',
    'pic': 'PictureBox',
    'big': 'ListView TreeView DataGridView DataGrid ListBox CheckedListBox RichTextBox WebBrowser PropertyGrid '
           'ReportViewer MonthCalendar TrackBar VScrollBar',
    'group': 'GroupBox',
    'panel': 'Panel FlowLayoutPanel UserControl ContainerControl ScrollableControl Control Form SplitterPanel '
             'ToolStripContentPanel ToolStripPanel',
    'tabs': 'TabControl', 'tabpage': 'TabPage', 'split': 'SplitContainer', 'table': 'TableLayoutPanel',
    'toolcontainer': 'ToolStripContainer',
    'strip': 'ToolStrip MenuStrip', 'status': 'StatusStrip', 'popup': 'ContextMenuStrip',
    'item': 'ToolStripMenuItem ToolStripButton ToolStripLabel ToolStripDropDownButton ToolStripSplitButton '
            'ToolStripStatusLabel MenuItem ToolStripDropDownItem ToolStripItem',
    'hostitem': 'ToolStripComboBox ToolStripTextBox ToolStripProgressBar ToolStripSeparator ToolStripControlHost',
    'column': 'ColumnHeader', 'gridcolumn': 'DataGridViewColumn DataGridViewTextBoxColumn DataGridViewCheckBoxColumn '
              'DataGridViewImageColumn DataGridViewComboBoxColumn DataGridViewButtonColumn DataGridViewLinkColumn',
    'component': 'ErrorProvider ToolTip ImageList Timer BindingSource OpenFileDialog SaveFileDialog FolderBrowserDialog '
                 'NotifyIcon BackgroundWorker HelpProvider FileSystemWatcher ColorDialog FontDialog PrintDocument '
                 'PrintDialog PageSetupDialog PrintPreviewDialog MainMenu ContextMenu Component',
}
KIND = {t: k for k, names in KINDS.items() for t in names.split()}
SHOWS_TEXT = {'label', 'button', 'check', 'group', 'tabpage', 'item', 'column'}
KEYWORDS = {'if', 'for', 'foreach', 'while', 'using', 'lock', 'switch', 'catch', 'fixed', 'return', 'new', 'typeof',
            'sizeof', 'nameof', 'base', 'this', 'get', 'set', 'add', 'remove'}
# Word runs that name a control's type rather than its meaning ("_OKButton" shows "OK", "lblName" "Name").
TYPE_RUNS = sorted([r.split() for r in (
    'tool strip menu item|tool strip button|tool strip label|tool strip split button|tool strip drop down button|'
    'tool strip status label|menu item|check box|group box|radio button|link label|tab page|column header|label|'
    'combo box|text box|list box|list view|tree view|picture box|rich text box|data grid view|numeric up down|'
    'date time picker|split container|panel|'
    'button|checkbox|groupbox|radiobutton|linklabel|tabpage|lbl|btn|chk|chb|rb|rbtn|gb|grp|tsmi|tsb|mi|ch|cb|'
    'column|col|form').split('|')], key=len, reverse=True)

# Hand mends: a form whose rows cannot serve gets these entries over the written ones (None drops an entry).
DOCK, ANCHOR = 'enum:System.Windows.Forms.DockStyle' + WF, 'enum:System.Windows.Forms.AnchorStyles' + WF
BOOL = 'type:System.Boolean, mscorlib'


def spots(*items):
    """HAND entries that place controls: (name, 'x, y', 'width, height', tab index[, text or None for none])."""
    out = {}
    for name, at, size, tab, *text in items:
        out.update({name + '.Location': ('point', at), name + '.Size': ('size', size), name + '.TabIndex': ('int', str(tab))})
        if text:
            out[name + '.Text'] = text[0] and ('string', text[0])
    return out


CONNECTION_UI = 'Dravodor.JalmeZo.ApplicationServer.Connection.UI.'
HAND = {
    # The form preview beside a container's grid starts hidden: ShowFormPreview shows it where the code asks for one
    # (a container attribute with a preview orientation, 112's selection form); otherwise every grid previews its first row.
    # The grid fills the control (the code's layout engine places it by the splitter's dock, Top unless a preview asks Left);
    # the empty-search notice and the preview's placeholder show only when the code shows them.
    'Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl': {
        '_Splitter.Visible': (BOOL, 'False'), '_Splitter.Dock': (DOCK, 'Top'),
        '_LabelSearchResultsEmpty.Visible': (BOOL, 'False'), '_LabelSearchResultsEmpty.AutoSize': (BOOL, 'True'),
        '_Label.Visible': (BOOL, 'False')},
    # 037's department card: the department's name beside its label, the head user's chooser beside its own, in the department's box;
    # the actors list placed inside its box (docked, it kept its size over the box's title).
    'Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department.DepartmentPropertyControl': dict(spots(
        ('_GroupBox1', '12, 0', '395, 80', 0, 'Department'), ('_Label', '8, 23', '73, 20', 0, 'Name:'), ('_TextBox', '87, 20', '300, 21', 1),
        ('_LabelHeadUser', '8, 50', '73, 20', 2, 'Head user:'), ('_HeadUserControl', '87, 47', '300, 23', 3),
        ('_GroupBox', '12, 86', '395, 277', 1), ('_ActorsList', '3, 16', '389, 258', 0)),
        **{'$this.Size': ('size', '419, 375'), '_ActorsList.Dock': None}),
    # 207's document types list shows the categories storage (the wizard filters the categories by their parents); the designer's
    # value is a DS.OID whose default (all zero) is no storage.
    'Dravodor.JalmeZo.ManagerDocumentsProjects.Plugin.Wizard.Pages.SelectedDocuments': {'_CategorySelectionControl.StorageOID': ('nrbf:DS.OID', base64.b64decode(
        'AAEAAAD/////AQAAAAAAAAAMAgAAADlEUywgVmVyc2lvbj0wLjAuMC4wLCBDdWx0dXJlPW5ldXRyYWwsIFB1YmxpY0tleVRva2VuPW51bGwFAQAAAAZEUy5PSUQCAAAABV9iYXNlA3VpZAAECApEUy5EQ0VVVUlEAgAAAAIAAAAEAAAABQIAAAAKRFMuRENFVVVJRAsAAAAFRGF0YTEFRGF0YTIFRGF0YTMGRGF0YTQwBkRhdGE0MQZEYXRhNDIGRGF0YTQzBkRhdGE0NAZEYXRhNDUGRGF0YTQ2BkRhdGE0NwAAAAAAAAAAAAAACAcHAgICAgICAgICAAAAAAAAAAAAAAAAAAAAAAAAAAs='))},
    # The sign-in fields: a label beside each field (server, login, password, authentication), the delimiting
    # labels as sunken lines between the groups; room on the right for the authentication hint's error icon.
    CONNECTION_UI + 'Control': dict(spots(
        ('ServerLabel', '0, 3', '100, 20', 0, 'Server:'), ('ServerComboBox', '106, 0', '184, 21', 1),
        ('SettingsButton', '296, 0', '80, 23', 2, 'Settings...'), ('LoginDelimitingLabel', '0, 31', '376, 2', 3, None),
        ('LoginLabel', '0, 44', '100, 20', 4, 'Login:'), ('LoginTextBox', '106, 41', '270, 20', 5),
        ('PasswordLabel', '0, 70', '100, 20', 6, 'Password:'), ('PasswordTextBox', '106, 67', '270, 20', 7),
        ('AuthenticationDelimitingLabel', '0, 97', '376, 2', 8, None),
        ('AuthenticationLabel', '0, 110', '100, 20', 9, 'Authentication:'), ('AuthenticationComboBox', '106, 107', '270, 21', 10)),
        **{'$this.Size': ('size', '400, 132')}),
    # In the dialog the dialog's own settings button (disabled while connecting) serves: the control's hides.
    CONNECTION_UI + 'DialogControl': {'ServerComboBox.Size': ('size', '270, 21'), 'SettingsButton.Visible': (BOOL, 'False'),
                                      'SettingsButton.Size': None, 'SettingsButton.Text': None,
                                      'LoginDelimitingLabel.Size': ('size', '376, 2'), 'LoginDelimitingLabel.Text': None,
                                      'AuthenticationDelimitingLabel.Size': ('size', '376, 2'), 'AuthenticationDelimitingLabel.Text': None},
    # The sign-in dialog: description, the fields, save password under them, settings bottom-left and
    # Connect/Cancel bottom-right. The update log takes the fields' place and the progress picture shows
    # only while the code connects (it shows and hides both).
    CONNECTION_UI + 'Dialog': dict(spots(
        ('control', '12, 52', '400, 132', 0), ('_CheckBox_SavePassword', '118, 190', '200, 22', 1, 'Save password'),
        ('connectButton', '256, 226', '75, 25', 2, 'Connect'), ('dialogCancelButton', '337, 226', '75, 25', 3, 'Cancel'),
        ('settingsButton', '12, 226', '90, 25', 4, 'Settings...'), ('progressPictureBox', '108, 226', '140, 25', 5),
        ('descriptionLabel', '12, 12', '400, 34', 6, 'Description'), ('UpdateLogControl', '12, 52', '400, 132', 7)),
        **{'$this.ClientSize': ('size', '424, 263'), 'dialogCancelButton.ToolTip': ('string', 'Cancel'),
           'UpdateLogControl.Visible': (BOOL, 'False'), 'progressPictureBox.Visible': (BOOL, 'False')}),
    # Database server sign-in fields: a label beside each field; the SQL Server control (derived) puts its
    # Integrated Security box and a sunken line over them and shows no tooltips of its own over the control.
    'Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.AuthenticationUIControl': dict(spots(
        ('LoginLabel', '0, 3', '100, 20', 0, 'Login:'), ('LoginTextBox', '106, 0', '200, 20', 1),
        ('PasswordLabel', '0, 29', '100, 20', 2, 'Password:'), ('PasswordTextBox', '106, 26', '200, 20', 3)),
        **{'$this.Size': ('size', '330, 48')}),
    'Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Configurator.ЭлементУправленияАутентификацией': dict(spots(
        ('ФлажокИспользованияIntegratedSecurity', '0, 0', '306, 22', 0, 'Windows authentication (Integrated Security)'),
        ('label1', '0, 30', '306, 2', 1, None), ('LoginLabel', '0, 43', '100, 20', 2, 'Login:'), ('LoginTextBox', '106, 40', '200, 20', 3),
        ('PasswordLabel', '0, 69', '100, 20', 4, 'Password:'), ('PasswordTextBox', '106, 66', '200, 20', 5)),
        **{'$this.Size': ('size', '330, 92'), '$this.ToolTip': ('string', ''), 'label1.ToolTip': ('string', ''),
           'LoginLabel.ToolTip': ('string', ''), 'PasswordLabel.ToolTip': ('string', ''), 'LoginTextBox.ToolTip': ('string', 'Login'),
           'ФлажокИспользованияIntegratedSecurity.ToolTip': ('string', 'Windows authentication (Integrated Security)')}),
    # The error box: picture and message over the buttons in the upper panel, the details below it (the code
    # collapses and opens the lower panel and sizes the form; its Panel1 keeps SplitterDistance when opened).
    'Dravodor.FUIS.ErrorUI.ExceptionForm': dict(spots(
        ('_PictureBox', '12, 12', '32, 32', 0), ('_LabelMessageText', '56, 12', '412, 32', 1),
        ('_ButtonOK', '393, 6', '75, 23', 0), ('_ButtonMoreInfo', '12, 6', '100, 23', 1), ('_Button_Copy', '118, 6', '75, 23', 2)),
        **{'$this.ClientSize': ('size', '480, 330'), '_SplitContainer.Size': ('size', '480, 330'),
           '_SplitContainer.Orientation': ('enum:System.Windows.Forms.Orientation' + WF, 'Horizontal'),
           '_SplitContainer.SplitterDistance': ('int', '80'), '_PanelButtons.Location': None, '_PanelButtons.Dock': (DOCK, 'Bottom'),
           '_PanelButtons.Size': ('size', '480, 36'), '_LabelMessageText.Anchor': (ANCHOR, 'Top, Bottom, Left, Right'),
           '_ButtonOK.Anchor': (ANCHOR, 'Top, Right'), '_TextBoxMoreInfo.Multiline': (BOOL, 'True'),
           '_TextBoxMoreInfo.ScrollBars': ('enum:System.Windows.Forms.ScrollBars' + WF, 'Both'), '_TextBoxMoreInfo.WordWrap': (BOOL, 'False')}),
    # The wizard frame: banner on top, buttons at the bottom, picture on the left, the page filling the rest.
    'Dravodor.FUIS.Wizard.Master': dict(
        [('$this.ClientSize', ('size', '640, 460')), ('$this.AutoScroll', None)]
        + [(k + '.Location', None) for k in ('_PadPanel', '_SidePanel', 'BottomPanel', 'topLine', 'WizardTop', 'bottomLine',
                                              '_PageTitleTextPanel', '_TitlePanel', '_PageTitleLabel', '_TitleImagePictureBox',
                                              '_PageDescriptionLabel', 'LogoPictureBox')]
        + [(k + '.Dock', (DOCK, d)) for k, d in (('WizardTop', 'Top'), ('topLine', 'Top'), ('BottomPanel', 'Bottom'),
                                                  ('bottomLine', 'Top'), ('_SidePanel', 'Left'), ('_PadPanel', 'Fill'),
                                                  ('LogoPictureBox', 'Right'), ('_PageTitleTextPanel', 'Fill'),
                                                  ('_PageDescriptionLabel', 'Bottom'), ('_TitlePanel', 'Fill'),
                                                  ('_TitleImagePictureBox', 'Left'), ('_PageTitleLabel', 'Fill'))]
        + [(k + '.Size', ('size', v)) for k, v in (('WizardTop', '640, 64'), ('topLine', '640, 2'), ('BottomPanel', '640, 48'),
                                                    ('bottomLine', '640, 2'), ('_SidePanel', '164, 346'), ('_PadPanel', '476, 346'),
                                                    ('LogoPictureBox', '64, 64'), ('_PageTitleTextPanel', '576, 64'),
                                                    ('_PageDescriptionLabel', '576, 30'), ('_TitlePanel', '576, 34'),
                                                    ('_TitleImagePictureBox', '32, 34'), ('_PageTitleLabel', '544, 34'))]
        + [(k + '.Location', ('point', v)) for k, v in (('_BackButton', '380, 13'), ('_NextButton', '461, 13'), ('_CancelButton', '548, 13'))]
        + [(k + '.Anchor', (ANCHOR, 'Bottom, Right')) for k in ('_BackButton', '_NextButton', '_CancelButton')]
        + [(k + '.TabIndex', ('int', str(i))) for i, k in enumerate(('_BackButton', '_NextButton', '_CancelButton', 'bottomLine'))]),
    # A wizard page keeps its description for the frame's banner: the label must not cover the page's own controls.
    'Dravodor.FUIS.Wizard.Page': {'$this.Size': ('size', '476, 346'), 'Description.Dock': None,
                                  'Description.Visible': (BOOL, 'False')},
    # The folder view's search bar: the toggle button is its 18x18 picture, the advanced search title shows only in that mode
    # (the code shows and hides it), the search line fills what the buttons leave.
    'Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.ExtendedSearchControl': {
        '$this.Size': ('size', '654, 30'), '_ToggleModeButton.Size': ('size', '24, 24'), '_ToggleModeButton.Text': None,
        '_ToggleModeButton.ToolTip': ('string', ''), 'label1.Text': ('string', 'Advanced search'), 'label1.ToolTip': ('string', ''),
        'label1.Size': ('size', '110, 20'), 'label1.Visible': (BOOL, 'False'), 'SimpleSearchControl.Size': ('size', '630, 30')},
    'Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchControl': {
        '$this.Size': ('size', '630, 30'), '_SearchInEmbeddedObjects.Text': ('string', 'In embedded objects'),
        '_SearchInEmbeddedObjects.Size': ('size', '140, 22')},
    # The settings dialog: the page list at the width its code widens for large fonts, the chosen page beside it.
    'Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ApplicationSettingsForm': {
        '$this.ClientSize': ('size', '624, 441'), '_NavigationListView.Size': ('size', '115, 404'),
        '_MainPanel.Location': ('point', '115, 0'), '_MainPanel.Size': ('size', '489, 404')},
    # The console's window: navigation list on the left, the page shown fills the pane beside it, the help link under it.
    'Dravodor.AdministratorWizard.UI.MainForm.BaseMainForm': {
        '$this.ClientSize': ('size', '1000, 640'), '$this.Text': ('string', 'Админка JalmeZo'),
        '_SplitContainer.SplitterDistance': ('int', '200'), '_NavigationPanel.Size': ('size', '200, 592'),
        '_NavigationListView.Size': ('size', '200, 592'), '_MainPanel.Location': None, '_MainPanel.Dock': (DOCK, 'Fill'),
        '_MainPanel.Size': ('size', '796, 568'), '_HelpLinkControl.Location': None, '_HelpLinkControl.Dock': (DOCK, 'Bottom'),
        '_HelpLinkControl.Size': ('size', '796, 24')},
    # The "all actions" settings page lists each command's text and description; its unique name is the row's tag only.
    'Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.AllActions.AllActionsControl': {
        'UniqueNameColumn.Visible': (BOOL, 'False')},
    # The selection form (037's address book): the tree of roots on the left with its splitter, OK and Cancel at the bottom right,
    # the contents form (which the code docks to fill) beside the tree.
    'Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerSelectionForm2.ObjectContainerSelectionForm2': {
        '_ObjectsTreeViewControl.Location': None, '_ObjectsTreeViewControl.Dock': (DOCK, 'Left'), '_ObjectsTreeViewControl.Size': ('size', '200, 224'),
        '_TreeViewVisibilitySplitter.Location': None, '_TreeViewVisibilitySplitter.Dock': (DOCK, 'Left'),
        '_TreeViewVisibilitySplitter.Size': ('size', '8, 224'), '_ButtonsPanel.Location': None, '_ButtonsPanel.Dock': (DOCK, 'Bottom'),
        '_ButtonsPanel.Size': ('size', '324, 40'), '_OKButton.Location': ('point', '160, 8'), '_CancelButton.Location': ('point', '241, 8'),
        '_OKButton.Anchor': (ANCHOR, 'Top, Right'), '_CancelButton.Anchor': (ANCHOR, 'Top, Right'), '$this.Size': ('size', '324, 264')},
    # Status bar labels that show a text only when the code sets one.
    'Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.DefaultWindowForm': {
        '_TotalStatusLabel.Text': ('string', ''), '_HelpLinkStatusLabel.Text': ('string', '')},
    'Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser.BrowserForm': {
        '_TotalStatusLabel.Text': ('string', ''), '_HelpLinkStatusLabel.Text': ('string', '')},
    # The user card: the login beside its label, as the rows under it; the photo's label.
    'Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Users.UserPropertiesControl': {
        **spots(('label1', '6, 3', '94, 20', 1, 'Login:')), '_LoginTextBox.Location': ('point', '106, 0'),
        '_UserLoginPanel.Size': ('size', '447, 40'), 'label1.ToolTip': ('string', ''), 'label7.Text': ('string', 'Photo:'),
        'label7.ToolTip': ('string', '')},
    # The user's entry points: each folder chooser in a row under its label, its box under it, a thin rule after each.
    'Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Users.UserEntryPointsControl': {
        **spots(('label2', '12, 3', '129, 20', 7, 'System folder:'), ('_ChooseUserSystemFolderButton', '147, 0', '192, 25', 0),
                ('_UserSystemFolderTextBox', '12, 31', '327, 21', 1), ('label1', '12, 56', '327, 2', 6),
                ('label9', '12, 67', '129, 20', 2, 'Entry point:'), ('_ChooseUserEntryPointButton', '147, 64', '192, 25', 3),
                ('_UserEntryPointTextBox', '12, 95', '327, 21', 4), ('label8', '12, 120', '327, 2', 5),
                ('label3', '12, 131', '129, 20', 8, 'Local folder:'), ('_ChooseUserLocalFolderButton', '147, 128', '192, 25', 9),
                ('_UserLocalFolderTextBox', '12, 159', '327, 21', 10), ('label4', '12, 184', '327, 2', 11)),
        '$this.Size': ('size', '351, 190'), 'label1.Text': ('string', ''), 'label8.Text': ('string', ''), 'label4.Text': ('string', '')},
    # The console's home page: its "line" labels are rules under the headings.
    'Dravodor.AdministratorWizard.UI.Home.BaseHomePageControl': {
        '_ManagementLineLabel.Text': ('string', ''), '_ManagementLineLabel.Size': ('size', '300, 2'),
        '_SupportLineLabel.Text': ('string', ''), '_SupportLineLabel.Size': ('size', '200, 2')},
    'Dravodor.JalmeZo.Administrator.Home.HomePageControl': {
        '_SupportLineLabel.Text': ('string', ''), '_SupportLineLabel.Size': ('size', '94, 2')},
    # The console's pages fill the pane: the users page's filter box over its list (the split's fixed first panel), the
    # disabled-users box under them; the modules page's list over its fixed description panel.
    'Dravodor.AdministratorWizard.UI.Users.UsersControl': {
        '$this.Size': ('size', '796, 568'), 'splitContainer1.Location': None, 'splitContainer1.Dock': (DOCK, 'Fill'),
        'splitContainer1.Size': ('size', '796, 518'), 'splitContainer1.SplitterDistance': ('int', '53'),
        'splitContainer1.Orientation': ('enum:System.Windows.Forms.Orientation' + WF, 'Horizontal'),
        '_FilterTextBox.Anchor': (ANCHOR, 'Top, Left, Right'), '_FilterTextBox.Size': ('size', '784, 21'),
        '_FilterLabel.Size': ('size', '784, 20'), '_ShowDisabledUsersCheckBox.Location': None,
        '_ShowDisabledUsersCheckBox.Dock': (DOCK, 'Bottom'), '_ShowDisabledUsersCheckBox.Size': ('size', '796, 22')},
    'Dravodor.AdministratorWizard.UI.ExternalModules.ExternalModulesContainer': {
        '$this.Size': ('size', '796, 568'), 'splitContainer1.Size': ('size', '796, 543'),
        'splitContainer1.Orientation': ('enum:System.Windows.Forms.Orientation' + WF, 'Horizontal'),
        'splitContainer1.SplitterDistance': ('int', '460'), '_LabelModuleDescription.Size': ('size', '784, 20'),
        '_LinkLabelToSite.Size': ('size', '784, 20'), '_LabelModuleNamePreview.Size': ('size', '784, 20')},
    'Dravodor.AdministratorWizard.UI.UserSessions.UserSessionsContainer': {'$this.Size': ('size', '796, 568'),
                                                                         'panel1.Size': ('size', '796, 543')},
    # 226's form: a label before each field (.application, its network address, .pfx key, its password), Setup under them,
    # the result and the tool's output below.
    'ClickOnceSetupManager.SetupForm': dict(spots(
        ('label1', '12, 15', '150, 20', 0, 'Application (.application):'), ('_TextBoxSrcFile', '168, 12', '250, 20', 1),
        ('_ButtonBrowse', '424, 10', '82, 25', 2, 'Browse...'), ('label2', '12, 46', '150, 20', 3, 'Network address:'),
        ('_TextBoxNetworkPath', '168, 43', '338, 20', 4), ('label3', '12, 77', '150, 20', 5, 'Certificate (.pfx):'),
        ('_TextBoxCert', '168, 74', '250, 20', 6), ('_ButtonBrowsePfxKey', '424, 72', '82, 25', 7, 'Browse...'),
        ('label4', '12, 108', '150, 20', 8, 'Certificate password:'), ('_TextBoxCertPsw', '168, 105', '338, 20', 9),
        ('_ButtonSetup', '431, 136', '75, 25', 10, 'Setup'), ('_LabelResult', '12, 141', '400, 20', 11),
        ('_TextBoxResult', '12, 170', '494, 20', 12)),
        **{'$this.ClientSize': ('size', '518, 202'), '$this.Text': ('string', 'ClickOnce setup manager')}),
    # Wizards built on that frame keep its size.
    'Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Мастер': {'$this.ClientSize': None},
    'Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MainForm': {'$this.ClientSize': None},
    # 075's visibility wizard: the frame's banner, logo and button panel keep the frame's sizes (a 150 px high button
    # panel in a 300x150 window left the page no room).
    'Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.Wizard.DisablingVisibilityMailFoldersMaster': {
        '$this.ClientSize': None, 'WizardTop.Size': None, 'LogoPictureBox.Size': None, 'BottomPanel.Size': None},
    # 112's notifications page: each template list with its label above it (employees' above the split, departments' atop its
    # half), the folders of the chosen template in a box under it; the departments' tree placed inside its box (docked, it
    # kept its size over the box's title).
    'Dravodor.JalmeZo.EDMS.Plugins.NotificationConfigurator.NotificationConfiguratorControl': dict(spots(
        ('_TemplateNameLabel', '12, 3', '300, 20', 2, 'Employee template'), ('_UserTemplateComboBox', '12, 23', '300, 21', 1),
        ('splitContainer1', '12, 50', '616, 188', 0), ('label1', '6, 3', '300, 20', 1, 'Department template'),
        ('_DepartmentTemplateComboBox', '6, 23', '300, 21', 0), ('groupBox3', '6, 50', '300, 132', 2, 'Notification folders'),
        ('treeViewFolderControl2', '3, 16', '294, 113', 0)),
        **{'$this.Size': ('size', '640, 250'), 'groupBox1.Text': ('string', 'Notification folders'), 'treeViewFolderControl2.Dock': None}),
    # 164's "remove from system" confirmation: the warning on top, the agreement box under it (Delete waits for it), Delete and
    # Cancel bottom right.
    'Dravodor.JalmeZo.ObjectDeleter.Plugin.DeleteObjectsOfSystem.DeleteObjectsOfSystemForm': dict(spots(
        ('_InfoLabel', '12, 12', '376, 48', 0, 'The chosen objects, with what was done on them, will be removed from the system for good.'),
        ('_AgreeСheckBox', '12, 66', '376, 22', 1, 'I agree to remove them'), ('_DeleteButton', '232, 98', '75, 25', 2, 'Delete'),
        ('_CancelButton', '313, 98', '75, 25', 3, 'Cancel')), **{'$this.ClientSize': ('size', '400, 135')}),
    # 037's route templates list: the code puts the personal, shared and department choices into the panel above the grid (each
    # one the user may see), one under another.
    'Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.SelectForm.RouteTemplatesContainerControl': {
        '_RadioButton_PrivatRoutes.Location': ('point', '3, 3'), '_RadioButton_SharedRoutes.Location': ('point', '3, 31'),
        '_RadioButton_DepatrmentRoutes.Location': ('point', '3, 59')},
}


# List columns named only by their type and a number (columnHeader1): the name of what the code puts in them.
COLUMNS = {
    'Dravodor.JalmeZo.Messaging.Plugin.RecipientsView': {'columnHeader1': 'Name', 'columnHeader2': 'Address'},
    'Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.EmailAddressesView': {'columnHeader1': 'Name', 'columnHeader2': 'Address'},
    'Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Views.CustomizeViewForm': {'columnHeader2': 'Category'},
    'Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.ActorsListEx': {'columnHeader1': 'Name', 'columnHeader2': 'Description'},
    'Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Profiles.ProfileEditor.CategoriesView': {'columnHeader1': 'Category'},
    'Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.SettingSecurityForRouteAndPointForm.SettingSecurityForRouteAndPointForm': {'columnHeader1': 'Attribute'},
    'Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form.ImportRoutesTemplatesErrorForm': {'columnHeader1': 'File', 'columnHeader2': 'Error'},
    'Dravodor.ImageScanning.SelectAttachForm': {'columnHeader1': 'File'},
    'Dravodor.JalmeZo.DatabaseValidator.Plugin.Wizard.Pages.SelectValidatorsPage': {'columnHeader1': 'Validator', 'columnHeader2': 'Description'},
}


def kind_of(type_name, bases):
    """The layout kind of a type: a Windows Forms type, or the nearest such base of a project type."""
    seen = set()
    t = type_name.split('.')[-1] if type_name else ''
    while t and t not in seen:
        if t in KIND:
            return KIND[t]
        seen.add(t)
        t = bases.get(t, '')
    return 'panel' if t else None


# ---------------------------------------------------------------- C# text

TOKENS = re.compile(r'//[^\n]*|/\*.*?(?:\*/|$)|(?:@\$?|\$@)"(?:[^"]|"")*"|\$?"(?:\\.|[^"\\\n])*"|\'(?:\\.|[^\'\\\n])+\'', re.S)


def blank_comments(text, keep_strings=True):
    """The text with comments (and, unless kept, string contents) replaced by spaces, offsets unchanged."""
    def blank(m):
        s = m.group(0)
        if s.startswith(('//', '/*')):
            return re.sub(r'[^\n]', ' ', s)
        if keep_strings or len(s) < 2:
            return s
        q = s.index(s[-1])
        return s[:q + 1] + re.sub(r'[^\n]', ' ', s[q + 1:-1]) + s[-1]
    return TOKENS.sub(blank, text)


def braces(bare):
    """Open-brace offset -> matching close offset."""
    stack, pairs = [], {}
    for i, c in enumerate(bare):
        if c == '{':
            stack.append(i)
        elif c == '}' and stack:
            pairs[stack.pop()] = i
    return pairs


def declarations(bare):
    """[(kind, full name, open, close)] of the namespaces and types of a file, outermost first."""
    pairs, found = braces(bare), []
    filescoped = re.search(r'^\s*namespace\s+([\w.]+)\s*;', bare, re.M)
    for m in re.finditer(r'\b(namespace|class|struct|interface|enum|record)\s+(@?[\w.]+)', bare):
        if m.group(1) != 'namespace' and re.search(r'\bwhere\b[^;{]*:\s*$', bare[max(0, m.start() - 80):m.start()]):
            continue  # a "where T : class" constraint
        j = m.end()
        while j < len(bare) and bare[j] not in '{;':
            j += 1
        if j < len(bare) and bare[j] == '{' and j in pairs:
            found.append((m.group(1), m.group(2).lstrip('@'), j, pairs[j], bare[m.end():j]))
    result = []
    for kind, name, start, end, tail in found:
        outer = [d for d in found if d[2] < start and d[3] > end]
        ns = [d[1] for d in outer if d[0] == 'namespace']
        types = [d[1] for d in outer if d[0] != 'namespace']
        if filescoped and filescoped.start() < start:
            ns.insert(0, filescoped.group(1))
        if kind == 'namespace':
            continue
        result.append((kind, '.'.join(ns), types, name, start, end, tail))
    return result


def first_class(bare):
    """What MSBuild's dependent-upon convention takes from a file: the first class's full name."""
    for kind, ns, outer, name, *_ in declarations(bare):
        if kind == 'class':
            return '.'.join(filter(None, [ns] + outer + [name.split('<')[0]]))
    return None


def split_args(text, start):
    """The comma-separated arguments of the call whose '(' stands at start, and the offset after ')'."""
    depth, args, cur, i = 0, [], [], start
    while i < len(text):
        c = text[i]
        if c in '([{':
            depth += 1
            if depth > 1:
                cur.append(c)
        elif c in ')]}':
            depth -= 1
            if depth == 0:
                args.append(''.join(cur).strip())
                return args, i + 1
            cur.append(c)
        elif c == ',' and depth == 1:
            args.append(''.join(cur).strip()); cur = []
        else:
            cur.append(c)
        i += 1
    return args, i


def obj(expr):
    """'this.panel1' / '(Control)panel1' / 'this' / 'base' -> 'panel1' / 'panel1' / '$this' / '$this'."""
    expr = expr.strip()
    while True:
        stripped = re.sub(r'^\(\s*(?:global::)?[\w.]+\s*\)\s*(?=[\w(])', '', expr).strip()
        if stripped.startswith('(') and stripped.endswith(')') and split_args(stripped, 0)[1] == len(stripped):
            stripped = stripped[1:-1].strip()
        if stripped == expr:
            break
        expr = stripped
    expr = re.sub(r'^(this|base)\.', '', expr)
    return '$this' if expr in ('this', 'base', '') else expr


# ---------------------------------------------------------------- texts

WORD = r'[A-ZА-ЯЁ]{2,}(?=[A-ZА-ЯЁ][a-zа-яё]|\d|\b|_)|[A-ZА-ЯЁ]?[a-zа-яё]+|[A-ZА-ЯЁ]+|\d+'


def words(name, strip_type=True):
    """'_PrivateKeyPathLabel' -> 'Private key path'."""
    parts = re.findall(WORD, name)
    if not parts:
        return name
    core = list(parts)
    if strip_type:
        for run in TYPE_RUNS:
            if len(core) > len(run) and [p.lower() for p in core[-len(run):]] == run:
                core = core[:-len(run)]
                break
        for run in TYPE_RUNS:
            if len(core) > len(run) and [p.lower() for p in core[:len(run)]] == run:
                core = core[len(run):]
                break
        if all(p.isdigit() for p in core):
            core = parts
    out = [p if (p.isupper() and len(p) > 1) or p.isdigit() else p.lower() for p in core]
    text = ' '.join(out)
    return text[:1].upper() + text[1:]


def comment_caption(comment):
    """A caption that a comment gives: a quoted text, or a short phrase (not the designer's own remarks)."""
    comment = comment.strip().strip('/').strip()
    quoted = re.search(r'"([^"]+)"|«([^»]+)»', comment)
    if quoted:
        return quoted.group(1) or quoted.group(2)
    comment = re.sub(r'^\w+\s+-\s+', '', comment).rstrip('.').strip()
    if (not comment or len(comment.split()) > 3 or re.search(r'[_<>()=;{}]|designer|control|variable', comment, re.I)):
        return None
    return comment[:1].upper() + comment[1:]


class Strings:
    """The texts of a part's string resources (ResourcesClass.Key), from its designer files' comments."""
    cache = {}

    @classmethod
    def of(cls, part):
        if part not in cls.cache:
            found = {}
            for path in glob.glob(os.path.join(part, '**', '*.Designer.cs'), recursive=True):
                with open(path, encoding='utf-8-sig', errors='replace') as f:
                    text = f.read()
                if 'ResourceManager(' not in text:
                    continue
                m = re.search(r'class\s+(\w+)', text)
                _, items = parse_designer(text)
                for key, kind, value in items:
                    if kind == 'string':
                        found[(m.group(1) if m else '', key)] = value
            cls.cache[part] = found
        return cls.cache[part]


# ---------------------------------------------------------------- reading a resource user

class Node:
    def __init__(self, name):
        self.name, self.key, self.type, self.kind = name, None, None, None
        self.parent, self.children, self.cell, self.order, self.zorder = None, [], None, 10 ** 6, 0
        self.code = {}          # properties the code sets: name -> right-hand side
        self.caption = None
        self.size = (0, 0)
        self.spans = {}         # Column/Row -> span the code gives (SetColumnSpan/SetRowSpan)
        self.styled = False     # the code adds column/row styles itself


class Form:
    """What the methods that read one class's resources say."""

    def __init__(self, cls, full):
        self.cls, self.full = cls, full
        self.nodes, self.gets, self.files, self.keys = {}, {}, set(), []
        self.counts = {}   # image list -> images named by SetKeyName

    def node(self, name):
        if name not in self.nodes:
            self.nodes[name] = Node(name)
        return self.nodes[name]


def method_bounds(bare, pos):
    """(open, close) of the method body around pos."""
    pairs = braces(bare)
    best = None
    for o, c in pairs.items():
        if o < pos < c:
            head = bare[max(0, o - 300):o].rstrip()
            m = re.search(r'(\w+)\s*\(([^()]|\([^()]*\))*\)\s*(:\s*(base|this)\s*\([^)]*\)\s*)?$', head)
            if m and m.group(1) not in KEYWORDS and (best is None or o > best[0]):
                best = (o, c)
    return best


def read_user(form, text, bare, var, start, end, helpers):
    """Reads one method body (text[start:end]) that uses the resource manager variable var."""
    body, bbody = text[start:end], bare[start:end]
    v = re.escape(var)
    for i, m in enumerate(re.finditer(r'(?:\bthis\.)?(\w+)\s*=\s*new\s+(?:global::)?([\w.]+)\s*[(\[{]', bbody)):
        if 'ComponentResourceManager' in m.group(2) or m.group(2) in ('System.EventHandler', 'EventHandler'):
            continue
        n = form.node(m.group(1))
        if n.type is None:
            n.type, n.order = m.group(2), m.start() + start
    for m in re.finditer(v + r'\s*\.\s*ApplyResources\s*\(', bbody):
        args, _ = split_args(body, m.end() - 1)
        if len(args) >= 2 and re.fullmatch(r'"[^"]*"', args[1]) and re.fullmatch(r'[\w.$]+', obj(args[0])):
            n = form.node(obj(args[0]))
            n.key = args[1][1:-1]
            if n.order == 10 ** 6 or n.name == '$this':
                n.order = min(n.order, m.start() + start)
    for m in re.finditer(r'(?:\(\s*\(?\s*(?:global::)?([\w.]+)\s*\)\s*\(?\s*)?' + v + r'\s*\.\s*(GetString|GetObject)\s*\(\s*"([^"]*)"\s*\)', bbody):
        form.gets[m.group(3)] = 'string' if m.group(2) == 'GetString' else (m.group(1) or 'object')
    for name, suffixes in helpers.items():
        for m in re.finditer(r'\b' + name + r'\s*\(', bbody):
            args, _ = split_args(body, m.end() - 1)
            lit = [a for a in args if re.fullmatch(r'"[^"]*"', a)]
            if args and args[0] == var and lit:
                for suffix, cast in suffixes:
                    form.gets[lit[0][1:-1] + suffix] = cast
    # parents and children
    for m in re.finditer(r'(?<![\w.])((?:this\.)?(?:\w+\.)*?)(Controls|Items|DropDownItems|MenuItems|Columns|TabPages)\s*\.\s*(Add|AddRange)\s*\(', bbody):
        parent = obj(m.group(1).rstrip('.'))
        if m.group(2) in ('Items', 'Columns') and m.group(1) == '':
            continue
        args, _ = split_args(body, m.end() - 1)
        if m.group(3) == 'AddRange' and args:
            inner = re.search(r'\{(.*)\}', args[0], re.S)
            names = [obj(a) for a in inner.group(1).split(',') if a.strip()] if inner else []
            cells = [None] * len(names)
        else:
            names = [obj(args[0])] if args else []
            cells = [tuple(int(x) for x in args[1:3])] if len(args) >= 3 and all(re.fullmatch(r'\d+', a) for a in args[1:3]) else [None]
        if not re.fullmatch(r'[\w.$]+', parent):
            continue
        for name, cell in zip(names, cells):
            if not re.fullmatch(r'[\w.$]+', name) or name == parent:
                continue
            child = form.node(name)
            if child.parent is None:
                child.parent, child.cell = parent, cell
                p = form.node(parent)
                child.zorder = len(p.children)
                p.children.append(name)
    for m in re.finditer(r'(?<![\w.])(?:this\.)?(\w+)\s*\.\s*Set(Column|Row)Span\s*\(\s*(?:this\.)?(\w+)\s*,\s*(\d+)\s*\)', bbody):
        form.node(m.group(3)).spans[m.group(2)] = int(m.group(4))
    for m in re.finditer(r'(?<![\w.])(?:this\.)?(\w+)\s*\.\s*(?:Column|Row)Styles\s*\.\s*(?:Add|AddRange|Clear|Insert)\b', bbody):
        form.node(m.group(1)).styled = True
    for m in re.finditer(r'(?<![\w.])((?:this\.)?\w+(?:\.(?:Panel1|Panel2|ContentPanel))?)\.(\w+)\s*=(?!=)\s*([^;]*);', bbody):
        form.node(obj(m.group(1))).code[m.group(2)] = m.group(3).strip()
    for m in re.finditer(r'(?<![\w.])this\.(\w+)\s*=(?!=)\s*([^;]*);', bbody):
        if m.group(1) not in form.nodes or form.nodes[m.group(1)].type is None:
            form.node('$this').code[m.group(1)] = m.group(2).strip()
    for m in re.finditer(r'(?<![\w.])(?:this\.)?(\w+)\.Images\.SetKeyName\(\s*(\d+)', bbody):
        form.counts[m.group(1)] = max(form.counts.get(m.group(1), 0), int(m.group(2)) + 1)


def helper_methods(bare, text):
    """Methods that take the resource manager and a name: name -> [(key suffix, cast)]."""
    found = {}
    for m in re.finditer(r'(\w+)\s*\(\s*(?:System\.ComponentModel\.)?ComponentResourceManager\s+(\w+)\s*,([^)]*)\)\s*\{', bare):
        o = m.end() - 1
        c = braces(bare).get(o)
        if c is None:
            continue
        body, res = text[o:c], re.escape(m.group(2))
        found[m.group(1)] = [(s.group(3), 'string' if s.group(2) == 'GetString' else (s.group(1) or 'object'))
                             for s in re.finditer(r'(?:\(\s*([\w.]+)\s*\)\s*)?' + res + r'\.(GetString|GetObject)\(\s*\w+\s*\+\s*"([^"]*)"\s*\)', body)]
    return found


# ---------------------------------------------------------------- layout

def text_width(text, per=7, extra=10):
    return per * len(text or '') + extra


def natural(n, form, sizes, bases):
    """Width and height that a control needs; lays out its children first."""
    k, code = n.kind, n.code
    if n.children and k not in ('strip', 'status', 'popup', 'item', 'big'):
        return layout(n, form, sizes, bases)
    t = (n.type or '').split('.')[-1]
    if k == 'label':
        return (max(60, min(440, text_width(n.caption))), 20)
    if k == 'button':
        return (max(75, min(220, text_width(n.caption, 7, 24))), 25)
    if k == 'check':
        return (max(100, min(440, text_width(n.caption, 7, 30))), 22)
    if k == 'input':
        if code.get('Multiline', '').endswith('true'):
            return (300, 80)
        return {'NumericUpDown': (120, 20), 'DateTimePicker': (200, 20), 'HScrollBar': (300, 17)}.get(t, (300, 21))
    if k == 'pic':
        return (48, 48)
    if k == 'big':
        return {'TrackBar': (300, 45), 'VScrollBar': (17, 150), 'MonthCalendar': (230, 165)}.get(t, (460, 200))
    if k in ('strip', 'popup'):
        return (400, 25)
    if k == 'status':
        return (400, 22)
    if t in sizes:
        return sizes[t]
    if k is None:
        return (300, 100)
    if k in ('tabs', 'split', 'table', 'group', 'panel', 'tabpage', 'toolcontainer'):
        return (200, 100) if t in KIND else (300, 150)
    return (100, 23)


ROWSEP, GAP, TALL = 6, 6, 560


def layout(c, form, sizes, bases):
    """Places the children of c (sets each child's props); returns c's own natural size."""
    kids = [form.nodes[x] for x in c.children]
    for k in kids:
        k.size = natural(k, form, sizes, bases)
    mine = [k for k in kids if k.key and '.' not in k.name and k.kind not in ('item', 'hostitem', 'column', 'gridcolumn', 'component', 'popup')]
    for i, k in enumerate(sorted(mine, key=lambda k: k.order)):
        if 'TabIndex' not in k.code:
            k.props['TabIndex'] = ('int', str(i))
    ck = c.kind
    if ck == 'split':
        p1, p2 = (form.nodes.get(c.name + '.Panel%d' % i) for i in (1, 2))
        s1 = p1.size if p1 else (150, 100)
        s2 = p2.size if p2 else (150, 100)
        if c.code.get('Orientation', '').endswith('Horizontal'):
            size = (max(s1[0], s2[0]), s1[1] + s2[1] + 4)
            dist = s1[1]
        else:
            size = (s1[0] + s2[0] + 4, max(s1[1], s2[1]))
            dist = s1[0]
        if 'SplitterDistance' not in c.code:
            c.props['SplitterDistance'] = ('int', str(dist))
        return size
    if ck == 'tabs':
        pages = [k for k in kids if k.kind == 'tabpage'] or kids
        w = max([k.size[0] for k in pages] + [200])
        h = max([k.size[1] for k in pages] + [100])
        for k in pages:
            if k.key:
                k.props['Location'] = ('point', '4, 22')
                k.props['Size'] = ('size', '%d, %d' % (w, h))
        return (w + 8, h + 26)
    if ck == 'table':
        return table(c, kids)
    if ck == 'toolcontainer':
        cp = form.nodes.get(c.name + '.ContentPanel')
        s = cp.size if cp else (300, 150)
        return (s[0], s[1] + 25 * len([k for k in kids if k.kind == 'strip']))
    top, left = (20, 8) if ck == 'group' else ((0, 12) if c.name == '$this' else (0, 6))
    bottom_pad = 8 if ck == 'group' else (12 if c.name == '$this' else 6)
    # docked by the code, or strips that dock by default
    docked = [k for k in kids if k.code.get('Dock') or k.kind in ('strip', 'status')]
    free = [k for k in kids if k not in docked and k.kind not in ('item', 'hostitem', 'column', 'gridcolumn', 'component', 'popup')]
    dock_of = {k.name: (k.code.get('Dock') or ('Bottom' if k.kind == 'status' else 'Top')).split('.')[-1] for k in docked}
    tops = sum(k.size[1] for k in docked if dock_of[k.name] == 'Top')
    bottoms = sum(k.size[1] for k in docked if dock_of[k.name] == 'Bottom')
    lefts = sum(k.size[0] for k in docked if dock_of[k.name] == 'Left')
    rights = sum(k.size[0] for k in docked if dock_of[k.name] == 'Right')
    fills = [k for k in docked if dock_of[k.name] == 'Fill']
    for k in docked:
        if k.key and 'Size' not in k.code:
            k.props['Size'] = ('size', '%d, %d' % k.size)
    placeable = [k for k in free if k.key]
    if len(placeable) == 1 and len(free) == 1 and not fills and all(placeable[0].zorder < d.zorder for d in docked):
        k = placeable[0]   # a lone child fills its parent
        k.props['Dock'] = ('enum:System.Windows.Forms.DockStyle' + WF, 'Fill')
        if 'Size' not in k.code:
            k.props['Size'] = ('size', '%d, %d' % k.size)
        inner = k.size
        fill = max([inner] + [f.size for f in fills])
        return (fill[0] + lefts + rights, fill[1] + tops + bottoms + (top if ck == 'group' else 0) + (6 if ck == 'group' else 0))
    rows = rows_of(sorted(placeable, key=lambda k: k.order))
    labelw = min(max([r[0].size[0] for r in rows if len(r) > 1 and r[0].kind == 'label'] + [0]), 220)
    for r in rows:
        if len(r) > 1 and r[0].kind == 'label':
            r[0].size = (labelw, r[0].size[1])
    heights = [max(k.size[1] for k in r) + ROWSEP for r in rows]
    columns = min(3, max(1, -(-sum(heights) // TALL))) if len(rows) > 6 else 1
    stacks, room = [[]], sum(heights) / columns   # many rows stand in up to three columns
    for r, h in zip(rows, heights):
        if stacks[-1] and sum(heights[rows.index(x)] for x in stacks[-1]) + h > room + 1 and len(stacks) < columns:
            stacks.append([])
        stacks[-1].append(r)
    x0, bottom = left + lefts, top + tops
    for stack in stacks:
        fillw = max([sum(k.size[0] for k in r) + GAP * (len(r) - 1) for r in stack] + [200])
        y = top + tops
        for r in stack:
            wide = len(r) == 1 and r[0].kind in ('big', 'group', 'panel', 'tabs', 'split', 'table', 'toolcontainer', 'label', 'input')
            x = x0
            for k in r:
                k.size = (fillw if wide else k.size[0], k.size[1])
                if 'Location' not in k.code:
                    k.props['Location'] = ('point', '%d, %d' % (x, y))
                if 'Size' not in k.code:
                    k.props['Size'] = ('size', '%d, %d' % k.size)
                x += k.size[0] + GAP
            y += max(k.size[1] for k in r) + ROWSEP
        x0 += fillw + 2 * GAP
        bottom = max(bottom, y - ROWSEP)
    w = x0 - 2 * GAP + left + rights if rows else left + lefts + rights
    h = bottom + bottom_pad + bottoms
    fill = max([f.size for f in fills] + [(0, 0)])
    return (max(w, fill[0] + lefts + rights, 120), max(h, fill[1] + tops + bottoms, 40))


def rows_of(kids):
    """Groups controls into rows: a label with the field after it, buttons side by side, the rest alone."""
    rows = []
    for k in kids:
        last = rows[-1] if rows else None
        if last and last[0].kind == 'label' and len(last) == 1 and k.kind in ('input', 'button') \
                and not re.search(r'descr|main|title|info|hint|note|header|caption|message', last[0].name, re.I):
            last.append(k)
        elif last and k.kind == 'button' and last[-1].kind in ('button', 'input') and len(last) < 4:
            last.append(k)
        else:
            rows.append([k])
    return rows


def table(c, kids):
    """A TableLayoutPanel: each child fills its cell. Its column and row styles go in LayoutSettings, as the designer
    keeps them (see layout_settings)."""
    free = 0
    cols = int(c.code.get('ColumnCount', '0') or 0) or max([k.cell[0] + 1 for k in kids if k.cell] + [1])
    for k in kids:
        if k.cell is None:
            k.cell = (free % cols, free // cols)
            free += 1
    taken = set()
    for k in kids:   # a cell that two children claim: the table moves the later one on to the next free cell
        while k.cell in taken:
            k.cell = ((k.cell[0] + 1) % cols, k.cell[1] + (k.cell[0] + 1) // cols)
        taken.add(k.cell)
    rows = int(c.code.get('RowCount', '0') or 0) or max([k.cell[1] + 1 for k in kids] + [1])
    widths = [max([k.size[0] for k in kids if k.cell[0] == i] + [60]) + 6 for i in range(cols)]
    heights = [max([k.size[1] for k in kids if k.cell[1] == j] + [20]) + 6 for j in range(rows)]
    for k in kids:
        if k.key:
            k.props['Dock'] = ('enum:System.Windows.Forms.DockStyle' + WF, 'Fill')
            k.props['Size'] = ('size', '%d, %d' % k.size)
    if 'ColumnCount' not in c.code:
        c.props['ColumnCount'] = ('int', str(cols))
    if 'RowCount' not in c.code:
        c.props['RowCount'] = ('int', str(rows))
    if c.key and not c.styled:
        c.props['LayoutSettings'] = ('nrbf:System.Windows.Forms.TableLayoutSettings', layout_settings(kids, widths, heights))
    return (sum(widths), sum(heights))


def layout_settings(kids, widths, heights):
    """A BinaryFormatter-serialized TableLayoutSettings: the designer's XML (each column and row a Percent share of
    the sizes the layout gives, the children's cells and spans) as its SerializedString. Mono's LayoutSettings setter
    takes only settings made by deserialization (a TypeConverter-made one is refused); they replace the panel's
    settings, so the spans the code set before ApplyResources are carried in <Controls>."""
    def shares(sizes):
        return ','.join('Percent,%d' % max(1, round(100.0 * s / sum(sizes))) for s in sizes)
    controls = ''.join('<Control Name="%s" Row="%d" RowSpan="%d" Column="%d" ColumnSpan="%d" />'
                       % (html.escape(k.code.get('Name', '"%s"' % k.name).strip('"')), k.cell[1], k.spans.get('Row', 1),
                          k.cell[0], k.spans.get('Column', 1)) for k in kids)
    xml = ('<?xml version="1.0" encoding="utf-16"?><TableLayoutSettings><Controls>%s</Controls><Columns Styles="%s" />'
           '<Rows Styles="%s" /></TableLayoutSettings>' % (controls, shares(widths), shares(heights)))
    return (NRBF_HEAD + struct.pack('<Bi', 12, 2) + lps(STREAMER.split(', ', 1)[1])
            + struct.pack('<Bi', 5, 1) + lps('System.Windows.Forms.TableLayoutSettings') + struct.pack('<i', 1)
            + lps('SerializedString') + bytes([1]) + struct.pack('<i', 2) + struct.pack('<Bi', 6, 3) + lps(xml) + b'\x0b')


# ---------------------------------------------------------------- placeholders

def bmp(width, height, bits):
    """A blank bottom-up BMP file: 32-bit black, or a 1-bit mask with every pixel set (transparent)."""
    row, palette, fill = (width * 4, b'', b'\0') if bits == 32 else ((width + 31) // 32 * 4, b'\0\0\0\0\xff\xff\xff\0', b'\xff')
    pixels = fill * (row * height)
    # biSizeImage stays 0 (allowed for BI_RGB): Mono's reader adds it to the file size.
    info = struct.pack('<IiiHHIIiiII', 40, width, height, 1, bits, 0, 0, 0, 0, 2 if palette else 0, 0)
    offset = 14 + len(info) + len(palette)
    return b'BM' + struct.pack('<IHHI', offset + len(pixels), 0, 0, offset) + info + palette + pixels


def lps(s):
    """A BinaryFormatter length-prefixed string."""
    b, out = s.encode(), b''
    n = len(b)
    while n >= 0x80:
        out += bytes([n & 0x7f | 0x80]); n >>= 7
    return out + bytes([n]) + b


NRBF_HEAD = struct.pack('<BiiII', 0, 1, -1, 1, 0)


def image_stream(count, size=16):
    """A BinaryFormatter-serialized ImageListStreamer with count blank images: the comctl image list format
    ('MSFt', run-length pairs of an IL header, a 4-wide 32-bit bitmap and its mask), as ImageList_Read and Mono read it."""
    rows = max(1, (count + 3) // 4)
    raw = (struct.pack('<HHHHHHHIH4h', 0x4C49, 0x101, count, count, 4, size, size, 0xFFFFFFFF, 0x21, -1, -1, -1, -1)
           + bmp(4 * size, rows * size, 32) + bmp(4 * size, rows * size, 1))
    data, i = bytearray(b'MSFt'), 0
    while i < len(raw):
        j = i
        while j < len(raw) and j - i < 255 and raw[j] == raw[i]:
            j += 1
        data += bytes([j - i, raw[i]]); i = j
    return (NRBF_HEAD + struct.pack('<Bi', 12, 2) + lps(STREAMER.split(', ', 1)[1])
            + struct.pack('<Bi', 5, 1) + lps('System.Windows.Forms.ImageListStreamer') + struct.pack('<i', 1) + lps('Data')
            + bytes([7, 2]) + struct.pack('<i', 2) + struct.pack('<Bi', 9, 3)
            + struct.pack('<BiiB', 15, 3, len(data), 2) + bytes(data) + b'\x0b')


PRIMITIVES = {'bool': (1, 1), 'Boolean': (1, 1), 'byte': (2, 1), 'Byte': (2, 1), 'double': (6, 8), 'Double': (6, 8),
              'short': (7, 2), 'Int16': (7, 2), 'int': (8, 4), 'Int32': (8, 4), 'long': (9, 8), 'Int64': (9, 8),
              'sbyte': (10, 1), 'SByte': (10, 1), 'float': (11, 4), 'Single': (11, 4), 'ushort': (14, 2),
              'UInt16': (14, 2), 'uint': (15, 4), 'UInt32': (15, 4), 'ulong': (16, 8), 'UInt64': (16, 8)}


class Structs:
    """Serializable structs of the project (full name -> (assembly, [(field type, field name)]))."""
    table = None

    @classmethod
    def load(cls):
        if cls.table is None:
            cls.table = {}
            for path in glob.glob(os.path.join(ROOT, '*', 'src', '**', '*.cs'), recursive=True):
                with open(path, encoding='utf-8-sig', errors='replace') as f:
                    text = f.read()
                if 'struct' not in text or 'Serializable' not in text:
                    continue
                bare = blank_comments(text)
                for kind, ns, outer, name, start, end, _ in declarations(bare):
                    if kind == 'struct' and 'Serializable' in bare[max(0, start - 400):start]:
                        fields = re.findall(r'public\s+(?:System\.)?(\w+(?:\.\w+)*)\s+(\w+)\s*;', bare[start:end])
                        cls.table['.'.join(filter(None, [ns, name]))] = (assembly_of(path), fields)
        return cls.table


def assembly_of(path):
    part = os.path.join(ROOT, os.path.relpath(path, ROOT).split(os.sep)[0])
    for project in glob.glob(os.path.join(part, '*.csproj')):
        return os.path.basename(project)[:-len('.csproj')]
    return None


def struct_default(full):
    """A BinaryFormatter-serialized default (all zero) value of a project struct, or None."""
    table, libs, ids = Structs.load(), {}, [0]

    def resolve(ftype, owner):
        for name in (ftype, '.'.join(owner.split('.')[:-1] + [ftype])):
            if name in table and table[name][0]:
                return name
        raise KeyError(ftype)

    def walk(name):
        libs.setdefault(table[name][0], len(libs) + 2)
        for ftype, _ in table[name][1]:
            if ftype.split('.')[-1] not in PRIMITIVES:
                walk(resolve(ftype, name))

    def record(name):
        asm, fields = table[name]
        ids[0] += 1
        me = ids[0]
        kinds, infos, values = b'', b'', b''
        for ftype, fname in fields:
            short = ftype.split('.')[-1]
            if short in PRIMITIVES:
                kinds += b'\0'; infos += bytes([PRIMITIVES[short][0]]); values += b'\0' * PRIMITIVES[short][1]
            else:
                inner = resolve(ftype, name)
                kinds += b'\4'; infos += lps(inner) + struct.pack('<i', libs[table[inner][0]]); values += record(inner)
        return (struct.pack('<Bi', 5, me) + lps(name) + struct.pack('<i', len(fields))
                + b''.join(lps(f[1]) for f in fields) + kinds + infos + struct.pack('<i', libs[asm]) + values)
    if full not in table or not table[full][0]:
        return None
    try:
        walk(full)
        body = record(full)
    except KeyError:
        return None
    return (NRBF_HEAD + b''.join(struct.pack('<Bi', 12, i) + lps(a + ', Version=0.0.0.0, Culture=neutral, PublicKeyToken=null')
                                 for a, i in libs.items()) + body + b'\x0b')


# ---------------------------------------------------------------- the whole run

def load(path):
    with open(path, encoding='utf-8-sig', errors='replace') as f:
        text = f.read()
    return text, blank_comments(text)


def scan(parts):
    """Forms (by full class name) with what their resource users say; also class -> base for all parts."""
    bases, forms, sources = {}, {}, {}
    for path in glob.glob(os.path.join(ROOT, '*', '**', '*.cs'), recursive=True):
        if os.sep + 'obj' + os.sep in path or path.startswith(os.path.join(ROOT, 'build')):
            continue
        text, bare = load(path)
        for m in re.finditer(r'\bclass\s+(\w+)(?:<[^>{]*>)?\s*:\s*(?:global::)?([\w.]+)', bare):
            bases.setdefault(m.group(1), m.group(2).split('.')[-1])
        if 'ComponentResourceManager' in text and any(os.path.abspath(path).startswith(os.path.abspath(p) + os.sep) for p in parts):
            sources[path] = (text, bare)
    for path, (text, bare) in sources.items():
        decls = declarations(bare)
        helpers = helper_methods(bare, text)
        for m in re.finditer(r'(\w+)\s*=\s*new\s+(?:global::)?(?:System\.ComponentModel\.)?ComponentResourceManager\s*\(\s*typeof\s*\(\s*([\w.]+)\s*\)\s*\)', bare):
            var, cls = m.group(1), m.group(2).split('.')[-1]
            bounds = method_bounds(bare, m.start())
            if not bounds:
                continue
            here = [d for d in decls if d[0] == 'class' and d[3].split('<')[0] == cls]
            ns = here[0][1] if here else next((d[1] for d in decls if d[4] < m.start() < d[5]), '')
            full = '.'.join(filter(None, [ns, cls]))
            part = os.path.join(ROOT, os.path.relpath(path, ROOT).split(os.sep)[0])
            form = forms.setdefault((part, full), Form(cls, full))   # a class that two parts hold: one .resx each
            form.files.add(path)
            form.part = part
            read_user(form, text, bare, var, bounds[0], bounds[1], helpers)
    return forms, bases


def class_files(form):
    """The files that declare the form's class (partial parts beside the resource users)."""
    found = set(form.files)
    for path in form.files:
        base = re.sub(r'(\.designer)?\.cs$', '', path, flags=re.I)
        for other in glob.glob(glob.escape(base) + '.*'):
            if re.fullmatch(r'(\.designer)?\.cs', other[len(base):], re.I):
                found.add(other)
    return sorted(found)


def caption(form, n, texts, strings):
    """A node's text: set in code, else a comment beside it, else its name in words."""
    name = re.escape(n.name)
    for text in texts:
        for m in re.finditer(r'(?<![\w.])(?:this\.)?' + name + r'\.(?:Text|HeaderText)\s*=\s*([^;]+);', text):
            rhs = m.group(1).strip()
            if re.fullmatch(r'"(?:[^"\\]|\\.)*"', rhs):
                return bytes(rhs[1:-1], 'utf-8').decode('unicode_escape') if '\\' in rhs else rhs[1:-1]
            res = re.fullmatch(r'(?:[\w.]+\.)?(\w+)\.(\w+)', rhs)
            if res and (res.group(1), res.group(2)) in strings:
                return strings[(res.group(1), res.group(2))]
    for text in texts:
        m = re.search(r'(?<![\w.])(?:this\.)?' + name + r'\s*=\s*new\b[^;\n]*;[ \t]*//([^\n]*)', text)
        if m and comment_caption(m.group(1)):
            return comment_caption(m.group(1))
        m = re.search(r'((?:[ \t]*//[^\n]*\n)*)[ \t]*(?:(?:private|protected|internal|public|readonly)\s+)*[\w.]+\s+' + name + r'\s*;[ \t]*(//[^\n]*)?', text)
        if m:
            lines = [l.strip().lstrip('/').strip() for l in (m.group(1) or '').splitlines()]
            lines = [l for l in lines if l and not l.startswith('<')]
            for c in ([m.group(2)] if m.group(2) else []) + ([' '.join(lines)] if lines else []):
                if comment_caption(c):
                    return comment_caption(c)
    return words(n.name if n.name != '$this' else form.cls)


def combo_items(form, key, texts):
    """The text of combo box item key ('x.Items3' -> item 3): a case label that selects it, else name and number."""
    m = re.fullmatch(r'(.+)\.Items(\d*)', key)
    owner, index = m.group(1), int(m.group(2) or 0)
    for text in texts:
        for c in re.finditer(r'case\s+([\w.]+)\s*:\s*(?:this\.)?' + re.escape(owner) + r'\.SelectedIndex\s*=\s*(\d+)\s*;', text):
            if int(c.group(2)) == index:
                return words(c.group(1).split('.')[-1], False)
    return '%s %d' % (words(owner), index + 1)


def prepare(form, bases):
    """Types, kinds and captions of a form's nodes."""
    texts = [load(p)[0] for p in class_files(form)]
    bare = [blank_comments(t) for t in texts]
    strings = Strings.of(form.part)
    form.texts = texts
    for name in list(form.nodes):
        m = re.fullmatch(r'(\w+)\.(Panel1|Panel2|ContentPanel|TopToolStripPanel|BottomToolStripPanel|LeftToolStripPanel|RightToolStripPanel)', name)
        if m:
            n = form.nodes[name]
            n.type = 'SplitterPanel' if m.group(2).startswith('Panel') else 'ToolStripContentPanel'
            owner = form.node(m.group(1))
            if n.parent is None:
                n.parent = owner.name
                owner.children.append(name)
    for n in form.nodes.values():
        if n.name == '$this':
            n.type = form.cls
        if n.type is None:
            for b in bare:
                m = re.search(r'(?:^|[;{}\s])(?:(?:private|protected|internal|public|readonly|static)\s+)*(?:global::)?([\w.]+)\s+' + re.escape(n.name) + r'\s*[;=]', b)
                if m and m.group(1) not in ('return', 'new', 'var'):
                    n.type = m.group(1); break
        n.kind = kind_of(n.type, bases) if n.type else guess(n.name)
        n.props = {}
        if n.key and (n.kind in SHOWS_TEXT or n.name == '$this'):
            n.caption = caption(form, n, texts, strings)
    form.is_form = kind_of_form(form.cls, bases)
    if '$this' in form.nodes:
        placeholder_texts(form)


FIELDS = ('input', 'big', 'panel', 'table', 'split', 'tabs')


def unnamed(name, type_name=None):
    """'label3', '_GroupBox1', 'button2', 'folderControl1' (of type FolderControl): a control's type, no meaning of its own."""
    parts = [p.lower() for p in re.findall(WORD, name) if not p.isdigit()]
    kind = [p.lower() for p in re.findall(WORD, (type_name or '').split('.')[-1])]
    return bool(parts) and (parts in TYPE_RUNS or parts == kind) and (name[-1:].isdigit() or parts != kind or len(parts) > 1)


def meaning(name, type_name=None):
    """What a control's name says, without its type and the page's own words ('_TextBoxSrcFile' -> 'Src file')."""
    if not name or '.' in name or unnamed(name, type_name) or (type_name or '').split('.')[-1] in KINDS['panel'].split() + ['TableLayoutPanel', 'SplitContainer']:
        return None
    text = words(name)
    text = re.sub(r'(?i)\s+(page|form|control|dialog|wizard|user control|container)$', '', text) if ' ' in text else text
    return text


def placeholder_texts(form):
    """Texts for labels, group boxes, buttons and check boxes named only by their type and a number: a label takes the
    field it stands before (a run of labels the run of fields after it, one each), a group box what it holds, a button or
    check box what its handler or DialogResult says; else the box or page they stand on."""
    def title(n):
        while n is not None:
            text = meaning(form.cls if n.name == '$this' else n.name, None if n.name == '$this' else n.type)
            if text and n.kind not in ('split', 'table') and '.' not in n.name:
                return text
            n = form.nodes.get(n.parent)
        return None
    for p in [form.nodes['$this']] + list(form.nodes.values()):
        kids = sorted((form.nodes[c] for c in p.children), key=lambda k: k.order)
        labels = []
        for k in kids + [None]:
            if k is not None and k.kind == 'label':
                labels.append(k)
                continue
            fields = []
            if k is not None and k.kind in FIELDS:
                for f in kids[kids.index(k):]:
                    if f.kind not in FIELDS:
                        break
                    fields.append(f)
            for i, label in enumerate(labels):
                if label.key and label.caption == words(label.name) and unnamed(label.name):
                    f = fields[i] if i < len(fields) else None
                    text = meaning(f.name, f.type) if f is not None else None
                    label.caption = text + ':' if text else title(p)
            labels = []
    for n in form.nodes.values():
        if not (n.key and n.caption == words(n.name) and unnamed(n.name)) or n.kind not in ('group', 'button', 'check'):
            continue
        text = None
        if n.kind == 'group':
            inner = sorted((form.nodes[c] for c in n.children), key=lambda k: k.order)
            while inner and not text:   # what it holds, through unnamed tables and panels
                text = next((meaning(k.name, k.type) for k in inner if k.kind != 'label' and meaning(k.name, k.type)), None)
                inner = sorted((form.nodes[c] for k in inner for c in k.children), key=lambda k: k.order)
        else:
            for t in form.texts:
                m = re.search(r'(?<![\w.])(?:this\.)?' + re.escape(n.name) + r'\.DialogResult\s*=\s*[\w.]*DialogResult\.(\w+)', t)
                h = re.search(r'(?<![\w.])(?:this\.)?' + re.escape(n.name) + r'\.(?:Click|CheckedChanged)\s*\+=\s*(?:new\s+[\w.]+\()?(?:this\.)?(\w+)', t)
                if m:
                    text = m.group(1)
                elif h:
                    core = re.sub(r'^(On|Handle)(?=[A-ZА-Я_])|_?(Click|CheckedChanged|Clicked)$', '', re.sub(r'^' + re.escape(n.name) + '_?', '', h.group(1)))
                    text = words(core, False) if core and not unnamed(core) else None
                if text:
                    break
        n.caption = text or title(form.nodes.get(n.parent)) or n.caption


def guess(name):
    for pattern, kind in ((r'label|lbl|метка', 'label'), (r'button|btn|кнопка', 'button'), (r'check|chk|radio|флажок', 'check'),
                          (r'text|combo|txt|date|numeric|поле', 'input'), (r'picture|pic|картинк', 'pic'),
                          (r'list|tree|grid|view', 'big'), (r'group', 'group')):
        if re.search(pattern, name, re.I):
            return kind
    return 'panel'


def kind_of_form(cls, bases):
    seen, t = set(), bases.get(cls)
    while t and t not in seen:
        if t == 'Form':
            return True
        if t in KIND:
            return False
        seen.add(t)
        t = bases.get(t)
    return False


def arrange(form, sizes, bases):
    """Lays out the whole form; returns its size."""
    me = form.nodes.get('$this') or form.node('$this')
    for n in form.nodes.values():
        n.props = {}
    size = layout(me, form, sizes, bases) if me.children else (300, 150)
    orphans = [n for n in form.nodes.values() if n.key and n.parent is None and n.name != '$this'
               and n.kind not in ('item', 'hostitem', 'column', 'gridcolumn', 'component', 'popup')]
    for n in orphans:
        n.size = natural(n, form, sizes, bases)
        n.props['Size'] = ('size', '%d, %d' % n.size)
    if size[0] > 1000 or size[1] > 700:   # a screen taller or wider than a display scrolls
        if 'AutoScroll' not in me.code:
            me.props['AutoScroll'] = ('type:System.Boolean, mscorlib', 'True')
        if form.is_form:
            size = (min(size[0], 1000), min(size[1], 700))
    if any(re.search(r'override\s+void\s+ScaleControl\b', t) for t in form.texts) and 'AutoScaleDimensions' not in me.code:
        # The code reads the factor that auto-scaling hands ScaleControl: the designer's dimensions start it.
        me.props['AutoScaleDimensions'] = ('type:System.Drawing.SizeF' + DR, '6, 13')
    if form.is_form:
        size = (max(size[0], 300), max(size[1], 100))
        if not ({'ClientSize', 'Size'} & set(me.code)):
            me.props['ClientSize'] = ('size', '%d, %d' % size)
    elif 'Size' not in me.code and 'ClientSize' not in me.code:
        me.props['Size'] = ('size', '%d, %d' % size)
    return size


def entries(form):
    """[(key, kind, value)] of the form's .resx."""
    out = []
    texts = form.texts
    for n in sorted(form.nodes.values(), key=lambda n: (n.name != '$this', n.order, n.name)):
        if not n.key:
            continue
        props = dict(n.props)
        if n.caption is not None:
            prop = 'HeaderText' if n.kind == 'gridcolumn' else 'Text'
            if prop not in n.code and (n.name != '$this' or form.is_form):
                props[prop] = ('string', n.caption)
        if n.kind == 'column' and 'Width' not in n.code:
            props['Width'] = ('int', '120')
        if n.kind == 'gridcolumn' and 'HeaderText' not in n.code:
            props['HeaderText'] = ('string', caption(form, n, texts, Strings.of(form.part)))
        # A password box masks what is typed (PasswordChar is one of the properties the designer kept in the .resx).
        if (n.type or '').split('.')[-1] == 'TextBox' and re.search(r'Pass(?!port)|Pwd', n.name) \
                and not {'PasswordChar', 'UseSystemPasswordChar'} & set(n.code):
            props['PasswordChar'] = ('type:System.Char, mscorlib', '*')
        for prop, value in sorted(props.items()):
            out.append((n.key + '.' + prop,) + value)
    keys = {o[0] for o in out}
    by_key = {n.key: n for n in form.nodes.values() if n.key}
    for key, cast in sorted(form.gets.items()):
        if key in keys:
            continue
        owner, _, prop = key.rpartition('.')
        short = cast.split('.')[-1]
        n = by_key.get(owner)
        if cast == 'string':
            if re.fullmatch(r'Error\d*', prop):
                value = ''
            elif re.fullmatch(r'Items\d*', prop):
                value = combo_items(form, key, texts)
            elif n is not None:
                value = n.caption or caption(form, n, texts, Strings.of(form.part))
            else:
                value = words(prop if owner else key)
            out.append((key, 'string', value))
        elif short == 'ErrorIconAlignment':
            out.append((key, 'enum:System.Windows.Forms.ErrorIconAlignment' + WF, 'MiddleRight'))
        elif short in ('int', 'Int32'):
            out.append((key, 'int', '0'))
        elif short in ('bool', 'Boolean'):
            out.append((key, 'type:System.Boolean, mscorlib', 'False'))
        elif short in ('Image', 'Bitmap'):
            out.append((key, 'Bitmap', png()))
        elif short == 'Icon':
            out.append((key, 'Icon', ico(1)))
        elif short == 'Cursor':
            out.append((key, 'byte[]', ico(2)))
        elif short == 'ImageListStreamer':
            out.append((key, 'streamer', image_stream(max(1, form.counts.get(owner, 1)))))
        elif short in ('Point', 'Size'):
            out.append((key, short.lower(), '0, 0'))
        else:
            full = cast if cast in Structs.load() else next((k for k in Structs.load() if k.endswith('.' + short)), None)
            data = struct_default(full) if full else None
            if data:
                out.append((key, 'nrbf:' + full, data))
            else:
                form.warn.append('GetObject("%s") as %s left out (null)' % (key, cast))
    columns = [(name + '.Text', ('string', text)) for name, text in COLUMNS.get(form.full, {}).items()]
    for key, value in list(HAND.get(form.full, {}).items()) + columns:
        out = [o for o in out if o[0] != key]
        if value is not None:
            out.append((key,) + value)
    return out


def resx(items):
    body = [HEADER]
    for key, kind, value in items:
        k = html.escape(key)
        if kind == 'string':
            body.append('  <data name="%s" xml:space="preserve">\n    <value>%s</value>\n  </data>\n' % (k, html.escape(value, quote=False)))
        elif kind in TYPES:
            body.append('  <data name="%s" type="%s" mimetype="%s">\n    <value>%s</value>\n  </data>\n'
                        % (k, TYPES[kind], BYTES, base64.b64encode(value).decode()))
        elif kind == 'streamer' or kind.startswith('nrbf:'):
            body.append('  <data name="%s" mimetype="%s">\n    <value>%s</value>\n  </data>\n'
                        % (k, BINARY, base64.b64encode(value).decode()))
        else:
            typ = {'point': 'System.Drawing.Point' + DR, 'size': 'System.Drawing.Size' + DR, 'int': 'System.Int32, mscorlib'}.get(kind)
            typ = typ or kind.split(':', 1)[1]
            body.append('  <data name="%s" type="%s">\n    <value>%s</value>\n  </data>\n' % (k, typ, html.escape(value, quote=False)))
    body.append('</root>\n')
    return ''.join(body)


def target(form):
    """Where the .resx goes: beside the file whose first class is the form (X.cs -> X.resx, X.Designer.cs ->
    X.Designer.resx: the dependent-upon convention names it), else named after the class's full name."""
    files = sorted(class_files(form), key=lambda p: p.lower().endswith('.designer.cs'))
    for path in files:
        if first_class(load(path)[1]) == form.full:
            return path[:-3] + '.resx', True
    return os.path.join(os.path.dirname(files[0]), form.full + '.resx'), False


def main(parts):
    parts = [os.path.abspath(p.rstrip('/')) for p in parts] or sorted(
        p for p in glob.glob(os.path.join(ROOT, '*')) if os.path.isdir(p) and os.path.basename(p) not in ('build', 'tools', 'tests'))
    forms, bases = scan(parts)
    for form in forms.values():
        form.warn = []
        prepare(form, bases)
    sizes = {}
    for _ in range(3):   # user controls inside other forms take the size their own layout gives
        for form in forms.values():
            sizes[form.cls] = arrange(form, sizes, bases)
    holders = {f.cls for f in forms.values() if f.nodes.get('$this') and f.nodes['$this'].children and f.full not in HAND}
    for form in forms.values():
        t, seen = bases.get(form.cls), set()
        while t and t not in seen and form.nodes.get('$this') and form.nodes['$this'].children:
            if t in holders:
                form.warn.append('its base %s places controls of its own' % t)
                break
            seen.add(t)
            t = bases.get(t)
    written, named = 0, []
    for (part, full), form in sorted(forms.items()):
        path, conventional = target(form)
        check(form)
        with open(path, 'w', encoding='utf-8', newline='\r\n') as f:
            f.write(resx(entries(form)))
        written += 1
        print('%s -> %s' % (os.path.relpath(path, ROOT), full))
        if not conventional:
            named.append((os.path.relpath(path, ROOT), full))
        for w in form.warn:
            print('%s: %s' % (full, w))
    print('%d .resx written, %d named after their class (not the first class of its file)' % (written, len(named)))


def check(form):
    """Notes what rows cannot mend: children the code docks to fill beside placed ones, base-class controls."""
    for n in form.nodes.values():
        kids = [form.nodes[c] for c in n.children]
        fills = [k for k in kids if k.code.get('Dock', '').endswith('Fill')]
        placed = [k for k in kids if 'Location' in k.props]
        if fills and placed:
            form.warn.append('%s: %s fills (code) over placed children' % (n.name, fills[0].name))
        loose = [k for k in kids if not k.key and k.kind not in ('item', 'hostitem', 'column', 'gridcolumn', 'component', 'popup', None)
                 and not {'Location', 'Dock'} & set(k.code)]
        if loose and placed:
            form.warn.append('%s: %s has no resources and no place' % (n.name, ', '.join(k.name for k in loose)))


if __name__ == '__main__':
    main(sys.argv[1:])
