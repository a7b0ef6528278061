namespace Nini.Ini {
    using System;

	/// <summary>
	/// Specifies the IniReadState of the ReadState property.
	/// </summary>
    public enum IniReadState {
        /// <summary>
        /// The INI file is closed. This is the
        /// initial state.
        /// </summary>
        Closed,
        /// <summary>
        /// End of the INI file has been
        /// reached successfully.
        /// </summary>
        EndOfFile,
        /// <summary>
        /// An Error occurred that prevents
        /// any further processing.
        /// </summary>
        Error,
        /// <summary>
        /// The Read method has not been calls
        /// yet.
        /// </summary>
        Initial,
        /// <summary>
        /// The first Read method has been called.
        /// </summary>
        Interactive,
    }

    /// <summary>
    /// Specifies the type of Exception when a
    /// IniException is thrown.
    /// </summary>
    public enum IniType {
        /// <summary>
        /// IniException occurred with sections.
        /// </summary>
        Section,
        /// <summary>
        /// IniException occurred with keys.
        /// </summary>
        Key,
        /// <summary>
        /// Used to suppress an Empty value warning.
        /// </summary>
        Empty
    }

    /// <summary>
    /// Specifies the INI file type.
    /// </summary>
    public enum IniFileType {
        /// <summary>
        /// A standard INI file.
        /// </summary>
        Standard,
        /// <summary>
        /// A Python INI file is one which a
        /// colon can make up a portion of
        /// the key name.
        /// </summary>
        PythonStyle,
        /// <summary>
        /// Same as PythonStyle, but semi-colons
        /// can be used as comments.
        /// </summary>
        SambaStyle,
		/// <summary>
		/// A MySql INI file.
		/// </summary>
		MysqlStyle,
		/// <summary>
		/// E.g. php.ini
		/// </summary>
		WindowsStyle,
    }

    /// <summary>
    /// Specifies the IniWriteState of the WriteState property.
    /// </summary>
	public enum IniWriteState {
        /// <summary>
        /// INI writing has not been initialized.
        /// Initial state.
        /// </summary>
		Start,
        /// <summary>
        /// Ready for Key.
        /// </summary>
		BeforeFirstSection,
        /// <summary>
        /// Ready for Section and Key.
        /// </summary>
		Section,
        /// <summary>
        /// Writing is closed. Nothing can be done.
        /// </summary>
		Closed
	}
}
