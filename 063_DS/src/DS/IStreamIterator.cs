namespace DS {
    using System;
    using Ch.Rennolix.Iiop.Idl;
    
    
    /// <summary>
    /// Byte stream over remote content; ReadData and WriteData move chunks, one remote call each.
    /// </summary>
    [Ch.Rennolix.Iiop.Idl.InterfaceTypeAttribute(Ch.Rennolix.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    [Ch.Rennolix.Iiop.Idl.RepositoryIDAttribute("IDL:DS/IStreamIterator:1.0")]
    public interface IStreamIterator : FD.XInterface, Ch.Rennolix.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// Size is the requested byte count; the returned sequence may be shorter, and AccessDenied
        /// is possible.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("ReadData")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [return: Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)]
        byte[] ReadData(int Size);
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("WriteData")]
        void WriteData([Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)] byte[] Bulk);

        /// <summary>
        /// Declares AccessDenied, so write permission can surface here instead of at WriteData.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("WriteDataComplete")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        void WriteDataComplete();
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("Flush")]
        void Flush();
        
        /// <summary>
        /// Long-typed offsets and sizes allow content beyond 2 GB.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("Position")]
        long Position {
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_get_Position")]
            get;
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_set_Position")]
            set;
        }
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("Progress")]
        float Progress {
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_get_Progress")]
            get;
        }
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("Size")]
        long Size {
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_get_Size")]
            get;
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_set_Size")]
            set;
        }
    }
}
