/*
 * Builds a fingerprint of the database schema from SQL scripts embedded as resources, and loads
 * those scripts by name. Hash joins five script resources in a fixed order, hashes them with MD5
 * and caches the uppercase hex string in the instance. LoadResource depends on two static fields
 * shared by every subclass, which must be set before any call. OperationsBase maps each schema
 * step to an Execute call with a file name, and SplitScript cuts script text into blocks at a
 * separator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema
{
    /// <summary>
    /// Интерфейс для формирования и интерпретации схем БД JalmeZo - для <see cref="SchemaManagement"/> и <see cref="RdbProvider"/>.
    /// </summary>
    public abstract class ManagementBase
    {
        #region Properties
        
        /// <summary>
        /// Хэш схемы БД, основан на хэше MD5 содержимого всех scripts-файлов.
        /// </summary>
        public string Hash
        {
            get
            {
                // The hash is computed on first access and reused afterwards, so later changes to
                // the resource assembly or prefix do not change it for this instance.
                if (_Hash == null)
                {

                    StringBuilder sb = new StringBuilder();

                    // The concatenation order is part of the hash: swapping two appends gives a
                    // different value for the same scripts. This order puts Types before
                    // Constraints, unlike OperationsBase.All.
                    sb.Append(LoadResource("Create.Tables.sql"));
                    sb.Append(LoadResource("Create.Indexes.sql"));
                    sb.Append(LoadResource("Create.Types.sql"));
                    sb.Append(LoadResource("Create.Constraints.sql"));
                    sb.Append(LoadResource("Create.Procedures.sql"));

                    MD5CryptoServiceProvider csp = new MD5CryptoServiceProvider();
                    // The bytes come from Encoding.Default, so two hashes are only comparable when
                    // they were produced under the same default encoding.
                    byte[] hash = csp.ComputeHash(Encoding.Default.GetBytes(sb.ToString()));

                    StringBuilder strBuilder = new StringBuilder();

                    // Each of the 16 MD5 bytes becomes two hex digits, for 32 characters, and the
                    // result is then uppercased. For example, byte 0x0A becomes "0a" and then
                    // "0A".
                    for (int i = 0; i < hash.Length; ++i)
                        strBuilder.AppendFormat("{0:x2}", hash[i]);
                        
                    _Hash = strBuilder.ToString().ToUpper(); 
                }

                return _Hash;
            }
        }
        /// <summary>
        /// Хэш текущей схемы БД (сравнение через эское это более менее надёжный механизм для определения отличий БД и используемой версии).
        /// </summary>
        public abstract string CurrentSchemaHash { get; }

        /// <summary>
        /// Тип БД.
        /// </summary>
        public abstract DatabaseTypeEnum DatabaseType { get; }

        #endregion // Properties

        #region Fields

        /// <summary>
        /// These are static and shared by all subclasses. LoadResource throws
        /// InvalidOperationException until both are set.
        /// </summary>
        protected static Assembly _ResourceAssembly;
        protected static string _ScriptFileNamePrefix;

        private string _Hash;

        #endregion // Fields

        #region Methods

        /// <summary>
        /// Читает из ресурсов файла SQL-скриптов БД JalmeZo необходимый, используются свойства класса <see cref="ManagementBase._ResourceAssembly"/> 
        /// и <see cref="ManagementBase._ScriptFileNamePrefix"/>.
        /// </summary>
        /// <param name="file">Имя запрашиваемого ресурса типа "Create.Table.sql".</param>
        /// <returns>Содержимое загружаемого файла.</returns>
        public static string LoadResource(string file)
        {
            if(_ResourceAssembly == null)
                throw new InvalidOperationException(Resource.NotIndicatedAssembly);

            if (_ScriptFileNamePrefix == null)
                throw new InvalidOperationException(Resource.NotIndicatedPrefix);

            // For example, prefix "Mssql" and file "Create.Tables.sql" give
            // "Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Mssql.Schema.Scripts.Create.Tables.sql".
            // The name is case-sensitive and must match the embedded resource exactly.
            string JalmeZoSchemaResourceFilePath =
                String.Format("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.{0}.Schema.Scripts.{1}", _ScriptFileNamePrefix, file);

            // GetManifestResourceStream returns null when no resource has this exact name, and the
            // next check turns that into an exception.
            Stream stream = _ResourceAssembly.GetManifestResourceStream(JalmeZoSchemaResourceFilePath);

            if (stream == null)
                throw new ApplicationException(string.Format(Resource.ResourceIsNotAllowed, JalmeZoSchemaResourceFilePath));

            // Disposing the reader also closes the resource stream.
            using (TextReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        #endregion // Methods

        #region Inner Imlementations

        /// <summary>
        /// Операции, необходимые как для применения скриптов, так и для удаления БД.
        /// </summary>
        public abstract class OperationsBase
        {
            public abstract void Execute(string fileName);

            public void Tables()
            {
                Execute("Tables.sql");
            }
            public void Indexes()
            {
                Execute("Indexes.sql");
            }
            public void Constraints()
            {
                Execute("Constraints.sql");
            }
            public void Types()
            {
                Execute("Types.sql");
            }
            public void Procedures()
            {
                Execute("Procedures.sql");
            }
            /// <summary>
            /// Runs the steps in the order Tables, Indexes, Constraints, Types, Procedures, and
            /// each step finishes before the next one starts.
            /// </summary>
            public void All()
            {
                Tables();
                Indexes();
                Constraints();
                Types();
                Procedures();
            }

            /// <summary>
            /// Empty pieces are dropped first. A cut is kept only when the piece after the
            /// separator starts with whitespace or "--" and the piece before it ends with one of
            /// these. Otherwise the separator is restored by joining the two pieces. With separator
            /// "GO", "A\nGO\nB" stays as two blocks, while "x CATEGORY y" splits into "x CATE" and
            /// "RY y" and is joined back into one block.
            /// </summary>
            public static List<string> SplitScript(string script, string separator)
            {
                List<string> blockCollection = new List<string>(script.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries));

                for (int i = 0; i < blockCollection.Count; i++)
                {
                    // The first piece has no earlier piece to join with.
                    if (i != 0)
                    {
                        bool isCurrentContinue =
                            blockCollection[i].StartsWith(" ") ||
                            blockCollection[i].StartsWith("\t") ||
                            blockCollection[i].StartsWith("\r") ||
                            blockCollection[i].StartsWith("\n") ||
                            blockCollection[i].StartsWith("--");

                        bool isPrevContinue = true;

                        if (isCurrentContinue)
                            isPrevContinue =
                                blockCollection[i - 1].EndsWith(" ") ||
                                blockCollection[i - 1].EndsWith("\t") ||
                                blockCollection[i - 1].EndsWith("\r") ||
                                blockCollection[i - 1].EndsWith("\n") ||
                                blockCollection[i - 1].EndsWith("--");

                        if (!isCurrentContinue || !isPrevContinue)
                        {
                            blockCollection[i - 1] = blockCollection[i - 1] + separator + blockCollection[i];
                            // Stepping i back makes the loop check the next piece against the
                            // newly joined block.
                            blockCollection.RemoveAt(i--);
                        }
                    }
                }

                return blockCollection;
            }
        }

        #endregion // Inner Imlementations
    }
}
