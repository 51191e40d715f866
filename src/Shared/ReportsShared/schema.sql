CREATE TABLE IF NOT EXISTS ReportDatasetCode (Code text PRIMARY KEY, Name text NOT NULL, Keyfield text NOT NULL);
