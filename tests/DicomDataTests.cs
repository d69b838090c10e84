/*
 * Tests for the console extender's master-file methods: reading, saving, copying and removing type
 * files. Each test opens a TestConsole in a using block and writes its setup files through the
 * platform's DICOM file service. It then calls the extender and reads the result back, through the
 * extender or straight from the file service. Files sit under the Master folder, in one subfolder
 * per type with the key as the file name. SetExpMaster is the exception: it works on Exp<key>.exp
 * at the console root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dradevio.Consoles.DataAccessors.Datas.Orders;
using Dradevio.Consoles.DataAccessors.Datas.Orders.HeaderDetailStructure;
using Dradevio.Consoles.Extenders.Interfaces;
using Dradevio.Consoles.Extenders.Interfaces.DicomFileIO;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Platform.Frameworks.Datas;
using Xunit;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender.Tests
{
    public class DicomDataTests
    {
        /// <summary>
        /// Relative to the console root, which PathOf resolves, so "Exp/12.exp" here is the file
        /// for key "12" of the exposure condition types.
        /// </summary>
        private const string Master = "Config/ExpMaster.CS2/";
        /// <summary>
        /// Written next to each case's value so the read can be checked for dropping tags that are
        /// outside the type's read map.
        /// </summary>
        private const string NotInAnyMap = "7FE00010";

        /// <summary>
        /// Takes the first file service the platform lists; indexing [0] throws
        /// IndexOutOfRangeException if none is loaded.
        /// </summary>
        private static IDicomFileIOExtender FileService(TestConsole console)
        {
            return (IDicomFileIOExtender)console.Platform.RequestInstance(console.Platform.RequestInstanceInfoList(typeof(IDicomFileIOExtender))[0]);
        }

        /// <summary>
        /// The parent folder is created first, and Success is asserted, so a failed setup write
        /// stops the test here rather than showing up later as a failed read.
        /// </summary>
        private static void Write(TestConsole console, string relative, DataSource data)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(console.PathOf(relative)));
            Assert.Equal(Result.Success, FileService(console).DicomFileWrite(console.PathOf(relative), null, data));
        }

        /// <summary>
        /// Returns the same object it was given, so calls nest: With(With(data, tag, value),
        /// NotInAnyMap, "dropped") sets two tags on one instance.
        /// </summary>
        private static T With<T>(T data, string tag, object value) where T : DataSource
        {
            data.SetValue(tag, value);
            return data;
        }

        [Fact]
        public void GetDicomDataReadsEachTypeAsItsClassThroughItsReadMap()
        {
            using (var console = new TestConsole())
            {
                // name, file, class, a tag of its read map and a value of the listed type
                var cases = new List<Tuple<EnumNameListType, string, Type, string, object>>
                {
                    Tuple.Create(EnumNameListType.BodyParts, "Bdy/1.bdy", typeof(BodyParts), "00180015", (object)"CHEST"),
                    Tuple.Create(EnumNameListType.Contrast, "Cnt/1.cnt", typeof(Contrast), "00181041", (object)1.5),
                    Tuple.Create(EnumNameListType.XrayExposeInfo, "Epm/1.epm", typeof(XrayExposeInfo), "00311120", (object)"epm"),
                    Tuple.Create(EnumNameListType.ExposureCondition, "Exp/1.exp", typeof(ExposureConditionDetail), "00311000", (object)(short)3),
                    Tuple.Create(EnumNameListType.FilterMaterialDefinition, "Fmt/1.fmt", typeof(FilterMaterial), "00187052", (object)0.1),
                    Tuple.Create(EnumNameListType.GridMaterialDefinition, "Gmt/1.gmt", typeof(GridMaterial), "00187044", (object)40.0),
                    Tuple.Create(EnumNameListType.ImageProcessyDefinition, "Hst/1.hst", typeof(opd), "00311033", (object)(short)4),
                    Tuple.Create(EnumNameListType.ImageProcessing_IMAGE_PRO_1, "Ipp/1.ipp", typeof(Ipprmtr), "0031112A", (object)"ipp"),
                    Tuple.Create(EnumNameListType.LateralityDefinition, "Ltr/1.ltr", typeof(LateralityInfo), "00200062", (object)"L"),
                    Tuple.Create(EnumNameListType.OrientationDefinition, "Orn/1.orn", typeof(OrientInfo), "00311126", (object)"orn"),
                    Tuple.Create(EnumNameListType.OverlayDefinition, "Ovr/1.ovr", typeof(Overlay), "00311041", (object)(short)5),
                    Tuple.Create(EnumNameListType.SpineNumberConfirmationDefinition, "Prt/1.prt", typeof(opd), "00311032", (object)(short)6),
                };
                foreach (var item in cases)
                {
                    // Needs a public parameterless constructor on each listed class.
                    var data = (DataSource)Activator.CreateInstance(item.Item3);
                    Write(console, Master + item.Item2, With(With(data, item.Item4, item.Item5), NotInAnyMap, "dropped"));

                    DataSource read;
                    Assert.Equal(Result.Success, console.Extender.GetDicomData(item.Item1, "1", out read));

                    Assert.IsType(item.Item3, read);
                    // Assert.Equal on two objects compares with Equals, so the boxed type must
                    // match too: (short)3 passes, but an int 3 read back would fail.
                    Assert.Equal(item.Item5, read.GetValue(item.Item4));
                    Assert.Null(read.GetValue(NotInAnyMap));
                }
            }
        }

        [Fact]
        public void GetDicomDataReadsStructuredMembersAndConvertsToTheListedType()
        {
            using (var console = new TestConsole())
            {
                var exp = With(new ExposureConditionDetail(), "00311001", 7);
                exp.AddDataSource("00311020", With(new opd(), "name", "histogram"));
                Write(console, Master + "Exp/2.exp", exp);
                var bodyParts = new BodyParts();
                bodyParts.AddDataSource("00082218", With(new Bdprt(), "code", "T-D3000"));
                Write(console, Master + "Bdy/2.bdy", bodyParts);
                var ipp = new Ipprmtr();
                ipp.Param_Orginal_IPIrs.IPIrslut = 12;
                ipp.Param_Orginal_IPInsLev = 3;
                Write(console, Master + "Ipp/2.ipp", ipp);
                DataSource read;

                console.Extender.GetDicomData(EnumNameListType.ExposureCondition, "2", out read);
                Assert.Equal((short)7, read.GetValue("00311001"));
                Assert.Equal("histogram", ((ExposureConditionDetail)read).opdh_1.GetValue("name"));
                console.Extender.GetDicomData(EnumNameListType.BodyParts, "2", out read);
                Assert.Equal("T-D3000", ((BodyParts)read).EXIantmrgn.GetValue("code"));
                console.Extender.GetDicomData(EnumNameListType.ImageProcessing_IMAGE_PRO_1, "2", out read);
                Assert.Equal(3.0f, read.GetValue("00311089"));
                Assert.Equal(new short[] { 12, 3 }, new[] { ((Ipprmtr)read).Param_Orginal_IPIrs.IPIrslut, ((Ipprmtr)read).Param_Orginal_IPInsLev });
            }
        }

        [Fact]
        public void GetDicomDataGivesNullReferenceErrorForAMissingFileOrAnUnknownType()
        {
            using (var console = new TestConsole())
            {
                DataSource read;

                // Key "404" has no file: the result is NullReferenceError and the out value is
                // null.
                Assert.Equal(Result.NullReferenceError, console.Extender.GetDicomData(EnumNameListType.ExposureCondition, "404", out read));
                Assert.Null(read);
                // PostProcess is a name that GetDicomData does not read, so it gives the same
                // error as a missing file.
                Assert.Equal(Result.NullReferenceError, console.Extender.GetDicomData(EnumNameListType.PostProcess, "1", out read));
            }
        }

        [Fact]
        public void SaveDicomDataMergesTheSentValuesIntoTheFile()
        {
            using (var console = new TestConsole())
            {
                var file = With(With(new ExposureConditionDetail(), "0031100F", "read only"), "00311000", (short)1);
                file.AddDataSource("00311020", With(new opd(), "name", "old"));
                Write(console, Master + "Exp/12.exp", file);
                var sent = With(new ExposureConditionDetail(), "00311000", (short)2);
                sent.AddDataSource("00311020", With(new opd(), "name", "new"));

                // Saved under TYPE_B_EXP but read under ExposureCondition; both resolve to
                // Exp/12.exp.
                Assert.Equal(Result.Success, console.Extender.SaveDicomData(EnumNameListType.TYPE_B_EXP, "12", sent));

                DataSource read;
                console.Extender.GetDicomData(EnumNameListType.ExposureCondition, "12", out read);
                Assert.Equal("read only", read.GetValue("0031100F"));
                Assert.Equal((short)2, read.GetValue("00311000"));
                // Assert.Single requires exactly one child under 00311020, so the sent "new" opd
                // must replace the "old" one, not be added beside it.
                Assert.Equal("new", Assert.Single(read.GetDataSourceList("00311020")).GetValue("name"));

                // A source of another class than the type's cannot be merged, and says so in the log.
                console.Extender.SaveDicomData(EnumNameListType.TYPE_B_BDY, "12", sent);
                Assert.Contains("SetDicomData failed", console.Log.ToString());
            }
        }

        [Fact]
        public void SaveDicomDataCopiesTheIppPartsAndWritesANewKey()
        {
            using (var console = new TestConsole())
            {
                var file = new Ipprmtr();
                file.Param_Orginal_IPIh.IPIhpe = 4;
                file.Param_Orginal_IPIrs.IPIrslut = 1;
                Write(console, Master + "Ipp/5.ipp", file);
                var sent = new Ipprmtr();
                sent.Param_Orginal_IPIrs.IPIrslut = 9;
                // Sets element 2 of the IPIns1 part. Together with IPIrs and IPIh, this checks
                // that each part is copied separately.
                sent.Param_Orginal_IPIns1[2] = 8;
                sent.Param_Orginal_IPIh.IPIhpe = 4;

                Assert.Equal(Result.Success, console.Extender.SaveDicomData(EnumNameListType.TYPE_A_IPP, "5", sent));
                // Key "6" has no file yet, but the save still succeeds and creates Ipp/6.ipp; the
                // loop below reads both keys back.
                Assert.Equal(Result.Success, console.Extender.SaveDicomData(EnumNameListType.TYPE_A_IPP, "6", sent));

                foreach (string key in new[] { "5", "6" })
                {
                    DataSource read;
                    console.Extender.GetDicomData(EnumNameListType.ImageProcessing_IMAGE_PRO_1, key, out read);
                    var ipp = (Ipprmtr)read;
                    Assert.Equal(new short[] { 9, 8, 4 }, new[] { ipp.Param_Orginal_IPIrs.IPIrslut, ipp.Param_Orginal_IPIns1[2], ipp.Param_Orginal_IPIh.IPIhpe });
                }
            }
        }

        [Fact]
        public void SetExpMasterWritesAnExistingExpFile()
        {
            using (var console = new TestConsole())
            {
                // An empty file is enough; SetExpMaster only needs the file to exist at the
                // console root, not under Master.
                File.WriteAllText(console.PathOf("Exp1001.exp"), "");
                var data = With(new ExposureConditionDetail(), "00311000", (short)4);

                Assert.Equal(Result.Success, console.Extender.SetExpMaster("1001", data));
                DataSource read = null;
                // Read straight from the file service with a map of one tag to short; read starts
                // as null and comes back filled through ref.
                FileService(console).DicomFileRead(console.PathOf("Exp1001.exp"), typeof(ExposureConditionDetail), new Dictionary<string, Type> { { "00311000", typeof(short) } }, ref read);
                Assert.Equal((short)4, read.GetValue("00311000"));

                Assert.Equal(Result.Failure, console.Extender.SetExpMaster("", data));
                Assert.Equal(Result.Failure, console.Extender.SetExpMaster("1002", data));
                Assert.False(File.Exists(console.PathOf("Exp1002.exp")));
            }
        }

        [Fact]
        public void ReadIppMasterFileDataReadsTheMakerIppFile()
        {
            using (var console = new TestConsole())
            {
                var ipp = With(new Ipprmtr(), "0031112A", "maker setting");
                ipp.Param_Orginal_IPIe.IPIemsk = 2;
                // Maker ipp files live in IppMakerMaster, not in the user Ipp folder that
                // GetDicomData reads.
                Write(console, Master + "IppMakerMaster/7.ipp", ipp);
                DataSource read;

                Assert.Equal(Result.Success, console.Extender.ReadIppMasterFileData("7", out read));
                Assert.Equal("maker setting", read.GetValue("0031112A"));
                Assert.Equal(2, ((Ipprmtr)read).Param_Orginal_IPIe.IPIemsk);

                Assert.Equal(Result.NullReferenceError, console.Extender.ReadIppMasterFileData("8", out read));
                Assert.Null(read);
            }
        }

        [Fact]
        public void RegisterUserMasterItemCopiesAndRemoveDeletesTheUserFile()
        {
            using (var console = new TestConsole())
            {
                // Key "1" exists only in the maker folder, "2" only in the user folder, and "3" is
                // a user file that the first copy overwrites.
                Write(console, Master + "GmtMakerMaster/1.gmt", With(new GridMaterial(), "00187041", "maker grid"));
                Write(console, Master + "Gmt/2.gmt", With(new GridMaterial(), "00187041", "user grid"));
                Write(console, Master + "Gmt/3.gmt", With(new GridMaterial(), "00187041", "replaced"));
                IMasterDataAccessorExtender extender = console.Extender;
                DataSource read;

                // With true the source key is taken from GmtMakerMaster: "1" yields "maker grid".
                // With false it is taken from Gmt: "2" yields "user grid".
                Assert.Equal(Result.Success, extender.RegisterUserMasterItem(EnumNameListType.TYPE_A_GRD, "1", "3", true));
                extender.GetDicomData(EnumNameListType.GridMaterialDefinition, "3", out read);
                Assert.Equal("maker grid", read.GetValue("00187041"));
                Assert.Equal(Result.Success, extender.RegisterUserMasterItem(EnumNameListType.TYPE_A_GRD, "2", "4", false));
                extender.GetDicomData(EnumNameListType.GridMaterialDefinition, "4", out read);
                Assert.Equal("user grid", read.GetValue("00187041"));
                // A missing source leaves the registered file in place.
                Assert.Equal(Result.Failure, extender.RegisterUserMasterItem(EnumNameListType.TYPE_A_GRD, "9", "4", false));
                extender.GetDicomData(EnumNameListType.GridMaterialDefinition, "4", out read);
                Assert.Equal("user grid", read.GetValue("00187041"));

                Assert.Equal(Result.Success, extender.RemoveRegisteredUserMasterItem(EnumNameListType.TYPE_A_GRD, "4"));
                Assert.False(File.Exists(console.PathOf(Master + "Gmt/4.gmt")));
                // The file is already gone, so a second removal fails.
                Assert.Equal(Result.Failure, extender.RemoveRegisteredUserMasterItem(EnumNameListType.TYPE_A_GRD, "4"));
            }
        }

        [Fact]
        public void CreateBodyPartHandsOutANewEmptyBodyPart()
        {
            using (var console = new TestConsole())
            {
                DataSource first, second;

                // SUCCESS has the same value as Success in the Result enum, so either form passes.
                Assert.Equal(Result.SUCCESS, console.Extender.CreateBodyPart(out first));
                console.Extender.CreateBodyPart(out second);

                Assert.IsType<Bdprt>(first);
                // Each call hands out a new Bdprt with no values set, not a shared instance.
                Assert.NotSame(first, second);
                Assert.Empty(first.ValueKeys);
            }
        }
    }
}
