/*
 * Adapts an IAuthenticationNTLMSite into a Stream that plays a fixed four-step exchange. Each Read
 * and each Write call advances its own counter, and the step reached decides what the call does.
 * Reads alternate between a 5-byte header and a payload: first the challenge from ReadData, then
 * the client response, or an 8-byte failure block when there is none. The last two header bytes
 * carry the payload length, high byte first. Writes follow the same order: they check header
 * sizes, pass the second frame to WriteData and decode an error code from the fourth, so callers
 * must issue frames in exactly this order.
 */
using System;
using System.IO;

namespace Dravodor.InternetMail.Authentication
{
    internal class NtlmNegotiateStream : Stream
    {
        private readonly IAuthenticationNTLMSite _ProtocolSite;
        /// <summary>
        /// Counts Read calls made so far; because of the post-increment in Read, step 0 is the
        /// first call, and every call after the fourth returns 0.
        /// </summary>
        private int _StepRead;
        /// <summary>
        /// Counts Write calls made so far; a fifth Write throws.
        /// </summary>
        private int _StepWrite;
        private byte[] _ClientResponse;
        private byte[] _Challange;
        private int _ErrCode;

        public NtlmNegotiateStream(IAuthenticationNTLMSite protocolSite)
        {
            this._ProtocolSite = protocolSite;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            switch (_StepRead++)
            {
                case 0:
                    if (count != 5) //typ, major version, minor version (2 bytes), token size (2 bytes)
                    {
                        throw new InvalidDataException();
                    }
                    _Challange = this._ProtocolSite.ReadData;
                    buffer[0] = 0x16;//SEC_TOKEN_AVAILABLE = 0x16,  // toxen available
                    buffer[1] = 0x01;//D_NTLM_REQ = 0x01,
                    buffer[2] = 0x00;//Win2K

                    // The length is written big-endian into bytes 3 and 4, so a 300-byte challenge
                    // gives 0x01 then 0x2C; lengths above 65535 lose their high bits.
                    buffer[3] = (byte)(_Challange.Length >> 8);
                    buffer[4] = (byte)(_Challange.Length);

                    return 5;
                case 1:
                    // The caller must ask for at least the length announced in the step 0 header,
                    // otherwise the read is rejected.
                    if (count < _Challange.Length)
                    {
                        throw new InvalidDataException();
                    }
                    Array.Copy(_Challange, 0, buffer, offset, _Challange.Length);
                    return _Challange.Length;
                case 2:
                    if (count != 5)
                    {
                        throw new InvalidDataException();
                    }
                    try
                    {
                        // A failing ReadData is swallowed and leaves _ClientResponse as it was, so
                        // a first failure falls into the failure branch below instead of ending
                        // the exchange.
                        _ClientResponse = this._ProtocolSite.ReadData;
                    }
                    catch (Exception)
                    {
                    }
                    buffer[0] = 0x14;//SEC_CLIENT_AUTHENTICATE_REQUIRED = 0x14, // toxen available
                    buffer[1] = 0x01;//D_NTLM = 0x01,
                    buffer[2] = 0x00;//Win2K
                    if (_ClientResponse == null || _ClientResponse.Length == 0)//SEC_CLIENT_AUTH_FAILED      Client authentication failed.
                    {
                        buffer[0] = 0x15;//SEC_CLIENT_AUTH_FAILED = 0x15,
                        // The 8 announced here matches the size of the failure block that step 3
                        // returns.
                        buffer[3] = 0x00;//phasefailed is 8 bytes length, no mor bytes -> error
                        buffer[4] = 0x08;
                    }
                    else
                    {
                        buffer[3] = (byte)(_ClientResponse.Length >> 8);
                        buffer[4] = (byte)(_ClientResponse.Length);
                    }
                    return 5;
                case 3:
                    if (_ClientResponse != null && _ClientResponse.Length != 0)
                    {
                        if (count < _ClientResponse.Length)
                        {
                            throw new InvalidDataException();
                        }
                        Array.Copy(_ClientResponse, buffer, _ClientResponse.Length);
                        return _ClientResponse.Length;
                    }
                    else
                    {
                        if (count < 8)
                        {
                            throw new InvalidDataException();
                        }
                        for (int i = 0; i < buffer.Length; i++)
                        {
                            buffer[i] = 0;
                        }
                        // Only bytes 6 and 7 of the failure block are non-zero.
                        buffer[6] = 0x06; //6 -  SEC_E_LOGON_DENIED   
                        buffer[7] = 0xfe; //0xfe - Client authentication failed
                        return 8;
                    }
                default:
                    return 0;
            }
        }
        public override void Write(byte[] buffer, int offset, int count)
        {
            switch (_StepWrite++)
            {
                case 0:
                    if (count != 5) //typ, major version, minor version (2 bytes), token size (2 bytes)
                    {
                        throw new InvalidDataException();
                    }
                    // Only the header size is checked; its content is discarded.
                    break;
                case 1:
                    this._ProtocolSite.WriteData(buffer, offset, count);
                    break;
                case 2:
                    if (count != 5) //typ, major version, minor version (2 bytes), token size (2 bytes)
                    {
                        throw new InvalidDataException();
                    }
                    break;
                case 3:
                    // Bytes 4 to 7 are read little-endian; for example, 01 02 00 00 gives 0x0201,
                    // which is 513.
                    _ErrCode = buffer[4] + (buffer[5] << 8) + (buffer[6] << 16) + (buffer[7] << 24);
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Stays 0 until the fourth Write has run.
        /// </summary>
        public int LastError
        {
            get { return _ErrCode; }
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override void Flush()
        {
        }

        public override long Length
        {
            get { throw new NotImplementedException(); }
        }

        public override long Position
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotImplementedException();
        }

        public override void SetLength(long value)
        {
            throw new NotImplementedException();
        }
    }
}
