namespace ReportEntities.Reports
{
    public class ParameterItem
    {
    }
}
