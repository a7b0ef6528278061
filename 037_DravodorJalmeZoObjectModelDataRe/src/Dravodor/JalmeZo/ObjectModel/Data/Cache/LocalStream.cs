using System;
using System.IO;

using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.Data.Cache
{
    /// <summary>
    /// Wraps a cached stream. Any move or change beyond the current end, and every Write, goes
    /// through _ValidateWrite, which sets Dirty. Close only marks the wrapper closed, and Closed =
    /// false reopens it at position 0.
    /// </summary>
    class LocalStream : Stream
    {
        #region Contructor 
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="downLevelStream">Поток, вызывающийся при чтении, обрыве потока или вызове функций записи</param>
        public LocalStream(Stream downLevelStream)
        {
            _Stream = downLevelStream;
            _AllowWrite = true;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Поток
        /// </summary>
        Stream _Stream;

        /// <summary>
        /// Состояние
        /// </summary>
        bool _Dirty;
        /// <summary>
        /// Признак возможности записи
        /// </summary>
        bool _AllowWrite;
        /// <summary>
        /// Признак закрытости потока
        /// </summary>
        bool _Closed;
        #endregion

        #region Processing Methods 
        /// <summary>
        /// Возможность чтения из потока
        /// </summary>
        public override bool CanRead
        {
            get
            {
                _ValidateClosed();
                return true;
            }
        }
        /// <summary>
        /// Возможность перемещения по потоку
        /// </summary>
        public override bool CanSeek
        {
            get
            {
                _ValidateClosed();
                return true;
            }
        }
        /// <summary>
        /// Возможность записи в поток
        /// </summary>
        public override bool CanWrite
        {
            get
            {
                _ValidateClosed();
                return _AllowWrite;
            }
        }
        /// <summary>
        /// Принудительный сброс содержимого буфера в поток
        /// </summary>
        public override void Flush()
        {
            _ValidateClosed();
            _Stream.Flush();
        }
        /// <summary>
        /// Длина потока
        /// </summary>
        public override long Length
        {
            get
            {
                _ValidateClosed();
                return _Stream.Length;
            }
        }
        /// <summary>
        /// Текущая позиция в потоке
        /// </summary>
        public override long Position
        {
            get
            {
                _ValidateClosed();
                return _Stream.Position;
            }
            set
            {
                _ValidateClosed();
                // Setting the position at or past Length counts as a write. It throws when writing
                // is not allowed and otherwise marks the stream dirty.
                if (value >= Length)
                {
                    _ValidateWrite();
                }
                _Stream.Position = value;
            }
        }
        /// <summary>
        /// Чтение данных из потока и установка текущей позиции в конец прочитанной информации
        /// </summary>
        /// <param name="buffer">Массив байтов в который будет записана прочитанная информация</param>
        /// <param name="offset">Смещение позиции в массиве байтов <paramref name="buffer"/> в которую будет произведена запись</param>
        /// <param name="count">Максимальное число байтов для чтения</param>
        public override int Read(byte[] buffer, int offset, int count)
        {
            _ValidateClosed();
            return _Stream.Read(buffer, offset, count);
        }
        /// <summary>
        /// Установка текущей позиции в потоке
        /// </summary>
        /// <param name="offset">Смещение позиции от места определяемого <see cref="SeekOrigin"/></param>
        /// <param name="origin">Место определяющее смещение. <see cref="SeekOrigin"/></param>
        public override long Seek(long offset, SeekOrigin origin)
        {
            _ValidateClosed();

            switch (origin)
            {
                case SeekOrigin.Begin:
                    // Example: with Length 10, Seek(10, Begin) or Seek(-2, Current) from position
                    // 12 both reach the end and count as writes; Seek(0, End) does not.
                    if (offset >= Length)
                    {
                        _ValidateWrite();
                    }
                    break;
                case SeekOrigin.Current:
                    if (offset + Position >= Length)
                    {
                        _ValidateWrite();
                    }
                    break;
                case SeekOrigin.End:
                    if (offset > 0)
                    {
                        _ValidateWrite();
                    }
                    break;
            }
            return _Stream.Seek(offset, origin);
        }
        /// <summary>
        /// Установка длины потока
        /// </summary>
        /// <param name="value">Длина, которая будет установлена для потока</param>
        public override void SetLength(long value)
        {
            _ValidateClosed();
            // Only a real change of length counts as a write, so SetLength(Length) is allowed even
            // when writing is disabled.
            if (value != Length)
            {
                _ValidateWrite();
            }
            _Stream.SetLength(value);
        }
        /// <summary>
        /// Запись в поток с перемещением позиции в конец записанной информации
        /// </summary>
        /// <param name="buffer">Массив байтов для записи в поток</param>
        /// <param name="offset">Смещение позиции в массиве байтов <paramref name="buffer"/> с которой будет производиться запись</param>
        /// <param name="count">Максимальное число байтов для записи</param>
        public override void Write(byte[] buffer, int offset, int count)
        {
            _ValidateClosed();
            _ValidateWrite();
            _Stream.Write(buffer, offset, count);
        }
        /// <summary>
        /// Вызывается при принудительном закрытии потока
        /// </summary>
        public void Dispose()
        {
            if (!_Closed)
            {
                Close();
            }
        }
        /// <summary>
        /// Закрытие потока и освобождение ресурсов
        /// </summary>
        public override void Close()
        {
            Dispose(true);
        }
        /// <summary>
        /// Изменение состояния
        /// </summary>
        public bool Dirty
        {
            get
            {
                return _Dirty;
            }
            set
            {
                _Dirty = value;
            }
        }
        /// <summary>
        /// Закрытость потока
        /// </summary>
        public bool Closed
        {
            get
            {
                return _Closed;
            }
            set
            {
                // Reopening rewinds the inner stream to 0. Setting Closed does not touch Dirty.
                if (!value)
                {
                    _Stream.Position = 0;
                }
                _Closed = value;
            }
        }
        /// <summary>
        /// освобождает неуправляемые ресурсы, которые использует <see cref="LocalStream"/>,
        /// и при необходимости освобождает управляемые ресурсы.
        /// </summary>
        /// <param name="disposing">
        /// Значение true для освобождения управляемых и неуправляемых ресурсов;
        /// значение false для освобождения только неуправляемых ресурсов.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Flushes the inner stream only on the first close. The inner stream itself stays
            // open; CloseDownlevelStream releases it.
            if (!_Closed)
            {
                if (CanWrite)
                {
                    Flush();
                }
                _Closed = true;
            }
        }
        /// <summary>
        /// Закрывает нижележащий поток на котором построен класс.
        /// </summary>
        /// <remarks>
        /// Используется для освобождения нижележащего потока с
        /// источником данных, на котором основан собственный класс.
        /// </remarks>
        public void CloseDownlevelStream()
        {
            _Closed = true;
            // After this the wrapper cannot be reopened, because setting Closed to false would
            // dereference the cleared stream.
            Disposable.TryDisposeAndClear(ref _Stream);
        }
        #endregion

        #region Service Methods 
        /// <summary>
        /// Обработчик записи
        /// </summary>
        private void _ValidateWrite()
        {
            // Every permitted write path marks the stream dirty before the inner stream is
            // touched, even if the write then fails.
            if (!_AllowWrite)
            {
                throw new InvalidOperationException();
            }
            else
            {
                _Dirty = true;
            }
        }
        /// <summary>
        /// Обработчик закрытости
        /// </summary>
        private void _ValidateClosed()
        {
            if (_Closed == true)
            {
                throw new ObjectDisposedException(typeof(Stream).Name);
            }
        }
        #endregion
    }

}
