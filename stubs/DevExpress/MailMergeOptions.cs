// Stand-in for DevExpress: the mail merge's options.
namespace DevExpress.XtraRichEdit
{
    public class MailMergeOptions
    {
        public object DataSource { get; set; }
        public bool ViewMergedData { get; set; }
    }
}
