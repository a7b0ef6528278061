/*
 * Wraps a stream so that reads always pass through to the inner stream. Writing, flushing,
 * changing the length, and moving the position past the end throw AccessDenied unless writeAllowed
 * was true at construction. The flag cannot change after construction. Close closes the inner
 * stream as well.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Runtime.Remoting.Lifetime;

using Dravodor.TemplateLibrary;

using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Remoting;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment {
  /// <summary>
  /// Класс представляет объект-поток.
  /// </summary>
  internal class StreamWriteAccessControl : Stream {
    private Stream _Stream;
    private bool _WriteAllowed;
    /// <summary>
    /// Проверка наличия прав на запись; при их отсутствии выбрасывается исключение AccessDenied.
    /// </summary>
    private void _ValidateWrite() {
      // Every method that can change the stream calls this before delegating, so a denied call
      // leaves the inner stream untouched.
      if (!_WriteAllowed)
        throw new Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied(Resource.StreamWriterAccessDenied);
    }
    /// <summary>
    /// Конструктор контроллера потока, оборачивающего существующий поток.
    /// </summary>
    /// <param name="stream">Ссылка на существующий открытый поток</param>
    /// <param name="writeAllowed">Логическое значение обозначающее разрешен или не разрешен доступ к записи</param>
    public StreamWriteAccessControl(Stream stream, bool writeAllowed) {
      if (stream == null)
        throw new ArgumentNullException("stream");
      _Stream = stream;
      _WriteAllowed = writeAllowed;
    }
    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
    public override Object InitializeLifetimeService() {
      // Passes the base lease object through StreamLifetimeService.Initialize, so the remoting
      // lifetime of this wrapper is set there.
      return StreamLifetimeService.Initialize(base.InitializeLifetimeService());
    }
    public override bool CanRead { get { return _Stream.CanRead; } }
    /// <summary>
    /// CanWrite reports false when writing is denied, even if the inner stream is writable, so
    /// callers can check before writing.
    /// </summary>
    public override bool CanWrite { get { return _WriteAllowed && _Stream.CanWrite; } }
    public override bool CanSeek { get { return _Stream.CanSeek; } }
    public override long Length { get { return _Stream.Length; } }
    public override long Position { get { return _Stream.Position; } set {
      // Positioning strictly beyond the end needs write permission. With Length 100, setting the
      // position to 100 is allowed, while 101 throws when writing is denied.
      if (value > Length) _ValidateWrite();
      _Stream.Position = value; } 
    }
    public override void Flush() {
      // Flush is treated as a write and throws on a read-only wrapper.
      _ValidateWrite();
      _Stream.Flush();
    }
    public override int Read(byte[] buffer, int offset, int count) {
      return _Stream.Read(buffer, offset, count);
    }
    public override long Seek(long offset, SeekOrigin origin) {
      long length = Length;
      // A zero offset skips every check, whatever the origin.
      if (offset != 0) {
        switch (origin) {
          case SeekOrigin.Begin:
            // Unlike the Position setter, this check also fires at exactly the end. With Length
            // 100, Seek(100, Begin) needs write permission, but Seek(99, Begin) does not.
            if (offset >= length) _ValidateWrite();
            break;
          case SeekOrigin.Current:
            // From position 97 with Length 100, Seek(5, Current) targets 102 and needs write
            // permission.
            if (Position + offset >= length) _ValidateWrite();
            break;
          case SeekOrigin.End:
            // The target is length plus offset, so any positive offset from End needs write
            // permission, while Seek(-10, End) goes to 90 and does not.
            if ((length + offset) >= length) _ValidateWrite();
            break;
        }
      }
      return _Stream.Seek(offset, origin);
    }
    public override void SetLength(long value) {
      _ValidateWrite();
      _Stream.SetLength(value);
    }
    public override void Write(byte[] buffer, int offset, int count) {
      _ValidateWrite();
      _Stream.Write(buffer, offset, count);
    }
    public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state) {
      return _Stream.BeginRead(buffer, offset, count, callback, state);
    }
    public override IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state) {
      _ValidateWrite();
      return _Stream.BeginWrite(buffer, offset, count, callback, state);
    }
    public override int EndRead(IAsyncResult asyncResult) {
      return _Stream.EndRead(asyncResult);
    }
    public override void EndWrite(IAsyncResult asyncResult) {
      // EndWrite is checked as well, even though the matching BeginWrite already passed the check.
      _ValidateWrite();
      _Stream.EndWrite(asyncResult);
    }
    public override int ReadByte() {
      return _Stream.ReadByte();
    }
    public override void WriteByte(byte value) {
      _ValidateWrite();
      _Stream.WriteByte(value);
    }
    public override void Close() {
      // Closing the wrapper closes the inner stream, so the wrapper owns it from this point on.
      _Stream.Close();
    }
  }
}
