/*
 * Seeds a SQLite file with the schema script and a few procedure, series, key and image rows,
 * writes a header file for one image, then calls LoadImageAreaDetailsListForIpp with three
 * argument values. The argument is matched against the third column of EXPOSURE_KEY_TBL. Each
 * returned image carries that key's second column as ConditionKey, the three patient names and,
 * where a header file exists, the header.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using Dradevio.Consoles.DataAccessors.Datas.Orders;
using Dradevio.Consoles.Extenders.Interfaces;
using Dradevio.Consoles.Extenders.Interfaces.DicomFileIO;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Platform.Frameworks.Datas;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender.Tests
{
    public class ImageAreaTests
    {
        /// <summary>
        /// Key 100 ('7') owns images 1000 and 1001, the second with no exposure time, and key 101
        /// ('8') owns image 1002. Series 10 ties every image to procedure step 1 and so to its
        /// patient names.
        /// </summary>
        private const string Rows =
            "INSERT INTO PERFORMED_PROCEDURE_STEP_TBL VALUES (1, 'Yamada^Taro', '山田^太郎', 'やまだ^たろう');" +
            "INSERT INTO PERFORMED_SERIES_SQ_TBL VALUES (10, 1);" +
            "INSERT INTO EXPOSURE_KEY_TBL VALUES (100, '1001', '7'), (101, '1002', '8');" +
            "INSERT INTO EXPOSE_IMAGE_INFO_TBL VALUES (1000, 10, 100, '2026-01-02 10:20:30'), (1001, 10, 100, NULL), (1002, 10, 101, '2026-01-03 08:00:00');";

        [Fact]
        public void LoadImageAreaDetailsListForIppReturnsTheRowsOfTheNumberWithTheirHeaders()
        {
            using (var console = new TestConsole())
            {
                string database = console.PathOf("Data/DB/LocalDB.db");
                using (var connection = new SqliteConnection("Data Source=" + database))
                {
                    connection.Open();
                    SqliteCommand command = connection.CreateCommand();
                    // The schema script and Rows run as one batch, and the connection is closed
                    // before the extender is called.
                    command.CommandText = File.ReadAllText(console.PathOf("Data/DB/LocalDB.sql")) + Rows;
                    command.ExecuteNonQuery();
                }
                var header = new ExposureConditionDetail();
                header.SetValue("00311000", (short)5);
                // Only image 1000 gets a header file, named by its id in a folder matching its
                // exposure date; the value 5 under 00311000 lets the read-back be checked.
                Directory.CreateDirectory(console.PathOf("Data/Header/20260102"));
                var files = (IDicomFileIOExtender)console.Platform.RequestInstance(console.Platform.RequestInstanceInfoList(typeof(IDicomFileIOExtender))[0]);
                files.DicomFileWrite(console.PathOf("Data/Header/20260102/1000.ihd"), null, header);
                // The setting is process-wide, so the finally block clears it even when an
                // assertion fails.
                Environment.SetEnvironmentVariable(OleDbConnection.DataSourceSetting, database);
                try
                {
                    List<IImageAreaDetailForIpp> images;

                    Assert.Equal(Result.Success, console.Extender.LoadImageAreaDetailsListForIpp("7", out images));

                    // Image 1001 has a NULL exposure time, which comes back empty and leaves two
                    // spaces in the joined string; stored times come back with slashes.
                    Assert.Equal(new[] { "1000 1001 2026/01/02 10:20:30 Yamada^Taro 山田^太郎 やまだ^たろう", "1001 1001  Yamada^Taro 山田^太郎 やまだ^たろう" },
                        images.Select(i => string.Join(" ", i.OrderLID, i.ConditionKey, i.ExposedDateTime, i.PatientNameSingle, i.PatientNameIdeo, i.PatientNamePhono)));
                    Assert.Equal((short)5, ((DataSource)images[0].ImageHeader).GetValue("00311000"));
                    // Images without a header file get a null ImageHeader, not a failure.
                    Assert.Null(images[1].ImageHeader);

                    Assert.Equal(Result.Success, console.Extender.LoadImageAreaDetailsListForIpp("8", out images));
                    Assert.Equal("1002 2026/01/03 08:00:00", images.Single().OrderLID + " " + images.Single().ExposedDateTime);
                    Assert.Null(images.Single().ImageHeader);

                    // An argument that matches no key still returns Success, with an empty list.
                    Assert.Equal(Result.Success, console.Extender.LoadImageAreaDetailsListForIpp("9", out images));
                    Assert.Empty(images);
                }
                finally
                {
                    Environment.SetEnvironmentVariable(OleDbConnection.DataSourceSetting, null);
                }
            }
        }
    }
}
