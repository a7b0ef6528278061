/*
 * Stands in for a precompiled view: opening it yields a two-line Razor source that inherits the
 * compiled type and calls its base Execute, so the compiled code runs.
 */
using System;
using System.IO;
using System.Text;
using System.Web.Hosting;

namespace JalmeZo.Web.PluginManager.PrecompiledViews
{
    public class CompiledVirtualFile : VirtualFile
    {
        public CompiledVirtualFile(string virtualPath, Type compiledType)
            : base(virtualPath)
        {
            CompiledType = compiledType;
        }

        public Type CompiledType { get; set; }

        public override Stream Open()
        {
            return new MemoryStream(Encoding.ASCII.GetBytes("@inherits " + CompiledType.AssemblyQualifiedName +
                "\n@{base.Execute();}"));
        }
    }
}
