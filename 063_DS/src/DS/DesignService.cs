/*
 * Maps the IDL enum DS::ACLAccessInfo and its nine access kinds to C# for IIOP.NET marshalling.
 */
namespace DS {

    #region IDL Type: enum ACLAccessInfoEnum (IDL:DS/ACLAccessInfo:1.0)

    [global::Ch.Elca.Iiop.Idl.IdlEnumAttribute()]
    [global::Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:DS/ACLAccessInfo:1.0")]
    [global::System.Serializable()]
    public enum ACLAccessInfo {
        /// <summary>
        /// CDR sends an enum as its zero-based ordinal, so Reading is 0 and DeletingChilds is 8;
        /// this order must stay identical to the IDL.
        /// </summary>
        Reading,
        Writing,
        Deleting,
        CreatingChilds,
        Delegating,
        ReadingAccessRights,
        WritingAccessRights,
        ChangingOwner,
        DeletingChilds,
    }

    #endregion
}
