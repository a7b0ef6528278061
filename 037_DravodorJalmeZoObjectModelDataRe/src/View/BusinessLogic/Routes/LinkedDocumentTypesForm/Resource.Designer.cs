using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.ComponentModel;
using System.Drawing;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.LinkedDocumentTypesForm
{
	/// <summary>
	///   Класс ресурсов со строгой типизацией для поиска локализованных строк и пр.
	/// </summary>
	// Этот класс создан инструментом StronglyTypedResourceBuilder
	// с помощью таких средств, как ResGen или Visual Studio.
	// Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
	// с параметром /str или перестройте свой проект VS.
	[GeneratedCode( "System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0" )]
	[DebuggerNonUserCode( )]
	internal class Resource
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode" )]
		internal Resource( )  {
		}
		/// <summary>
		///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable( global::System.ComponentModel.EditorBrowsableState.Advanced )]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if  ( ( resourceMan == null ) )  {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager( "Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.LinkedDocumentTypesForm.Resource", typeof( Resource ).Assembly );
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		/// <summary>
		///   Переопределяет свойство CurrentUICulture текущего потока для всех
		///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable( global::System.ComponentModel.EditorBrowsableState.Advanced )]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
		
		/// <summary>
		///   Ищет локализованный ресурс типа System.Drawing.Icon.
		/// </summary>
		internal static System.Drawing.Icon image_DocTypeIco {
			get {
				object obj = ResourceManager.GetObject( "image_DocTypeIco", resourceCulture );
				return ( ( System.Drawing.Icon )( obj ) );
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Типы документов маршрута.
		/// </summary>
		internal static string LinkedDocumentTypesFormName {
			get {
				return ResourceManager.GetString( "LinkedDocumentTypesFormName", resourceCulture );
			}
		}
	}
}
