/*
 * Plain data holder: a template's UID, Word-document flag and RTF text.
 */
using System;

namespace Entities.Merge
{
    public class MergeTemplateView
    {
        public Guid UID { get; set; }
        public bool IsWordDoc { get; set; }
        public string RtfContent { get; set; }
    }
}
