using DS;
using System;
using System.Collections;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.FdFormFieldsProxy
{
    /// <summary>Определяет, что делать при попытке сохранения файла.</summary>
    public enum FESaveOptionsProxy
    {
        //
        // Summary:
        //     Описание метода: [false, "Создать файл, если такого нет"].
        FESaveCreateNotExist = 1,

        //
        // Summary:
        //     Описание метода: [true, "Создавать файл только в случае, если он есть"].
        FESaveCreateOverWrite = 2
    }

    /// <summary>
    /// Stream wrapper whose content is read and written as Base64, files or objects.
    /// </summary>
    public interface IFTStreamProxy : IDisposable
    {
        string GetDataAsBase64();
        void LoadFromFile(string FileName);
        object LoadObject();
        void SaveObject(object pSrcObject);
        /// <summary>
        /// Options choose whether to create a new file or overwrite an existing one.
        /// </summary>
        void SaveToFile(string FileName, FESaveOptionsProxy Options);
        void SetDataFromBase64(string pVal);
    }

    /// <summary>
    /// Single mail attachment; callers dispose it.
    /// </summary>
    public interface IFdAttachmentProxy : IDisposable
    {
        OID OID { get; }
        string ID { get; }
        string Name { get; set; }
        /// <summary>
        /// Settable so the content can be replaced by another stream.
        /// </summary>
        IFTStreamProxy Stream { get; set; }
        void LoadFromFile(string bstrFileName);
        void SaveToFile(string bstrFileName, object varOptions);
    }

    /// <summary>
    /// Attachment list of a mail form; items are looked up by an object key.
    /// </summary>
    public interface IFdAttachmentsProxy : IDisposable
    {
        int Count { get; }

        /// <summary>
        /// Добавляет внедрение файла в ОФ или в ОД и на основе внедрения создает файл в этом поле формы,
        ///если такового еще нет .
        /// </summary>
        IFdAttachmentProxy Add(object varAttach);

        /// <summary>
        /// Adds a reference to a document instead of a copy of the file.
        /// </summary>
        IFdAttachmentProxy AddDocumentReference(object varDocRefID, object varAttachName);
        IEnumerator GetEnumerator();
        /// <summary>
        /// The key is an object, so one indexer serves more than one kind of key.
        /// </summary>
        IFdAttachmentProxy this[object varAttach] { get; }
        
        void Remove(object varIndex);
    }

    /// <summary>
    /// Mail form: subject, body, recipients, attachments and form fields.
    /// </summary>
    public interface IFdMailFormProxy : IDisposable
    {
        IFdAttachmentsProxy Attachments { get; }
        string Body { get; set; }
        IFdFormFieldsProxy FormFields { get; }
        string Subject { get; set; }
        string To { get; set; }
        bool Visible { get; set; }
        /// <summary>
        /// Save stores the mail; Send dispatches it.
        /// </summary>
        void Save();
        void Send();
        /// <summary>
        /// When true, the address book opens once the form has loaded.
        /// </summary>
        bool ShowAddressBookAfterLoad { get; set; }

    }
}
