// Stand-in for DevExpress's rich-edit server: reads a .docx as RTF.
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text.RegularExpressions;

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat
    {
        OpenXml
    }

    public class RichEditDocumentServer
    {
        public RichEditDocumentServer()
        {
            Document = new Document { Options = Options.MailMerge };
        }

        public RichEditOptions Options { get; } = new RichEditOptions();
        public Document Document { get; }

        /// <summary>
        /// This stub ignores format and keeps only text, simple fields and paragraphs; DevExpress
        /// loads the formatted document.
        /// </summary>
        public void LoadDocument(string path, DocumentFormat format)
        {
            using (var zip = new ZipArchive(File.OpenRead(path)))
            {
                var xml = new StreamReader(zip.GetEntry("word/document.xml").Open()).ReadToEnd();
                xml = Regex.Replace(xml, @"<w:fldSimple [^>]*instr=""([^""]*)""[^>]*>", @"{\field{\*\fldinst $1}{\fldrslt ");
                xml = Regex.Replace(xml.Replace("</w:fldSimple>", "}}").Replace("</w:p>", @"\par "), "<[^>]*>", "");
                Document.RtfText = @"{\rtf1 " + WebUtility.HtmlDecode(xml) + "}";
            }
        }
    }
}
