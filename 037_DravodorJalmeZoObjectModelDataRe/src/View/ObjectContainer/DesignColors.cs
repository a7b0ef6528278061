/*
 * Holds a fixed table of highlight colors that code looks up by a small integer index. All the
 * data lives in one static dictionary, filled when the class is first used. The public constructor
 * makes an instance that carries nothing, and no instance is needed to read the table.
 * ColorTranslator.FromHtml parses each entry from an HTML hex string during type initialization,
 * so a string it cannot parse would fail as a TypeInitializationException on first use of the
 * class, not at lookup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    /// <summary>
    /// Цвета для выделения
    /// </summary>
    class DesignColors
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public DesignColors() { }

        /// <summary>
        /// Keys run without gaps from 1 to 172, so Count is 172. Key 0, negative keys and keys
        /// above 172 are absent: the indexer throws KeyNotFoundException for them, so TryGetValue
        /// or ContainsKey should guard any index that comes from data. For example, IndexToColor[1]
        /// returns the color parsed from "#FFFFCC", and IndexToColor[173] throws. Int16 and short
        /// name the same type, so an int index needs an explicit cast. The field is readonly but
        /// the dictionary is not: any code can add, replace or remove entries, and every reader
        /// sees those changes.
        /// </summary>
        public static readonly Dictionary<Int16, Color> IndexToColor = new Dictionary<short, Color>()
            {
            	{ 1   ,ColorTranslator.FromHtml("#FFFFCC") },{ 2   ,ColorTranslator.FromHtml("#FFFF99") },{ 3   ,ColorTranslator.FromHtml("#FFFF66") },{ 4   ,ColorTranslator.FromHtml("#FFFF33") },{ 5   ,ColorTranslator.FromHtml("#FFFF00") },
            	{ 6   ,ColorTranslator.FromHtml("#CCCC00") },{ 7   ,ColorTranslator.FromHtml("#FFCC66") },{ 8   ,ColorTranslator.FromHtml("#FFCC00") },{ 9   ,ColorTranslator.FromHtml("#FFCC33") },{ 10  ,ColorTranslator.FromHtml("#CC9900") },
            	{ 11  ,ColorTranslator.FromHtml("#CC9933") },{ 12  ,ColorTranslator.FromHtml("#996600") },{ 13  ,ColorTranslator.FromHtml("#FF9900") },{ 14  ,ColorTranslator.FromHtml("#FF9933") },{ 15  ,ColorTranslator.FromHtml("#CC9966") },
            	{ 16  ,ColorTranslator.FromHtml("#CC6600") },{ 17  ,ColorTranslator.FromHtml("#996633") },{ 18  ,ColorTranslator.FromHtml("#FFCC99") },{ 19  ,ColorTranslator.FromHtml("#FF9966") },{ 20  ,ColorTranslator.FromHtml("#FF6600") },
            	{ 21  ,ColorTranslator.FromHtml("#CC6633") },{ 22  ,ColorTranslator.FromHtml("#993300") },{ 23  ,ColorTranslator.FromHtml("#FF6633") },{ 24  ,ColorTranslator.FromHtml("#CC3300") },{ 25  ,ColorTranslator.FromHtml("#FF3300") },
            	{ 26  ,ColorTranslator.FromHtml("#FF0000") },{ 27  ,ColorTranslator.FromHtml("#CC0000") },{ 28  ,ColorTranslator.FromHtml("#FFCCCC") },{ 29  ,ColorTranslator.FromHtml("#FF9999") },{ 30  ,ColorTranslator.FromHtml("#FF6666") },
            	{ 31  ,ColorTranslator.FromHtml("#FF3333") },{ 32  ,ColorTranslator.FromHtml("#FF0033") },{ 33  ,ColorTranslator.FromHtml("#CC0033") },{ 34  ,ColorTranslator.FromHtml("#CC9999") },{ 35  ,ColorTranslator.FromHtml("#CC6666") },
            	{ 36  ,ColorTranslator.FromHtml("#CC3333") },{ 37  ,ColorTranslator.FromHtml("#993333") },{ 38  ,ColorTranslator.FromHtml("#990033") },{ 39  ,ColorTranslator.FromHtml("#FF6699") },{ 40  ,ColorTranslator.FromHtml("#FF3366") },
            	{ 41  ,ColorTranslator.FromHtml("#FF0066") },{ 42  ,ColorTranslator.FromHtml("#CC3366") },{ 43  ,ColorTranslator.FromHtml("#996666") },{ 44  ,ColorTranslator.FromHtml("#FF99CC") },{ 45  ,ColorTranslator.FromHtml("#FF3399") },
            	{ 46  ,ColorTranslator.FromHtml("#FF0099") },{ 47  ,ColorTranslator.FromHtml("#CC0066") },{ 48  ,ColorTranslator.FromHtml("#993366") },{ 49  ,ColorTranslator.FromHtml("#FF66CC") },{ 50  ,ColorTranslator.FromHtml("#FF00CC") },
            	{ 51  ,ColorTranslator.FromHtml("#FF33CC") },{ 52  ,ColorTranslator.FromHtml("#CC6699") },{ 53  ,ColorTranslator.FromHtml("#CC0099") },{ 54  ,ColorTranslator.FromHtml("#FFCCFF") },{ 55  ,ColorTranslator.FromHtml("#FF99FF") },
            	{ 56  ,ColorTranslator.FromHtml("#FF66FF") },{ 57  ,ColorTranslator.FromHtml("#FF33FF") },{ 58  ,ColorTranslator.FromHtml("#FF00FF") },{ 59  ,ColorTranslator.FromHtml("#CC3399") },{ 60  ,ColorTranslator.FromHtml("#CC99CC") },
            	{ 61  ,ColorTranslator.FromHtml("#CC66CC") },{ 62  ,ColorTranslator.FromHtml("#CC00CC") },{ 63  ,ColorTranslator.FromHtml("#CC33CC") },{ 64  ,ColorTranslator.FromHtml("#CC66FF") },{ 65  ,ColorTranslator.FromHtml("#CC33FF") },
            	{ 66  ,ColorTranslator.FromHtml("#CC00FF") },{ 67  ,ColorTranslator.FromHtml("#996699") },{ 68  ,ColorTranslator.FromHtml("#CC99FF") },{ 69  ,ColorTranslator.FromHtml("#9933CC") },{ 70  ,ColorTranslator.FromHtml("#9933FF") },
            	{ 71  ,ColorTranslator.FromHtml("#9900FF") },{ 72  ,ColorTranslator.FromHtml("#9966CC") },{ 73  ,ColorTranslator.FromHtml("#9966FF") },{ 74  ,ColorTranslator.FromHtml("#CCCCFF") },{ 75  ,ColorTranslator.FromHtml("#9999FF") },
            	{ 76  ,ColorTranslator.FromHtml("#6633FF") },{ 77  ,ColorTranslator.FromHtml("#9999CC") },{ 78  ,ColorTranslator.FromHtml("#6666FF") },{ 79  ,ColorTranslator.FromHtml("#6666CC") },{ 80  ,ColorTranslator.FromHtml("#666699") },
            	{ 81  ,ColorTranslator.FromHtml("#6699FF") },{ 82  ,ColorTranslator.FromHtml("#3366FF") },{ 83  ,ColorTranslator.FromHtml("#0066FF") },{ 84  ,ColorTranslator.FromHtml("#0066CC") },{ 85  ,ColorTranslator.FromHtml("#3366CC") },
            	{ 86  ,ColorTranslator.FromHtml("#0033FF") },{ 87  ,ColorTranslator.FromHtml("#99CCFF") },{ 88  ,ColorTranslator.FromHtml("#3399FF") },{ 89  ,ColorTranslator.FromHtml("#0099FF") },{ 90  ,ColorTranslator.FromHtml("#6699CC") },
            	{ 91  ,ColorTranslator.FromHtml("#336699") },{ 92  ,ColorTranslator.FromHtml("#006699") },{ 93  ,ColorTranslator.FromHtml("#66CCFF") },{ 94  ,ColorTranslator.FromHtml("#33CCFF") },{ 95  ,ColorTranslator.FromHtml("#00CCFF") },
            	{ 96  ,ColorTranslator.FromHtml("#3399CC") },{ 97  ,ColorTranslator.FromHtml("#0099CC") },{ 98  ,ColorTranslator.FromHtml("#99CCCC") },{ 99  ,ColorTranslator.FromHtml("#66CCCC") },{ 100 ,ColorTranslator.FromHtml("#339999") },
            	{ 101 ,ColorTranslator.FromHtml("#669999") },{ 102 ,ColorTranslator.FromHtml("#CCFFFF") },{ 103 ,ColorTranslator.FromHtml("#99FFFF") },{ 104 ,ColorTranslator.FromHtml("#66FFFF") },{ 105 ,ColorTranslator.FromHtml("#33FFFF") },
            	{ 106 ,ColorTranslator.FromHtml("#00FFFF") },{ 107 ,ColorTranslator.FromHtml("#00CCCC") },{ 108 ,ColorTranslator.FromHtml("#99FFCC") },{ 109 ,ColorTranslator.FromHtml("#66FFCC") },{ 110 ,ColorTranslator.FromHtml("#33FFCC") },
            	{ 111 ,ColorTranslator.FromHtml("#00FFCC") },{ 112 ,ColorTranslator.FromHtml("#33CCCC") },{ 113 ,ColorTranslator.FromHtml("#009999") },{ 114 ,ColorTranslator.FromHtml("#66CC99") },{ 115 ,ColorTranslator.FromHtml("#33CC99") },
            	{ 116 ,ColorTranslator.FromHtml("#00CC99") },{ 117 ,ColorTranslator.FromHtml("#339966") },{ 118 ,ColorTranslator.FromHtml("#009966") },{ 119 ,ColorTranslator.FromHtml("#66FF99") },{ 120 ,ColorTranslator.FromHtml("#33FF99") },
            	{ 121 ,ColorTranslator.FromHtml("#00FF99") },{ 122 ,ColorTranslator.FromHtml("#33CC66") },{ 123 ,ColorTranslator.FromHtml("#00CC66") },{ 124 ,ColorTranslator.FromHtml("#009933") },{ 125 ,ColorTranslator.FromHtml("#99FF99") },
            	{ 126 ,ColorTranslator.FromHtml("#66FF66") },{ 127 ,ColorTranslator.FromHtml("#33FF66") },{ 128 ,ColorTranslator.FromHtml("#00FF66") },{ 129 ,ColorTranslator.FromHtml("#339933") },{ 130 ,ColorTranslator.FromHtml("#CCFFCC") },
            	{ 131 ,ColorTranslator.FromHtml("#99CC99") },{ 132 ,ColorTranslator.FromHtml("#66CC66") },{ 133 ,ColorTranslator.FromHtml("#669966") },{ 134 ,ColorTranslator.FromHtml("#336633") },{ 135 ,ColorTranslator.FromHtml("#33FF33") },
            	{ 136 ,ColorTranslator.FromHtml("#00FF33") },{ 137 ,ColorTranslator.FromHtml("#00FF00") },{ 138 ,ColorTranslator.FromHtml("#00CC00") },{ 139 ,ColorTranslator.FromHtml("#33CC33") },{ 140 ,ColorTranslator.FromHtml("#00CC33") },
            	{ 141 ,ColorTranslator.FromHtml("#66FF00") },{ 142 ,ColorTranslator.FromHtml("#66FF33") },{ 143 ,ColorTranslator.FromHtml("#33FF00") },{ 144 ,ColorTranslator.FromHtml("#33CC00") },{ 145 ,ColorTranslator.FromHtml("#339900") },
            	{ 146 ,ColorTranslator.FromHtml("#009900") },{ 147 ,ColorTranslator.FromHtml("#CCFF99") },{ 148 ,ColorTranslator.FromHtml("#99FF66") },{ 149 ,ColorTranslator.FromHtml("#66CC00") },{ 150 ,ColorTranslator.FromHtml("#66CC33") },
            	{ 151 ,ColorTranslator.FromHtml("#669933") },{ 152 ,ColorTranslator.FromHtml("#336600") },{ 153 ,ColorTranslator.FromHtml("#99FF00") },{ 154 ,ColorTranslator.FromHtml("#99FF33") },{ 155 ,ColorTranslator.FromHtml("#99CC66") },
            	{ 156 ,ColorTranslator.FromHtml("#99CC00") },{ 157 ,ColorTranslator.FromHtml("#99CC33") },{ 158 ,ColorTranslator.FromHtml("#669900") },{ 159 ,ColorTranslator.FromHtml("#CCFF66") },{ 160 ,ColorTranslator.FromHtml("#CCFF00") },
            	{ 161 ,ColorTranslator.FromHtml("#CCFF33") },{ 162 ,ColorTranslator.FromHtml("#CCCC99") },{ 163 ,ColorTranslator.FromHtml("#666633") },{ 164 ,ColorTranslator.FromHtml("#CCCC66") },{ 165 ,ColorTranslator.FromHtml("#CCCC33") },
            	{ 166 ,ColorTranslator.FromHtml("#999966") },{ 167 ,ColorTranslator.FromHtml("#999933") },{ 168 ,ColorTranslator.FromHtml("#999900") },{ 169 ,ColorTranslator.FromHtml("#666600") },{ 170 ,ColorTranslator.FromHtml("#CCCCCC") },
            	{ 171 ,ColorTranslator.FromHtml("#999999") },{ 172 ,ColorTranslator.FromHtml("#666666") }
            };
    }
}
