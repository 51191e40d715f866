/*
 * Tests MergeHelper end to end against the database and a temporary template folder. The static
 * constructor seeds the schema, two Person rows and two dataset codes, and writes an RTF and a
 * Word template under fresh GUIDs. Each fact then merges a record by UID with dataset PER, or
 * checks the SQL it builds.
 */
using System;
using System.IO;
using ReportEntities;
using Services;
using Xunit;

namespace ReportsShared.Tests
{
    public class MergeHelperTests
    {
        private const string Template = @"{\rtf1 Dear {\field{\*\fldinst MERGEFIELD Name}{\fldrslt Name}}}";
        private static readonly Guid Ann = Guid.NewGuid(), Bob = Guid.NewGuid(), RtfTemplate = Guid.NewGuid(), WordTemplate = Guid.NewGuid();

        static MergeHelperTests()
        {
            // The whole setup goes through ReturnDataSource as one batch; the doubled quote in
            // 'O''B' stores the code O'B.
            Methods.ReturnDataSource(null, File.ReadAllText("schema.sql") + "CREATE TABLE IF NOT EXISTS Person (UID uuid, Name text);" +
                $"INSERT INTO Person VALUES ('{Ann}', 'Ann'), ('{Bob}', 'Bob'); INSERT INTO ReportDatasetCode VALUES ('PER', 'Person', 'UID'), ('O''B', '', '') ON CONFLICT DO NOTHING",
                null, false, false, Guid.Empty);
            // Templates go to the system temp folder, which ReportingService reads as UID plus
            // extension.
            ReportingService.Folder = Path.GetTempPath();
            File.WriteAllText(Path.Combine(ReportingService.Folder, RtfTemplate + ".rtf"), Template);
            File.Copy("../../../Letter.docx", Path.Combine(ReportingService.Folder, WordTemplate + ".docx"));
        }

        private static string Merge(Guid templateUID, Guid recordUID)
        {
            return new MergeHelper().GetRtfFromRecord(templateUID, recordUID, "PER", Guid.Empty);
        }

        [Fact]
        public void RtfTemplateMergesTheRecordOrComesBackUnmerged()
        {
            Assert.Equal(@"{\rtf1 Dear Ann}", Merge(RtfTemplate, Ann));
            Assert.Equal(Template, Merge(RtfTemplate, Guid.NewGuid()));
            // A code holding a quote round-trips because it travels as the $1 parameter, not as
            // SQL text.
            Assert.Equal("O'B", Methods.GetDatasetCode("O'B").Code);
        }

        [Fact]
        public void WordTemplateMergesTheRecordIntoRtf()
        {
            // The docx holds the ampersand as &amp;, so this expects it decoded, and the paragraph
            // end to come back as \par.
            Assert.Equal(@"{\rtf1 Dear Bob, R&D\par }", Merge(WordTemplate, Bob));
        }

        [Fact]
        public void GenerateSqlAddsNotNullClauseExceptForAgcrr()
        {
            var where = "WHERE UID in ('x')";
            Assert.DoesNotContain("is not null", MergeHelper.GenerateSQL(new ReportDatasetCode { Code = "AGCRR" }, where));
            // For PER the clause joins Code and Keyfield as the column, giving PER.UID.
            Assert.EndsWith(" AND (PER.UID is not null)", MergeHelper.GenerateSQL(new ReportDatasetCode { Code = "PER", Keyfield = "UID" }, where));
        }
    }
}
