/*
 * Reads CSV text into a DataTable and maps column names onto canonical field names for the import
 * code. ReadCSVFile builds columns from the first line and adds every line, the header included,
 * as a row, either split directly or stitched across line breaks and unquoted by UnquoteCsvFields.
 * GetColumnData finds a value by matching text in grdTasks, whose row order must follow the
 * table's column order, and find_value_from_table looks names up in ColumnMapping.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace MBOXConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Returns null after showing a message box when the file cannot be read, is empty or has
        /// duplicate column names; individual bad rows are skipped.
        /// </summary>
        private static DataTable ReadCSVFile(
          string fileName,
          bool checkForJunk = false,
          bool proccesonlyheder = false)
        {
            DataTable dataTable;
            try
            {
                // The file is read whole with the system's default ANSI code page.
                string[] array = File.ReadAllLines(fileName, Encoding.Default);
                dataTable = new DataTable("Table");
                // Header fields are split on plain commas, and colons are replaced by spaces, so a
                // header of Subject:,From gives the columns Subject and From.
                string[] strArray = array[0].Split(',');
                int index = 0;
                while (index < strArray.Length)
                {
                    dataTable.Columns.Add(strArray[index].Replace(':', ' ').Trim());
                    checked { ++index; }
                }
                int num = array.Length;
                checked
                {
                    if (proccesonlyheder)
                        num = 1;
                    // In the junk-check path, a record broken across lines is rebuilt: the first
                    // value of each following line is joined to the last field with a newline, the
                    // rest become new fields, and the row is added once it has at least as many
                    // fields as the header.
                    if (checkForJunk)
                    {
                        string[] contentsAtRowIndex = new string[0];
                        int r = 0;
                        while (r < num)
                        {
                            try
                            {
                                string[] values = array[r].Split(',');
                                if (values.Length >= strArray.Length)
                                    values = CommaSplit(array[r], strArray.Length);
                                if (contentsAtRowIndex.Length != 0)
                                {
                                    int col = 0;
                                    while (col < values.Length)
                                    {
                                        if (col == 0)
                                            contentsAtRowIndex[contentsAtRowIndex.Length - 1] = contentsAtRowIndex[contentsAtRowIndex.Length - 1] + Environment.NewLine + values[0];
                                        else
                                        {
                                            Array.Resize(ref contentsAtRowIndex, contentsAtRowIndex.Length + 1);
                                            contentsAtRowIndex[contentsAtRowIndex.Length - 1] = values[col];
                                        }
                                        ++col;
                                    }
                                }
                                else
                                    contentsAtRowIndex = values;
                                // Each finished or failed record resets the buffer, so a broken
                                // line starts a new record instead of joining the next one.
                                if (contentsAtRowIndex.Length >= strArray.Length)
                                {
                                    contentsAtRowIndex = UnquoteCsvFields(contentsAtRowIndex);
                                    DataRow row = dataTable.NewRow();
                                    row.ItemArray = contentsAtRowIndex;
                                    dataTable.Rows.Add(row);
                                    contentsAtRowIndex = new string[0];
                                }
                            }
                            catch (Exception ex)
                            {
                                contentsAtRowIndex = new string[0];
                            }
                            ++r;
                        }
                    }
                    else
                    {
                        // Blank lines are skipped, and any row that CommaSplit cannot fit into the
                        // table is dropped.
                        for (int rowIndex = 0; rowIndex < num; ++rowIndex)
                        {
                            if (!string.IsNullOrWhiteSpace(array[rowIndex]))
                            {
                                try
                                {
                                    DataRow row = dataTable.NewRow();
                                    row.ItemArray = CommaSplit(array[rowIndex], strArray.Length);
                                    dataTable.Rows.Add(row);
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Exception exception = ex;
                dataTable = null;
                MessageBox.Show(exception.Message, "Data Loading Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return dataTable;
        }

        /// <summary>
        /// Changes the array in place and returns it: a field equal to \N becomes empty, a field
        /// longer than two characters wrapped in double quotes loses those quotes, and any
        /// remaining \N becomes a colon.
        /// </summary>
        private static string[] UnquoteCsvFields(string[] row_values)
        {
            int index = 0;
            while (index < row_values.Length)
            {
                try
                {
                    if (row_values[index] != "\\N")
                    {
                        if (row_values[index].Length > 2 && row_values[index][0] == '"' && row_values[index][row_values[index].Length - 1] == '"')
                            row_values[index] = row_values[index].Substring(1, row_values[index].Length - 2);
                        row_values[index] = row_values[index].Replace("\\N", ":");
                    }
                    else
                        row_values[index] = "";
                }
                catch
                {
                }
                ++index;
            }
            return row_values;
        }

        /// <summary>
        /// Returns the value from the table column whose index matches the first grdTasks row whose
        /// second cell contains criteria, with each colon followed by a space; returns an empty
        /// string when no grid row matches, and skips rows whose cell is null.
        /// </summary>
        private string GetColumnData(DataRow row, string criteria)
        {
            for (int index = 0; index < grdTasks.Rows.Count; ++index)
            {
                try
                {
                    if (grdTasks.Rows[index].Cells[1].Value.ToString().IndexOf(criteria) != -1)
                        return row[index].ToString().Replace(":", ": ").Trim();
                }
                catch
                {
                }
            }
            return "";
        }

        /// <summary>
        /// Returns the canonical name in column 1 of the first ColumnMapping row that matches, or
        /// an empty string; rows whose column 1 is \N are skipped.
        /// </summary>
        private string find_value_from_table(string src_value_str)
        {
            // A leading smtp: prefix is removed, so SMTP:Subject is also tried as subject.
            string str1 = src_value_str.ToLower();
            if (str1.StartsWith("smtp:"))
                str1 = str1.Substring(5).Trim();
            for (int index = 0; index < ColumnMapping.GetLength(0); ++index)
            {
                if (ColumnMapping[index, 1] != "\\N")
                {
                    // Rows 15, 18 and 19 also accept one fixed alias each, compared with the full
                    // original name.
                    switch (index)
                    {
                        case 15:
                            if (string.Equals(src_value_str, "attachment", StringComparison.CurrentCultureIgnoreCase))
                                return ColumnMapping[index, 1];
                            break;
                        case 18:
                            if (string.Equals(src_value_str, "forward_from_name", StringComparison.CurrentCultureIgnoreCase))
                                return ColumnMapping[index, 1];
                            break;
                        case 19:
                            if (string.Equals(src_value_str, "forwarded_message", StringComparison.CurrentCultureIgnoreCase))
                                return ColumnMapping[index, 1];
                            break;
                    }
                    if (string.Equals(ColumnMapping[index, 1], src_value_str, StringComparison.CurrentCultureIgnoreCase))
                        return ColumnMapping[index, 1];
                    if (string.Equals(ColumnMapping[index, 3], src_value_str, StringComparison.CurrentCultureIgnoreCase))
                        return ColumnMapping[index, 1];
                    // Column 3 can list several accepted names, each followed by a colon; a name
                    // matches if it appears there with its colon, and the original name is tried
                    // before the stripped one.
                    if (ColumnMapping[index, 3].IndexOf(src_value_str + ":", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        return ColumnMapping[index, 1];
                    if (string.Equals(ColumnMapping[index, 1], str1, StringComparison.CurrentCultureIgnoreCase))
                        return ColumnMapping[index, 1];
                    if (string.Equals(ColumnMapping[index, 3], str1, StringComparison.CurrentCultureIgnoreCase))
                        return ColumnMapping[index, 1];
                    if (ColumnMapping[index, 3].IndexOf(str1 + ":", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        return ColumnMapping[index, 1];
                }
            }
            return "";
        }
    }
}
