namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;

using System;

#region Business objects
/// <summary> Report execution </summary>
[Serializable]
public class AgreementInfo
{
    #region Properties
    /// <summary>
    /// Bit set of the properties assigned through their setters; each setter below ORs in its own
    /// flag. A default instance starts at None, and assigning Fields directly replaces the whole
    /// set.
    /// </summary>
    protected AgreementInfoFields _Fields;
    /// <summary> Description of the fields. </summary>
    public AgreementInfoFields Fields
    {
        get { return _Fields; }
        set { _Fields = value; }
    }

    /// <summary>
    /// The flag marks that the setter ran, not that the value is meaningful; assigning
    /// DateTime.MinValue still sets ExaminationDate.
    /// </summary>
    protected DateTime _ExaminationDate;
    /// <summary> Date received for consideration </summary>
    public DateTime ExaminationDate
    {
        get { return _ExaminationDate; }
        set
        {
            // The value is stored before the flag is added, and the flag is never removed, so
            // resetting a property keeps it marked as valid.
            _ExaminationDate = value;
            _Fields |= AgreementInfoFields.ExaminationDate;
        }   // set
    }

    protected DS.OID _Attachments;
    /// <summary> Category of document with attachments </summary>
    public DS.OID Attachments
    {
        get { return _Attachments; }
        set
        {
            _Attachments = value;
            _Fields |= AgreementInfoFields.Attachments;
        }   // set
    }

    protected DS.OID _LinkedTask;
    /// <summary> The task to be performed by the agreement </summary>
    public DS.OID LinkedTask
    {
        get { return _LinkedTask; }
        set
        {
            _LinkedTask = value;
            _Fields |= AgreementInfoFields.LinkedTask;
        }   // set
    }

    protected DateTime _PlannedExecutionDate;
    /// <summary> The deadline set for the execution of the agreement </summary>
    public DateTime PlannedExecutionDate
    {
        get { return _PlannedExecutionDate; }
        set
        {
            _PlannedExecutionDate = value;
            _Fields |= AgreementInfoFields.PlannedExecutionDate;
        }   // set
    }

    protected String _Text;
    /// <summary> Report text </summary>
    public String Text
    {
        get { return _Text; }
        set
        {
            _Text = value;
            _Fields |= AgreementInfoFields.Text;
        }   // set
    }

    /// <summary>
    /// Setting Result to Unspecified still adds the Result flag, so readers must check the flag and
    /// the value separately.
    /// </summary>
    protected AgreementResult _Result;
    public AgreementResult Result
    {
        get { return _Result; }
        set
        {
            _Result = value;
            _Fields |= AgreementInfoFields.Result;
        }
    }

    protected DS.OID _Executor;
    /// <summary> The executor </summary>
    public DS.OID Executor
    {
        get { return _Executor; }
        set
        {
            _Executor = value;
            _Fields |= AgreementInfoFields.Executor;
        }   // set
    }
    #endregion
}   // class AgreementInfo

/// <summary> Set of flags of valid fields </summary>
[Flags]
[Serializable]
public enum AgreementInfoFields
{
    /// <summary>
    /// Each member is a distinct power of two so the flags combine, for example Text | Result |
    /// Executor gives 7. A new member must take the next free bit, 128.
    /// </summary>
    None = 0,
    /// <summary> Report text </summary>
    Text = 1,
    /// <summary> Report result </summary>
    Result = 2,
    /// <summary> Executor of the task assigning the agreement </summary>
    Executor = 4,
    /// <summary> Attachments </summary>
    Attachments = 8,
    /// <summary> The deadline set for the execution of the agreement </summary>
    PlannedExecutionDate = 16,
    /// <summary> The assignment to be performed by the agreement </summary>
    LinkedTask = 32,
    /// <summary> Deadline determined, received for consideration </summary>
    ExaminationDate = 64
}   // AgreementInfoFields

/// <summary> Report result </summary>
[Serializable]
public enum AgreementResult
{
    /// <summary> Unspecified </summary>
    Unspecified = 0,
    /// <summary> Approved </summary>
    Agree = 1,
    /// <summary> Not approved </summary>
    Disagree = 2,
    /// <summary>
    /// The numeric values may be persisted or exchanged between plugins, so existing members must
    /// keep their numbers.
    /// </summary>
    Canceled = 3,
    /// <summary> Refused to sign </summary>
    SignRejected = 4
}   // enum AgreementResult

/// <summary> Set of flags describing the document project </summary>
[Flags]
[Serializable]
public enum DocumentProjectState
{
    /// <summary> Created directly as a document </summary>
    CreatedDirectly = 0x1,
    /// <summary> Created as a project of the document </summary>
    CreatedAsProject = 0x2,
    /// <summary> Allow authors to edit the project, but only before the signature </summary>
    AllowEditByAuthor = 0x4,
    /// <summary> The project is locked, you can only edit and sign the execution director </summary>
    Blocked = 0x8,
    /// <summary> The project has been signed </summary>
    Signed = 0x10,
    /// <summary> The project is registered </summary>
    Registered = 0x20,
    /// <summary> Automatic registration applied </summary>
    AutoRegistrationUsed = 0x40
}   // enum DocumentProjectState
#endregion
