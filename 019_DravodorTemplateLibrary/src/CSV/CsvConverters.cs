using System;
using System.Collections;
using System.Text;

namespace Dravodor.TemplateLibrary.CSV {
    public class CsvConverters {
        /// <summary>
        /// Index order must match the columns of aActionDecider: quote, separator, LF, CR; any
        /// other character maps to index 4.
        /// </summary>
        private static char[] _arrStateKeys = new char[] { '\"', ';', '\n', '\r' };

        private static readonly char[] _arrForbidden = new char[] { ';', '\r', '\n' };

        /// <summary>
        /// The setter changes both arrays at once so that writing and parsing use the same
        /// separator; it is static and affects every caller.
        /// </summary>
        public static char cSep {
            get {
                return _arrForbidden[ 0 ];
            }
            set {
                _arrStateKeys[ 1 ] = _arrForbidden[ 0 ] = value;
            }
        }

             /// <summary>
        /// Проверка строки на наличие кавычек, запятых и символов новой строки с последующей
        /// обрамкой строки в кавычки.  
        /// </summary>
        /// <param name="sField">строковое поля записия</param>
        /// <returns>Обработанное поле</returns>
        private static string CsvValidation( string sField ) {
            // Only fields containing the separator, a quote or a line break get quoted, with inner quotes
            // doubled, for example a;"b becomes "a;""b".
            if ( sField.IndexOfAny( _arrForbidden ) != -1 || sField.IndexOf( '\"' ) != -1 ) {
                sField = sField.Replace( "\"", "\"\"" );
                sField = sField.Insert( 0, "\"" );
                sField = sField.Insert( sField.Length, "\"" );
            }

            //коррекция переносов строк
            sField = sField.Replace( "\r\n", "\n" );
            return sField;
        }

        /// <summary>
        /// Конвертация содержини ArrayList в формат CSV 
        /// </summary>
        /// <param name="alSource">Конвертируемый ArrayList</param>
        /// <returns>Строка в форамте CSV</returns>
        public static string CsvCombine( ArrayList alSource ) {
            StringBuilder sbBuilder = new StringBuilder();
            StringBuilder sbSubField = new StringBuilder();
            bool requreSeparator = false;  //первый ли эелемент записи

            string sField = string.Empty;
            foreach ( Object oElem in alSource ) {
                // Elements that are not strings are cast to ArrayList, and each item is treated as
                // a string.
                if ( oElem.GetType() == typeof( string ) ) {
                    sField = CsvValidation( oElem as string );
                } else {
                    sbSubField.Remove( 0, sbSubField.Length );
                    sbSubField.Append( '\"' );
                    var alTmpBufer = ( oElem as ArrayList );
                    // List items go inside one quoted field, joined by CRLF; the parser reads
                    // these back as a nested ArrayList.
                    for ( int i = 0; i < alTmpBufer.Count; i++ ) {
                        sbSubField.Append( ( alTmpBufer[i] as string ).Replace( "\"", "\"\"" ).Replace( "\r\n", "\n" ) );
                        if ( i < alTmpBufer.Count - 1 )
                            sbSubField.Append( "\r\n" );
                    }
                    sField = sbSubField.ToString() + '\"';
                }

                // The separator goes before every field except the first, so there is none at the
                // start or end of the record.
                if ( requreSeparator ) {
                    sbBuilder.AppendFormat( "{0}{1}", _arrForbidden[ 0 ], sField );
                } else {
                    requreSeparator = true;
                    sbBuilder.Append( sField );
                }
            }
            return sbBuilder.ToString();
        }

        /// <summary>
        /// Парсинг сообщения в формате CSV
        /// В ходе работы выполняется разделение на поля. Поля в кавычках разделенные переносом строки
        /// записываются в отдельный массив 
        /// </summary>
        /// <param name="sInput">Входная строка</param>
        /// <returns>Успешность разбора</returns>
        public static bool CsvParser( string sInput, ref ArrayList alParsedCsv, ref string sErr ) {
            bool hasSucceeded = true;
            //определение состояния конечного автомата
            int intCurrState, intCsvLen;
            int intCurChar = 0;
            ArrayList alSubField = new ArrayList();
            ArrayList alRecord = new ArrayList();

            StringBuilder sbElement = new StringBuilder( string.Empty );

            //Parsing logic
            intCsvLen = sInput.Length;

            //состояние автомата не равно кавычке
            intCurrState = 0;
            for ( intCurChar = 0; intCurChar < intCsvLen; intCurChar++ ) {
                // Separator, LF and CR give 1, 2 and 3, and a quote gives 0. Any other character
                // gives 4; column 5 is used only for end of input.
                int intNextCharID = GetInputID( sInput[ intCurChar ] );

                //Определяем новое состояние по полученному указателю искомого состояния из
                //массива состояний и ключарегистру полученного символа
                intCurrState = aActionDecider[ intCurrState ][ intNextCharID ];

                // A failing step throws here, while a failure at end of input only returns false.
                if ( !PerformAction( ref intCurrState, sInput[ intCurChar ], ref sbElement, ref alSubField, ref alRecord, ref alParsedCsv ) ) {
                    int excerptLength = 100;
                    sErr = "CSV format syntax error, pos." + intCurChar.ToString();
                    if ( intCurChar > 0 ) {
                        // The excerpt is the 100 characters before the failing position, and only
                        // when more than 100 characters come before it.
                        if ( intCurChar - excerptLength > 0 ) {
                            try {
                                string sEx = sInput.Substring( intCurChar - excerptLength, excerptLength );
                                sErr += " :" + sEx;
                            } catch ( Exception ) {
                            }
                        }
                    }
                    alParsedCsv.Clear();
                    throw new ApplicationException( sErr );
                }
            }
            // Column 5 (end of input) is fed once more after the loop unless a record has just
            // ended, so the last field or record is finished with the character '\0'.
            if ( intCurrState != 0 ) {
                intCurrState = aActionDecider[ intCurrState ][ 5 ];
                if ( !PerformAction( ref intCurrState, '\0', ref sbElement, ref alSubField, ref alRecord, ref alParsedCsv ) ) {
                    sErr = "CSV format syntax error, field is truncated";
                    alParsedCsv.Clear();
                    hasSucceeded = false;
                }
            }
            return hasSucceeded;
        }

        /// <summary>
        /// Разделение множества вводимых значений в автомате на множество ключей индексов
        /// </summary>
        /// <param name="chrInput"> Вводимый символ </param>
        /// <returns> Индекс </returns>
        private static int GetInputID( char chrInput ) {
            int retVal;
            if ( ( retVal = Array.IndexOf<char>( _arrStateKeys, chrInput ) ) == -1 ) {
                retVal = _arrStateKeys.Length;
            }
            return retVal;
        }

        /// <summary>
        /// Парсинг содержимого csv файла
        /// </summary>
        /// <param name="intCurrState"> Номер состояния истинного конечного автомата </param>
        /// <param name="chrInputChar"> Текущий вводимый символ строки </param>
        /// <param name="strElem"> Элемент таблицы </param>
        /// <returns>нормальное ли завершение вызванной процедуры (для строки с ошибкой - exception)</returns> 
        private static bool PerformAction( ref int intCurrState, char chrInputChar, ref StringBuilder strElem, ref ArrayList alSubField, ref ArrayList alRecord, ref ArrayList alParsedCsv ) {

            bool hasSucceeded = true;
            // The flag is true while no earlier lines of a quoted field are held in alSubField,
            // so cases 0 and 5 add a plain string; otherwise they add the nested list.
            bool bFirsm = alSubField.Count == 0;
            switch ( intCurrState ) {
                // The current field ends the record, and a copy of the record is added so that
                // clearing it does not change what was stored.
                case 0: //Запись результата
                    if ( bFirsm ) {
                        alRecord.Add( strElem.ToString() );
                    } else {
                        alSubField.Add( strElem.ToString() );
                        alRecord.Add( alSubField.Clone() );
                        alSubField.Clear();
                    }
                    strElem.Clear();
                    alParsedCsv.Add( alRecord.Clone() );
                    alRecord.Clear();
                    strElem.Remove( 0, strElem.Length );
                    bFirsm = true;
                    break;
                case 1: //Создание строки
                    strElem.Append( chrInputChar );
                    break;
                case 3: //Создание строки ( в кавычках )
                    strElem.Append( chrInputChar );
                    break;
                case 5:
                    //Возможен переход на триггер из состояния записи строки внутри кавычек. Посмотрите
                    //на сгенерированные правила данного автомата, тогда все станет ясно.
                    if ( bFirsm ) {
                        alRecord.Add( strElem.ToString().Clone() );
                    } else {
                        alSubField.Add( strElem.ToString().Clone() );
                        alRecord.Add( alSubField.Clone() );
                        alSubField.Clear();

                    }
                    strElem.Remove( 0, strElem.Length );
                    break;
                // A line break inside a quoted field starts a sub-list, and each line goes into
                // alSubField.
                case 7:
                    //Переход состояние вхождения одной записи в другую
                    if ( bFirsm ) {
                        bFirsm = false;
                    }
                    if ( strElem.Length != 0 ) {
                        alSubField.Add( strElem.ToString().Clone() );
                        strElem.Remove( 0, strElem.Length );
                    } else {
                        alSubField.Add( string.Empty );
                    }
                    break;
                case 8:
                    hasSucceeded = false;
                    //Фатальная ошибка.
                    break;
                default:
                    break;
            }

            return hasSucceeded;
        }

        /// <summary>
        /// Правила перехода для истинного конечного автомата :
        ///
        ///                  \" |   ;   |  \n |  \r | Other | EOF
        ///		  ________________________________________________
        ///   0   | QUOTE	   |FIELD  |EOLINE|EOLINE|FIELD |FIELD
        ///   1   | FIELD      |FIELD2 |FIELD1|FIELD2|FIELD1|FIELD2
        ///   2   | QUOTING    |FIELD1 |QUOTING|QUOTING|ERROR--|QUOTING
        ///   3   | UNQUOTING  |FIELD1 |UNQUOTING||UNQUOTING|ERROR--|UNQUOTING
        ///   4   | FIELD1     |ERROR  |FIELD1|FIELD2|ERROR  |FIELD2
        ///   5   | FIELD2     |FIELD2 |FIELD2|FIELD1|ERROR  |FIELD2
        ///   6   | EOLINE     |ERROR  |ERROR |ERROR |ERROR  |ERROR
        ///   7   | END_FIELD  |FIELD  |EOLINE|EOLINE|FIELD  |FIELD
        /// </summary>
        private static int[][] aActionDecider = new int[][] {
        //            " | ;  | \n | \r | Other	| EOF
        new int[]{2, 5, 0, 4, 1, 0 },//0
        new int[]{1, 5, 0, 4, 1, 0},//1
        //Далее прямой обход автомата условие \" | ;  | \n | \r |	Other | EOF
        //																		  |
        //																		  v
        new int[]{4, 3, 6, 2, 3, 8},//2 							//Ошибка перехода
        new int[]{4, 3, 3, 6, 3, 8},//3
        new int[]{3, 5, 0, 4, 6, 0},//4
        new int[]{2, 5, 0, 4, 1, 0},//5						//Ошибка перехода
        new int[]{8, 8, 7, 8, 8, 8},//6	//Полыий отлой
        new int[]{4, 3, 3, 8, 3, 8},//7	//Вход внутнренний записи
        new int[]{8, 8, 8, 8, 8, 8},//8	//Ошибка
        };
    }
}
