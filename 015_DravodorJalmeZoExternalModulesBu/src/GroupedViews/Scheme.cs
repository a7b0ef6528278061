using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews
{
	/// <summary>
	/// Схемы объектов для работы со сгрупированными представлениями
	/// </summary>
	static public class Scheme
	{
		/// <summary>
		/// Схема сгрупированного представления
		/// </summary>
		static public class GropedView
		{
			/// <summary>
			/// Схема категории объектов
			/// </summary>
			static public class Category
			{
				/// <summary>
				/// The class names GropedView and GrouppedViewContainer are kept as spelled. Code
				/// refers to them by these names.
				/// </summary>
				static public readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B1D22D5445BF4773A27EF20BC828BAD6");
				static public readonly string Name = "JalmeZo.Business logic.Grouped view";
			}

			/// <summary>
			/// Атрибуты для работы со сгруппированными представлениями
			/// </summary>
			static public class Attributes
			{
				/// <summary>
				/// По каким тегам будет идти группировка
				/// </summary>
				static public class GroupByTags
				{
					/// <summary>
					/// Holds the tags by which grouping is done.
					/// </summary>
					static public readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2177110036);
					static public readonly string Name = "Group by tags";
				}

				/// <summary>
				/// Изображение, отображаемое для представления
				/// </summary>
				static public class Image
				{
					static public readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2177302786);
					static public readonly string Name = "Image";
				}

				/// <summary>
				/// Неупорядоченный список OID объектов без обработки дочерних объектов, входящих в группировку
				/// </summary>
				static public class SourceObjectsWithoutChildrenProcessing
				{
					/// <summary>
					/// This tag number is much smaller than its neighbours. It lists source OIDs,
					/// unordered, whose children are not processed.
					/// </summary>
					static public readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(2367232);
					static public readonly string Name = "Source objects without children processing";
				}

				/// <summary>
				/// Неупорядоченный список OID объектов с дочерними объектами, входящими в группировку
				/// </summary>
				static public class SourceObjectsWithChildrenProcessing
				{
					/// <summary>
					/// Source OIDs whose children are included in the grouping. Keep this tag
					/// distinct from the previous one.
					/// </summary>
					static public readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(2301696);
					static public readonly string Name = "Source objects with children processing";
				}

				/// <summary>
				/// OID объекта типа "Ограничение"
				/// </summary>
				static public class Restriction
				{
					static public readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(2162946);
					static public readonly string Name = "Restriction";
				}

				/// <summary>
				/// Тег виртуального контейнера
				/// </summary>
				static public class VirtualContainerTag
				{
					static public readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(4032757763);
					static public readonly string Name = "Virtual container tag";
				}

				/// <summary>
				/// Оригинальный объект, от которого было включено представление
				/// </summary>
				static public class DisplaySourceObject
				{
					/// <summary>
					/// Points to the original object from which the view was enabled.
					/// </summary>
					static public readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2151091968);
					static public readonly string Name = "Display source object";
				}

				static public class ShowUnreaded
				{
					static public readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2151219211);
					/// <summary>
					/// The Name spelling "unreaded" is kept as stored.
					/// </summary>
					static public readonly string Name = "Show unreaded";
				}
			}
		}

		/// <summary>
		/// Схема контейнера со сгруппированными представлениями
		/// </summary>
		static public class GrouppedViewContainer
		{
			/// <summary>
			/// Схема категории контейнера
			/// </summary>
			static public class Category
			{
				static public readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004079B233A87404BC2B03EBBFAE759AF6F");
				static public readonly string Name = "JalmeZo.Business logic.Container with grouped view";
			}
			/// <summary>
			/// Атрибуты контейнера
			/// </summary>
			static public class Attributes
			{
				static public class GroupedViews
				{
					/// <summary>
					/// Holds the grouped views in this container.
					/// </summary>
					static public readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2177179392);
					static public readonly string Name = "Grouped views";
				}

				static public class Settings
				{
					static public readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2177237250);
					static public readonly string Name = "Settings";
				}

				static public class ViewsCreated
				{
					/// <summary>
					/// Tag marking whether the container's views have been created.
					/// </summary>
					static public readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2160328715);
					static public readonly string Name = "Views created";
				}
			}
		}
	}
}
