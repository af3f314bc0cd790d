using Microsoft.VisualBasic.FileIO;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DALogic.FileLogic
{
    /// <summary>
    /// Reads and writes CSV files: one row per line, fields split by a separator, fields that
    /// hold the separator, quotes or line breaks enclosed in double quotes.
    /// </summary>
    public class CSVFiles
    {
        #region Fields

        private static readonly string[] SEPERATORS = { ";", ",", "\t" };

        #endregion Fields

        #region Public methods

        /// <summary>
        /// Returns the separator that occurs most often in the first line of the text: ";", ","
        /// or a tab; ";" when none occurs.
        /// </summary>
        /// <param name="text">The CSV text.</param>
        public string GuessSeperator(string text)
        {
            string firstLine = new StringReader(text).ReadLine() ?? "";
            string result = SEPERATORS[0];
            int best = 0;
            foreach (string seperator in SEPERATORS)
            {
                int count = firstLine.Split(new string[] { seperator }, System.StringSplitOptions.None).Length - 1;
                if (count > best)
                {
                    best = count;
                    result = seperator;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the rows of a CSV file; empty lines are skipped.
        /// </summary>
        /// <param name="fileName">The CSV file.</param>
        /// <param name="seperator">The field separator.</param>
        public List<string[]> ReadCSVFile(string fileName, string seperator)
        {
            List<string[]> rows = new List<string[]>();
            using (TextFieldParser parser = new TextFieldParser(fileName))
            {
                parser.SetDelimiters(seperator);
                parser.HasFieldsEnclosedInQuotes = true;
                while (!parser.EndOfData)
                {
                    rows.Add(parser.ReadFields());
                }
            }
            return rows;
        }

        /// <summary>
        /// Writes the rows to a CSV file, replacing it if it exists.
        /// </summary>
        /// <param name="rows">The rows, each an array of fields.</param>
        /// <param name="fileName">The CSV file.</param>
        /// <param name="seperator">The field separator.</param>
        public void SaveCSVFile(List<string[]> rows, string fileName, string seperator)
        {
            StringBuilder text = new StringBuilder();
            foreach (string[] row in rows)
            {
                for (int i = 0; i < row.Length; i++)
                {
                    string value = row[i] ?? "";
                    if (value.Contains(seperator) || value.Contains("\"") || value.Contains("\r") || value.Contains("\n"))
                    {
                        value = "\"" + value.Replace("\"", "\"\"") + "\"";
                    }
                    text.Append(i > 0 ? seperator : "").Append(value);
                }
                text.Append("\r\n");
            }
            TextFiles.SaveTextFile(fileName, text.ToString());
        }

        #endregion Public methods
    }
}
