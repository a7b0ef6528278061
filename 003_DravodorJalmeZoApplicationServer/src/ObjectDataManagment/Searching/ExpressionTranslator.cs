/*
 * Turns a search expression tree into nested DS.TableRestriction structures, and rebuilds the tree
 * from a restriction's embedded metadata. ToTableRestriction walks Expression recursively.
 * MultiOperatorExpression nodes become AND or OR groups, and unary and binary nodes become exist,
 * not and property restrictions. Relative dates are turned into concrete ranges using the current
 * local clock and the thread culture's calendar. Most leaf restrictions on a field with a parent
 * field are wrapped in sub-restrictions keyed by the parent tags, and the whole tree is also
 * XML-serialized into a comment restriction appended at the top level, which FromTableRestriction
 * later reads back instead of parsing the MAPI structures.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using String = System.String;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;
using Dravodor.JalmeZo.ApplicationServer.Utilities;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching
{
	/// <summary>
	/// Creates MAPI <see cref="DS.TableRestriction"/> structures based on expression expression tree.
	/// </summary>
	public class ExpressionTranslator
	{
		/// <summary>
		/// The site is only consulted during translation: for string values on 0x0F00-typed fields
		/// that do not parse as an OID, and, when it also implements IExpressionTranslatorSite2,
		/// for the current user in EqualsI.
		/// </summary>
		public ExpressionTranslator(IExpressionTranslatorSite expressionTranslatorSite)
		{
			ExpressionTranslatorSite = expressionTranslatorSite;
		}

		/// <summary>
		/// Gets or sets the expression tree to be translated into MAPI.
		/// </summary>
		public Expression Expression { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to seach in subobjects/child objects.
		/// </summary>
		public bool SearchInSubObjects { get; set; }

		/// <summary>
		/// Replaceable after construction; the translation reads whatever instance is set at the
		/// moment a restriction is built.
		/// </summary>
		public IExpressionTranslatorSite ExpressionTranslatorSite { get; set; }

		/// <summary>
		/// Gets or sets the text writer to which messgaes about minor problems during translation are spit out.
		/// </summary>
		public TextWriter WarningsTextWriter { get; set; }

		/// <summary>
		/// Creates <see cref="DS.PropertyValue"/> structure from specified property type and value.
		/// </summary>
		/// <param name="tagType">Type of the property value to create.</param>
		/// <param name="value">Value to store in the property value.</param>
		/// <returns>Property value created from the property type and the specified value.</returns>
		private static DS.PropertyValue _ConvertObjectToPropertyValue(short tagType, object value)
		{
			// Masking with 0x7FFF clears only the top bit of the 16-bit type and keeps the 0x1000
			// multi-value flag, so PropertyValueHelper still receives a multi-value type where the
			// tag has one.
			short type = (short)(tagType & 0x7FFF);
		    // A TimeSpan used as a PT_SYSTIME value, single or multi-value, becomes a length in
		    // FILETIME units (100 ns ticks), not a point in time. The span is added to a fixed
		    // reference date and the reference FILETIME is subtracted again. For example, one day
		    // gives 864000000000.
		    if ((type & ~0x1000) == PropertyTag.PT_SYSTIME && value is TimeSpan)
			{
				TimeSpan timeSpan = (TimeSpan)value;
				DateTime referenceDateTime = new DateTime(2000, 1, 1);
				long referenceFileTime = referenceDateTime.ToFileTime();
				value = (referenceDateTime + timeSpan).ToFileTime() - referenceFileTime;
			}
		    // A multi-value tag given a single value gets a one-element array of that value's
		    // runtime type, so a scalar can be compared against a multi-value field; values that
		    // are already arrays pass through unchanged.
		    if ((tagType & 0x1000) != 0 && !(value is Array))
		    {
		        Array array = Array.CreateInstance(value.GetType(), 1);
		        array.SetValue(value, 0);
		        value = array;
		    }
			return PropertyValueHelper.FromObject(type, value);
		}

		/// <summary>
		/// Converts an object into a single property <see cref="DS.ObjectProperty"/>.
		/// </summary>
		/// <param name="tag">Property tag.</param>
		/// <param name="value">Value.</param>
		/// <returns>Single property.</returns>
		private static DS.ObjectProperty _ConvertObjectToProperty(DS.TPropertyTag tag, object value)
		{
			// The property value's type is taken from the tag, so the same object yields different
			// property values for tags of different types.
			return new DS.ObjectProperty(tag, _ConvertObjectToPropertyValue(tag.Type, value));
		}

		/// <summary>
		/// Creates restriction of the form leftExpression Not(&lt;rightStartExpression) And Not(&gt;rightEndExpression).
		/// </summary>
		/// <remarks>
		/// leftExpression is assumed to evaluate to a field or subject field. If it evaluates to a property to which other properties are attached then
		/// it's expanded to contain right bracnhes. If done so then the whole range restriction is returned as an expression (MultiOperatorExpression)
		/// which should be further converted into MAPI restriction structures.
		/// </remarks>
		/// <param name="leftExpression"></param>
		/// <param name="rightStartExpression"></param>
		/// <param name="rightEndExpression"></param>
		/// <returns></returns>
		private object _CreateRangeRestriction(Expression leftExpression, Expression rightStartExpression, Expression rightEndExpression)
		{
			// A field nested under a parent field is replaced by an
			// InternalFieldReferenceExpression wrapping it before the three conditions below are
			// built, so all three legs use that wrapper as their left side.
			var field = leftExpression as FieldReferenceExpression;
			if (field != null && field.ParentFieldReferenceExpression != null)
			{
				leftExpression = new InternalFieldReferenceExpression(field);
			}
			// For a start S and end E the group reads not(field < S) and not(field > E) and
			// exists(field); the exists leg additionally requires the field to be present.
			var multiOperatorExpression = new MultiOperatorExpression(
				MultiOperator.And,
				new Expression[]
				{
				//! Negation operators ("!") are used because "rightStartExpression <= leftExpression <rightEndExpression"  MAPI operators do not support full multivalued semanticts (they're like Exchange's subset operators).
		new UnaryOperatorExpression(UnaryOperator.Not, new BinaryOperatorExpression(leftExpression, BinaryOperator.Less, rightStartExpression)),
		new UnaryOperatorExpression(UnaryOperator.Not, new BinaryOperatorExpression(leftExpression, BinaryOperator.Greater, rightEndExpression)),
		new UnaryOperatorExpression(UnaryOperator.Exists, leftExpression)
				});
			// With three operands _ToTableRestriction never unwraps the group, so the result is a
			// RES_AND DS.TableRestriction, which is what every caller of this method casts it to.
			return _ToTableRestriction(multiOperatorExpression);
		}

		/// <summary>
		/// Gets the current date and time.
		/// </summary>
		/// <returns>Current date and time.</returns>
		private static DateTime _GetCurrentDateTime()
		{
			// Every relative-date range and N-days comparison takes its current moment from here,
			// in local time.
			return DateTime.Now;
		}

		/// <summary>
		/// Gets the current culture calender.
		/// </summary>
		/// <returns>Calender associated with the current culture.</returns>
		private static Calendar _GetCurrentCalendar()
		{
			// The calendar of the current thread's culture drives the month and week arithmetic,
			// so results depend on the culture active on the calling thread.
			return System.Threading.Thread.CurrentThread.CurrentCulture.Calendar;
		}

		/// <summary>
		/// Creates restriction on the current month (relative to the current time).
		/// </summary>
		/// <param name="leftExpression">Field or subject field expression.</param>
		/// <param name="monthsDelta">Number of months to shift months-range forward or backward.</param>
		/// <returns>Restriction structure.</returns>
		private object _CreateRestrictionOnCurrentMonth(Expression leftExpression, int monthsDelta)
		{
			DateTime now = _GetCurrentDateTime();
			var calendar = _GetCurrentCalendar();
			if (monthsDelta != 0)
			{
				// AddMonths clamps the day when the target month is shorter, but only the year and
				// month of the shifted value are used below, so the clamp does not affect the
				// range.
				now = calendar.AddMonths(now, monthsDelta);
			}
			int year = calendar.GetYear(now);
			int month = calendar.GetMonth(now);
			// The year and month come from the culture calendar, as do the shift and the day count.
			DateTime result1 = new DateTime(year, month, 1, 0, 0, 0, 0, calendar, now.Kind);
			// For a 30-day month the range runs from day 1 at 00:00:00.000 to day 30 at
			// 23:59:59.999, both built in the culture calendar and keeping the Kind of now.
			DateTime result2 = new DateTime(year, month, calendar.GetDaysInMonth(year, month), 23, 59, 59, 999, calendar, now.Kind);
			return _CreateRangeRestriction(leftExpression,
				new PrimitiveValueExpression(ToDatabaseTime(result1, leftExpression)),
				new PrimitiveValueExpression(ToDatabaseTime(result2, leftExpression)));
		}

		/// <summary>
		/// Only a FieldReferenceExpression can supply a format; any other expression passes a null
		/// format, which leaves the DateTime unchanged.
		/// </summary>
		public static object ToDatabaseTime(DateTime value, Expression expression)
		{
			var fieldReferenceExpression = expression as FieldReferenceExpression;
			AttributeFormat? attributeFormat = null;
			if (fieldReferenceExpression != null)
			{
				attributeFormat = fieldReferenceExpression.FieldFormat;
			}
			return ToDatabaseTime(value, attributeFormat);
		}

		public static object ToDatabaseTime(DateTime value, AttributeFormat? attributeFormat)
		{
			bool convertToLocalTime = true;
			if (attributeFormat.HasValue)
			{
				switch (attributeFormat.Value)
				{
					case AttributeFormat.DateUTC:
					convertToLocalTime = false;
					break;
				}
			}
			// Only DateUTC alters the value: its Kind becomes Utc while the clock reading stays
			// the same, so no time-zone shift happens; any other format, or none, returns the
			// DateTime exactly as given.
			return convertToLocalTime ? value : DateTime.SpecifyKind(value, DateTimeKind.Utc);
		}

		/// <summary>
		/// Creates restriction on the current day (relative to the current time).
		/// </summary>
		/// <param name="leftExpression">Field or subject field expression.</param>
		/// <param name="daysDelta">Number of days to shift days-range forward or backward.</param>
		/// <returns>Restriction structure.</returns>
		private object _CreateRestrictionOnCurrentDay(Expression leftExpression, int daysDelta)
		{
			DateTime now = _GetCurrentDateTime();
			if (daysDelta != 0)
			{
			    // Whole days are added as a TimeSpan; for example a delta of -1 at 00:30 lands on
			    // 00:30 of the previous day, and only that date is used next.
			    now += TimeSpan.FromDays(daysDelta);
			}

		    // The date parts come from DateTime's own properties, not the culture calendar, and
		    // the two bounds cover the whole day from midnight to 23:59:59.999.
		    DateTime result1 = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0, 0, now.Kind);
		    DateTime result2 = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59, 999, now.Kind);
		    return _CreateRangeRestriction(leftExpression,
		                                   new PrimitiveValueExpression(ToDatabaseTime(result1, leftExpression)),
		                                   new PrimitiveValueExpression(ToDatabaseTime(result2, leftExpression)));
		}

		/// <summary>
		/// Gets the first day of the week from the culture information associated with the current culture.
		/// </summary>
		/// <returns>First day of the week.</returns>
		private static DayOfWeek _GetFirstDayOfWeek()
		{
			return Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
		}

		/// <summary>
		/// Creates restriction for the current week.
		/// </summary>
		/// <param name="leftExpression">Field or subject field expression.</param>
		/// <param name="weeksDelta">Shift to shift restriction week forward or backward.</param>
		/// <returns>Restriction structure.</returns>
		private object _CreateRestrictionOnCurrentWeek(Expression leftExpression, int weeksDelta)
		{
			DateTime now = _GetCurrentDateTime();
		    var calendar = _GetCurrentCalendar();
            if (weeksDelta != 0)
			{
                // Shifting by weeks first means the walk back below finds the first day of the
                // shifted week, not of the current one.
                now = calendar.AddWeeks(now, weeksDelta);
			}
			//! The code below insures that Now.DayOfWeek represents the first day of the week.
			//! It depends on various culture specific settings.
		    DayOfWeek firstDayOfWeek = _GetFirstDayOfWeek();
            // Steps back one day at a time until the culture's first weekday is reached; for
            // example with Monday as the first day and now on a Thursday, three steps land on
            // Monday, and if now is already Monday the loop does not run.
            while (calendar.GetDayOfWeek(now) != firstDayOfWeek)
			{
                now = calendar.AddDays(now, -1);
			}
			// The start bound drops the time of day, giving midnight of the week's first day.
			DateTime startOfWeek = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0, 0, now.Kind);

            // Six days after the first day is the week's last day; a week starting on Sunday ends
            // on Saturday, closed at 23:59:59.999.
            now = calendar.AddDays(now, 6);
			DateTime endOfWeek = new DateTime(now.Year , now.Month, now.Day, 23, 59, 59, 999, now.Kind);
			return _CreateRangeRestriction(leftExpression,
				new PrimitiveValueExpression(ToDatabaseTime(startOfWeek, leftExpression)),
				new PrimitiveValueExpression(ToDatabaseTime(endOfWeek, leftExpression)));
		}

		/// <summary>
		/// Creates MAPI restriction structure out of an <see cref="Expression"/> node.
		/// </summary>
		/// <param name="expression">Expression to be translated to MAPI restriction structures.</param>
		/// <returns>Restriction structure based on the expression.</returns>
		private object _ToTableRestriction(Expression expression)
		{
			// Group nodes recurse into their children; everything else is handed to
			// _GetRestrictionByExpression, which in turn calls back here for nested operands.
			var multiOperatorExpression = expression as MultiOperatorExpression;
			if (multiOperatorExpression != null)
			{
				if (multiOperatorExpression.Expressions != null)
				{
					var expressions = multiOperatorExpression.Expressions;
					int expressionsLength = expressions.Length;
					int restrictionType;
					switch (multiOperatorExpression.Operator)
					{
						case MultiOperator.And:
							restrictionType = PropertyTag.RES_AND;
							break;
						case MultiOperator.Or:
							restrictionType = PropertyTag.RES_OR;
							break;
						default:
							throw new InvalidOperationException();
					}
					var restrictions = new object[expressionsLength];
					// Children are translated in order before the count checks, so even a single
					// child goes through full translation.
					for (int i = 0; i != expressionsLength; i++)
					{
						restrictions[i] = _ToTableRestriction(expressions[i]);
					}
					// An empty group gets type 0xFFFF with an empty array, the type
					// ToNullableTableRestriction treats as no restriction; a single child is
					// returned unwrapped, so the result may be some other restriction object than
					// a DS.TableRestriction.
					if (expressionsLength == 0)
					{
						restrictionType = 0xFFFF;
					}
					else if (expressionsLength == 1)
					{
						return restrictions[0];
					}
					return new DS.TableRestriction(restrictionType, restrictions);
				}
				else
				{
					// A group whose Expressions array is null is treated the same as an empty
					// group.
					return new DS.TableRestriction(0xFFFF, new object[0]);
				}
			}
			else
			{
				return _GetRestrictionByExpression(expression);
			}
		}

		/// <summary>
		/// Creates MAPI restriction structure out of an <see cref="Expression"/> node known to be the operand of unary operator Not.
		/// </summary>
		/// <param name="expression">Expression denoting negated expression tree.</param>
		/// <returns>Restriction structure based on the expression.</returns>
		private object _GetRestrictionByExpressionForUnaryOperatorNot(Expression expression)
		{
			// Only a negated Exists on a field reference is handled specially: RES_NOT wraps the
			// bare RES_EXIST and the parent chain is applied around the negation, so for a nested
			// field the not-exists test sits inside the sub-restriction keyed by the parent's tag.
			var unaryOperatorExpression = expression as UnaryOperatorExpression;
			if (unaryOperatorExpression != null)
			{
				var fieldReferenceExpression = unaryOperatorExpression.Expression as FieldReferenceExpression;
				if (fieldReferenceExpression != null)
				{
					if (unaryOperatorExpression.Operator == UnaryOperator.Exists)
					{
						//! if field is not supposed to exist...
						var existRestriction = new DS.TableRestriction(PropertyTag.RES_EXIST, new object[] { new DS.ExistRestriction(fieldReferenceExpression.FieldTag) });
						//...get the negation
						var notRestriction = new DS.TableRestriction(PropertyTag.RES_NOT, new object[] { existRestriction });
						//...and apply the sub restriction to it.
						return _ApplySubRestriction(unaryOperatorExpression.Expression, notRestriction);
					}
				}
				else
				{
					// A unary node over a non-field operand is translated as a whole and negated.
					return new DS.TableRestriction(PropertyTag.RES_NOT, new object[] { _ToTableRestriction(unaryOperatorExpression.Expression) });
				}
			}
			// Reached for non-unary operands and for unary operators other than Exists on a field;
			// the entire operand is translated and then wrapped in RES_NOT.
			return new DS.TableRestriction(PropertyTag.RES_NOT, new object[] { _ToTableRestriction(expression) });
		}

		/// <summary>
		/// Creates MAPI restriction structure out of an <see cref="Expression"/> node known to be not a <see cref="MultiOperatorExpression"/>.
		/// </summary>
		/// <param name="expression"><see cref="Expression"/> node known to be not a <see cref="MultiOperatorExpression"/> node.</param>
		/// <returns>Restriction structure based on the expression.</returns>
		private object _GetRestrictionByExpression(Expression expression)
		{
			var unaryOperatorExpression = expression as UnaryOperatorExpression;
			if (unaryOperatorExpression != null)
			{
				var fieldReferenceExpression = unaryOperatorExpression.Expression as FieldReferenceExpression;
				// Exists and EqualsI read the operand as a field reference; Not passes the operand
				// on without that requirement.
				switch (unaryOperatorExpression.Operator)
				{
					case UnaryOperator.Not:
						return _GetRestrictionByExpressionForUnaryOperatorNot(unaryOperatorExpression.Expression);

					case UnaryOperator.Exists:
						var existRestriction = new DS.TableRestriction(PropertyTag.RES_EXIST, new object[] { new DS.ExistRestriction(fieldReferenceExpression.FieldTag) });
						return _ApplySubRestriction(unaryOperatorExpression.Expression, existRestriction);

					case UnaryOperator.EqualsI:
						// EqualsI needs the extended site interface to reach the user session, and
						// throws ApplicationException without it.
						var eS = ExpressionTranslatorSite as IExpressionTranslatorSite2;
						if (eS == null)
							throw new System.ApplicationException("(ExpressionTranslator.ExpressionTranslatorSite is IExpressionTranslatorSite2) == null");
						
						DS.OID me = eS.UserSession.AccessControlManager.CurrentUserOID;
						string s = eS.UserSession.ObjectDataManager.GetObjectDisplayName(me);
						// The field is compared for equality with the current user's OID,
						// converted to a property of the field's own tag; this branch returns
						// without applying the parent sub-restriction chain.
						var cRfe = new DS.PropertyRestriction
						{
							PropertyTag = fieldReferenceExpression.FieldTag,
							PropertyValue = _ConvertObjectToProperty(fieldReferenceExpression.FieldTag, eS.UserSession.AccessControlManager.CurrentUserOID),
							relop = PropertyTag.RELOP_EQ
						};
						var res = new DS.TableRestriction(PropertyTag.RES_PROPERTY, new object[] { cRfe });
						return res;

					default:
						throw new InvalidOperationException();
				}
			}
			var binaryOperatorExpression = expression as BinaryOperatorExpression;
			if (binaryOperatorExpression != null)
			{
				var leftExpression = binaryOperatorExpression.LeftExpression;
				var binaryOperator = binaryOperatorExpression.Operator;
				var rightExpression = binaryOperatorExpression.RightExpression;
				// The left side of every binary node is cast to a field reference, and its tag
				// type, with flags removed, selects the OID and string handling below.
				var fieldReferenceExpression = (FieldReferenceExpression)leftExpression;
				var rightValueExpression = rightExpression;
				var tag = fieldReferenceExpression.FieldTag;
				var type = PropertyTag.TypeRemoveFlags(tag.Type);

				// GreaterNDays compares the field with the current local moment moved by the
				// interval, forward when Positive and backward otherwise; for example a 3-day
				// interval with a negative sign gives field > now minus 3 days, exact to the tick,
				// without passing through ToDatabaseTime.
				if (binaryOperator == BinaryOperator.GreaterNDays)
				{
					var nDaysExpression = (NDaysExpression)rightValueExpression;
					DateTime now = _GetCurrentDateTime();
                    if (nDaysExpression.Operation == OperationSign.Positive)
					{
						//! Cannot use now.AddDays() here because Date might be a fraction of the complete interval.
                        now += nDaysExpression.Interval;
					}
					else
					{
                        now -= nDaysExpression.Interval;
					}
					var restriction = new DS.PropertyRestriction
					                  	{
					                  		PropertyTag = tag,
					                  		PropertyValue = _ConvertObjectToProperty(tag, now),
					                  		relop = PropertyTag.RELOP_GT
					                  	};
					return _ApplySubRestriction(binaryOperatorExpression, new DS.TableRestriction(PropertyTag.RES_PROPERTY, new object[] { restriction }));
				}
				else if (binaryOperator == BinaryOperator.LessNDays)
				{
					// LessNDays builds the same shifted moment as GreaterNDays and differs only in
					// using RELOP_LT.
					var nDaysExpression = (NDaysExpression)rightValueExpression;
					DateTime now = _GetCurrentDateTime();
                    if (nDaysExpression.Operation == OperationSign.Positive)
					{
						//! Cannot use now.AddDays() here because Date might be a fraction of the complete interval.
						now += nDaysExpression.Interval;
					}
					else
					{
                        now -= nDaysExpression.Interval;
					}
					var restriction = new DS.PropertyRestriction
					                  	{
					                  		PropertyTag = tag,
					                  		PropertyValue = _ConvertObjectToProperty(tag, now),
					                  		relop = PropertyTag.RELOP_LT
					                  	};
					return _ApplySubRestriction(binaryOperatorExpression, new DS.TableRestriction(PropertyTag.RES_PROPERTY, new object[] { restriction }));
				}
				else if (binaryOperator == BinaryOperator.Between)
				{
					// Between reuses the three-leg range restriction built from the range's start
					// and end expressions, then applies the parent chain around the whole group.
					var rangeExpression = (RangeExpression)rightValueExpression;
					var rangeRestriction = (DS.TableRestriction)_CreateRangeRestriction(leftExpression, rangeExpression.StartExpression, rangeExpression.EndExpression);
					return _ApplySubRestriction(binaryOperatorExpression, rangeRestriction);
				}
				else
				{
				var propertyRestriction = new DS.PropertyRestriction();
				propertyRestriction.PropertyTag = tag;
				var primitiveValueExpression = rightValueExpression as PrimitiveValueExpression;
				if (primitiveValueExpression != null)
				{
					object rightValue = primitiveValueExpression.Value;
					// For a 0x0F00-typed field a value that is not already a DS.OID is read as a
					// string and parsed with OID.FromFormattedString; any exception from the parse
					// is swallowed and only marks the parse as failed.
					if (type == 0x0F00 && !(rightValue is DS.OID))
					{
						string rightValueString = (string)rightValue;
						bool ok = false;
						try
						{
							rightValue = OID.FromFormattedString(rightValueString);
							ok = true;
						}
						catch
						{
						}
						if (!ok)
						{
							// When the string is not a formatted OID, the site builds the
							// restriction from the field and the raw string, and that result
							// replaces the property comparison entirely.
							var restriction2 = ExpressionTranslatorSite.BuildSubObjectRestriction(fieldReferenceExpression, rightValueString);
							return _ApplySubRestriction(binaryOperatorExpression, restriction2);
						}
					}
					// Reached with a plain value or a successfully parsed OID; the relop is filled
					// in by the operator switch below.
					propertyRestriction.PropertyValue = _ConvertObjectToProperty(tag, rightValue);
				}
				else
				{
					var relativeDateTimeExpression = (RelativeDateTimeExpression)rightValueExpression;
					var dateTimeRelativeness = relativeDateTimeExpression.DateTimeRelativeness;
					switch (dateTimeRelativeness)
					{
						// AnyTime ignores the operator and only requires the field to exist.
						case DateTimeRelativeness.AnyTime:
							var existRestriction = new DS.TableRestriction(PropertyTag.RES_EXIST, new object[] { new DS.ExistRestriction(fieldReferenceExpression.FieldTag) });
							return _ApplySubRestriction(binaryOperatorExpression, existRestriction);

						case DateTimeRelativeness.Last7Days:
							// Last7Days runs from midnight seven days back to the current moment;
							// at 15:00, for example, it covers 00:00 seven days earlier through
							// 15:00 today.
							DateTime now1 = _GetCurrentDateTime();
							var calendar = _GetCurrentCalendar();
							DateTime restrictionEnd = now1;
							now1 = calendar.AddDays(now1, -7);
							DateTime restrictionStart = new DateTime(now1.Year, now1.Month, now1.Day, 0, 0, 0, 0, now1.Kind);
							return _ApplySubRestriction(binaryOperatorExpression, (DS.TableRestriction)_CreateRangeRestriction(leftExpression,
								new PrimitiveValueExpression(ToDatabaseTime(restrictionStart, leftExpression)),
								new PrimitiveValueExpression(ToDatabaseTime(restrictionEnd, leftExpression))));

						case DateTimeRelativeness.Next7Days:
							// Next7Days starts at tomorrow 00:00 and ends six days later at
							// 23:59:59.999, which is seven whole days with today left out.
							DateTime now2 = _GetCurrentDateTime();
							var calendar2 = _GetCurrentCalendar();
							now2 = calendar2.AddDays(now2, 1);
							DateTime restrictionStart2 = new DateTime(now2.Year, now2.Month, now2.Day, 0, 0, 0, 0, now2.Kind);
							now2 = calendar2.AddDays(now2, 6);
							DateTime restrictionEnd2 = new DateTime(now2.Year, now2.Month, now2.Day, 23, 59, 59, 999, now2.Kind);
							return _ApplySubRestriction(binaryOperatorExpression, (DS.TableRestriction)_CreateRangeRestriction(leftExpression,
								new PrimitiveValueExpression(ToDatabaseTime(restrictionStart2, leftExpression)),
								new PrimitiveValueExpression(ToDatabaseTime(restrictionEnd2, leftExpression))));

						case DateTimeRelativeness.Today:
							// The day, month and week cases all ignore the operator and use a
							// range shifted by -1, 0 or +1 units from now.
							return _ApplySubRestriction(binaryOperatorExpression, (DS.TableRestriction)_CreateRestrictionOnCurrentDay(leftExpression, 0));

						case DateTimeRelativeness.Yesterday:
							return _ApplySubRestriction(binaryOperatorExpression, (DS.TableRestriction)_CreateRestrictionOnCurrentDay(leftExpression, -1));

						case DateTimeRelativeness.Tomorrow:
							return _ApplySubRestriction(binaryOperatorExpression, (DS.TableRestriction)_CreateRestrictionOnCurrentDay(leftExpression, 1));

						case DateTimeRelativeness.CurrentMonth:
							return _ApplySubRestriction(binaryOperatorExpression, (DS.TableRestriction)_CreateRestrictionOnCurrentMonth(leftExpression, 0));

						case DateTimeRelativeness.PreviousMonth:
							return _ApplySubRestriction(binaryOperatorExpression, (DS.TableRestriction)_CreateRestrictionOnCurrentMonth(leftExpression, -1));

						case DateTimeRelativeness.NextMonth:
							return _ApplySubRestriction(binaryOperatorExpression, (DS.TableRestriction)_CreateRestrictionOnCurrentMonth(leftExpression, 1));

						case DateTimeRelativeness.CurrentWeek:
							return _ApplySubRestriction(binaryOperatorExpression, (DS.TableRestriction)_CreateRestrictionOnCurrentWeek(leftExpression, 0));

						case DateTimeRelativeness.PreviousWeek:
							return _ApplySubRestriction(binaryOperatorExpression, (DS.TableRestriction)_CreateRestrictionOnCurrentWeek(leftExpression, -1));

						case DateTimeRelativeness.NextWeek:
							return _ApplySubRestriction(binaryOperatorExpression, (DS.TableRestriction)_CreateRestrictionOnCurrentWeek(leftExpression, 1));

						case DateTimeRelativeness.LessThanToday:
							DateTime now3 = _GetCurrentDateTime();
							// The four cases from here set only the compared value and break to
							// the operator switch, so the relop comes from the binary operator;
							// the values are midnight today, 23:59:59 today, or now cut to whole
							// seconds, and they bypass ToDatabaseTime.
							propertyRestriction.PropertyValue = _ConvertObjectToProperty(tag, new DateTime(now3.Year, now3.Month, now3.Day, 0, 0, 0));
							break;

						case DateTimeRelativeness.GreaterThanToday:
							DateTime now4 = _GetCurrentDateTime();
							propertyRestriction.PropertyValue = _ConvertObjectToProperty(tag, new DateTime(now4.Year, now4.Month, now4.Day, 23, 59, 59));
							break;

						case DateTimeRelativeness.LessThanNow:
						case DateTimeRelativeness.GreaterThanNow:
							DateTime now5 = _GetCurrentDateTime();
							propertyRestriction.PropertyValue = _ConvertObjectToProperty(tag, new DateTime(now5.Year, now5.Month, now5.Day, now5.Hour, now5.Minute, now5.Second));
							break;

						default:
							throw new InvalidOperationException("Unknown DateTimeRelativeness value.");
					}
				}
				// Any operator not listed here leaves relop at its default value.
				switch (binaryOperator)
				{
					case BinaryOperator.Equals:
						propertyRestriction.relop = PropertyTag.RELOP_EQ;
						if (type == PropertyTag.PT_STRING8 || type == PropertyTag.PT_UNICODE)
						{
							// FL_IGNORECASE								0x00010000
							// NMP_SUBSTRING								0x0000001e
							propertyRestriction.Parameters.SetStringFuzzyLevel(0x00010000, 30);
						}
						break;
					case BinaryOperator.Greater:
						propertyRestriction.relop = PropertyTag.RELOP_GT;
						break;
					case BinaryOperator.Less:
						propertyRestriction.relop = PropertyTag.RELOP_LT;
						break;
					case BinaryOperator.Contains:
						// Contains uses the same equality relop as Equals, adds the substring flag
						// to the fuzzy level, and applies it for any property type, whereas Equals
						// sets fuzzy matching only for string types.
						propertyRestriction.relop = PropertyTag.RELOP_EQ;
						// FL_SUBSTRING									0x00000001
						// FL_IGNORECASE								0x00010000
						// NMP_SUBSTRING								0x0000001e
						propertyRestriction.Parameters.SetStringFuzzyLevel(0x00010000 | 0x00000001, 30);
						break;
				}
				return _ApplySubRestriction(binaryOperatorExpression, new DS.TableRestriction(PropertyTag.RES_PROPERTY, new object[] { propertyRestriction }));
				}
			}
			// Node types other than groups, unary and binary nodes cannot be translated.
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Wraps a leaf restriction in sub-restrictions for the parent fields of the field it
		/// tests; skippable nodes, nodes without a field and top-level fields get the restriction
		/// back unchanged.
		/// </summary>
		private object _ApplySubRestriction(Expression expression, DS.TableRestriction restriction)
		{
			if (expression is IMetaDataSkipable)
				return restriction;

			if (expression == null)
				return restriction;

			FieldReferenceExpression fieldReferenceExpression = null;
			var binaryOperatorExpression = expression as BinaryOperatorExpression;
			if (binaryOperatorExpression != null)
			{
				// A binary node whose left side is skippable is also returned as is, even though
				// the node itself is not skippable.
				if (binaryOperatorExpression.LeftExpression is IMetaDataSkipable)
					return restriction;

				// For binary nodes the field is the left side; any other node is itself checked
				// for being a field reference.
				fieldReferenceExpression = binaryOperatorExpression.LeftExpression as FieldReferenceExpression;
			}
			else
			{
				fieldReferenceExpression = expression as FieldReferenceExpression;
			}
			if (fieldReferenceExpression == null)
			{
				return restriction;
			}
			var subRestriction = _ApplySubRestrictions(fieldReferenceExpression, restriction);
			if (subRestriction != null)
			{
				return subRestriction.Value;
			}
			return restriction;
		}

		/// <summary>
		/// Recurses up the parent chain: for field C under B under A, the first level wraps the
		/// restriction keyed by B's tag, that result is wrapped in RES_SUBRESTRICTION and keyed by
		/// A's tag, and A, having no parent, stops the recursion, so the outermost level is
		/// returned.
		/// </summary>
		private DS.SubRestriction? _ApplySubRestrictions(FieldReferenceExpression fieldReferenceExpression, DS.TableRestriction tableRestriction)
		{
			if (fieldReferenceExpression.ParentFieldReferenceExpression == null)
			{
				// A null return means the field has no parent, and the caller keeps the
				// restriction unwrapped.
				return null;
			}
			var subRestriction = new DS.SubRestriction
			                     	{
										PropertyTagSubObject = fieldReferenceExpression.ParentFieldReferenceExpression.FieldTag,
			                     		Restriction	= tableRestriction
			                     	};
			var subParentSubRestriction = _ApplySubRestrictions(fieldReferenceExpression.ParentFieldReferenceExpression, new DS.TableRestriction(PropertyTag.RES_SUBRESTRICTION, new object[] { subRestriction }));
			if (subParentSubRestriction != null)
			{
				return subParentSubRestriction;
			}
			return subRestriction;
		}

		/// <summary>
		/// Throws if Expression is unset; otherwise the translated tree is followed by the
		/// serialized metadata as an extra element of the top-level restriction array.
		/// </summary>
		public DS.TableRestriction ToTableRestriction()
		{
			var expression = Expression;
			if (expression == null)
			{
				throw new InvalidOperationException("Expression property was not set.");
			}
			DS.TableRestriction resultRestriction;
			var result = _ToTableRestriction(expression);
			if (result is DS.TableRestriction)
			{
				resultRestriction = (DS.TableRestriction)result;
			}
			else
			{
				// A bare restriction object is wrapped in a one-element DS.TableRestriction whose
				// type is derived from its runtime class.
				resultRestriction = new DS.TableRestriction(GetTableRestrictionType(result), new object[] { result });
			}
			var metaRestriction = _CreateMetaRestriction(Expression, SearchInSubObjects);
			if (metaRestriction != null)
			{
				var tableResRestriction = resultRestriction.Restriction;
				if (tableResRestriction == null)
				{
					tableResRestriction = new object[0];
				}
				int restCount = tableResRestriction.Length;
				// The comment restriction is appended after the existing entries; for example a
				// two-term AND gets a third element, and an empty 0xFFFF restriction gets one
				// element but keeps its type.
				Array.Resize(ref tableResRestriction, restCount + 1);
				tableResRestriction[restCount] = metaRestriction;
				resultRestriction.Restriction = tableResRestriction;
			}
			return resultRestriction;
		}
		/// <summary>
		/// Serializes the root expression and the sub-object flag with XmlSerializer into a string,
		/// and returns it inside a comment restriction.
		/// </summary>
		private object _CreateMetaRestriction(Expression rootExpression, bool searchInSubObjects)
		{
			var md = new ExpressionMetadata
			{
				Version = 1,
				RootExpression = rootExpression,
				SearchInSubObjects = searchInSubObjects
			};
			var xsw = new StringWriter();
			var xs = new XmlSerializer(typeof(ExpressionMetadata));
			xs.Serialize(xsw, md);
			string metaData = xsw.ToString();

			// The string is stored as a PT_STRING8 property with id 1, the exact id and type
			// _ReadRestrictionMetadata checks for when reading it back.
			var result = new DS.CommentRestriction();
			result.Properties = new DS.ObjectProperty[]
			                    	{
			                    		_ConvertObjectToProperty(new DS.TPropertyTag((short)PropertyTag.PT_STRING8, (short)1), metaData)
			                    	};
			return result;
		}

		/// <summary>
		/// Returns null when Expression is unset or when translation yields the empty 0xFFFF type,
		/// for example an AND group without children.
		/// </summary>
		public DS.TableRestriction? ToNullableTableRestriction()
		{
			if (Expression == null)
			{
				return null;
			}
			var result = ToTableRestriction();
			if (result.RestrictionType == 0xFFFF)
			{
				return null;
			}
			return result;
		}

		/// <summary>
		/// Returns the root expression from the first comment restriction in the array, or null
		/// when none is found or it cannot be read.
		/// </summary>
		private Expression _ReadRestrictionMetadata(object[] restrictions)
		{
			if (restrictions != null)
			{
				foreach (object restriction in restrictions)
				{
					if (restriction is DS.CommentRestriction)
					{
						var commentRestriction = (DS.CommentRestriction)restriction;
						if (commentRestriction.Properties == null || commentRestriction.Properties.Length == 0)
						{
							// A malformed comment restriction ends the scan, so comment
							// restrictions after it are not examined.
							break;
						}
						var property = commentRestriction.Properties[0];
						if (property.PropertyTag.Id != 1 ||
							property.PropertyTag.Type != PropertyTag.PT_STRING8)
						{
							break;
						}
						try
						{
							var sr = new StringReader(property.Value.GetstrVal());
							var serializer = new XmlSerializer(typeof (ExpressionMetadata));
							var expressionMetadata = (ExpressionMetadata) serializer.Deserialize(sr);
							return expressionMetadata.RootExpression;
						}
						catch (Exception ex)
						{
							// Deserialization errors are written to WarningsTextWriter when it is
							// set and otherwise dropped; either way the scan stops and null is
							// returned.
							if (WarningsTextWriter != null)
							{
								WarningsTextWriter.WriteLine("Unable to read restriction metadata. Error: {0}.", ex.Message);
							}
							break;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Rebuilds Expression only from the embedded metadata, and always leaves it as a
		/// MultiOperatorExpression: an empty AND when no metadata is found, or a single-child AND
		/// around a root that is not a group.
		/// </summary>
		public void FromTableRestriction(DS.TableRestriction tableRestriction)
		{
			Expression = _ReadRestrictionMetadata((object[]) tableRestriction.Restriction);
			if (Expression == null)
			{
				Expression = new MultiOperatorExpression(
					MultiOperator.And, new Expression[0]);
			}
			else if (!(Expression is MultiOperatorExpression))
			{
				Expression = new MultiOperatorExpression(
					MultiOperator.And, new[] { Expression });
			}
		}

		/// <summary>
		/// Maps a bare restriction object to its MAPI restriction type; null gives 0xFFFF and any
		/// class not listed falls back to RES_AND.
		/// </summary>
		public static int GetTableRestrictionType(object restriction)
		{
			if (restriction == null)
			{
				return 0xFFFF;
			}
			if (restriction is DS.ExistRestriction)
			{
				return PropertyTag.RES_EXIST;
			}
			if (restriction is DS.PropertyRestriction)
			{
				return PropertyTag.RES_PROPERTY;
			}
			if (restriction is DS.ContentRestriction)
			{
				return PropertyTag.RES_CONTENT;
			}
			if (restriction is DS.CommentRestriction)
			{
				return PropertyTag.RES_COMMENT;
			}
			if (restriction is DS.SubRestriction)
			{
				return PropertyTag.RES_SUBRESTRICTION;
			}
			if (restriction is DS.BitMaskRestriction)
			{
				return PropertyTag.RES_BITMASK;
			}
			return PropertyTag.RES_AND;
		}

		/// <summary>
		/// The XML payload stored inside comment restrictions: the serialized root expression, a
		/// version number and the sub-object flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlRoot(Namespace="", IsNullable=false)]
        public class ExpressionMetadata
        {
            public int Version { get; set; }
            public Expression RootExpression { get; set; }
            /// <summary>
            /// True only when the root is a group with at least one child expression; a root that
            /// is a single non-group node counts as no expression.
            /// </summary>
            public bool HasExpression
            {
                get
                {
                    var multiOperatorExpression = RootExpression as MultiOperatorExpression;
                    if (multiOperatorExpression != null)
                    {
                        if (multiOperatorExpression.Expressions != null)
                        {
                            if (multiOperatorExpression.Expressions.GetLength(0) > 0)
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
            }

            public bool SearchInSubObjects { get; set; }
            /// <summary>
            /// Joins the display names of the root group's children with "; " after every name but
            /// the last child's, so children A, B and C give "A; B; C"; children that yield an
            /// empty name are skipped.
            /// </summary>
            public string GetExpressionAttributesDisplayNames()
            {
                var builder = new StringBuilder();
                var expressionTree = RootExpression as MultiOperatorExpression;
                const string template = "{0}; ";
                if (expressionTree != null)
                {
                    if (expressionTree.Expressions != null)
                    {
                        for (int i = 0, len = expressionTree.Expressions.Length; i < len; i++)
                        {
                            string expression = GetLeftExpression(expressionTree.Expressions[i]);
                            if (!String.IsNullOrEmpty(expression))
                            {
                                if (len - 1 == i)
                                {
                                    builder.AppendFormat("{0}", expression);
                                    break;
                                }
                                builder.AppendFormat(template, expression);
                            }
                        }
                    }
                }
                return builder.ToString();
            }
            /// <summary>
            /// Unwraps one unary operator, then uses the left side's ToString for a binary node or
            /// the display name for a field reference; any other node gives an empty string.
            /// </summary>
            private static string GetLeftExpression(Expression expression)
            {
                var unaryOperatorExpression = expression as UnaryOperatorExpression;
                if (unaryOperatorExpression != null)
                    expression = unaryOperatorExpression.Expression;
                var binaryOperatorExpression = expression as BinaryOperatorExpression;
                if (binaryOperatorExpression != null)
                {
                    return binaryOperatorExpression.LeftExpression.ToString();
                }
                var fieldReferenceExpression = expression as FieldReferenceExpression;
                return fieldReferenceExpression != null
                           ? fieldReferenceExpression.FieldDisplayName
                           : String.Empty;
            }
		}
	}
}
