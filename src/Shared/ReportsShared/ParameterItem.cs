/*
 * Adds nothing to NpgsqlParameter; instances go straight into an NpgsqlCommand's parameters.
 */
using Npgsql;

namespace ReportEntities.Reports
{
    public class ParameterItem : NpgsqlParameter
    {
    }
}
