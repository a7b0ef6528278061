using System;

namespace Dravodor.TemplateLibrary.Attributes
{
    /// <summary>
    /// Marks a form class for the UI framework: how it is created and initialized, and the
    /// template it belongs to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class FrameworkControlAttribute : Attribute
    {
        public enum CreationInitializationType
        {
            ByPreloadForm
        }

        public FrameworkControlAttribute(CreationInitializationType creationInitialization, string templateName)
        {
            CreationInitialization = creationInitialization;
            TemplateName = templateName;
        }

        public CreationInitializationType CreationInitialization { get; private set; }

        public string TemplateName { get; private set; }
    }
}
