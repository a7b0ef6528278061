/*
 * Read-only document data: field values, names including one for a generated PDF file, content,
 * template owner, code and version, a universal-template flag, and registration date, number and
 * sum, all three as strings.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document
{
    internal interface IDocumentProperties
    {
        string[] Fields { get; }
        OID ID { get; }
        string Name { get; }
        string NameForPDFGeneratedFile { get; }
        string Content { get; }

        string TemplateOwnerCode { get; }
        string TemplateVersion { get; }
        string TemplateCode { get; }
        bool UseUniversalTemplate { get; }

        string RegDate { get; }
        string RegNum { get; }
        string DocSum { get; }
    }
}
