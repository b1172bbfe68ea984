using System.Data;

namespace PelsaVio.Data
{
    /// <summary>
    /// A database as the pages use it. The fields, table, where and order arguments are SQL fragments
    /// and are used as they are; an empty where or order adds no clause.
    /// </summary>
    public interface IDb
    {
        void Open();

        void Close();

        /// <summary>The first row, every value as a string (NULL as ""), or null when there is none.</summary>
        DataRow TopRow(string fields, string table, string where, string order);

        /// <summary>TopRow with the where fragment's @p0, @p1, … bound to the values.</summary>
        DataRow TopRow(string fields, string table, string where, string order, params object[] values);

        /// <summary>The first value of the query as an int (a count).</summary>
        int Scalar(string field, string table, string where);

        /// <summary>All rows with their own types; fields may start with "TOP n ".</summary>
        DataTable DataTable(string fields, string table, string where, string order);

        /// <summary>DataTable with the where fragment's @p0, @p1, … bound to the values.</summary>
        DataTable DataTable(string fields, string table, string where, string order, params object[] values);

        /// <summary>One page (1-based) of the rows.</summary>
        DataTable DataTablePageSplit(string fields, string table, string where, string order, string pageIndex, string pageSize, string keyField);

        /// <summary>values: one row {column, value, type name, size} a column.</summary>
        void Insert(string table, string[,] values);

        void Update(string table, string[,] values, string where);

        void Delete(string table, string where);
    }
}
