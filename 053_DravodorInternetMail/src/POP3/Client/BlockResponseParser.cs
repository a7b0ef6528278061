/*
 * Parses a POP3 multi-line response that arrives as raw byte blocks, keeping the body as bytes
 * instead of decoding it into text lines. On the first Parse after Reset, everything up to and
 * including the first CR LF becomes FirstLine, and the rest of that block is the payload. Each
 * later Parse copies its whole block into Data. When a block ends in a run of CR, LF and dot
 * bytes, and the dot follows a CR or LF, the state moves to the terminal state and the bytes from
 * that dot onward are cut from Data. Data holds only the payload of the latest Parse that had one,
 * so it must be read after each call.
 */
namespace Dravodor.InternetMail.POP3.Client
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using Dravodor.InternetMail.Protocols;
    using Dravodor.TemplateLibrary.Collections;
    public sealed class BlockResponseParser : IBlockResponseParser, IResponseParser
    {
        private string _LogFileName;

        /// <summary>
        /// CR, LF and dot form the POP3 end-of-response marker CR LF . CR LF that the tail scan
        /// looks for.
        /// </summary>
        const Char _R = '\x0D';
        const Char _N = '\x0A';
        const Char _DOT = '.';

        /// <summary>
        /// Only Default and PlusOKSymbolCrLfDotCrLf are ever assigned here, so IsValid stays true
        /// for this parser.
        /// </summary>
        private enum State
        {
            Default = 0,
            Invalid = 1,
            NewLine = 2,
            PlusOKSymbolCrLfDotCrLf = 3
        }

        /// <summary>
        /// Raw-traffic logging is enabled only when a log name is passed and a do_mail_log.txt
        /// marker file already exists in the temporary Dravodor-On-Line folder. Otherwise
        /// _LogFileName stays null and _Log writes nothing.
        /// </summary>
        public BlockResponseParser(String logFileName) : base()
        {
            if (!String.IsNullOrEmpty(logFileName) )
            {
                DirectoryInfo di = System.IO.Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Dravodor-On-Line"));
                if (File.Exists(Path.Combine(di.FullName, "do_mail_log.txt")))
                {
                    string guid = Guid.NewGuid().ToString().Replace("-", String.Empty);
                    String timeNow = String.Format("{0:yyyy.MM.dd_HH_mm_ss}", DateTime.Now);
                    String fileName = timeNow + "_" + logFileName + "_" + guid + ".log";
                    _LogFileName = Path.Combine(di.FullName, fileName);
                }
            }
        }

        /// <summary>
        /// The text is formatted only when arguments are passed, so a raw dump such as the Base64
        /// block is appended as it is and not read as a format string. Any I/O or format error is
        /// swallowed, so logging cannot interrupt parsing.
        /// </summary>
        private void _Log(String msg, params Object[] args)
        {
            try
            {
                if (_LogFileName == null) return;

                String text;
                if (args != null && args.Length > 0)
                    text = String.Format(msg, args);
                else
                    text = msg;

                File.AppendAllText(_LogFileName, text + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }

        private State _State;

        /// <summary>
        /// Call before each new response: clearing the flag makes the next Parse capture FirstLine
        /// again, and the state returns to Default.
        /// </summary>
        public void Reset()
        {
            _FirstLineSkipped = false;
            this._State = State.Default;
            ResetData();
        }

        public void ResetData()
        {
            this._Data = null;
        }

        public void Parse(IResponseParserBlock block)
        {
            Byte[] byteBlock = block.ReceiveBuffer.DangerousGetArray();
            int iSize = block.ReceiveSize;
            int iOffset = block.ReceiveOffset;

            // The block is logged as Base64 so that binary message bytes can be written to a text
            // log.
            String temp = Convert.ToBase64String(byteBlock, iOffset, iSize);
            _Log(temp);
            _Log("count:{0}", iSize);
            _Log("offset:{0}", iOffset);

            int iFirstLineSize = 0;
            // Only the first block of a response carries the status line. The loop counts bytes up
            // to and including the LF of the first CR LF: '+OK\r\nABC' gives iFirstLineSize 5.
            // With no CR LF, the whole block becomes FirstLine and no payload is left.
            if (_FirstLineSkipped == false)
            {
                _FirstLineSkipped = true;
                for (int i = 0; i < iSize; i++)
                {
                    int idx = iOffset + i;
                    iFirstLineSize++;
                    if (idx >= 1 && byteBlock[idx - 1] == _R && byteBlock[idx] == _N)
                        break;
                }
                this.FirstLine = Encoding.Default.GetString(byteBlock, iOffset, iFirstLineSize);
            }

            Boolean dotFound;
            // dotFound comes back true only when the trailing run of CR/LF/dot bytes holds a dot
            // preceded by CR or LF.
            Byte[] caretByteBlock = _GetLastCaretSymbols(block.ReceiveBuffer, byteBlock, out dotFound);

            if (caretByteBlock != null)
            {
                if (dotFound)
                    this._State = State.PlusOKSymbolCrLfDotCrLf;
            }

            int dataSize;

            if (this._State == State.PlusOKSymbolCrLfDotCrLf)
            {
                if (caretByteBlock == null)
                    throw new ApplicationException("_State == State.PlusOKSymbolCrLfDotCrLf but caretByteBlock == null");

                // Cuts from the last dot in the tail to the end. For the tail CR LF . CR LF, the
                // dot is at index 2 of 5 bytes, so removeSize is 3 and the CR LF before the dot
                // stays in Data.
                int removeSize = 0;
                for (int i = caretByteBlock.Length - 1; i >= 0; i--)
                {
                    if (caretByteBlock[i] == _DOT)
                    {
                        removeSize = caretByteBlock.Length - i;
                        break;
                    }
                }

                dataSize = block.ReceiveSize - iFirstLineSize - removeSize;
            }
            else
            {
                // Without the terminator the response continues in later blocks, so the whole
                // payload after any first line is kept.
                this._State = State.Default;
                dataSize = block.ReceiveSize - iFirstLineSize;
            }

            // A block that held only the first line leaves Data at its previous value.
            if (dataSize != 0)
            {
                this._Data = new Byte[dataSize];
                System.Array.Copy(byteBlock, iOffset + iFirstLineSize, this._Data, 0, dataSize);
            }

            // Advances the offset past the whole block, so the block counts as consumed whatever
            // part of it went into Data.
            block.ReceiveOffset += block.ReceiveSize;
        }

        /// <summary>
        /// Walks backward from index recieveBuffer.Count - 1 while bytes are CR, LF or dot,
        /// inserting each at the front so the result keeps buffer order. dotSymbolIndex keeps the
        /// first dot met, which is the last dot in the buffer. 'a.\r\n' yields [., CR, LF], but
        /// dotFound is cleared because 'a' precedes the dot. The method returns null when the
        /// buffer is empty or its last byte is none of the three.
        /// </summary>
        private Byte[] _GetLastCaretSymbols(ListEx<Byte> recieveBuffer, Byte[] buffer, out Boolean dotFound)
        {
            List<Byte> cartBytes = null;
            dotFound = false;

            if (recieveBuffer.Count == 0)
                return null;

            var dotSymbolIndex = -1;

            int lastIndex = recieveBuffer.Count - 1;
            do
            {
                Byte symbol = buffer[lastIndex];

                Boolean isDot = symbol == _DOT;

                if (symbol != _R && symbol != _N && !isDot) break;

                if (isDot)
                {
                    dotFound = true;
                    if (dotSymbolIndex == -1)
                        dotSymbolIndex = lastIndex;
                }

                if (cartBytes == null)
                    cartBytes = new List<Byte>();

                cartBytes.Insert(0, symbol);

                lastIndex--;
            } while (lastIndex >= 0);

            if (cartBytes != null)
            {
                if (dotSymbolIndex != -1 && dotSymbolIndex > 0)
                {
                    Byte symbol = buffer[dotSymbolIndex - 1];
                    if (symbol != _R && symbol != _N)
                        dotFound = false;
                }

                return cartBytes.ToArray();
            }

            return null;
        }

        public Boolean IsValid
        {
            get { return !(this._State == State.Invalid); }
        }

        /// <summary>
        /// IsComplete and IsSuccessful are the same test: a block response finishes only on the
        /// terminator and has no separate error outcome.
        /// </summary>
        public Boolean IsComplete
        {
            get { return this._State == State.PlusOKSymbolCrLfDotCrLf; }
        }

        public Boolean IsSuccessful
        {
            get { return this._State == State.PlusOKSymbolCrLfDotCrLf; }
        }

        public String FirstLine
        {
            get;
            set;
        }

        private bool _FirstLineSkipped = false;

        public Byte[] Data => _Data;

        private Byte[] _Data;
    }
}
