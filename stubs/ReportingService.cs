// Stand-in for the back end's template store.
using System;
using System.IO;
using Entities.Merge;

namespace Services
{
    public class ReportingService
    {
        public static string Folder { get; set; } = "Templates";

        public MergeTemplateView GetMergeTemplateView(Guid uid)
        {
            return new MergeTemplateView { UID = uid, IsWordDoc = File.Exists(Path.Combine(Folder, uid + ".docx")) };
        }

        public byte[] GetWordDocFromTemplate(Guid uid)
        {
            return File.ReadAllBytes(Path.Combine(Folder, uid + ".docx"));
        }

        public string GetRtfContentFromTemplate(Guid uid)
        {
            return File.ReadAllText(Path.Combine(Folder, uid + ".rtf"));
        }
    }
}
