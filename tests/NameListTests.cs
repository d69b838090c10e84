/*
 * Checks the master name lists. Each test writes KeyName or IppName XML files with
 * ExamTagNameListSerializer under the console's master folder. It then drives
 * LoadMasterNamesLists, SaveUserMasterNames, SaveUserMaster, CreateCopyOfUserMasterItem or
 * SetExamTagLicenseType and reads the results back through Entries. Every type has a maker folder,
 * suffixed MakerMaster, and a user folder, and one load returns both lists. Exp lists are not
 * written here; their entries, ids 1001 and 1002 with Chest and PA, come from the files
 * TestConsole provides.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dradevio.Consoles.Extenders.Interfaces;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Platform.Frameworks.Datas;
using Xunit;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender.Tests
{
    public class NameListTests
    {
        /// <summary>
        /// Relative root of the master folder used by default; SetExamTagLicenseType can point
        /// loads at another one.
        /// </summary>
        private const string Master = "Config/ExpMaster.CS2/";

        /// <summary>
        /// Folder stem for each type stored as KeyName.xml; TYPE_A_GRD lives under Gmt, not a stem
        /// matching its name.
        /// </summary>
        private static readonly Dictionary<EnumNameListType, string> KeyNameFolders = new Dictionary<EnumNameListType, string>
        {
            { EnumNameListType.TYPE_B_BDY, "Bdy" }, { EnumNameListType.TYPE_A_CNT, "Cnt" },
            { EnumNameListType.TYPE_C_EPM, "Epm" }, { EnumNameListType.TYPE_B_FMT, "Fmt" },
            { EnumNameListType.TYPE_A_GRD, "Gmt" }, { EnumNameListType.TYPE_B_HST, "Hst" },
            { EnumNameListType.TYPE_B_LTR, "Ltr" }, { EnumNameListType.TYPE_B_ORN, "Orn" },
            { EnumNameListType.TYPE_A_OVR, "Ovr" }, { EnumNameListType.TYPE_A_PRT, "Prt" },
        };

        /// <summary>
        /// Creates the folder first so the serializer can write to a fresh path, and requires the
        /// write to succeed.
        /// </summary>
        private static void Write<T>(TestConsole console, string relative, T list)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(console.PathOf(relative)));
            Assert.Equal(Result.Success, ExamTagNameListSerializer<T>.SerializeObject(list, console.PathOf(relative)));
        }

        /// <summary>
        /// Takes code, meaning pairs: Keys("1", "a", "2", "b") yields two keys. Arguments must come
        /// in pairs, since an odd count indexes past the end of the array.
        /// </summary>
        private static KeyName Keys(params string[] codeAndMeaning)
        {
            var keyName = new KeyName { KeyList = new List<Key>() };
            for (int i = 0; i < codeAndMeaning.Length; i += 2)
            {
                keyName.KeyList.Add(new Key { CodeValue = codeAndMeaning[i], CodeMeaning = codeAndMeaning[i + 1] });
            }
            return keyName;
        }

        /// <summary>
        /// Builds a one-entry IPP list where only DL varies; DH and Gamma are fixed, so a save test
        /// can change one of them and see it come back.
        /// </summary>
        private static IppName Ipps(string code, string meaning, string dl)
        {
            var description = new CodeDescription { DL = dl, DH = "2.5", Gamma = "1.1" };
            return new IppName { IppList = new List<Ipp> { new Ipp { CodeValue = code, CodeMeaning = meaning, CodeDescription = description } } };
        }

        /// <summary>
        /// Reads the sorted entries behind a loaded list, keyed by code; the cast throws if the
        /// list holds another entry type.
        /// </summary>
        private static SortedList<string, T> Entries<T>(DataSource list)
        {
            return ((IMasterNameInfoList<T>)list).masterNameInfoList;
        }

        [Fact]
        public void LoadMasterNamesListsReadsTheMakerAndUserListOfEveryType()
        {
            using (var console = new TestConsole())
            {
                // Maker files get codes 1 and 2 and user files code 5, with the folder stem in
                // each meaning, so a load from the wrong folder shows in the names.
                foreach (KeyValuePair<EnumNameListType, string> type in KeyNameFolders)
                {
                    Write(console, Master + type.Value + "MakerMaster/KeyName.xml", Keys("1", "maker " + type.Value, "2", "other"));
                    Write(console, Master + type.Value + "/KeyName.xml", Keys("5", "user " + type.Value));
                }
                Write(console, Master + "IppMakerMaster/IppName.xml", Ipps("7", "Maker IPP", "0.5"));
                Write(console, Master + "Ipp/IppName.xml", Ipps("8", "User IPP", "0.6"));
                DataSource maker, user;

                // The keys are compared as a sequence, so the maker list must hold exactly codes 1
                // and 2, in that order.
                foreach (KeyValuePair<EnumNameListType, string> type in KeyNameFolders)
                {
                    Assert.Equal(Result.Success, console.Extender.LoadMasterNamesLists(type.Key, out maker, out user));
                    Assert.Equal(new[] { "1", "2" }, Entries<IKeyNameInfo>(maker).Keys);
                    Assert.Equal("maker " + type.Value, Entries<IKeyNameInfo>(maker)["1"].ConditionKeyName);
                    Assert.Equal("user " + type.Value, Entries<IKeyNameInfo>(user)["5"].ConditionKeyName);
                }

                // The user Exp entry 1001 carries body part, group and key name as separate
                // fields.
                Assert.Equal(Result.Success, console.Extender.LoadMasterNamesLists(EnumNameListType.TYPE_B_EXP, out maker, out user));
                Assert.Equal(new[] { "1001", "1002" }, Entries<IExpMasterNameInfo>(maker).Keys);
                IExpMasterNameInfo userExp = Entries<IExpMasterNameInfo>(user)["1001"];
                Assert.Equal(new[] { "Chest", "Chest", "PA" }, new[] { userExp.ConditionKeyBodyPartName, userExp.ConditionKeyGroupName, userExp.ConditionKeyName });

                Assert.Equal(Result.Success, console.Extender.LoadMasterNamesLists(EnumNameListType.TYPE_A_IPP, out maker, out user));
                Assert.Equal("Maker IPP", Entries<IIPPMasterNameInfo>(maker)["7"].ConditionKeyName);
                // The IPP user list keeps the whole code description, not just the name.
                ICodeDescription description = Entries<IIPPMasterNameInfo>(user)["8"].ConditionKeyCodeDescription;
                Assert.Equal(new[] { "0.6", "2.5", "1.1" }, new[] { description.DL, description.DH, description.Gamma });
            }
        }

        [Fact]
        public void LoadMasterNamesListsRejectsATypeWithoutNameListAndFailsOnAMissingFile()
        {
            using (var console = new TestConsole())
            {
                DataSource maker, user;

                // PostProcess has no name list, so the call returns InvalidArgumentsError and the
                // maker list comes out null.
                Assert.Equal(Result.InvalidArgumentsError, console.Extender.LoadMasterNamesLists(EnumNameListType.PostProcess, out maker, out user));
                Assert.Null(maker);
                // console/ has no Gmt name lists.
                Assert.Equal(Result.Failure, console.Extender.LoadMasterNamesLists(EnumNameListType.TYPE_A_GRD, out maker, out user));
                // Removing only the user-folder Exp file is enough to fail the whole load.
                File.Delete(console.PathOf(Master + "Exp/ExpName.xml"));
                Assert.Equal(Result.Failure, console.Extender.LoadMasterNamesLists(EnumNameListType.TYPE_B_EXP, out maker, out user));
            }
        }

        [Fact]
        public void SaveUserMasterNamesWritesTheUserListThatLoadsAgain()
        {
            using (var console = new TestConsole())
            {
                Write(console, Master + "GmtMakerMaster/KeyName.xml", Keys("1", "maker"));
                Write(console, Master + "Gmt/KeyName.xml", Keys("5", "user"));
                Write(console, Master + "IppMakerMaster/IppName.xml", Ipps("7", "Maker IPP", "0.5"));
                Write(console, Master + "Ipp/IppName.xml", Ipps("8", "User IPP", "0.6"));
                DataSource maker, user;

                // Each round loads, edits the user list in memory, saves it and loads again, so
                // every assertion sees what reached the file.
                console.Extender.LoadMasterNamesLists(EnumNameListType.TYPE_A_GRD, out maker, out user);
                ((MasterNameInfoList<IKeyNameInfo>)user).Add("6", new KeyNameInfo { ConditionKeyId = "6", ConditionKeyName = "added" });
                Assert.Equal(Result.Success, console.Extender.SaveUserMasterNames(EnumNameListType.TYPE_A_GRD, ref user));
                console.Extender.LoadMasterNamesLists(EnumNameListType.TYPE_A_GRD, out maker, out user);
                // Values follow key order, 5 then 6, so the added entry comes last.
                Assert.Equal(new[] { "user", "added" }, Entries<IKeyNameInfo>(user).Values.Select(v => v.ConditionKeyName));

                console.Extender.LoadMasterNamesLists(EnumNameListType.TYPE_B_EXP, out maker, out user);
                ((MasterNameInfoList<IExpMasterNameInfo>)user).Add("1003", new ExpMasterNameInfo { ConditionKeyId = "1003", ConditionKeyBodyPartName = "Hand", ConditionKeyGroupName = "Hand", ConditionKeyName = "AP" });
                Assert.Equal(Result.Success, console.Extender.SaveUserMasterNames(EnumNameListType.TYPE_B_EXP, ref user));
                console.Extender.LoadMasterNamesLists(EnumNameListType.TYPE_B_EXP, out maker, out user);
                Assert.Equal(new[] { "PA", "AP" }, Entries<IExpMasterNameInfo>(user).Values.Select(v => v.ConditionKeyName));
                Assert.Equal("Hand", Entries<IExpMasterNameInfo>(user)["1003"].ConditionKeyBodyPartName);

                console.Extender.LoadMasterNamesLists(EnumNameListType.TYPE_A_IPP, out maker, out user);
                // Edits a nested description field in place; the save must carry it into the user
                // IppName file.
                Entries<IIPPMasterNameInfo>(user)["8"].ConditionKeyCodeDescription.Gamma = "2.2";
                Assert.Equal(Result.Success, console.Extender.SaveUserMasterNames(EnumNameListType.TYPE_A_IPP, ref user));
                console.Extender.LoadMasterNamesLists(EnumNameListType.TYPE_A_IPP, out maker, out user);
                Assert.Equal("2.2", Entries<IIPPMasterNameInfo>(user)["8"].ConditionKeyCodeDescription.Gamma);

                // From here on, user holds the IPP list loaded last.
                Assert.Equal(Result.InvalidArgumentsError, console.Extender.SaveUserMasterNames(EnumNameListType.PostProcess, ref user));
                // A list of another type is not written.
                Assert.Equal(Result.Failure, console.Extender.SaveUserMasterNames(EnumNameListType.TYPE_A_GRD, ref user));
            }
        }

        [Fact]
        public void SaveUserMasterWritesTheExposureNamesToExpExpName()
        {
            using (var console = new TestConsole())
            {
                // An empty ExpExpName.xml at the console root has to exist beforehand; the next
                // test shows the save fails without it.
                File.WriteAllText(console.PathOf("ExpExpName.xml"), "");
                DataSource maker, user;
                console.Extender.LoadMasterNamesLists(EnumNameListType.TYPE_B_EXP, out maker, out user);

                // SaveUserMaster takes the list before the type, unlike SaveUserMasterNames.
                Assert.Equal(Result.Success, console.Extender.SaveUserMaster(ref user, EnumNameListType.TYPE_B_EXP));

                // Reading back yields exactly one entry, the user entry 1001, with group and key
                // name under CodeMeaning.
                Exp written = ExamTagNameListSerializer<ExpName>.DeserializeXmlFile(console.PathOf("ExpExpName.xml")).ExpList.Single();
                Assert.Equal(new[] { "1001", "Chest", "PA" }, new[] { written.CodeValue, written.CodeMeaning.GroupName, written.CodeMeaning.KeyName });
            }
        }

        [Fact]
        public void SaveUserMasterFailsWithoutExpExpNameAndDropsTheCallersList()
        {
            using (var console = new TestConsole())
            {
                DataSource maker, user;
                console.Extender.LoadMasterNamesLists(EnumNameListType.TYPE_B_EXP, out maker, out user);

                // On failure the method also sets the caller's reference to null and creates no
                // file.
                Assert.Equal(Result.Failure, console.Extender.SaveUserMaster(ref user, EnumNameListType.TYPE_B_EXP));
                Assert.Null(user);
                Assert.False(File.Exists(console.PathOf("ExpExpName.xml")));
            }
        }

        [Fact]
        public void CreateCopyOfUserMasterItemKeepsBodyPartAndGroupAndNumbersTheName()
        {
            using (var console = new TestConsole())
            {
                DataSource maker, user;
                console.Extender.LoadMasterNamesLists(EnumNameListType.TYPE_B_EXP, out maker, out user);
                IExpMasterNameInfo selected = Entries<IExpMasterNameInfo>(user)["1001"];
                IExpMasterNameInfo copy;

                // The copy takes id 1005, and number 2 turns PA into PA (2), while body part and
                // group are kept.
                console.Extender.CreateCopyOfUserMasterItem(ref selected, out copy, "1005", 2);

                Assert.Equal(new[] { "1005", "Chest", "Chest", "PA (2)" }, new[] { copy.ConditionKeyId, copy.ConditionKeyBodyPartName, copy.ConditionKeyGroupName, copy.ConditionKeyName });
            }
        }

        [Fact]
        public void SetExamTagLicenseTypeChoosesTheMasterFolder()
        {
            using (var console = new TestConsole())
            {
                // Key 3 goes to both the user and the maker folder under ExpMaster.CS3, so the
                // load below succeeds only if it reads that folder.
                Write(console, "Config/ExpMaster.CS3/Gmt/KeyName.xml", Keys("3", "CS3 folder"));
                Write(console, "Config/ExpMaster.CS3/GmtMakerMaster/KeyName.xml", Keys("3", "CS3 folder"));
                DataSource maker, user;

                // With CS5 the Gmt lists are read from ExpMaster.CS3.
                console.Extender.SetExamTagLicenseType(LicenseType.CS5);
                Assert.Equal(Result.Success, console.Extender.LoadMasterNamesLists(EnumNameListType.TYPE_A_GRD, out maker, out user));
                Assert.Equal("CS3 folder", Entries<IKeyNameInfo>(user)["3"].ConditionKeyName);

                // With CS3 the folder in use has no Gmt lists, so that load fails while Exp still
                // loads.
                console.Extender.SetExamTagLicenseType(LicenseType.CS3);
                Assert.Equal(Result.Failure, console.Extender.LoadMasterNamesLists(EnumNameListType.TYPE_A_GRD, out maker, out user));
                Assert.Equal(Result.Success, console.Extender.LoadMasterNamesLists(EnumNameListType.TYPE_B_EXP, out maker, out user));
            }
        }
    }
}
