/*
 * Runs the SQL Server-style fragments that callers pass (field list, table, where, order) against
 * SQLite. Select assembles the statement, Where rewrites quoted dates, and Query reads the results
 * into a DataTable. Inserts and updates take rows of {column, value, type, size}, which Execute
 * binds as @p0, @p1 and so on after Parameter converts each value by its type name. One connection
 * serves the object's whole life; callers Open it before any call and Close it afterwards.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace PelsaVio.Data
{
    /// <summary>
    /// IDb on SQLite. The fragments are written for SQL Server: "TOP n " at the start of a field list
    /// becomes LIMIT n, and a quoted date in a where fragment, written with DateTime.ToString() in the
    /// current culture, becomes the stored form yyyy-MM-dd HH:mm:ss so that it compares as a date.
    /// </summary>
    public class SqliteDb : IDb
    {
        const string DateFormat = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// Matches a leading "TOP n " in any case; group 1 is the row count.
        /// </summary>
        const string Top = @"^\s*TOP\s+(\d+)\s+";

        SqliteConnection connection;

        public SqliteDb(string connectionString)
        {
            connection = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            // Calling Open on an open connection leaves it as it is.
            if (connection.State != ConnectionState.Open)
                connection.Open();
        }

        public void Close()
        {
            connection.Close();
        }

        public DataRow TopRow(string fields, string table, string where, string order)
        {
            return TopRow(fields, table, where, order, new object[0]);
        }

        public DataRow TopRow(string fields, string table, string where, string order, params object[] values)
        {
            // Limit 1 overrides any TOP in the fields. The row is read as text, so every value is
            // a string and NULL becomes "".
            System.Data.DataTable rows = Query(fields, Select(fields, table, where, order, "1"), true, values);
            return rows.Rows.Count > 0 ? rows.Rows[0] : null;
        }

        public int Scalar(string field, string table, string where)
        {
            using (SqliteCommand command = new SqliteCommand(Select(field, table, where, "", null), connection))
            {
                object value = command.ExecuteScalar();
                // No row and a NULL result both give 0.
                return value == null || value is DBNull ? 0 : Convert.ToInt32(value);
            }
        }

        public System.Data.DataTable DataTable(string fields, string table, string where, string order)
        {
            return DataTable(fields, table, where, order, new object[0]);
        }

        public System.Data.DataTable DataTable(string fields, string table, string where, string order, params object[] values)
        {
            return Query(fields, Select(fields, table, where, order, null), false, values);
        }

        public System.Data.DataTable DataTablePageSplit(string fields, string table, string where, string order, string pageIndex, string pageSize, string keyField)
        {
            int size = int.Parse(pageSize);
            // Pages count from 1: pageIndex 3 with pageSize 10 gives LIMIT 10 OFFSET 20.
            // Non-numeric strings make int.Parse throw.
            int skip = (int.Parse(pageIndex) - 1) * size;
            // When no order is given, the rows are ordered by keyField.
            return Query(fields, Select(fields, table, where, Empty(order) ? keyField : order, size + " OFFSET " + skip), false);
        }

        public void Insert(string table, string[,] values)
        {
            string names = "", marks = "";
            for (int i = 0; i < values.GetLength(0); i++)
            {
                // Two rows with columns A and B give "(A,B) VALUES (@p0,@p1)", and Execute binds
                // its parameters under the same indexes.
                names += (i > 0 ? "," : "") + values[i, 0];
                marks += (i > 0 ? "," : "") + "@p" + i;
            }
            Execute("INSERT INTO " + table + " (" + names + ") VALUES (" + marks + ")", values);
        }

        public void Update(string table, string[,] values, string where)
        {
            string sets = "";
            for (int i = 0; i < values.GetLength(0); i++)
                sets += (i > 0 ? "," : "") + values[i, 0] + "=@p" + i;
            Execute("UPDATE " + table + " SET " + sets + Where(where), values);
        }

        public void Delete(string table, string where)
        {
            // No parameters are bound; the where fragment is used as written, after the date
            // rewrite.
            Execute("DELETE FROM " + table + Where(where), null);
        }

        static bool Empty(string s)
        {
            return s == null || s.Trim().Length == 0;
        }

        static string Select(string fields, string table, string where, string order, string limit)
        {
            Match top = Regex.Match(fields, Top, RegexOptions.IgnoreCase);
            if (top.Success)
            {
                // TOP n is removed from the field list; its count is used only when the caller
                // gave no limit of its own.
                fields = fields.Substring(top.Length);
                if (limit == null)
                    limit = top.Groups[1].Value;
            }
            string sql = "SELECT " + fields + " FROM " + table + Where(where);
            if (!Empty(order))
                sql += " ORDER BY " + order;
            if (limit != null)
                sql += " LIMIT " + limit;
            return sql;
        }

        static string Where(string where)
        {
            if (Empty(where))
                return "";
            // Each single-quoted literal, with '' counting as an escaped quote inside it, is
            // handed to StoredDate; text outside quotes is left unchanged.
            return " WHERE " + Regex.Replace(where, "'((?:[^']|'')*)'", StoredDate);
        }

        // A quoted literal that reads as a date in the culture's general format ("G") is put in the stored form.
        static string StoredDate(Match literal)
        {
            DateTime date;
            DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
            // Every general date-time pattern of the current culture is tried; a literal that
            // matches none is returned as it was, quotes included.
            if (DateTime.TryParseExact(literal.Groups[1].Value, format.GetAllDateTimePatterns('G'), format, DateTimeStyles.None, out date))
                return "'" + date.ToString(DateFormat, CultureInfo.InvariantCulture) + "'";
            return literal.Value;
        }

        // Reads all rows into a disconnected table: the values as strings (NULL as "") or with their own types, whole numbers as Int32.
        // A column keeps the spelling that the field list gives it (SQLite gives the table's spelling).
        System.Data.DataTable Query(string fields, string sql, bool asText, params object[] values)
        {
            System.Data.DataTable table = new System.Data.DataTable();
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    // The requested names are used only when their count equals the result's
                    // columns; otherwise, as with "*" over several columns, the names SQLite
                    // reports are used.
                    string[] requested = Regex.Replace(fields, Top, "", RegexOptions.IgnoreCase).Split(',');
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        Type type = asText ? typeof(string) : reader.GetFieldType(i);
                        // Brackets are trimmed, so "[MenuId]" becomes MenuId; the caller's
                        // spelling is kept only when it equals the reported name ignoring case.
                        string name = requested.Length == reader.FieldCount ? requested[i].Trim().Trim('[', ']') : "";
                        if (!string.Equals(name, reader.GetName(i), StringComparison.OrdinalIgnoreCase))
                            name = reader.GetName(i);
                        // SQLite reports whole numbers as long, so the column becomes Int32 and so
                        // do the values below; a value outside the Int32 range makes
                        // Convert.ToInt32 throw.
                        table.Columns.Add(name, type == typeof(long) ? typeof(int) : type);
                    }
                    object[] row = new object[reader.FieldCount];
                    while (reader.Read())
                    {
                        for (int i = 0; i < row.Length; i++)
                        {
                            object value = reader.GetValue(i);
                            if (asText)
                                value = value is DBNull ? "" : Convert.ToString(value);
                            else if (value is long)
                                value = Convert.ToInt32(value);
                            row[i] = value;
                        }
                        table.Rows.Add(row);
                    }
                }
            }
            return table;
        }

        void Execute(string sql, string[,] values)
        {
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                for (int i = 0; values != null && i < values.GetLength(0); i++)
                    command.Parameters.Add(new SqliteParameter("@p" + i, Parameter(values[i, 1], values[i, 2], values[i, 3])));
                command.ExecuteNonQuery();
            }
        }

        // The value of one {column, value, type, size} row, by its SqlDbType name in any case.
        static object Parameter(string value, string type, string size)
        {
            // A null value is stored as NULL whatever its type.
            if (value == null)
                return DBNull.Value;
            bool flag;
            switch (type.ToLowerInvariant())
            {
                case "int":
                    if (value.Trim() == "")
                        return 0;
                    // An int column also takes "true" or "false" as 1 or 0. Blank gives 0, and any
                    // other text must parse in the current culture or int.Parse throws.
                    if (bool.TryParse(value, out flag))
                        return flag ? 1 : 0;
                    return int.Parse(value, CultureInfo.CurrentCulture);
                case "bit":
                    return value.Trim() == "1" || (bool.TryParse(value, out flag) && flag) ? 1 : 0;
                case "datetime":
                    if (value.Trim() == "")
                        return DBNull.Value;
                    // Dates are parsed in the current culture and stored as text in DateFormat,
                    // the same form StoredDate writes into where fragments; blank stores NULL.
                    return DateTime.Parse(value, CultureInfo.CurrentCulture).ToString(DateFormat, CultureInfo.InvariantCulture);
                case "money":
                    return value.Trim() == "" ? 0.0 : (double)decimal.Parse(value, CultureInfo.CurrentCulture);
                default:
                    // Any other type is stored as text, cut to size when size is positive: size
                    // "5" turns "abcdefg" into "abcde". Size must be a number.
                    int length = int.Parse(size);
                    return length > 0 && value.Length > length ? value.Substring(0, length) : value;
            }
        }
    }
}
