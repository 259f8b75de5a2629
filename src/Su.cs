/*
 * Splits one CSV line into fields with the VisualBasic TextFieldParser, reading from a string
 * rather than a file.
 */
using System.IO;
using Microsoft.VisualBasic.FileIO;

namespace SmartLib
{
    static class Su
    {
        // Su.Csv 一行拆成欄位: 逗號分隔, 雙引號內可含逗號, 兩個雙引號代表一個雙引號
        public static string[] CsvToArray(string line)
        {
            using (TextFieldParser parser = new TextFieldParser(new StringReader(line)))
            {
                parser.SetDelimiters(",");
                // Spaces around fields are kept, so "a, b" gives " b" as its second field.
                parser.TrimWhiteSpace = false;
                return parser.ReadFields();
            }
        }
    }
}
