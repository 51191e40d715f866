// Stand-in for DevExpress: an RTF document and its mail merge.
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace DevExpress.XtraRichEdit
{
    public class Document
    {
        private const string MergeField = @"\{\\field(?=[^}]*MERGEFIELD\s+(\w+))(?>[^{}]|\{(?<d>)|\}(?<-d>))*(?(d)(?!))\}";

        public MailMergeOptions Options { get; set; }
        public string RtfText { get; set; }

        public string Text
        {
            get
            {
                return Regex.Replace(RtfText, @"\\[a-z]+-?\d* ?|[{}\r\n]", "");
            }
        }

        public void MailMerge(Document target)
        {
            target.RtfText = string.Concat(((DataTable)Options.DataSource).Rows.Cast<DataRow>()
                .Select(row => Regex.Replace(RtfText, MergeField, field => Regex.Replace(row[field.Groups[1].Value].ToString(), @"[\\{}]", @"\$0"))));
        }
    }
}
