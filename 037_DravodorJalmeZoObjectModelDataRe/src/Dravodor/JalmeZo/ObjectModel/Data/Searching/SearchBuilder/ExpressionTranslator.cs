using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Dom;
using Dravodor.TemplateLibrary;

using BinaryOperator = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom.BinaryOperator;
using DateTimeRelativeness = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom.DateTimeRelativeness;
using MultiOperator = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom.MultiOperator;
using UnaryOperator = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom.UnaryOperator;
namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder
{
	/// <summary>
	/// Base class of the expression translators.
	/// </summary>
	public class ExpressionTranslator
	{
		#region RestrictionMetadata
		/// <summary>
		///	Represents a restriction metadata. 
		///	The restriction metadata contains metadata info that is used to
		///	restore attributes from restrictions.
		/// </summary>
		[XmlRoot("restriction_metadata", Namespace="", IsNullable=false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public class RestrictionMetadata
		{
			/// <summary>
			///	Represents an attribute.
			/// </summary>
			public class Attribute
			{
				/// <summary>
				///	Name of the category where the attribute is held.
				/// </summary>
				[XmlAttribute("category_name")]
				public string CategoryName;

				/// <summary>
				///	Name of the attribute.
				/// </summary>
				[XmlAttribute("name")]
				public string Name;
				
				/// <summary>
				///	Tag id.
				/// </summary>
				[XmlAttribute("tag_id")]
				public short TagId;

				/// <summary>
				///	Tag type.
				/// </summary>
				[XmlAttribute("tag_type")]
				public short TagType;
			}

			/// <summary>
			///	Version of the restriction metadata format.
			/// </summary>
			[XmlAttribute("version")]
			public int Version;

			/// <summary>
			///	Collection of attributes.
			/// </summary>
			[XmlArray("attributes")]
			[XmlArrayItem("attribute")]
			public Attribute[] Attributes;
		}
		#endregion

		#region Protected methods
		object _ApplySubRestrictions(object restriction, FieldReferenceExpression fieldReferenceExpression)
		{
			return restriction;
		}

		/// <summary>
		///	Converts value into PropertyValue object, based on the specified tag type.
		/// </summary>
		/// <param name="tagType">Tag type.</param>
		/// <param name="value">Value to be converted.</param>
		/// <returns>Returns PropertyValue object.</returns>
		static DS.PropertyValue _ConvertObjectToPropertyValue(short tagType, object value)
		{
			// Clears the top bit; the 0x1000 array flag is kept for the converter and tested
			// separately below.
			short typeWithoutFlags = (short)(tagType & 0x7FFF);

			// A TimeSpan for type 0x0040, single or array, is stored as a file-time tick count
			// relative to a fixed date, for example one day becomes 864000000000 ticks.
			if ((typeWithoutFlags & 0x6FFF) == 0x0040 && value is TimeSpan)
			{
				TimeSpan timeSpan = (TimeSpan) value;
				DateTime date = new DateTime(2000, 01, 01);
				long ftStart = date.ToFileTime();
				long ftEnd = (date + timeSpan).ToFileTime();
				value = ftEnd - ftStart;
			}

			//	Array:
			if ((tagType & 0x1000) != 0 && !(value is Array))
			{
				Array array = Array.CreateInstance(value.GetType(), 1);
				array.SetValue(value, 0);
				value = array;
			}

			DS.PropertyValue propertyValue = Converters.Properties.PropertyValueHelper.FromObject(typeWithoutFlags, value);

			return propertyValue;
		}

		Expression _ConvertPropertyValueToExpression(DS.ObjectProperty property)
		{
			object value = Converters.Properties.PropertyValueHelper.ToObject(property.Value);

			if (value is DS.OID)
			{
				DS.OID oid = (DS.OID)value;
				string stringValue = null;
				if(Session != null)
				{
					try
					{
						// The display name is only a label; failure to open the object falls back
						// to the OID text below.
						using (IObjectHolder object_ = Session.OpenObject(oid))
							stringValue = object_.DisplayName;
					}
					catch
					{
						// unable to get the display name.
						// just ignore.
						if (WarningsTextWriter != null)
							WarningsTextWriter.WriteLine("Unable to get display name for object {0}.", DS.OIDExtensions.ToStringRepresentation(oid));
					}
				}

				// if we were unable to get the display name,
				// create just an oid representation.
				if (stringValue == null)
					stringValue = DS.OIDExtensions.ToStringRepresentation(oid);

				FormattedPrimitiveValueExpression formattedPrimitiveValueExpression = new FormattedPrimitiveValueExpression(value, stringValue);

				return formattedPrimitiveValueExpression;
			}

			// Type 0x0040 values arrive as file-time longs and are shown as local DateTime.
			if (property.PropertyTag.Type == 0x0040) // DateTime
			{
				value = DateTime.FromFileTime((long) value);
			}

			PrimitiveValueExpression primitiveValueExpression = new PrimitiveValueExpression(value);
			
			return primitiveValueExpression;
		}

		/// <summary>
		///	Creates ObjectProperty from tag and value.
		/// </summary>
		/// <param name="tag">Tag.</param>
		/// <param name="value">Value.</param>
		/// <returns>Returns ObjectProperty.</returns>
		static DS.ObjectProperty _ConvertObjectToProperty(DS.TPropertyTag tag, object value)
		{
			return new DS.ObjectProperty(tag, _ConvertObjectToPropertyValue(tag.Type, value));
		}

		/// <summary>
		///	Creates a restriction based on expression, which represents left operand,
		///	start and end expressions of range.
		///	Creates the following expression:
		///		NOT left < start AND NOT left > end
		/// </summary>
		/// <param name="leftExpression">Expression, representing left operand.</param>
		/// <param name="rightStartExpression">Expression, representing range start.</param>
		/// <param name="rightEndExpression">Expression, representing range end.</param>
		/// <returns>Returns restriction object.</returns>
		object _CreateRangeRestriction(
			Expression leftExpression,
			Expression rightStartExpression,
			Expression rightEndExpression
		)
		{
			// Both bounds are inclusive: NOT less than start and NOT greater than end.
			// _TryToSimplifyRangeExpression recognises exactly this shape to restore a Between.
			MultiOperatorExpression multiOperatorExpression = new MultiOperatorExpression(
				MultiOperator.And,
				new Expression[] {
					new UnaryOperatorExpression(UnaryOperator.Not,
						new BinaryOperatorExpression(
							leftExpression, BinaryOperator.Less,
							rightStartExpression)
					),
					new UnaryOperatorExpression(UnaryOperator.Not,
						new BinaryOperatorExpression(
							leftExpression, BinaryOperator.Greater,
							rightEndExpression)
					)
				}
			);

			return _ToTableRestriction(multiOperatorExpression);
		}

		/// <summary>
		/// Local current time; the day, week and month ranges below take their boundaries from local
		/// dates.
		/// </summary>
		static DateTime _GetCurrentDateTime()
		{
			return  DateTime.Now;
		}

		static Calendar _GetCurrentCalendar()
		{
			return Thread.CurrentThread.CurrentCulture.Calendar;
		}

		/// <summary>
		///	Creates a restriction on current month.
		/// </summary>
		/// <param name="leftExpression">Expression, representing left operand.</param>
		/// <param name="monthsDelta">Number of months difference from the current month.</param>
		/// <returns>Returns restriction object.</returns>
		object _CreateRestrictionOnCurrentMonth(Expression leftExpression, int monthsDelta)
		{
			DateTime dateTime = _GetCurrentDateTime();
			Calendar calendar = _GetCurrentCalendar();

			// Calendar.AddMonths clamps the day, so 31 March minus one month gives 28 or 29
			// February, still inside the target month.
			if (monthsDelta != 0)
				dateTime = calendar.AddMonths(dateTime, monthsDelta);

			int year = calendar.GetYear(dateTime);
			int month = calendar.GetMonth(dateTime);

			DateTime startDateTime = new DateTime(year, month, 1, 0, 0, 0, 0, calendar, dateTime.Kind);
			DateTime endDateTime = new DateTime(
				year, month,
				calendar.GetDaysInMonth(year, month),
				23, 59, 59, 999,
				calendar, dateTime.Kind
			);

			return _CreateRangeRestriction(
				leftExpression,
				new PrimitiveValueExpression(startDateTime),
				new PrimitiveValueExpression(endDateTime)
			);
		}

		/// <summary>
		///	Creates a restriction on current day.
		/// </summary>
		/// <param name="leftExpression">Expression, representing left operand.</param>
		/// <param name="daysDelta">Number of days difference from the current day.</param>
		/// <returns>Returns restriction object.</returns>
		object _CreateRestrictionOnCurrentDay(Expression leftExpression, int daysDelta)
		{
			DateTime dateTime = _GetCurrentDateTime();

			// Day arithmetic keeps the time of day; only the date part is used for the bounds.
			if (daysDelta != 0)
				dateTime += TimeSpan.FromDays(daysDelta);

			DateTime startDateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0, 0, dateTime.Kind);
			DateTime endDateTime   = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 23, 59, 59, 999, dateTime.Kind);

			return _CreateRangeRestriction(
				leftExpression,
				new PrimitiveValueExpression(startDateTime),
				new PrimitiveValueExpression(endDateTime)
			);
		}

		static DayOfWeek _GetFirstDayOfWeek()
		{
			return Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
		}
		
		object _CreateRestrictionOnCurrentWeek(Expression leftExpression, int weeksDelta)
		{
			DateTime dateTime = _GetCurrentDateTime();
			Calendar calendar = _GetCurrentCalendar();

			if (weeksDelta != 0)
				dateTime = calendar.AddWeeks(dateTime, weeksDelta);

			// go back in time until we find the first day of the week.
			// we assume that the minimum interval is a day
			// so can do this in a simple cycle of -1 days, from now.
			var firstDayOfWeek = _GetFirstDayOfWeek();
			DayOfWeek dayOfWeek;
			// Steps back at most six days to reach the culture's first day of the week, which
			// starts the range; the end is six days later.
			while ((dayOfWeek = calendar.GetDayOfWeek(dateTime)) != firstDayOfWeek)
				dateTime = calendar.AddDays(dateTime, -1);

			DateTime startDateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0, 0, dateTime.Kind);
			dateTime = calendar.AddDays(dateTime, 6);
			DateTime endDateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 23, 59, 59, 999, dateTime.Kind);

			return _CreateRangeRestriction(
				leftExpression,
				new PrimitiveValueExpression(startDateTime),
				new PrimitiveValueExpression(endDateTime)
			);
		}

		object _ToTableRestriction(Expression expression)
		{
			// MultiOperatorExpression ---------------------------------------------------
			MultiOperatorExpression multiOperatorExpression = expression as MultiOperatorExpression;
			if (multiOperatorExpression != null)
			{
				List<Expression> subExpressions = multiOperatorExpression.Expressions;
				int subExpressionCount = subExpressions.Count;

				int operator_;
				switch (multiOperatorExpression.Operator)
				{
					case MultiOperator.And:
						operator_ = 0x0000;
						break;
					case MultiOperator.Or:
						operator_ = 0x0001;
						break;
					default:
						throw new InvalidOperationException();
				}

				object[] restrictions = new object[subExpressionCount];

				for (int i = 0; i != subExpressionCount; i++)
					restrictions[i] = _ToTableRestriction(subExpressions[i]);

				// An empty group becomes type 0xFFFF, which ToNullableTableRestriction treats as
				// no restriction; a single child is returned unwrapped without an And/Or wrapper.
				if (subExpressionCount == 0)
					operator_ = 0xFFFF;
				else if (subExpressionCount == 1)
					return restrictions[0];

				return new DS.TableRestriction(operator_, restrictions);
			}

			// UnaryOperatorExpression ---------------------------------------------------
			UnaryOperatorExpression unaryOperatorExpression = expression as UnaryOperatorExpression;
			if (unaryOperatorExpression != null)
			{
				switch (unaryOperatorExpression.Operator)
				{
					case UnaryOperator.Not:
						return new DS.TableRestriction()
						{
							RestrictionType = 0x0002,
							Restriction = new object[] { _ToTableRestriction(unaryOperatorExpression.Expression) }
						};

					case UnaryOperator.Exists:
						FieldReferenceExpression fieldReferenceExpression = (FieldReferenceExpression) unaryOperatorExpression.Expression;
						object restrictionToReturn = new DS.ExistRestriction(
							fieldReferenceExpression.Attribute.Tag
						);
						
						restrictionToReturn = _ApplySubRestrictions(restrictionToReturn, fieldReferenceExpression);

						_Attributes.Add(fieldReferenceExpression.Attribute);

						return restrictionToReturn;

					default:
						throw new InvalidOperationException();
				}
			}

			// BinaryOperatorExpression --------------------------------------------
			BinaryOperatorExpression binaryOperatorExpression = expression as BinaryOperatorExpression;
			if (binaryOperatorExpression != null)
			{
				Expression leftExpression = binaryOperatorExpression.LeftExpression;
				BinaryOperator operator_ = binaryOperatorExpression.Operator;
				Expression rightExpression = binaryOperatorExpression.RightExpression;

				FieldReferenceExpression fieldReferenceExpression = (FieldReferenceExpression)leftExpression;
				Expression valueExpression = rightExpression;
				IAttributeDescriptionHolder attributeDescriptionHolder = fieldReferenceExpression.Attribute;
				DS.TPropertyTag tag = attributeDescriptionHolder.Tag;
				short typeWithoutFlags = Converters.PropertyTag.TypeRemoveFlags(tag.Type);
				
				if (operator_ == BinaryOperator.Between)
				{
					// BinaryOperator.Between requires rightExpression to be range expression.
					RangeExpression rangeExpression = (RangeExpression)valueExpression;
					return _CreateRangeRestriction(leftExpression, rangeExpression.StartExpression, rangeExpression.EndExpression);
				}

				DS.PropertyRestriction propertyRestriction = new DS.PropertyRestriction();
				propertyRestriction.PropertyTag = tag;

				// resolve restriction operator.
				if (valueExpression is PrimitiveValueExpression)
				{
					// if value is primitive
					PrimitiveValueExpression primitiveValueExpression = (PrimitiveValueExpression)valueExpression;
					object primitiveValue = primitiveValueExpression.Value;

					// if it is a string representation of an oid, then convert it into oid.
					if (typeWithoutFlags == 0x0F00 && !(primitiveValue is DS.OID))
					{
						string stringValue = (string) primitiveValue;
						try
						{
							primitiveValue = Converters.OID.FromFormattedString(stringValue);
						}
						catch
						{
							// Recorded before the early return so the metadata still lists this
							// attribute in the order it was emitted.
							_Attributes.Add(attributeDescriptionHolder);
							return SearchRestrictionBuilder.BuildSubObjectRestriction(attributeDescriptionHolder, stringValue);
						}
					}

					propertyRestriction.PropertyValue = _ConvertObjectToProperty(tag, primitiveValue);
				}
				else
				{
					// if value is a DateTime:
					RelativeDateTimeExpression dateTimeExpression = (RelativeDateTimeExpression) valueExpression;

					DateTimeRelativeness relativeness = dateTimeExpression.DateTimeRelativeness;

					switch (relativeness)
					{
						case DateTimeRelativeness.AnyTime:
							// "Any time" places no limit and yields the same 0xFFFF empty
							// restriction, and no attribute is recorded for it.
							return new DS.TableRestriction(0xFFFF, null);

						case DateTimeRelativeness.Last7Days:
						{
							DateTime now = _GetCurrentDateTime();
							Calendar calendar = _GetCurrentCalendar();
							DateTime endDateTime = now;
							// Range runs from midnight seven days ago up to the current instant,
							// not the end of today.
							now = calendar.AddDays(now, -7);
							DateTime startDateTime = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0, 0, now.Kind);

							return _CreateRangeRestriction(leftExpression,
								new PrimitiveValueExpression(startDateTime),
								new PrimitiveValueExpression(endDateTime)
							);
						}

						case DateTimeRelativeness.Next7Days:
						{
							DateTime now = _GetCurrentDateTime();
							Calendar calendar = _GetCurrentCalendar();
							// Starts tomorrow at midnight and ends six days later at 23:59:59.999,
							// covering seven whole days that exclude today.
							now = calendar.AddDays(now, 1);
							DateTime startDateTime = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0, 0, now.Kind);
							now = calendar.AddDays(now, 6);
							DateTime endDateTime = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59, 999, now.Kind);

							return _CreateRangeRestriction(leftExpression,
								new PrimitiveValueExpression(startDateTime),
								new PrimitiveValueExpression(endDateTime)
							);
						}

						case DateTimeRelativeness.Today:
							return _CreateRestrictionOnCurrentDay(leftExpression, 0);

						case DateTimeRelativeness.Yesterday:
							return _CreateRestrictionOnCurrentDay(leftExpression, -1);

						case DateTimeRelativeness.Tomorrow:
							return _CreateRestrictionOnCurrentDay(leftExpression, 1);

						case DateTimeRelativeness.CurrentMonth:
							return _CreateRestrictionOnCurrentMonth(leftExpression, 0);
						case DateTimeRelativeness.PreviousMonth:
							return _CreateRestrictionOnCurrentMonth(leftExpression, -1);
						case DateTimeRelativeness.NextMonth:
							return _CreateRestrictionOnCurrentMonth(leftExpression, 1);

						case DateTimeRelativeness.CurrentWeek:
							return _CreateRestrictionOnCurrentWeek(leftExpression, 0);
						case DateTimeRelativeness.PreviousWeek:
							return _CreateRestrictionOnCurrentWeek(leftExpression, -1);
						case DateTimeRelativeness.NextWeek:
							return _CreateRestrictionOnCurrentWeek(leftExpression, 1);

						default:
							throw new InvalidOperationException("Unknown DateTimeRelativeness value.");
					}
				}

				// Operators not listed here leave relop unset on the property restriction.
				switch (operator_)
				{
					case BinaryOperator.Equals:
						// For string types 0x1E and 0x1F, equality is marked with fuzzy level
						// 0x00010000; the low bit stays clear so the reverse translation reads it
						// back as Equals rather than Contains.
						propertyRestriction.relop = 0x0004; // equal
						if (typeWithoutFlags == 0x1E || typeWithoutFlags == 0x1F)
							propertyRestriction.Parameters.SetStringFuzzyLevel(0x00010000, 0x001E);
						break;

					case BinaryOperator.Greater:
						propertyRestriction.relop = 0x0002; // greater than
						break;

					case BinaryOperator.Less:
						propertyRestriction.relop = 0x0000; // less than
						break;

					case BinaryOperator.Contains:
						propertyRestriction.relop = 0x0004; // equal
						// Contains is sent as equality with the low fuzzy bit set;
						// _FromTableRestriction tests that bit to restore Contains.
						propertyRestriction.Parameters.SetStringFuzzyLevel(0x00010001, 0x001E);
						break;
				}

				// Attributes are appended in emission order; _ResolveAttributeByTag relies on the
				// same order when reading back.
				_Attributes.Add(attributeDescriptionHolder);

				return propertyRestriction;
			}

			throw new System.InvalidOperationException();
		}

		/// <summary>
		///	Does the translation of the expression to the table restriction.
		/// </summary>
		/// <returns>Returns the table restriction.</returns>
		public DS.TableRestriction ToTableRestriction()
		{
			Expression expression = this.Expression;
			if (expression == null)
				throw new InvalidOperationException("Expression property was not set.");

			// reset attributes.		
			_Attributes = new List<IAttributeDescriptionHolder>();

			DS.TableRestriction tableRestriction;

			object restriction = _ToTableRestriction(expression);

			// A lone non-table restriction is wrapped so the metadata comment can be appended as a
			// sibling.
			if (!(restriction is DS.TableRestriction))
				tableRestriction = new DS.TableRestriction(
					SearchRestrictionBuilder.GetTableRestrictionType(restriction),
					new object [] { restriction }
				);
			else
				tableRestriction = (DS.TableRestriction) restriction;

			// add metadata restriction:
			object metadataRestriction = _CreateMetaRestriction();

			// add metadata restriction to the list of restrictions.
			if (metadataRestriction != null)
			{
				// The metadata comment is always the last sub-restriction;
				// _ReadRestrictionMetadata looks for the first comment restriction.
				object[] restrictions = tableRestriction.Restriction;
				int i = restrictions.Length;
				Array.Resize(ref restrictions, i + 1);
				restrictions[i] = metadataRestriction;
				tableRestriction.Restriction = restrictions;
			}

			return tableRestriction;
		}

		/// <summary>
		///	Creates the metadata restriction.
		/// </summary>
		/// <returns>Returns restriction.</returns>
		object _CreateMetaRestriction()
		{
			// no attributes - no need for metadata.
			if (_Attributes.Count == 0)
				return null;

			// create a list of attributes:
			var restrictionMetadataAttributes = new List<RestrictionMetadata.Attribute>(_Attributes.Count);
			foreach (IAttributeDescriptionHolder attributeDescriptionHolder in _Attributes)
			{
				// create a metadata attribute object for a given attribute:
				RestrictionMetadata.Attribute restrictionMetadataAttribute = new RestrictionMetadata.Attribute();
				restrictionMetadataAttribute.CategoryName = attributeDescriptionHolder.ParentCategory.Name;
				restrictionMetadataAttribute.Name = attributeDescriptionHolder.Name;
				restrictionMetadataAttribute.TagId = attributeDescriptionHolder.Tag.Id;
				restrictionMetadataAttribute.TagType = attributeDescriptionHolder.Tag.Type;

				restrictionMetadataAttributes.Add(restrictionMetadataAttribute);
			}

			// create a restriction metadata object:
			RestrictionMetadata restrictionMetadata = new RestrictionMetadata();
			// Format version of the serialized metadata; readers do not check it here.
			restrictionMetadata.Version = 1; // 1 for the JalmeZo version 3.x.
			restrictionMetadata.Attributes = restrictionMetadataAttributes.ToArray();

			// save the restriction metadata:
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(RestrictionMetadata));
			StringWriter stringWriter = new StringWriter();
			xmlSerializer.Serialize(stringWriter, restrictionMetadata);

			string stringValue = stringWriter.ToString();

			return new DS.CommentRestriction()
			{
				Properties = new DS.ObjectProperty[]
				{
					_ConvertObjectToProperty(new DS.TPropertyTag(0x1E, 1), stringValue)
				}
			};
		}

		/// <summary>
		///	Creates a table restriction if <see cref="Expression"/> is not null
		///	and table restriction type is not 0xFFFF, or <c>null</c> otherwise.
		/// </summary>
		/// <returns>
		///	Returns table restriction if <see cref="Expression"/> is not null
		///	and table restriction type is not 0xFFFF, or <c>null</c> otherwise.
		///	</returns>
		public DS.TableRestriction? ToNullableTableRestriction()
		{
			if (this.Expression == null)
				return null;


			DS.TableRestriction tableRestriction = this.ToTableRestriction();

			// A top-level 0xFFFF restriction, such as an empty group, means no filter and becomes
			// null.
			if (tableRestriction.RestrictionType == 0xFFFF)
				return null;


			return tableRestriction;
		}
		#endregion

		#region Protected methods (from expression)
		/// <summary>
		///	Checks, whether expression is an AND expression, which represents a range thing:
		///		NOT left < start AND NOT left > end,
		///	and translates it into a BetweenOperator expression.
		/// </summary>
		/// <param name="expression">Expression.</param>
		void _TryToSimplifyRangeExpression(ref Expression expression)
		{
			// check it is an AND:
			MultiOperatorExpression multiOperatorExpression = expression as MultiOperatorExpression;
			if (multiOperatorExpression == null)
				return;

			if (multiOperatorExpression.Operator != MultiOperator.And)
				return;

			// check there are only 2 expressions in the AND:
			List<Expression> subExpressions = multiOperatorExpression.Expressions;
			if (subExpressions.Count != 2)
				return;

			// extract those 2 expressions:
			Expression expression1 = subExpressions[0];
			Expression expression2 = subExpressions[1];

			// make sure both are unary NOT operator expressions.
			UnaryOperatorExpression unaryOperatorExpression1 = expression1 as UnaryOperatorExpression;
			if (unaryOperatorExpression1 == null || unaryOperatorExpression1.Operator != UnaryOperator.Not)
				return;
			UnaryOperatorExpression unaryOperatorExpression2 = expression2 as UnaryOperatorExpression;
			if (unaryOperatorExpression2 == null || unaryOperatorExpression2.Operator != UnaryOperator.Not)
				return;

			// each of the expressions should be a binary operator expression:
			BinaryOperatorExpression binaryOperatorExpression1 =
				unaryOperatorExpression1.Expression as BinaryOperatorExpression;
			if (
				binaryOperatorExpression1 == null
				|| (
					binaryOperatorExpression1.Operator != BinaryOperator.Greater
					&& binaryOperatorExpression1.Operator != BinaryOperator.Less
				)
			)
				return;
			
			BinaryOperatorExpression binaryOperatorExpression2 =
				unaryOperatorExpression2.Expression as BinaryOperatorExpression;
			if (
				binaryOperatorExpression2 == null
				|| (
					binaryOperatorExpression2.Operator != BinaryOperator.Greater
					&& binaryOperatorExpression2.Operator != BinaryOperator.Less
				)
			)
				return;

			// the operator should be different:
			// (one should be Less, the other should be Greater)
			if (binaryOperatorExpression1.Operator == binaryOperatorExpression2.Operator)
				return;

			// we can now use only binaryOperatorExpression1 and a new be constructed between expression.

			Expression leftExpression = binaryOperatorExpression1.LeftExpression;
			Expression leftEndExpression = binaryOperatorExpression1.RightExpression;
			Expression rightStartExpression = binaryOperatorExpression2.RightExpression;

			// swap start and end expressions if binaryOperatorExpression1's operator is a Greater.
			// (since we know now, that operators are different)
			if (binaryOperatorExpression1.Operator == BinaryOperator.Greater)
				Algorithms.Swap(ref leftEndExpression, ref rightStartExpression);

			expression = new BinaryOperatorExpression(
				leftExpression,
				BinaryOperator.Between,
				new Dom.RangeExpression(leftEndExpression, rightStartExpression)
			);
		}

		/// <summary>
		///	Creates MultiOperatorExpression based on the specified table restriction.
		/// </summary>
		/// <param name="multiOperator">Desired <see cref="MultiOperator"/> value.</param>
		/// <param name="tableRestriction">Table restriction.</param>
		/// <returns>Returns expression.</returns>
		Expression _CreateMultiOperatorExpressionFromTableRestriction(MultiOperator multiOperator, DS.TableRestriction tableRestriction)
		{
			MultiOperatorExpression multiOperatorExpression = new MultiOperatorExpression(multiOperator, new Expression[0]);

			object[] subRestrictions = tableRestriction.Restriction;
			if(subRestrictions != null)
			{
				List<Expression> multiOperatorSubExpressions = multiOperatorExpression.Expressions;
				foreach (object subRestriction in subRestrictions)
				{
					Expression expression = _FromTableRestriction(subRestriction);
					// skip all expressions, that were for some reason not created.
					if (expression != null)
						multiOperatorSubExpressions.Add(expression);
				}
			}

			Expression expression_ = multiOperatorExpression;
			// Reverses _CreateRangeRestriction: a two-part And of negated Less and Greater becomes
			// a Between.
			_TryToSimplifyRangeExpression(ref expression_);

			return expression_;
		}

		/// <summary>
		///	From the table restriction creates an expression.
		/// </summary>
		/// <param name="restriction">Restriction.</param>
		/// <returns>Returns expression.</returns>
		Expression _FromTableRestriction(object restriction)
		{
			return _FromTableRestriction(restriction, 0xFFFF);
		}

		/// <summary>
		///	From the table restriction creates an expression.
		/// </summary>
		/// <param name="restriction">Restriction.</param>
		/// <param name="restrictionTypeHint">Restriction type hint.</param>
		/// <returns>Returns expression.</returns>
		Expression _FromTableRestriction(object restriction, int restrictionTypeHint)
		{
			if (restriction == null)
				return null;

			if (restriction is DS.TableRestriction)
			{
				// get type of the table restriction:
				DS.TableRestriction tableRestriction = (DS.TableRestriction) restriction;
				int restrictionType = tableRestriction.RestrictionType;

				switch (restrictionType)
				{
					case 0x0001:
						return _CreateMultiOperatorExpressionFromTableRestriction(MultiOperator.Or, tableRestriction);

					case 0x0000:
						return _CreateMultiOperatorExpressionFromTableRestriction(MultiOperator.And, tableRestriction);

					case 0x0002:
						// Assumes a NOT holds at least one sub-restriction; only the first is
						// translated.
						return new UnaryOperatorExpression(UnaryOperator.Not, _FromTableRestriction(((object[])tableRestriction.Restriction)[0]));

					default:
						// try to guess what it is.
						object[] subRestrictions = tableRestriction.Restriction;
						// Unknown table types are read through their first sub-restriction only.
						return subRestrictions == null || subRestrictions.Length == 0 ?
							null :
							_FromTableRestriction(subRestrictions[0], restrictionTypeHint);
				}
			}

			if (restriction is DS.PropertyRestriction)
			{
				// type of the table restriction is property restriction:
				DS.PropertyRestriction propertyRestriction = (DS.PropertyRestriction)restriction;

				BinaryOperatorExpression binaryOperatorExpression = new BinaryOperatorExpression();
				DS.TPropertyTag tag = propertyRestriction.PropertyTag;
				var leftExpression = _CreateFieldReferenceExpression(tag);
				if(leftExpression == null)
					return null;
	
				binaryOperatorExpression.LeftExpression = leftExpression;
				binaryOperatorExpression.RightExpression = _ConvertPropertyValueToExpression(propertyRestriction.PropertyValue);

				Expression expression = binaryOperatorExpression;
				bool negate = false;
				switch (propertyRestriction.relop)
				{
					case 0x0004: // equal
						// the special cases to convert to don't equals or contains.
						if (
							propertyRestriction.Parameters.IsInitalized
							&& propertyRestriction.Parameters.Discriminator == 0x001E
							&& (propertyRestriction.Parameters.GetStringFuzzyLevel() & 0x0001) != 0
						)
							binaryOperatorExpression.Operator = BinaryOperator.Contains;
						else
							binaryOperatorExpression.Operator = BinaryOperator.Equals;
						break;

					// Greater-or-equal is expressed as NOT Less, and less-or-equal below as NOT
					// Greater, since the expression model has no inclusive comparisons.
					case 0x0003: // greater than or equal
						binaryOperatorExpression.Operator = BinaryOperator.Less;
						negate = true;
						break;

					case 0x0002: // greater than
						binaryOperatorExpression.Operator = BinaryOperator.Greater;
						break;

					case 0x0000: // less than
						binaryOperatorExpression.Operator = BinaryOperator.Less;
						break;

					case 0x0001: // less than or equal
						binaryOperatorExpression.Operator = BinaryOperator.Greater;
						negate = true;
						break;

					case 0x0005: // not equal
						negate = true;
						// Not-equal reuses the equal handling and then wraps it in NOT.
						goto case 0x0004;

					case 0x0006:
						binaryOperatorExpression.Operator = BinaryOperator.Contains;
						break;
				}

				if (negate)
					expression = new UnaryOperatorExpression(UnaryOperator.Not, expression);

				return expression;
			}

			if (restriction is DS.ExistRestriction)
			{
				// the DS.ExistRestriction only contains a tag info, so we decided represent it as UnaryOperatorExpression of UnaryOperator.Exists operator.
				DS.ExistRestriction existRestriction = (DS.ExistRestriction)restriction;

				FieldReferenceExpression fieldReferenceExpression = _CreateFieldReferenceExpression(existRestriction.PropertyTag);
				if (fieldReferenceExpression == null)
					return null;

				// create expression.
				return new UnaryOperatorExpression(UnaryOperator.Exists, fieldReferenceExpression);
			}

			if (restriction is DS.SubRestriction)
			{
				DS.SubRestriction subRestriction = (DS.SubRestriction) restriction;

				//- subRestriction.Restriction type should be RestrictionType.PropertyRestriction,
				//	and its Restriction property should be a collection of a single element of type DS.SubRestriction.
				// if it is different, it should be the sub restriction that we didn't save metadata for.
				object[] restrictions = subRestriction.Restriction.Restriction;
				// Only a sub-restriction holding exactly one property restriction is turned back
				// into a field comparison; others fall through to the unsupported warning.
				if (
					restrictions != null
					&& restrictions.Length == 1
					&& restrictions[0] is DS.PropertyRestriction
				)
				{
					// get the restriction and tweak it according to our needs.
					DS.PropertyRestriction propertyRestriction = (DS.PropertyRestriction)restrictions[0];
					// Reports the comparison against the sub-object tag and clears the relop and
					// fuzzy level so it reads back as a plain Equals on the parent attribute.
					propertyRestriction.PropertyTag = subRestriction.PropertyTagSubObject;

					// restore restriction relop.
					if (propertyRestriction.relop == 0x0006)
						propertyRestriction.relop = 0x0004;

					// restore fuzzy level
					if (propertyRestriction.Parameters.Discriminator == 0x001E)
					{
						propertyRestriction.Parameters.SetStringFuzzyLevel(
							0,
							0x001E
						);
					}

					return _FromTableRestriction(propertyRestriction);
				}
			}

			// CommentRestriction -----------
			if (restriction is DS.CommentRestriction)
				return null;

			if (WarningsTextWriter != null)
				WarningsTextWriter.WriteLine("Restriction type '{0}' is not supported.", restriction.GetType());

			return null;
		}

		FieldReferenceExpression _CreateFieldReferenceExpression(DS.TPropertyTag tag)
		{
			IAttributeDescriptionHolder attribute = _ResolveAttributeByTag(tag);
			if (attribute != null)
				return new FieldReferenceExpression(attribute);

			if (WarningsTextWriter != null)
				WarningsTextWriter.WriteLine("Unable to find attribute for tag {0}.", Converters.PropertyTag.ToString(tag));

			return null;
		}

		void _EnsureSessionIsSet()
		{
			if(Session == null)
				throw new Exception("Session property was not set.");
		}

		/// <summary>
		///	Tries to resolve attribute by tag, using restriction metadata.
		///	If not successful, then calls <see cref="_HeuristicallyResolveAttributeByTag"/> method.
		/// </summary>
		/// <param name="tag">Tag.</param>
		/// <returns>Returns attribute holder.</returns>
		IAttributeDescriptionHolder _ResolveAttributeByTag(DS.TPropertyTag tag)
		{
			if (_RestrictionMetadata == null || _RestrictionMetadata.Attributes == null)
				return _HeuristicallyResolveAttributeByTag(tag);

			_EnsureSessionIsSet();

			IAttributeDescriptionHolder attributeDescriptionHolder = null;
			RestrictionMetadata.Attribute[] attributes = _RestrictionMetadata.Attributes;

			// Past the end of the metadata list, resolution falls back to the heuristic search for
			// the tag.
			if (_RestrictionAttributeEnumerator < attributes.Length)
			{
				RestrictionMetadata.Attribute attr = attributes[_RestrictionAttributeEnumerator];
				// Metadata is used only when both tag id and tag type match the entry at the
				// current position; otherwise the heuristic search decides.
				if (attr.TagId == tag.Id && attr.TagType == tag.Type)
				{
					try
					{
						ICategoriesManagerHolder categoriesManagerHolder = this.Session.CategoriesManager;
						ICategoryDescriptionHolder[] categoryDescriptionHolders =
							categoriesManagerHolder.FindCategories(new string[] { attr.CategoryName });
						// Only the first category returned for the stored name is considered.
						ICategoryDescriptionHolder categoryDescriptionHolder = categoryDescriptionHolders[0];
						if (categoryDescriptionHolder != null)
						{
							foreach (IAttributeDescriptionHolder attrHolder in categoryDescriptionHolder.Attributes)
								if (attrHolder.Name == attr.Name)
								{
									attributeDescriptionHolder = attrHolder;
									break;
								}
						}
					}
					catch (Exception ex)
					{
						// just ignore, look for it in the next strategy:
						if (WarningsTextWriter != null)
							WarningsTextWriter.WriteLine(string.Format("Exception occured during resolving attribute by tag: {0}", ex.Message));
					}
				}
			}

			// Advances even on a mismatch or failure, so metadata stays aligned with the order in
			// which _ToTableRestriction recorded attributes; skipping this would shift every later
			// attribute onto the wrong entry.
			_RestrictionAttributeEnumerator++;

			if (attributeDescriptionHolder == null)
			{
				attributeDescriptionHolder = _HeuristicallyResolveAttributeByTag(tag);
			}

			return attributeDescriptionHolder;
		}

		/// <summary>
		///	Tries to resolve attribute by tag heuristically (search on all attributes of all categories)
		/// </summary>
		/// <param name="tag">Tag.</param>
		/// <returns>Returns attribute holder.</returns>
		IAttributeDescriptionHolder _HeuristicallyResolveAttributeByTag(DS.TPropertyTag tag)
		{
			_EnsureSessionIsSet();

			ICategoriesManagerHolder categoriesManagerHolder = this.Session.CategoriesManager;
			ICategoryDescriptionHolder[] categoryDescriptionHolders = categoriesManagerHolder.GetCategories();

			List<IAttributeDescriptionHolder> attributeDescriptionHolders = 
					new List<IAttributeDescriptionHolder>();

			foreach (ICategoryDescriptionHolder categoryDescriptionHolder in categoryDescriptionHolders)
				foreach (IAttributeDescriptionHolder attributeDescriptionHolder in categoryDescriptionHolder.CloseAttributes)
					if (attributeDescriptionHolder.Tag.Equals(tag))
					{
						attributeDescriptionHolders.Add(attributeDescriptionHolder);
					}

			// No attribute carries this tag; callers log a warning and drop the restriction.
			if (attributeDescriptionHolders.Count == 0)
				return null;

			// now opt for the attribute, that belongs to the most derived class,
			// but belongs to the classes, that are included
			// in the expression:
			int maxPriority = -1;
			IAttributeDescriptionHolder foundAttributeDescriptionHolder = null;
			foreach (IAttributeDescriptionHolder attr_descr_holder_i in attributeDescriptionHolders)
			{
				ICategoryDescriptionHolder i = attr_descr_holder_i.OriginalParentCategory;

				// how many attributes derive (including themself) from this one
				// and are acceptable by declared hints.
				int priority = 0;

				if (this.HintAttributes != null && this.HintAttributes.Length > 0)
				{
					DS.OID oid = attr_descr_holder_i.AttributeDescription.AttributeOID;
					foreach (IAttributeDescriptionHolder attr in this.HintAttributes)
						if (attr.AttributeDescription.AttributeOID.Equals(oid))
						{
							// A hint match outweighs any count of derived attributes, so hinted
							// attributes win unless the candidates number in the hundreds of
							// thousands.
							priority += 100000;
							break;
						}
				}

				// Counts candidates whose category is the same as, or inherits from, this
				// candidate's category; on a tie the earlier candidate wins because only a
				// strictly greater priority replaces it.
				foreach (IAttributeDescriptionHolder attr_descr_holder_j in attributeDescriptionHolders)
					if (attr_descr_holder_j != attr_descr_holder_i)
					{
						ICategoryDescriptionHolder j = attr_descr_holder_j.OriginalParentCategory;

						// For example, with candidates in a base category and in one derived
						// category, the base candidate scores 1 and the derived one scores 0.
						if (j == i || j.IsOrInheritedFrom(i.Id))
							priority++;
					}

				if (priority > maxPriority)
				{
					maxPriority = priority;
					foundAttributeDescriptionHolder = attr_descr_holder_i;
				}
			}

			return foundAttributeDescriptionHolder;
		}

		#region RestrictionMetadata resolution
		void _ClearRestrictionMetadata()
		{
			_RestrictionMetadata = null;
			_RestrictionAttributeEnumerator = 0;
		}

		void _ReadRestrictionMetadata(object[] restrictions)
		{
			// restrictions are out of zone
			if (restrictions == null)
				return;

			foreach (object restriction in restrictions)
			{
				// restriction is CommentRestriction:
				if (restriction is DS.CommentRestriction)
				{
					DS.CommentRestriction commentRestriction = (DS.CommentRestriction)restriction;
					
					// no properties - no need to parse the restriction
					if (commentRestriction.Properties == null || commentRestriction.Properties.Length == 0)
						break;

					// check the restriction is our metadata:
					DS.ObjectProperty objectProperty = commentRestriction.Properties[0];
					if(objectProperty.PropertyTag.Id != 0x0001 || objectProperty.PropertyTag.Type != 0x001E)
						break;

					// try to restore restriction metadata
					try
					{
						string valueString = objectProperty.Value.GetstrVal();
						XmlSerializer xmlSerializer = new XmlSerializer(typeof(RestrictionMetadata));
						// On parse failure the metadata stays null and every attribute is resolved
						// heuristically.
						_RestrictionMetadata = (RestrictionMetadata) xmlSerializer.Deserialize(new StringReader(valueString));
					}
					catch (Exception exception)
					{
						if (WarningsTextWriter != null)
							WarningsTextWriter.WriteLine("Unable to read restriction metadata. Error: {0}.", exception.Message);
					}

					break;
				}
			}
		}
		#endregion
		#endregion

		#region Public methods
		/// <summary>
		///	Creates expression from table restriction.
		/// </summary>
		/// <param name="tableRestriction">Table restriction.</param>
		public void FromTableRestriction(DS.TableRestriction tableRestriction)
		{
			// Metadata is cleared before and after so a previous restriction's metadata and
			// position never leak into this or a later translation.
			_ClearRestrictionMetadata();
			// restore tag serializer output.
			_ReadRestrictionMetadata(tableRestriction.Restriction);

			// do the translation.
			this.Expression = _FromTableRestriction(tableRestriction);

			_ClearRestrictionMetadata();

			// The result is always an And group, empty when nothing could be translated.
			if (this.Expression == null)
				this.Expression = new MultiOperatorExpression(MultiOperator.And, new Expression[0]);
			else
			if (!(this.Expression is MultiOperatorExpression))
			{
				this.Expression = new MultiOperatorExpression(
					MultiOperator.And,
					new Expression[] { this.Expression }
				);
			}
		}
		#endregion

		#region Internal methods
		internal ExpressionTranslator()
		{
		}
		#endregion

		#region Public properties
		/// <summary>
		///	Expression.
		/// </summary>
		public Expression Expression
		{
			// Must be set before ToTableRestriction; FromTableRestriction replaces it.
			get;
			set;
		}
	
		/// <summary>
		///	Session. Optional. Required for formatting.
		/// </summary>
		public IJalmeZoSession Session
		{
			get;
			set;
		}

		/// <summary>
		/// Contains list of attributes, that are supposedly are used in the restriction,
		/// and those, that have same tag ambiguity problem should be choosen.
		/// </summary>
		public IAttributeDescriptionHolder[] HintAttributes
		{
			get;
			set;
		}
		
		/// <summary>
		///	Text writer used to log all the warnings. (Optional)
		/// </summary>
		public TextWriter WarningsTextWriter
		{
			get;
			set;
		}
		#endregion

		#region Protected data
		/// <summary>
		///	Holds attributes the are being used during expression conversion.
		/// </summary>
		List<IAttributeDescriptionHolder> _Attributes;

		/// <summary>
		/// Holds restriction metadata.
		/// </summary>
		RestrictionMetadata _RestrictionMetadata;

		/// <summary>
		/// Position in the restored metadata's attribute list; metadata is matched by order, so
		/// each resolution consumes one slot whether or not it matches, and restrictions must be
		/// visited in the same order they were produced.
		/// </summary>
		int _RestrictionAttributeEnumerator;
		#endregion
	}
}
