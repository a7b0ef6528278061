/*
 * Supplies a temporary storage service whose stream is a FileOrMemoryStream on the base path,
 * capped by a memory size (default 1048576), behind a 256 KB buffer; static factories build
 * instances.
 */
using System.IO;

namespace Dravodor.TemplateLibrary.IO {
    public class MemoryOrFileTemporaryStorageService : TemporaryStorageService {
        private readonly int _MaxSizeOnMemory = 1048576;

        public MemoryOrFileTemporaryStorageService()
        {}

        public MemoryOrFileTemporaryStorageService( string path )
            : base( path ) {
        }

        public MemoryOrFileTemporaryStorageService( string path, int maxSizeOnMemory )
            : base( path ) {
            _MaxSizeOnMemory = maxSizeOnMemory;
        }

        public int MaxSizeOnMemory {
            get { return _MaxSizeOnMemory; }
        }

        protected override Stream InitStream() {
            // The stream is built on the first call and cached in _Stream, so later calls return
            // the same buffered stream.
            return _Stream ?? (_Stream = new BufferedStream( new FileOrMemoryStream( _Path, MaxSizeOnMemory, false ), 1024 * 256 ));
        }

        public static TemporaryStorageService CreateStream() {
            return new MemoryOrFileTemporaryStorageService();
        }

        public static TemporaryStorageService CreateStream( long size ) {
            return new MemoryOrFileTemporaryStorageService();
        }

        /// <summary>
        /// After writing, Position is reset to 0 so reads start at the first byte; a null array
        /// gives an empty service.
        /// </summary>
        public static TemporaryStorageService CreateStream( byte[] value ) {
            var result = CreateStream();
            if ( value != null ) {
                result.Write( value, 0, value.Length );
                result.Position = 0;
            }
            return result;
        }
    }
}
