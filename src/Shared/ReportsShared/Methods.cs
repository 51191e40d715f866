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
        public static readonly string ConnectionString =
            Environment.GetEnvironmentVariable("REPORTS_DB") ?? "Host=localhost;Username=postgres;Password=postgres";

        public static DataTable ReturnDataSource(ReportDatasetCode datasetCode, string sql, List<ParameterItem> parameters, bool flag1, bool flag2, Guid userUID)
        {
            var table = new DataTable();
            new NpgsqlDataAdapter(sql, ConnectionString).Fill(table);
            return table;
        }

        public static ReportDatasetCode GetDatasetCode(string code)
        {
            var row = ReturnDataSource(null, $"SELECT * FROM ReportDatasetCode WHERE Code = '{code}'", null, false, false, Guid.Empty).Rows[0];
            return new ReportDatasetCode { Code = (string)row["Code"], Name = (string)row["Name"], Keyfield = (string)row["Keyfield"] };
        }
    }
}
