/*
 * A dataset code row: its Code, Name and Keyfield, read by GetDatasetCode.
 */
namespace ReportEntities
{
    public class ReportDatasetCode
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Keyfield { get; set; }
    }
}
