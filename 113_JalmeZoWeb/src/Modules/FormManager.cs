/*
 * Keeps static registries of form descriptors and, for one object, builds the ordered list of
 * forms to show. AppendPartialViewFormInfo files each descriptor into a registry: by its own
 * UniqueName for settings, menu, partial menu, logo and delegation menu entries, or under each of
 * its category names for ordinary forms. GetFormInfos opens the object and collects the forms
 * registered for its category and parent categories. It drops overridden forms, adds a container
 * tab for each shown container attribute, filters by easy mode, user groups and guest access, and
 * sorts by PositionIndex. The file also holds the localized captions, a named store of disposable
 * session objects and simple form descriptor classes.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.TemplateLibrary;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.DelegationMenu;
using JalmeZo.Web.Modules.DocumentCard;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.Logo;
using JalmeZo.Web.Modules.Menu;
using JalmeZo.Web.Modules.Settings;
using JalmeZo.Web.Modules.ToolBar;
using System;
using System.Collections.Generic;
using String = System.String;
using System.Linq;
using System.Web;

namespace JalmeZo.Web.Modules
{
	#region ClassesAndInterfaces

	public static class FormManager
	{
		/// <summary>
		/// Category name to the set of forms registered for it; the inner dictionary is used as a
		/// set, so its values are always null.
		/// </summary>
		private static readonly Dictionary<String, Dictionary<IFormInfo, Object>> _WebFormInfos = new Dictionary<String, Dictionary<IFormInfo, Object>>();
		private static readonly Dictionary<String, ISettingsFormInfo> _SettingsFormInfos = new Dictionary<String, ISettingsFormInfo>();
		private static readonly Dictionary<String, IMenuInfo> _MenuInfos = new Dictionary<String, IMenuInfo>();
		private static readonly Dictionary<String, IPartialMenuInfo> _PartialMenuInfos = new Dictionary<String, IPartialMenuInfo>();
		private static readonly Dictionary<String, ILogoInfo> _LogoInfos = new Dictionary<String, ILogoInfo>();
		private static readonly Dictionary<String, IDelegationMenuInfo> _DelegationMenuInfos = new Dictionary<String, IDelegationMenuInfo>();
		/// <summary>
		/// Added to an attribute's index to give generated container tabs their PositionIndex, so
		/// index 0 becomes 1000.
		/// </summary>
		private const Int32 _StartPositionWidthIndex = 1000;

		static FormManager()
		{
			RelaodWebFormInfos();
		}

		/// <summary>
		/// Empties only the category registry; the settings, menu, partial menu, logo and
		/// delegation menu registries keep their entries.
		/// </summary>
		public static void RelaodWebFormInfos()
		{
			_WebFormInfos.Clear();
		}

		/// <summary>
		/// The type checks run in a fixed order and the first match wins, so a descriptor
		/// implementing both ISettingsFormInfo and IMenuInfo is stored only as a settings form.
		/// Registering again under the same UniqueName replaces the earlier entry. A descriptor
		/// that is no IFormInfo, or has null CategoryNames, is ignored without error.
		/// </summary>
		public static void AppendPartialViewFormInfo( IBaseFormInfo baseFormInfo )
		{
			#region Settings:
			if ( baseFormInfo is ISettingsFormInfo )
			{
				var customSettingsFormInfo = baseFormInfo as ISettingsFormInfo;
				_SettingsFormInfos[customSettingsFormInfo.UniqueName] = customSettingsFormInfo;
				return;
			}
			#endregion

			#region Menu, PartialMenu, Logo, DelegationMenu:
			if ( baseFormInfo is IMenuInfo )
			{
				var customMenuInfo = baseFormInfo as IMenuInfo;
				_MenuInfos[customMenuInfo.UniqueName] = customMenuInfo;
				return;
			}
			if ( baseFormInfo is IPartialMenuInfo )
			{
				var customPartialMenuInfo = baseFormInfo as IPartialMenuInfo;
				_PartialMenuInfos[customPartialMenuInfo.UniqueName] = customPartialMenuInfo;
				return;
			}
			if ( baseFormInfo is ILogoInfo )
			{
				var customLogoInfo = baseFormInfo as ILogoInfo;
				_LogoInfos[customLogoInfo.UniqueName] = customLogoInfo;
				return;
			}
			if ( baseFormInfo is IDelegationMenuInfo )
			{
				var customDelegationMenuInfo = baseFormInfo as IDelegationMenuInfo;
				_DelegationMenuInfos[customDelegationMenuInfo.UniqueName] = customDelegationMenuInfo;
				return;
			}
			#endregion

			#region pWC, pMC, pSC, Bar, ACL, DBR:
			var formInfo = baseFormInfo as IFormInfo;
			if ( formInfo != null && formInfo.CategoryNames != null )
			{
				foreach ( var categoryName in formInfo.CategoryNames )
				{
					// Null or empty category names are skipped; the remaining names are still
					// registered for this form.
					if ( string.IsNullOrEmpty( categoryName ) )
						continue;
					if ( !_WebFormInfos.TryGetValue( categoryName, out var dictionary ) )
					{
						dictionary = new Dictionary<IFormInfo, Object>();
						_WebFormInfos[categoryName] = dictionary;
					}
					// Keyed by the descriptor object itself, so adding the same instance twice
					// under one category stores it once.
					dictionary[formInfo] = null;
				}
			}
			#endregion
		}

		#region StaticFunctions:
		/// <summary>
		/// Returns the category's own name first, then the names of its parent categories in their
		/// given order.
		/// </summary>
		static String[] _GetCategoryNames( ICategoryDescriptionHolder categoryDescriptionHolder )
		{
			var categoryNames = new List<String>();
			categoryNames.Add( categoryDescriptionHolder.Name );
			var parentCategories = categoryDescriptionHolder.ParentCategories;
			if ( parentCategories != null && parentCategories.Length > 0 )
				categoryNames.AddRange( parentCategories.Select( category => category.Name ) );
			return categoryNames.ToArray();
		}
		/// <summary>
		/// Merges the forms of all given categories, keyed by UniqueName. When two categories hold
		/// forms with the same UniqueName, the one met later wins, so a parent category's form
		/// replaces the object category's form of that name.
		/// </summary>
		static IFormInfo[] _GetWebFormsInfos( String[] categoryNames )
		{
			var completeFormsInfos = new Dictionary<String, IFormInfo>();
			foreach ( var categoryName in categoryNames )
				if ( _WebFormInfos.TryGetValue( categoryName, out var formsInfos ) && formsInfos != null )
					foreach ( var formsInfo in formsInfos ) 
					{
						var formInfo = formsInfo.Key;
						completeFormsInfos[formInfo.UniqueName] = formInfo;
					}
			return completeFormsInfos.GetValueArray();
		}

		/// <summary>
		/// Returns true only when the form lists at least one user group and the session reports
		/// the user in none of them.
		/// </summary>
		static Boolean _ValidateNeedHideForm( IJalmeZoSession jalmeZoSession, IFormInfo formInfo )
		{
			if ( !( formInfo is IFormInfoUserGroup formInfoUserGroup ) )									// В случае, если у Web Form механизма нет данных на тему в каких группах участвует пользователь, то документ отображается всегда
				return false;
			var userGroups = formInfoUserGroup.UserGroups;
			if ( userGroups == null || userGroups.Length == 0 )												// В случае, если документ механизма отобразить можно всем пользователям
				return false;
			var userHasGroup = false;
			foreach ( var userInGroup in jalmeZoSession.IsUserInGroups( userGroups ) )
				if ( userInGroup )
				{
					userHasGroup = true;
					break;
				}
			if ( !userHasGroup )
				return true;
			return false;
		}

		/// <summary>
		/// Returns an empty array for a null session or an OID that converts to an unspecified
		/// value, and a single error form when the object is missing or its category can't be read.
		/// The object holder is disposed when the method returns. Partial containers are not
		/// returned directly; they are kept by ContainerAttributeName and used only when a category
		/// attribute of that name is found, so one whose name matches no attribute never appears.
		/// </summary>
		public static IFormInfo[] GetFormInfos( IJalmeZoSession jalmeZoSession, IUserSettingsManager userSettingsManager, String objectOID )
		{
			var objectOIDConverted = objectOID.ToOID();
			if ( jalmeZoSession == null || objectOIDConverted.IsUnspecified() )
				return new IFormInfo[0];
			using ( var objectHolder = jalmeZoSession.OpenObject( objectOIDConverted ) )
			{
				if ( !_ValidateExistObjectHolder( objectHolder, out var objectNotFoundFormInfo ) )
					return new IFormInfo[] { objectNotFoundFormInfo };
				var partialContaierInfos = new Dictionary<String, IPartialContainerInfo>();
				var userFormInfos = new List<IFormInfo>();
				// Overrides are applied before the split, so a replaced partial container is also
				// removed from the lookup used below.
				var overridedFormInfos = _OverrideForms( GetWebFormInfos( objectHolder ) );
				foreach ( var formInfo in overridedFormInfos )
					if ( formInfo is IPartialContainerInfo )
					{
						var partialContaierInfo = formInfo as IPartialContainerInfo;
						partialContaierInfos[partialContaierInfo.ContainerAttributeName] = partialContaierInfo;
					}
					else
					{
						if ( _HideInEasyMode( jalmeZoSession, userSettingsManager, formInfo ) )
							continue;
						if ( _ValidateNeedHideForm( jalmeZoSession, formInfo ) )
							continue;
						if ( !_CanSeeUserForm( jalmeZoSession, formInfo ) )
							continue;
						userFormInfos.Add( formInfo );
					}

				// Tags hidden by any document card form are excluded from the attribute loops
				// below.
				var ignoredTags = GetIgnoredTags( overridedFormInfos );
				var category = objectHolder.Category;
				var containerAttributes = category.GetMultiContainerAttributes( default( AttributesQueryContext ), null );
				// For this category, and categories inherited from it, the attribute with the tag
				// below is appended to the container attributes so it gets a tab as well.
				var isDocumentWithTasksPanel = category.IsOrInheritedFrom( "JalmeZo.EDMS.Routing documents.Document with tasks panel" );
				if ( isDocumentWithTasksPanel )
				{
					var guidPrjTaskContr = category[PropertyTag.FromString( "0x80641F00" )];
					if ( guidPrjTaskContr != null )
					{
						var tempList = new List<IAttributeDescriptionHolder>();
						tempList.AddRange( containerAttributes );
						tempList.Add( guidPrjTaskContr );
						containerAttributes = null;
						containerAttributes = tempList.ToArray();
					}
				}
				// The returned descriptions are read by the same index as containerAttributes, so
				// both arrays must stay in the same order and length.
				var allAttributesDescriptions = objectHolder.Session.CategoriesManager.GetAttributesDescription2( containerAttributes );
				for ( var i = 0; i < containerAttributes.Length; i++ )
				{
					// Because && binds tighter than ||, the tasks panel attribute is shown even
					// when hidden or listed in ignoredTags; other attributes must be visible, of
					// neither excluded format and not ignored.
					if ( isDocumentWithTasksPanel && containerAttributes[i].Tag.IsEquals( PropertyTag.FromString( "0x80641F00" ) )
						|| ( !allAttributesDescriptions[i].Hidden
							&& containerAttributes[i].Format != AttDataType.ftPreviewer
							&& containerAttributes[i].Format != AttDataType.ftSelectStatus							// Не нужны в Web'е
							&& !ignoredTags.ContainsKey( containerAttributes[i].Tag ) ) )
					{
						var attributeDescriptionHolder = containerAttributes[i];
						var attributeDescription2 = allAttributesDescriptions[i];
						// A registered partial container with the attribute's name takes
						// precedence; otherwise a container is generated with PositionIndex i +
						// 1000, so for i = 2 the tab gets 1002.
						if ( !partialContaierInfos.TryGetValue( attributeDescriptionHolder.Name, out var partialContainerInfo ) )
							partialContainerInfo = GetCustomPartialContainerInfo( attributeDescriptionHolder, attributeDescription2, i );

						if ( _HideInEasyMode( jalmeZoSession, userSettingsManager, partialContainerInfo ) )
							continue;
						if ( _ValidateNeedHideForm( jalmeZoSession, partialContainerInfo ) )
							continue;
						if ( !_CanSeeUserForm( jalmeZoSession, partialContainerInfo ) )
							continue;
						userFormInfos.Add( partialContainerInfo );
					}
				}

				containerAttributes = category.SingleValueAttributes;
				allAttributesDescriptions = objectHolder.Session.CategoriesManager.GetAttributesDescription2( containerAttributes );
				for ( var i = 0; i < containerAttributes.Length; i++ )
				{
					// Single-value attributes only produce a tab when a partial container is
					// registered under their name; no generated container is made for them.
					if ( !ignoredTags.ContainsKey( containerAttributes[i].Tag ) )
						if ( partialContaierInfos.TryGetValue( containerAttributes[i].Name, out var containerAttributeHolder ) )
						{
							if ( _HideInEasyMode( jalmeZoSession, userSettingsManager, containerAttributeHolder ) )
								continue;
							if ( _ValidateNeedHideForm( jalmeZoSession, containerAttributeHolder ) )
								continue;
							if ( !_CanSeeUserForm( jalmeZoSession, containerAttributeHolder ) )
								continue;
							userFormInfos.Add( containerAttributeHolder );
						}
				}

				// Sorting places generated containers after registered forms whose PositionIndex
				// is below 1000.
				return _SortFormsByPositionWidth( userFormInfos.ToArray() );
			}
		}

		/// <summary>
		/// Hides a form only when it implements IEasyModeFormInfo, the user's web client settings
		/// have LiteMode on and the form sets HideInEasyMode.
		/// </summary>
		private static Boolean _HideInEasyMode( IJalmeZoSession jalmeZoSession, IUserSettingsManager userSettingsManager, IFormInfo formInfo )
		{
			if ( !( formInfo is IEasyModeFormInfo easyModeFormInfo ) )
				return false;
			if ( !userSettingsManager.Settings.WebClient.LiteMode )
				return false;
			return easyModeFormInfo.HideInEasyMode;
		}

		/// <summary>
		/// Users outside the guests group see every form; guests see all forms except those
		/// implementing IGuestFormInfo with HideForGuest set.
		/// </summary>
		private static Boolean _CanSeeUserForm( IJalmeZoSession jalmeZoSession, IFormInfo formInfo )
		{
			if ( !jalmeZoSession.AccessControlManager.UserManagment.IsUserInGroup( jalmeZoSession.ActAsUserOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.GuestsGroupOID ) )
				return true;
			if ( !( formInfo is IGuestFormInfo guestFormInfo ) )
				return true;
			return guestFormInfo.HideForGuest == false;
		}

		/// <summary>
		/// Gathers the tags every IDocumentCardFormInfoTagsOverride form asks to hide, using the
		/// PropertyTag comparer so equal tags collapse; null input gives an empty result.
		/// </summary>
		public static Dictionary<TPropertyTag, Object> GetIgnoredTags( IFormInfo[] formInfos )
		{
			var ignoredTags = new Dictionary<TPropertyTag, Object>( PropertyTag.EqualityComparer.Instance );
			if ( formInfos == null )
				return ignoredTags;
			foreach ( var documentCardFormInfo in formInfos.OfType<IDocumentCardFormInfoTagsOverride>() )
				foreach ( var property in documentCardFormInfo.PropertyTagsToHide )
					ignoredTags[property.ToPropertyTag()] = null;
			return ignoredTags;
		}

		/// <summary>
		/// Two passes: first collect every UniqueName listed by any IFormInfoOverride, then drop
		/// every form with one of those names. If form A lists "B", B is removed and A stays; a
		/// form listing its own name removes itself. Null or empty input is returned as it is.
		/// </summary>
		private static IFormInfo[] _OverrideForms( IFormInfo[] formInfos )
		{
			if ( formInfos == null || formInfos.Length == 0 )
				return formInfos;
			var formsToIgnore = new Dictionary<String, Object>();
			foreach ( var formInfo in formInfos )
				if ( formInfo is IFormInfoOverride formInfoOverride && formInfoOverride.OverridenFromsUniqueNames != null )
					foreach ( var formName in formInfoOverride.OverridenFromsUniqueNames )
						formsToIgnore[formName] = null;
			var resultFormInfos = new List<IFormInfo>();
			foreach ( var formInfo in formInfos )
				if ( !formsToIgnore.ContainsKey( formInfo.UniqueName ) )
					resultFormInfos.Add( formInfo );
			return resultFormInfos.ToArray();
		}

		/// <summary>
		/// An object with an empty Id passes. Otherwise Parent and CategoryId are read: an
		/// ApplicationException from reading CategoryId yields AccessDeniedForm, and
		/// ObjectNotExists thrown anywhere in the outer try yields ObjectNotFound.
		/// </summary>
		private static Boolean _ValidateExistObjectHolder( IObjectHolder objectHolder, out IFormInfo objectNotFoundFormInfo )
		{
			try
			{
				if ( !objectHolder.Id.IsEmpty() )
				{
					var parentOid = objectHolder.Parent;
					try
					{
						var categoryOID = objectHolder.CategoryId;
					}
					catch ( ApplicationException )
					{
						objectNotFoundFormInfo = AccessDeniedForm;
						return false;
					}
				}
				objectNotFoundFormInfo = null;
				return true;
			}
			catch ( Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists )
			{
				objectNotFoundFormInfo = ObjectNotFound;
			}
			return false;
		}

		/// <summary>
		/// The UniqueName uses the attribute's original parent category when present, else its
		/// parent category. The icon is that of the contained category, or of the base category
		/// object when none is set. Read-only attributes get the "ShowReadOnly" action.
		/// </summary>
		public static IPartialContainerInfo GetCustomPartialContainerInfo( IAttributeDescriptionHolder attribute, Dravodor.JalmeZo.ObjectModel.Data.AttributeDescription2 attributeDescription2, Int32 customPartialContainerPositionWidth )
		{
			return new CustomPartialContainerInfo
			{
				Name = attribute.DisplayName,
				UniqueName = "Dynamic Web form - " + ( attribute.OriginalParentCategory ?? attribute.ParentCategory ).Name + "\\" + attribute.Name,
				Icon = ImageManagerHelper.GetCategoryImageURL16(attribute.Session, attribute.ContainedCategory == null ? Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryObjectOID : attribute.ContainedCategory.Id, default( IconManager.IconTypes )).Replace( "~", "" ),
				ControllerName = "ObjectContainer",
				ActionName = attributeDescription2.ReadOnly ? "ShowReadOnly" : "Show",
				ContainerTag = attribute.Tag.ToStringRepresentation(),
				Position = PositionEnum.Center,
				PositionIndex = customPartialContainerPositionWidth + _StartPositionWidthIndex
			};
		}

		/// <summary>
		/// Each access builds a new descriptor; PositionIndex 0 sorts it before other forms.
		/// </summary>
		public static IFormInfo ObjectNotFound
		{
			get
			{
				return new CustomPartialViewFormInfo()
				{
					Name = Resource.ObjectNotFound,
					UniqueName = "Object not found",
					Icon = "/Content/Temp/JalmeZo.Web.ObjectForm.Content.images.stop_16.png",
					URL = "~/Plugin/JalmeZo.Web.ObjectForm.dll/JalmeZo.Web.ObjectForm.Views.ObjectNotFound._ObjectNotFound.cshtml",
					Position = PositionEnum.Center,
					PositionIndex = 0
				};
			}
		}

		public static IFormInfo FormNotFound
		{
			get
			{
				return new CustomPartialViewFormInfo()
				{
					Name = Resource.FormNotFoundCaption,
					UniqueName = "Form not found",
					Icon = "/Content/Temp/JalmeZo.Web.ObjectForm.Content.images.formNotFound_16.png",
					URL = "~/Plugin/JalmeZo.Web.ObjectForm.dll/JalmeZo.Web.ObjectForm.Views.FormNotFound._FormNotFound.cshtml",
					Position = PositionEnum.Center,
					PositionIndex = 0
				};
			}
		}

		public static IFormInfo AccessDeniedForm
		{
			get
			{
				return new CustomPartialViewFormInfo()
				{
					Name = Resource.AccessDeniedFormCaption,
					UniqueName = "Form Access denied",
					Icon = "/Content/Temp/JalmeZo.Web.ObjectForm.Content.images.lock.png",
					URL = "~/Plugin/JalmeZo.Web.ObjectForm.dll/JalmeZo.Web.ObjectForm.Views.AccessDeniedForm._AccessDeniedForm.cshtml",
					Position = PositionEnum.Center,
					PositionIndex = 0
				};
			}
		}

		/// <summary>
		/// Returns the category forms of the object sorted by PositionIndex, or an empty array for
		/// a null holder or when none are registered.
		/// </summary>
		static IFormInfo[] GetWebFormInfos( IObjectHolder objectHolder )
		{
			if ( objectHolder == null )
				return new IFormInfo[0];
			var categoryNames = _GetCategoryNames( objectHolder.Category );
			var userFormInfos = new List<IFormInfo>();
			var webFormsInfos = _GetWebFormsInfos( categoryNames );
			if ( webFormsInfos.Length == 0 )
				return new IFormInfo[0];
			userFormInfos.AddRange( webFormsInfos );
			return _SortFormsByPositionWidth( userFormInfos );
		}
		#endregion



		#region Settings:
		/// <summary>
		/// Returns null for an unknown name; a null name makes the dictionary throw
		/// ArgumentNullException.
		/// </summary>
		public static ISettingsFormInfo GetSettingsFormInfo( String formUniqueName )
		{
			_SettingsFormInfos.TryGetValue( formUniqueName, out var settingsFormInfo );
			return settingsFormInfo;
		}

		/// <summary>
		/// Each access builds a new sorted array, so changes to the returned array do not reach the
		/// registry.
		/// </summary>
		public static ISettingsFormInfo[] SettingsFormInfos
		{
			get
			{
				return _SortFormsByPositionWidth( _SettingsFormInfos.GetValueArray() );
			}
		}

		public static IMenuInfo[] MenuInfos
		{
			get
			{
				return _SortFormsByPositionWidth( _MenuInfos.GetValueArray() );
			}
		}

		public static IPartialMenuInfo[] PartialMenuInfos
		{
			get
			{
				return _SortFormsByPositionWidth( _PartialMenuInfos.GetValueArray() );
			}
		}

		public static ILogoInfo[] LogoInfos
		{
			get
			{
				return _SortFormsByPositionWidth( _LogoInfos.GetValueArray() );
			}
		}

		public static IDelegationMenuInfo[] DelegationMenuInfos
		{
			get
			{
				return _SortFormsByPositionWidth( _DelegationMenuInfos.GetValueArray() );
			}
		}

		public static Boolean IsExistSettingsFormInfo( String formUniqueName )
		{
			return _SettingsFormInfos.ContainsKey( formUniqueName );
		}
		#endregion Settings

		#region WindowManager.cs:
		/// <summary>
		/// Groups items by PositionIndex in a SortedDictionary, so groups come out in ascending
		/// order: items with indices 5, 0, 5 yield the 0 item first, then both 5 items. Items that
		/// are not IBaseFormInfo are dropped, an item given twice appears once, and the order
		/// inside one group follows the group dictionary's key array. Null input returns null.
		/// </summary>
		private static T[] _SortFormsByPositionWidth<T>( IEnumerable<T> baseFormsInfos )
		{
			if ( baseFormsInfos == null )
				return null;

			#region Composing:
			var positionWidthToFormInfos = new SortedDictionary<Int32, Dictionary<T, Object>>();
			foreach ( var formInfo in baseFormsInfos )
			{
				var baseFormInfo = formInfo as IBaseFormInfo;
				if ( baseFormInfo != null )
				{
					if ( !positionWidthToFormInfos.TryGetValue( baseFormInfo.PositionIndex, out var toFormInfos ) )
					{
						toFormInfos = new Dictionary<T, Object>();
						positionWidthToFormInfos[baseFormInfo.PositionIndex] = toFormInfos;
					}
					toFormInfos[formInfo] = null;
				}
			}
			#endregion

			#region Sorting:
			var sortedUserFormInfos = new List<T>();
			foreach ( var toFormInfos in positionWidthToFormInfos )
				sortedUserFormInfos.AddRange( toFormInfos.Value.GetKeyArray() );
			#endregion

			return sortedUserFormInfos.ToArray();
		}
		#endregion
	}
	#endregion ClassesAndInterfaces
}
namespace JalmeZo.Web.Modules
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // This class was auto-generated by the StronglyTypedResourceBuilder
    // class via a tool like ResGen or Visual Studio.
    // To add or remove a member, edit your .ResX file then rerun ResGen
    // with the /str option, or rebuild your VS project.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            // The ResourceManager is created on first use and reused afterwards.
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalmeZo.Web.Modules.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                // While this is null, lookups use the current thread's UI culture.
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Доступ закрыт.
        /// </summary>
        internal static string AccessDeniedFormCaption {
            get {
                return ResourceManager.GetString("AccessDeniedFormCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Форма не найдена.
        /// </summary>
        internal static string FormNotFoundCaption {
            get {
                return ResourceManager.GetString("FormNotFoundCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Объект не найден.
        /// </summary>
        internal static string ObjectNotFound {
            get {
                return ResourceManager.GetString("ObjectNotFound", resourceCulture);
            }
        }
    }
}
namespace JalmeZo.Web.Modules.SessionObjects
{
	class SessionObjectsManager : ISessionObjectsManager
	{
		/// <summary>
		/// Names are compared with the invariant culture comparer, which is case-sensitive.
		/// </summary>
		private readonly Dictionary<String, IDisposable> _Objects = new Dictionary<String, IDisposable>( StringComparer.InvariantCulture );

		#region ISessionObjectsManager Members
		/// <summary>
		/// Added custom object to SessionObjectsCollection
		/// </summary>
		public void AddSessionObject( String name, IDisposable sessionObject )
		{
			// Names are unique: adding an existing name throws instead of replacing the stored
			// object.
			if ( _Objects.ContainsKey( name ) )
				throw new InvalidOperationException( String.Format( "Object: {0} already in collection", name ) );

			_Objects[name] = sessionObject;
		}

		/// <summary>
		/// Getting SessionObject by its name
		/// </summary>
		public IDisposable GetSessionObject( String name )
		{
			IDisposable sessionObject;
			_Objects.TryGetValue( name, out sessionObject );
			return sessionObject;
		}

		/// <summary>
		/// Removing SessionObject from JalmeZo.Web.Modules.SessionObjects.SessionObjectsManager  
		/// </summary>
		public void RemoveAndDestroySessionObject( String name )
		{
			// An unknown name does nothing; the entry is removed before Dispose runs, so it is
			// gone even if Dispose throws.
			var sessionObject = GetSessionObject( name );
			if ( sessionObject == null )
				return;

			_Objects.Remove( name );

			sessionObject.Dispose();
		}
		#endregion

		#region IDisposeble Members
		/// <summary>
		/// Disposes each stored object, then empties the collection; an exception from one Dispose
		/// stops the loop, leaving the rest undisposed and the collection uncleared.
		/// </summary>
		public void Dispose()
		{
			foreach ( var sessionObject in _Objects )
				sessionObject.Value.Dispose();
			_Objects.Clear();
		}
		#endregion

	}
}
namespace JalmeZo.Web.Modules.Forms
{
	#region ClassesAndInterfaces
	class CustomPartialViewFormInfo : IPartialFormInfo
	{
		#region IPartialViewFormInfo Members
		/// <summary>
		/// Always returns null; the descriptor supplies only a view URL, caption, icon and
		/// position.
		/// </summary>
		public IPartialViewObjectController CreateObjectController( Controllers.ApplicationController applicationController, PartialFormModel objectModel )
		{
			return null;
		}
		#endregion

		#region IPartialFormInfo Members
		public String URL
		{
			get;
			set;
		}

		public PositionEnum Position
		{
			get;
			set;
		}

		public Int32 PositionIndex
		{
			get;
			set;
		}
		#endregion

		#region IFormInfo Members
		public String UniqueName
		{
			get;
			set;
		}

		public String Icon
		{
			get;
			set;
		}

		public String[] CategoryNames
		{
			get;
			set;
		}
		#endregion

		#region IBaseFormInfoMembers
		public String Name
		{
			get;
			set;
		}

		public String Description
		{
			get;
			set;
		}
		#endregion
	}

	/// <summary>
	/// Wraps one form descriptor with its Visible and ShowInLoad flags and exposes type checks on
	/// the descriptor.
	/// </summary>
	public class FormInfoHolder
	{
		public IFormInfo FormInfo;
		public Boolean Visible;
		public Boolean ShowInLoad;
		public Boolean IsName( String name )
		{
			// Compares ordinally, so case matters; a holder without FormInfo never matches.
			return FormInfo != null && String.CompareOrdinal( FormInfo.UniqueName, name ) == 0;
		}

		/// <summary>
		/// Позиция формы.
		/// </summary>
		public PositionEnum Position
		{
			get
			{
				// Forms that are not IPartialFormInfo are always placed in the center.
				return !( FormInfo is IPartialFormInfo ) ? PositionEnum.Center : ( ( (IPartialFormInfo)FormInfo ).Position );
			}
		}

		public Boolean IsPartialFormInfo
		{
			get { return FormInfo is IPartialFormInfo; }
		}

		public Boolean IsPartialActionInfo
		{
			get { return FormInfo is IPartialActionInfo; }
		}

		public Boolean IsToolBarInfo
		{
			get { return FormInfo is IToolBarInfo; }
		}

		public Boolean IsPartialDocumentCardInfo
		{
			get { return FormInfo is IPartialDocumentCardInfo; }
		}
	}
	#endregion ClassesAndInterfaces
}
