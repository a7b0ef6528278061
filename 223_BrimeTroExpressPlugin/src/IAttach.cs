/*
 * Read-only view of an attachment's identity, file name, timestamp and size.
 */
using System;
using DS;

namespace BrimeTro.Express.Plugin
  {
  interface IAttach
    {
    OID ID { get; }
    string FileName { get; }
    DateTime CreationTime { get; }
    long Size { get; }
    }
  }
