/*
 * An attribute that tags a class with a name, an extension and an app id, each required to be
 * non-null and exposed read-only. It may appear only once per class and subclasses do not inherit
 * it.
 */
using System;

namespace Dravodor.JalmeZo.Preview.PreviewHandlers
{
    /// <summary>
    /// Маркировка класса для предварительного просмотра.
    /// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class PreviewHandlerAttributeBase : Attribute
    {
        private string _Name;
        private string _Extension;
        private string _AppId;

        /// <summary>
        /// Empty strings pass these checks; only null is rejected.
        /// </summary>
        public PreviewHandlerAttributeBase(string name, string extension, string appId)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            if (extension == null)
                throw new ArgumentNullException("extension");
            if (appId == null)
                throw new ArgumentNullException("appId");

            _Name = name;
            _Extension = extension;
            _AppId = appId;
        }

        public string Name{ get { return _Name; } }
        public string Extension { get { return _Extension; } }
        public string AppId { get { return _AppId; } }
    }
}
