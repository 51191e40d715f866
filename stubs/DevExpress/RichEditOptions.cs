// Stand-in for DevExpress: the server's options.
namespace DevExpress.XtraRichEdit
{
    public class RichEditOptions
    {
        public MailMergeOptions MailMerge { get; } = new MailMergeOptions();
    }
}
