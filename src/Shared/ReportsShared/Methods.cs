/*
 * Runs SQL against PostgreSQL through Npgsql and hands back the rows as a DataTable.
 * GetDatasetCode builds on ReturnDataSource to load one dataset code by its Code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Npgsql;
using ReportEntities;
using ReportEntities.Reports;

namespace ReportsShared
{
    public static class Methods
    {
        /// <summary>
        /// Read once when the class is first used; the fallback targets a local server.
        /// </summary>
        public static readonly string ConnectionString =
            Environment.GetEnvironmentVariable("REPORTS_DB") ?? "Host=localhost;Username=postgres;Password=postgres";

        public static DataTable ReturnDataSource(ReportDatasetCode datasetCode, string sql, List<ParameterItem> parameters, bool flag1, bool flag2, Guid userUID)
        {
            var table = new DataTable();
            var adapter = new NpgsqlDataAdapter(sql, ConnectionString);
            parameters?.ForEach(p => adapter.SelectCommand.Parameters.Add(p));
            // Fill opens and closes the connection itself, and a batch that returns no rows gives
            // an empty table, so setup DDL and inserts can run through here too.
            adapter.Fill(table);
            return table;
        }

        public static ReportDatasetCode GetDatasetCode(string code)
        {
            // The one unnamed parameter binds to $1; Rows[0] throws when no code matches, and the
            // string casts throw on a NULL column.
            var row = ReturnDataSource(null, "SELECT * FROM ReportDatasetCode WHERE Code = $1", new List<ParameterItem> { new ParameterItem { Value = code } }, false, false, Guid.Empty).Rows[0];
            return new ReportDatasetCode { Code = (string)row["Code"], Name = (string)row["Name"], Keyfield = (string)row["Keyfield"] };
        }
    }
}
