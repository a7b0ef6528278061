using System;
using System.Reflection;
using System.Runtime.Versioning;

namespace JalmeZo.Web.PluginManager.PrecompiledViews
{
    /// <summary>
    /// Defines the contract for registering a type that may be associated with a virtual path.
    /// </summary>
    /// <remarks>
    /// This is an internal piece of infrastructure. The primary audience is ASP.NET framework developers.
    /// </remarks>
    public interface IApplicationPartRegistry
    {
        /// <summary>
        /// Returns an associated type for the provided <paramref name="virtualPath"/>.
        /// </summary>
        /// <param name="virtualPath">The virtual path.</param>
        /// <returns>A compile type if any exist for <paramref name="virtualPath"/>, otherwise <b>null</b>.</returns>
        Type GetCompiledType(string virtualPath);

        /// <summary>
        /// Registers all types present in the <paramref name="applicationPart"/> as <see cref="WebPageRenderingBase"/>.
        /// </summary>
        /// <param name="applicationPart">The <see cref="Assembly"/> containing code with virtual paths.</param>
        /// <remarks><paramref name="applicationPart"/> is expected to have types metadata with attributes.
        /// This API will throw if it cannot read metadata from <paramref name="applicationPart"/>.</remarks>
        /// <exception cref="InvalidOperationException">Thrown when no compile spec file is found in the application part.</exception>
        void Register(Assembly applicationPart);

        /// <summary>
        /// Registers all types in <paramref name="applicationPart"/> with virtual paths under the given <paramref name="rootVirtualPath"/> as <see cref="WebPageRenderingBase"/>.
        /// </summary>
        /// <param name="applicationPart">The <see cref="Assembly"/> containing code with virtual paths.</param>
        /// <param name="rootVirtualPath">The root virtual path which all virtual paths contained in <paramref name="applicationPart"/> are nested under.</param>
        /// <remarks><paramref name="applicationPart"/> is expected to have types metadata with attributes.
        /// This API will throw if it cannot read metadata from <paramref name="applicationPart"/>.</remarks>
        /// <exception cref="InvalidOperationException">Thrown when no compile spec file is found in the application part.</exception>
        void Register(Assembly applicationPart, string rootVirtualPath);

        /// <summary>
        /// Registers a type as <see cref="WebPageRenderingBase"/>.
        /// </summary>
        /// <param name="type">The type to be registered.</param>
        /// <remarks>This API will throw if <paramref name="type"/> is not annotated with <see cref="WebPageVirtualPathAttribute"/>
        /// or if <paramref name="type"/> does not derive from <see cref="WebPageRenderingBase"/>.</remarks>
        void RegisterWebPage(Type type);

        /// <summary>
        /// Registers a type as <see cref="WebPageRenderingBase"/> and nests it under the provided <paramref name="rootVirtualPath"/>.
        /// </summary>
        /// <param name="type">The type to be registered.</param>
        /// <param name="rootVirtualPath">The root virtual path which <paramref name="type"/> is nested under.</param>
        /// <returns><b>true</b> if the registration succeeded. <b>false</b> if another type for the same virtual path
        /// is already registered.</returns>
        /// <remarks>This API will throw if <paramref name="type"/> is not annotated with <see cref="WebPageVirtualPathAttribute"/>
        /// or if <paramref name="type"/> does not derive from <see cref="WebPageRenderingBase"/>.</remarks>
        void RegisterWebPage(Type type, string rootVirtualPath);
    }
}
