/*
 * Builds merged RTF for one record by mail-merging a stored template with rows fetched for that
 * record. GetRtfFromRecord fills the instance fields (user, dataset code, record ids, template
 * view), then GenerateDataSource turns them into a SELECT through the where-clause helpers and
 * fetches rows, and GetBlindMergeRtf merges those rows into the template. The private steps read
 * those fields, so GetRtfFromRecord has to run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Common;
using DevExpress.XtraRichEdit;
using Entities.Merge;
using ReportEntities;
using ReportEntities.Reports;

namespace ReportsShared
{
    public class MergeHelper
    {
        /// <summary>
        /// Service proxies created in the constructor; being dynamic, their calls are bound at run
        /// time.
        /// </summary>
        private dynamic _reportingService;
        private dynamic _thinDataService;

        /// <summary>
        /// Set by GetRtfFromRecord and read by GenerateDataSource, GetBlindMergeRtf and
        /// BuildSQLToPopulateLetters.
        /// </summary>
        private MergeTemplateView _mergeTemplateView;
        private ReportDatasetCode _datasetCode;
        private List<Guid> _uidList;
        private dynamic _datasource;
        private Guid _userUID;

        public MergeHelper()
        {
            _reportingService = ChannelFactory.CreateServiceInstance("ReportingService");
            _thinDataService = ChannelFactory.CreateServiceInstance("ThinDataService");

            _uidList = new List<Guid>();
        }

        public string GetRtfFromRecord(Guid templateUID, Guid recordUID, string datasetCode, Guid userUID)
        {
            _userUID = userUID;
            _datasetCode = Methods.GetDatasetCode(datasetCode);
            // Ids in this list become the quoted IN list of the generated query.
            _uidList.Add(recordUID);

            _mergeTemplateView = _reportingService.GetMergeTemplateView(templateUID);

            // we are on the server so evaluate the triggers
            _thinDataService.ProcessFlaggedByTriggers();

            GenerateDataSource();

            return GetBlindMergeRtf();
        }

        private void GenerateDataSource()
        {
            _datasource = CreateLetterSource(_datasetCode.Code, _uidList);
        }

        private string GetBlindMergeRtf()
        {
            DebugHelpers.DropDebugBreadcrumb("GetBlindMergeRtf", "DataSource has record: " + (_datasource != null));

            // server holds the template and data source, and result receives the merged output.
            RichEditDocumentServer server = new RichEditDocumentServer();
            RichEditDocumentServer result = new RichEditDocumentServer();
            server.Options.MailMerge.DataSource = _datasource;
            server.Options.MailMerge.ViewMergedData = true;

            if (_mergeTemplateView.IsWordDoc)
            {
                // Word templates arrive as bytes, so they are written to a temporary .docx to load
                // them by path, and the file is deleted once loaded.
                dynamic templateDoc = _reportingService.GetWordDocFromTemplate(_mergeTemplateView.UID);
                dynamic tempDocPath = ExportLetterToWordDocument(templateDoc);
                server.LoadDocument(tempDocPath, DocumentFormat.OpenXml);
                File.Delete(tempDocPath);
            }
            else
            {
                // RTF is fetched only when the view lacks it, and is kept on the view.
                if (String.IsNullOrEmpty(_mergeTemplateView.RtfContent))
                    _mergeTemplateView.RtfContent = _reportingService.GetRtfContentFromTemplate(_mergeTemplateView.UID);
                server.Document.RtfText = _mergeTemplateView.RtfContent;
            }

            server.Document.MailMerge(result.Document);

            // When the merge yields no text, the unmerged template RTF is returned.
            if (string.IsNullOrEmpty(result.Document.Text))
            {
                DebugHelpers.DropDebugBreadcrumb("GetBlindMergeRtf", "Merged Document Was Empty");
                return server.Document.RtfText;
            }
            return result.Document.RtfText;
        }

        private dynamic CreateLetterSource(string datasetCode, List<Guid> objectUIDList)
        {
            var whereClause = BuildSQLToPopulateLetters(datasetCode, BuildGuidStringForLetters(objectUIDList));
            // Example: code X, key K, name N and one id g give "WHERE K in ('g')", then "SELECT
            // DISTINCT X.* FROM N X WHERE K in ('g') AND (X.K is not null)".
            whereClause = GenerateSQL(_datasetCode, whereClause);
            return Methods.ReturnDataSource(_datasetCode, whereClause, new List<ParameterItem>(), true,
                                            true, _userUID);
        }

        /// <summary>
        /// The key column comes from _datasetCode, so that field must already be set.
        /// </summary>
        public string BuildSQLToPopulateLetters(string dataset, string guidList)
        {
            var whereCreator = new StringBuilder();

            var guidPlacement = _datasetCode.Keyfield;

            whereCreator.Append($"WHERE {guidPlacement} in {guidList}");

            return whereCreator.ToString();
        }

        /// <summary>
        /// Two ids a and b give "('a', 'b')"; an empty list gives an empty string.
        /// </summary>
        public string BuildGuidStringForLetters(List<Guid> guidList)
        {
            var whereCreator = new StringBuilder();

            if (guidList.Count > 0)
            {
                whereCreator.Append("(");

                for (int x = 0; x < guidList.Count; x++)
                {
                    var id = guidList[x];
                    whereCreator.Append($"'{id}'");

                    // we don't want to add a comma if this is the last guid in our list
                    if (x < guidList.Count - 1)
                    {
                        whereCreator.Append(", ");
                    }
                }

                whereCreator.Append(")");
            }

            return whereCreator.ToString();
        }

        public string ExportLetterToWordDocument(byte[] data)
        {
            // The temp folder sits beside the executable and is created on demand; a new Guid per
            // file keeps names distinct.
            var path = Path.GetDirectoryName(Application.ExecutablePath) + @"\temp\";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            var tempFileName = path + Guid.NewGuid() + ".docx";
            File.WriteAllBytes(tempFileName, data);

            return tempFileName;
        }

        public static string GenerateSQL(ReportDatasetCode resultCode, string whereClause)
        {
            // For code AGCRR no not-null filter is added; otherwise it joins an existing WHERE
            // with AND or starts one.
            var whereAdd = resultCode.Code == "AGCRR"
                               ? "" : $"{(whereClause.Contains("WHERE") ? " AND" : "WHERE")} ({resultCode.Code}.{resultCode.Keyfield} is not null)";

            return $"SELECT DISTINCT {resultCode.Code}.* FROM {resultCode.Name} {resultCode.Code} {whereClause}{whereAdd}";
        }
    }
}
