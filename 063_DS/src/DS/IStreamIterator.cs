/*
 * Moves the bytes of a property or a serialized object in chunks over CORBA: ReadData returns an
 * octet sequence for a requested Size, WriteData sends one chunk, and WriteDataComplete ends a
 * write. Position and Size are read-write long attributes for seeking and resizing, while Progress
 * is read-only and reports a float.
 */
namespace DS {
    using System;
    using Ch.Elca.Iiop.Idl;
    
    
    [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:DS/IStreamIterator:1.0")]
    public interface IStreamIterator : FD.XInterface, Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// Only ReadData and WriteDataComplete declare AccessDenied; WriteData and Flush declare no
        /// user exceptions.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ReadData")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [return: Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)]
        byte[] ReadData(int Size);
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("WriteData")]
        void WriteData([Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)] byte[] Bulk);

        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("WriteDataComplete")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        void WriteDataComplete();
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Flush")]
        void Flush();
        
        /// <summary>
        /// Position and Size are 64-bit longs while ReadData takes an int, so a single read asks
        /// for at most int.MaxValue bytes and larger streams need several calls.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Position")]
        long Position {
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Position")]
            get;
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_Position")]
            set;
        }
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Progress")]
        float Progress {
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Progress")]
            get;
        }
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Size")]
        long Size {
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Size")]
            get;
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_Size")]
            set;
        }
    }
}
