#!/usr/bin/env python3
"""Writes the .resx behind each strongly typed resource class (Resource(s).Designer.cs) of a part.

    python3 tools/resx_from_designer.py PART_FOLDER [PART_FOLDER ...]

The first commit has the designer classes but not the .resx they were made from. Each string's text stands
in the designer's own comment ("Looks up a localized string similar to ..."); a comment that the designer cut
short keeps the text it gives; a second piece of the class (Resource.2.Designer.cs) gives the texts the first one's
comments leave out. Images, icons and cursors get small blank placeholders of the type the code casts to.

The .resx is written beside its designer file (Resource.Designer.cs -> Resource.resx). When the part folder
holds a .csproj, its item group labelled "DesignerResources" is rewritten so that each .resx is embedded under
the manifest name that its ResourceManager asks for.
"""
import base64, glob, html, os, re, struct, sys, zlib

HEADER = '''<?xml version="1.0" encoding="utf-8"?>
<root>
  <resheader name="resmimetype"><value>text/microsoft-resx</value></resheader>
  <resheader name="version"><value>2.0</value></resheader>
  <resheader name="reader"><value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
  <resheader name="writer"><value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
'''
# The designer's comment before each string, as the versions of Visual Studio write it in English, Russian and German.
PREFIX = re.compile(r'(Looks up a localized string similar to|Ищет локализованную строку, (?:похожую на|подобную|аналогичную)'
                    r'|(?:Выполняет поиск|Поиск) локализованной строки, похожей на|Найти локализованную строку, похожую на'
                    r'|Sucht eine lokalisierte Zeichenfolge, die) ')
# Strings whose text stands in no file (their designer comment gives none, or only a placeholder) and that a menu, tab or
# title shows: a short text from the name and its caller. (manifest name, key) -> text.
TEXTS = {
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'FolderFormName'): 'Messages folder',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'FolderFormDescription'): 'The messages of the folder',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'MailGlobalSettinsControlText'): 'Mail',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'MailGlobalSettinsControlDescription'): 'Mail settings',
    ('Dravodor.JalmeZo.ObjectDeleter.Plugin.Resources', 'Name'): 'Delete objects...',
    ('Dravodor.JalmeZo.GenderApplyer.Plugin.Resource', 'Name'): 'Apply genders...',
    ('JalmeZo.Web.EDMS.Models.Version.Resource', 'VersionContainerControlName'): 'Versions',
    ('JalmeZo.Web.EDMS.Models.Version.Resource', 'VersionContainerControlDescription'): "The document's versions journal",
    # The texts of commands and settings pages that no file gives (Tools > Settings lists them).
    ('Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources', 'ActionAddCollaboratorsText'): 'Add collaborators',
    ('Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources', 'ActionDeleteCollaboratorsText'): 'Delete collaborators',
    ('Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources', 'AddAdditionalApprovers_Text'): 'Add approvers',
    ('Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources', 'AddAdditionalApprovers_Description'): 'Add approvers to the point',
    ('Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources', 'DeleteAdditionalApprovers_Text'): 'Delete approvers',
    ('Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources', 'DeleteAdditionalApprovers_Description'): 'Delete approvers from the point',
    ('Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources', 'СhangeContentsTask_Text'): 'Change task contents',
    ('Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources', 'СhangeContentsTask_Description'): 'Change the contents of the task',
    ('Dravodor.JalmeZo.EDMS.Plugins.Controllable.Resources', 'ActionReloadTasksName'): 'Reload tasks',
    ('Dravodor.JalmeZo.EDMS.Plugins.Controllable.Resources', 'ActionReloadTasksDescription'): 'Reload the tasks of the folder',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionComboRecipientsControlView_Text'): 'Recipients',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionParametersInboundMessageDesc'): 'Message parameters',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionParametersOutboundMessageDesc'): 'Message parameters',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionForward'): 'Forward',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionMoveToWastebasket'): 'Delete',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionMoveToWastebasketDesc'): 'Move to the wastebasket',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionPrintText'): 'Print',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionPriorityMax_Description'): 'High importance',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionPriorityMin_Description'): 'Low importance',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionReply'): 'Reply',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionReplyToAll'): 'Reply to all',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionResolve_Description'): 'Check names',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionSignMessageDescription'): 'Sign the message',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionToolStripButtonShowBCC_Text'): 'Bcc',
    ('Dravodor.JalmeZo.Messaging.Plugin.Resource', 'ActionToolStripButtonShowFrom_Text'): 'From',
    ('Dravodor.JalmeZo.MSWordTemplate.Plugin.Resources', '_Action_EditTemplate_Text'): 'Edit template',
    ('Dravodor.JalmeZo.MSWordTemplate.Plugin.Resources', '_Action_ImportTemplate_Text'): 'Import template',
    ('Dravodor.JalmeZo.MSWordTemplate.Plugin.Resources', '_Action_ImportTemplate_Desc'): 'Import a Word document as the template',
    ('Dravodor.JalmeZo.MSWordTemplate.Plugin.Resources', 'ActionInsertAttachmentFromTemplateText'): 'Insert from template',
    ('Dravodor.JalmeZo.MSWordTemplate.Plugin.Resources', 'CompareText'): 'Compare',
    ('Dravodor.JalmeZo.MSWordTemplate.Plugin.Resources', 'ConvertToPDFExtensionName'): 'Convert to PDF',
    ('Dravodor.JalmeZo.MSWordTemplate.Plugin.Resources', 'FillTemplateExtensionName'): 'Fill template',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.NotificationConfigurator.Resource', 'ActionRemoveUserSettings'): 'Remove user settings',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.NotificationConfigurator.Resource', 'ActionRemoveUserSettingsDescr'): "Remove the user's notification settings",
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'ApproveDocument'): 'Approve',
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'ManagementFormName'): 'EDI settings',
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'RejectDocument'): 'Reject',
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'RejectDocumentDescr'): 'Reject the document',
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'SendDocument'): 'Send',
    ('Dravodor.JalmeZo.EDI.Plugin.Resource', 'SendDocumentDescr'): 'Send the document',
    ('BrimeTro.Plugin.Resource', 'CreateXMLFile'): 'Create XML file',
    ('BrimeTro.Plugin.Resource', 'CreateXMLFileDescr'): "Create the document's XML file",
    ('BrimeTro.Plugin.Resource', 'ExportAcksXMLFiles'): 'Export receipts',
    ('BrimeTro.Plugin.Resource', 'ExportAcksXMLFilesDescr'): "Export the receipts' XML files",
    ('BrimeTro.Plugin.Resource', 'ForceLoadOBTELIXPortalDocuments'): 'Load portal documents',
    ('BrimeTro.Plugin.Resource', 'ForceLoadOBTELIXPortalDocumentsDescription'): 'Load the documents of the OBTELIX portal now',
    ('BrimeTro.Plugin.Resource', 'ImportFromXML'): 'Import from XML',
    ('BrimeTro.Plugin.Resource', 'ImportFromXMLDescription'): 'Import a document from an XML file',
    ('BrimeTro.Plugin.Resource', 'ManagementFormName'): 'Management',
    ('BrimeTro.Plugin.Resource', 'RejectDocument'): 'Reject',
    ('BrimeTro.Plugin.Resource', 'RejectDocumentDescr'): 'Reject the document',
    ('BrimeTro.Plugin.Resource', 'SendDocument'): 'Send',
    ('BrimeTro.Plugin.Resource', 'SendDocumentDescr'): 'Send the document',
    ('BrimeTro.Plugin.Resource', 'SendEmailOBTELIX'): 'Send by e-mail',
    ('BrimeTro.Plugin.Resource', 'SendEmailOBTELIXDescription'): 'Send the document by e-mail through OBTELIX',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.AllActions.Resource', 'DisplayName'): 'All actions',
    ('Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.DistributionDelegated.Resources', 'DistributionDelegatedText'): 'Distribution delegation',
}
BYTES = 'application/x-microsoft.net.object.bytearray.base64'
TYPES = {
    'Bitmap': 'System.Drawing.Bitmap, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a',
    'Icon': 'System.Drawing.Icon, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a',
    'byte[]': 'System.Byte[], mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089',
}


def png(size=16):
    """A blank (transparent) RGBA PNG."""
    def chunk(kind, data):
        return struct.pack('>I', len(data)) + kind + data + struct.pack('>I', zlib.crc32(kind + data) & 0xffffffff)
    raw = b''.join(b'\0' + b'\0\0\0\0' * size for _ in range(size))
    return (b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', size, size, 8, 6, 0, 0, 0))
            + chunk(b'IDAT', zlib.compress(raw)) + chunk(b'IEND', b''))


def ico(kind=1, size=16):
    """A blank 32-bit icon (kind 1) or cursor (kind 2) with a classic DIB image."""
    xor = b'\0\0\0\0' * size * size
    mask = b'\xff\xff\0\0' * size  # rows padded to 32 bits; all transparent
    dib = struct.pack('<IiiHHIIiiII', 40, size, size * 2, 1, 32, 0, len(xor) + len(mask), 0, 0, 0, 0) + xor + mask
    hot = (1, 32) if kind == 1 else (0, 0)
    return struct.pack('<HHH', 0, kind, 1) + struct.pack('<BBBBHHII', size, size, 0, 0, hot[0], hot[1], len(dib), 22) + dib


def comment_text(lines):
    """The text of a '///   Looks up a localized string similar to X.' comment, over its continuation lines."""
    text = '\n'.join(lines)
    text = text[PREFIX.match(text).end():]
    text = re.sub(r'\s*\[rest of string was truncated\]', '', text)
    if text.endswith('.'):
        text = text[:-1]
    if text.endswith(' ähnelt'):
        text = text[:-len(' ähnelt')]
    text = html.unescape(text)
    return text.replace('\r\n', '\n').replace('\n', '\r\n')


def parse(source):
    """(manifest name, [(name, kind, value)]) of a designer class."""
    m = re.search(r'ResourceManager\(\s*((?:"[^"]*"\s*\+\s*)*"[^"]*")', source)
    if not m:
        return None, []
    manifest = ''.join(re.findall(r'"([^"]*)"', m.group(1)))
    items, summary = [], []
    lines = source.splitlines()
    i = 0
    while i < len(lines):
        line = lines[i].strip()
        if line == '/// <summary>':
            summary = []
            i += 1
            while i < len(lines) and lines[i].strip() != '/// </summary>':
                s = lines[i].strip()[3:]
                summary.append(s.lstrip() if not summary else s)
                i += 1
        prop = re.match(r'(?:public|internal) static (?:global::)?([\w.\[\]]+) (\w+)\s*(?:\{|$)', line)
        if prop:
            ptype, name = prop.groups()
            j = i
            while j < len(lines) and 'return ' not in lines[j]:
                j += 1
            call = re.search(r'ResourceManager\.Get(String|Object|Stream)\("([^"]+)"', '\n'.join(lines[i:j + 1]))
            if call:
                key = call.group(2)
                if call.group(1) == 'String':
                    first = next((k for k, s in enumerate(summary) if PREFIX.match(s)), None)
                    items.append((key, 'string', comment_text(summary[first:]) if first is not None else name))
                elif ptype.endswith('Icon'):
                    items.append((key, 'Icon', ico(1)))
                elif ptype == 'byte[]':
                    items.append((key, 'byte[]', ico(2)))
                else:
                    items.append((key, 'Bitmap', png()))
            summary = []
        i += 1
    return manifest, items


def resx(items):
    out = [HEADER]
    for key, kind, value in items:
        if kind == 'string':
            out.append('  <data name="%s" xml:space="preserve">\n    <value>%s</value>\n  </data>\n'
                       % (html.escape(key), html.escape(value, quote=False)))
        else:
            out.append('  <data name="%s" type="%s" mimetype="%s">\n    <value>%s</value>\n  </data>\n'
                       % (html.escape(key), TYPES[kind], BYTES, base64.b64encode(value).decode()))
    out.append('</root>\n')
    return ''.join(out)


def main(parts):
    for part in parts:
        embedded = []
        # Designer classes, and the few that stand in a plain Resource(s).cs without a .resx beside them.
        plain = [f for name in ('Resource.cs', 'Resources.cs') for f in glob.glob(os.path.join(part, '**', name), recursive=True)
                 if not os.path.exists(f[:-len('.cs')] + '.resx')]
        designers = sorted(glob.glob(os.path.join(part, '**', '*.[Dd]esigner.cs'), recursive=True) + plain)
        # A second piece of a designer class (Resource.2.Designer.cs beside Resource.Designer.cs) gives the texts
        # that the first one's comments leave out; it gets no .resx of its own.
        pieces = {d: re.sub(r'\.\d+(\.[Dd]esigner\.cs)$', r'\1', d) for d in designers}
        for designer in designers:
            if pieces[designer] != designer and pieces[designer] in designers:
                continue
            with open(designer, encoding='utf-8-sig') as f:
                manifest, items = parse(f.read())
            texts = {}
            for piece in (d for d in designers if d != designer and pieces[d] == designer):
                with open(piece, encoding='utf-8-sig') as f:
                    texts.update((key, value) for key, kind, value in parse(f.read())[1] if kind == 'string' and value != key)
            items = [(key, kind, TEXTS.get((manifest, key), texts.get(key, value)) if kind == 'string' and value == key else value)
                     for key, kind, value in items]
            if not manifest or 'ComponentResourceManager' in manifest:
                continue
            target = designer[:-len('.Designer.cs') if designer.lower().endswith('.designer.cs') else -len('.cs')] + '.resx'
            with open(target, 'w', encoding='utf-8', newline='\r\n') as f:
                f.write(resx(items))
            embedded.append((os.path.relpath(target, part), manifest))
            print('%s -> %s (%d)' % (target, manifest, len(items)))
        for project in glob.glob(os.path.join(part, '*.csproj')) if embedded else []:
            with open(project, encoding='utf-8') as f:
                text = f.read()
            group = '  <ItemGroup Label="DesignerResources">\n%s  </ItemGroup>\n' % ''.join(
                '    <EmbeddedResource Update="%s" LogicalName="%s.resources" />\n' % (path.replace('/', '\\'), name)
                for path, name in embedded)
            text = re.sub(r'  <ItemGroup Label="DesignerResources">.*?</ItemGroup>\n', '', text, flags=re.S)
            text = text.replace('</Project>', group + '</Project>')
            with open(project, 'w', encoding='utf-8') as f:
                f.write(text)


if __name__ == '__main__':
    main(sys.argv[1:])
