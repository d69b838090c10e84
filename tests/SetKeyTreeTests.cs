/*
 * Exercises the exposure set-key tree. LoadedConsole writes an ExpSet.xml of categories, classes,
 * groups, set keys and condition-key file names, plus an ExpName.xml of names, and loads them with
 * GetExpSetKeyInfo. The extender keeps that tree between calls. Each test edits it through the
 * extender's name, add, delete and move methods and reads it back with Describe, which turns every
 * node into one line of slash-joined ids. SaveExpSetKeyInfo writes the edited tree back to
 * ExpSet.xml and CancelSetKeyChanges restores it as loaded; both depend on a prior load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Dradevio.Consoles.DataAccessors.Datas.Orders;
using Dradevio.Consoles.Extenders.Interfaces;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Platform.Frameworks.Datas;
using Xunit;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender.Tests
{
    public class SetKeyTreeTests
    {
        /// <summary>
        /// This folder must already exist, because the FileStream in LoadedConsole does not create
        /// it.
        /// </summary>
        private const string ExpFolder = "Config/ExpMaster.CS2/Exp/";

        // Category 1 Head: class 1 Skull (groups 1-3), class 2 Neck, body part Head on both;
        // category 2 Chest; category 3 Abdomen.
        private static readonly string[] Loaded =
        {
            "1 Head", "1/1 Skull", "1/1/1 Skull", "1/1/1/1 PA: 1001,1002", "1/1/1/2 LAT: 1003",
            "1/1/2 Face", "1/1/2/7 Face: 1004", "1/1/3 Jaw", "1/1/3/13 Jaw: 1001",
            "1/2 Neck", "1/2/1 Neck", "1/2/1/181 Neck AP: 1002",
            "2 Chest", "2/1 Chest", "2/1/1 Chest", "2/1/1/1 PA: 1001",
            "3 Abdomen", "3/1 Abd",
        };

        /// <summary>
        /// Builds one set key whose condition keys are stored as file names, code plus .exp, with
        /// RegOrder counting from 1 in argument order. The extender reports them as ids without the
        /// extension, and MappedCode comes back as RISCode: Set(1, "PA", ...) gives RIS1.
        /// </summary>
        private static ExpSet Set(int number, string name, params string[] keys)
        {
            return new ExpSet
            {
                Number = number, Name = name, IQueBoyExpSetName = "IQ " + name, IconNumber = "0", MappedCode = "RIS" + number,
                List = keys.Select((key, i) => new ExpKeyCode { RegOrder = i + 1, ConditionKeyFileName = key + ".exp" }).ToList(),
            };
        }

        private static ExpSetGroup Group(int number, string name, params ExpSet[] sets)
        {
            return new ExpSetGroup { Number = number, Name = name, List = sets.ToList() };
        }

        private static ExpSetClass Class(int number, string name, params ExpSetGroup[] groups)
        {
            return new ExpSetClass { Number = number, Name = name, List = groups.ToList() };
        }

        /// <summary>
        /// BodyPartList starts empty, not null, so LoadedConsole can add the Head body part to
        /// category 1.
        /// </summary>
        private static ExpSetCategory Category(int number, string name, params ExpSetClass[] classes)
        {
            return new ExpSetCategory { Number = number, Name = name, List = classes.ToList(), BodyPartList = new List<BodyPart>() };
        }

        private static TestConsole LoadedConsole()
        {
            var head = Category(1, "Head",
                Class(1, "Skull",
                    Group(1, "Skull", Set(1, "PA", "1001", "1002"), Set(2, "LAT", "1003")),
                    Group(2, "Face", Set(7, "Face", "1004")),
                    Group(3, "Jaw", Set(13, "Jaw", "1001"))),
                Class(2, "Neck", Group(1, "Neck", Set(181, "Neck AP", "1002"))));
            // The Head body part lists classes 1 and 2, the two classes of category 1.
            head.BodyPartList.Add(new BodyPart { Number = 1, Name = "Head", List = new List<ExpSetClassNumber> { new ExpSetClassNumber { ClassNumber = 1 }, new ExpSetClassNumber { ClassNumber = 2 } } });
            // Category 3 gets a class with no groups, which Describe shows without children.
            var root = new ExpSetRoot
            {
                ExpSetCategoryList = new List<ExpSetCategory>
                {
                    head,
                    Category(2, "Chest", Class(1, "Chest", Group(1, "Chest", Set(1, "PA", "1001")))),
                    Category(3, "Abdomen", Class(1, "Abd")),
                },
            };
            // Every code gets group name G<code> and key name K<code>, so names read from
            // ExpName.xml can be told apart from set-key names.
            var names = new ExpName { ExpList = new List<Exp>() };
            foreach (string code in new[] { "1001", "1002", "1003", "1004" })
            {
                names.ExpList.Add(new Exp { CodeValue = code, CodeMeaning = new CodeMeaning { BodyPart = "B" + code, GroupName = "G" + code, KeyName = "K" + code } });
            }

            // The caller owns the returned console and must dispose it.
            var console = new TestConsole();
            // ExpSet.xml is written with a plain XmlSerializer, while ExpName.xml goes through
            // ExamTagNameListSerializer.
            using (var stream = new FileStream(console.PathOf(ExpFolder + "ExpSet.xml"), FileMode.Create))
            {
                new XmlSerializer(typeof(ExpSetRoot)).Serialize(stream, root);
            }
            ExamTagNameListSerializer<ExpName>.SerializeObject(names, console.PathOf(ExpFolder + "ExpName.xml"));
            DataSource keySet;
            // The load must succeed before any test runs; the returned DataSource is dropped
            // because the tests read the tree through the extender.
            Assert.Equal(Result.Success, console.Extender.GetExpSetKeyInfo(out keySet));
            return console;
        }

        /// <summary>The tree as the extender shows it, one line a node, ordered by id.</summary>
        private static List<string> Describe(IMasterDataAccessorExtender extender)
        {
            var lines = new List<string>();
            IOperationSetKey[] categories;
            extender.GetOperationSetKeyList(out categories);
            // Ids are parsed as numbers for ordering, so 10 sorts after 9, and an id that is not a
            // number throws.
            foreach (IOperationSetKey category in categories.OrderBy(c => int.Parse(c.OperationSetKeyId)))
            {
                string c = category.OperationSetKeyId;
                lines.Add(c + " " + category.OperationSetKeyName);
                IMajorDivisionSetKey[] classes;
                extender.GetMajorDivisionSetKeyList(out classes, c);
                foreach (IMajorDivisionSetKey setClass in classes.OrderBy(m => int.Parse(m.MajorDivisionSetKeyId)))
                {
                    string m = setClass.MajorDivisionSetKeyId;
                    lines.Add(c + "/" + m + " " + setClass.MajorDivisionSetKeyName);
                    IGroupSetKey[] groups;
                    extender.GetGroupSetKeyList(out groups, c, m);
                    foreach (IGroupSetKey group in groups.OrderBy(g => int.Parse(g.GroupSetKeyId)))
                    {
                        string g = group.GroupSetKeyId;
                        lines.Add(c + "/" + m + "/" + g + " " + group.GroupSetKeyName);
                        ISetKeyNumber[] setKeys;
                        extender.GetSetKeyNumberList(out setKeys, c, m, g);
                        foreach (ISetKeyNumber setKey in setKeys.OrderBy(s => int.Parse(s.SetKeyId)))
                        {
                            IConditionKeyNumber[] conditionKeys;
                            extender.GetConditionKeyNumberList(out conditionKeys, c, m, g, setKey.SetKeyId);
                            // A set key with no condition keys still ends in ': ', as in '1/1/1/3
                            // Oblique: '.
                            lines.Add(c + "/" + m + "/" + g + "/" + setKey.SetKeyId + " " + setKey.SetKeyName + ": " + string.Join(",", conditionKeys.Select(k => k.ConditionKeyId)));
                        }
                    }
                }
            }
            return lines;
        }

        private static IEnumerable<string> Under(IMasterDataAccessorExtender extender, string prefix)
        {
            // The prefix is matched as text, so '1/1' matches '1/1/...' and would also match
            // '1/10'; the tests use ids small enough that this does not arise.
            return Describe(extender).Where(line => line.StartsWith(prefix));
        }

        /// <summary>The lines of one level: 0 categories, 1 classes, and so on.</summary>
        private static IEnumerable<string> Level(IMasterDataAccessorExtender extender, int depth)
        {
            // Depth is the number of slashes in the id part: '1/1/2 Face' has two, so it is a
            // group.
            return Describe(extender).Where(line => line.Split(' ')[0].Count(ch => ch == '/') == depth);
        }

        [Fact]
        public void GetExpSetKeyInfoBuildsTheTreeWithNamesAndLinkedBodyParts()
        {
            using (var console = LoadedConsole())
            {
                // Matching Loaded checks every level, every name and the order of condition keys
                // at once.
                Assert.Equal(Loaded, Describe(console.Extender));

                IConditionKeyNumber[] conditionKeys;
                // Condition-key names come from ExpName.xml, so key 1001 reports G1001 and K1001.
                console.Extender.GetConditionKeyNumberList(out conditionKeys, "1", "1", "1", "1");
                Assert.Equal(new[] { "G1001 K1001", "G1002 K1002" }, conditionKeys.Select(k => k.ConditionKeyGroupName + " " + k.ConditionKeyName));
                ISetKeyNumber[] setKeys;
                console.Extender.GetSetKeyNumberList(out setKeys, "1", "1", "1");
                // IconNumber and RISCode come back from the set's IconNumber and MappedCode.
                Assert.Equal(new[] { "IQ PA 0 RIS1", "IQ LAT 0 RIS2" }, setKeys.Select(s => s.IQueBoyExpSetName + " " + s.IconNumber + " " + s.RISCode));

                DataSource keySet;
                console.Extender.GetExpSetKeyInfo(out keySet);
                // The first category is Head, the only one given a body part.
                DataSource head = keySet.GetDataSourceList("DataSourceOperationSetKey")[0];
                var bodyPart = (BodyPartsSetKey)head.GetDataSourceList("DataSourceBodyPartsSetKey").Single();
                Assert.Equal("1 Head", bodyPart.BosyPartsSetKeyId + " " + bodyPart.BosyPartsSetKeyName);
                // Assert.Equal compares the two lists element by element, so the body part holds
                // the same classes as its category.
                Assert.Equal(head.GetDataSourceList("DataSourceMajorDivisionSetKey"), bodyPart.GetDataSourceList("DataSourceMajorDivisionSetKey"));
            }
        }

        [Fact]
        public void SaveExpSetKeyInfoWritesTheTreeThatLoadsAgain()
        {
            using (var console = LoadedConsole())
            {
                // A condition key missing from ExpName.xml keeps its file name.
                string names = console.PathOf(ExpFolder + "ExpName.xml");
                // Every 1004 in the text, the code and the B, G and K names alike, becomes 1005,
                // so no entry for 1004 remains.
                File.WriteAllText(names, File.ReadAllText(names).Replace("1004", "1005"));
                DataSource keySet;
                console.Extender.GetExpSetKeyInfo(out keySet);
                console.Extender.SetCategoryName("2", "Thorax");

                Assert.Equal(Result.Success, console.Extender.SaveExpSetKeyInfo());
                console.Extender.GetExpSetKeyInfo(out keySet);

                // Only the category line changes: '2/1 Chest' and '2/1/1 Chest' do not contain '2
                // Chest', so Replace touches just the line '2 Chest'.
                Assert.Equal(Loaded.Select(line => line.Replace("2 Chest", "2 Thorax")), Describe(console.Extender));
                ISetKeyNumber[] setKeys;
                console.Extender.GetSetKeyNumberList(out setKeys, "1", "2", "1");
                // Set key 181 keeps its mapped code through the save.
                Assert.Equal("RIS181", setKeys.Single().RISCode);
                string saved = File.ReadAllText(console.PathOf(ExpFolder + "ExpSet.xml"));
                Assert.Contains("<MappedCode>RIS181</MappedCode>", saved);
                // The Head body part's class list is written as ExpSetClassNumber elements.
                Assert.Contains("<ExpSetClassNumber>2</ExpSetClassNumber>", saved);
                Assert.Contains(">1004.exp</ExpKeyCode>", saved);
            }
        }

        [Fact]
        public void SaveExpSetKeyInfoAndCancelBeforeAnyLoad()
        {
            using (var console = new TestConsole())
            {
                // With nothing loaded, saving fails while cancelling still reports Success.
                Assert.Equal(Result.Failure, console.Extender.SaveExpSetKeyInfo());
                Assert.Equal(Result.Success, console.Extender.CancelSetKeyChanges());
                // Reading the tree before any load throws NullReferenceException inside Describe.
                Assert.Throws<NullReferenceException>(() => Describe(console.Extender));
            }
        }

        [Fact]
        public void CancelSetKeyChangesRestoresTheTreeAsLoaded()
        {
            using (var console = LoadedConsole())
            {
                // Two rounds show that a cancel can be repeated: the as-loaded tree survives the
                // first cancel.
                for (int round = 0; round < 2; round++)
                {
                    // A rename, a delete and a group move together change a name, drop set key
                    // 1/1/1/1 and renumber groups, so the tree must differ before the cancel.
                    console.Extender.SetCategoryName("1", "Renamed");
                    console.Extender.DeleteSetKey("1", "1", "1", "1");
                    console.Extender.GroupSetKeyMove("1", "3", "1", "1");
                    Assert.NotEqual(Loaded, Describe(console.Extender));

                    Assert.Equal(Result.Success, console.Extender.CancelSetKeyChanges());

                    Assert.Equal(Loaded, Describe(console.Extender));
                }
            }
        }

        [Fact]
        public void GetRegisteredExpSerialNumberListsEveryConditionKeyAndFailsBeforeAnyLoad()
        {
            using (var console = new TestConsole())
            {
                List<DataSource> registered;
                // Before a load the call fails but still returns an empty list, not null.
                Assert.Equal(Result.Failure, console.Extender.GetRegisteredExpSerialNumber(out registered));
                Assert.Empty(registered);
            }
            using (var console = LoadedConsole())
            {
                List<DataSource> registered;
                // There is one entry per condition key per set key, in tree order, so 1001 appears
                // three times. BodyPartID carries the class id, as in 1/2 for the Neck class.
                Assert.Equal(Result.Success, console.Extender.GetRegisteredExpSerialNumber(out registered));

                Assert.Equal(
                    new[] { "1/1/1/1/1001", "1/1/1/1/1002", "1/1/1/2/1003", "1/1/2/7/1004", "1/1/3/13/1001", "1/2/1/181/1002", "2/1/1/1/1001" },
                    registered.Cast<ISetKeyInfo>().Select(k => string.Join("/", k.OperationID, k.BodyPartID, k.GroupID, k.SetKeyID, k.ConditionKeyID)));
            }
        }

        [Fact]
        public void CategoriesAreNamedAddedDeletedAndMoved()
        {
            using (var console = LoadedConsole())
            {
                IMasterDataAccessorExtender extender = console.Extender;
                string name;
                extender.GetOperationSetKeyName(out name, "2");
                Assert.Equal("Chest", name);

                extender.SetCategoryName("2", "Thorax");
                // Naming missing category 4 creates it.
                extender.SetCategoryName("4", "Legs");
                // Adds category 5, which SetCategorySetKey then renames; for a missing id such as
                // 9 that method returns InvalidArgument and creates nothing.
                extender.AddCategorySetKey("Arms", "5");
                Assert.Equal(Result.Success, extender.SetCategorySetKey("Upper arms", "5"));
                Assert.Equal(Result.InvalidArgument, extender.SetCategorySetKey("None", "9"));
                IOperationSetKey[] categories;
                extender.GetOperationSetKeyList(out categories);
                Assert.Equal(new[] { "1 Head", "2 Thorax", "3 Abdomen", "4 Legs", "5 Upper arms" }, categories.Select(c => c.OperationSetKeyId + " " + c.OperationSetKeyName));

                // Deleting category 2 and closing the gap.
                extender.DeleteCategoryList("2");
                // Deleting alone leaves a gap at 2, and CategoryDeleteMove shifts 3, 4 and 5 down
                // to 2, 3 and 4.
                extender.CategoryDeleteMove("2");
                extender.GetOperationSetKeyList(out categories);
                Assert.Equal(new[] { "1 Head", "2 Abdomen", "3 Legs", "4 Upper arms" }, categories.Select(c => c.OperationSetKeyId + " " + c.OperationSetKeyName));

                // Moving category 1 to 3 shifts 2 and 3 down; 3 back to 1 undoes it.
                extender.CategoryMove(1, 3);
                // Children move with their category and keep their own ids, so Head's set key 1 is
                // now 3/1/1/1.
                Assert.Equal(new[] { "1 Abdomen", "2 Legs", "3 Head", "4 Upper arms" }, Level(extender, 0));
                Assert.Equal("3/1/1/1 PA: 1001,1002", Under(extender, "3/1/1/").First());
                extender.CategoryMove(3, 1);
                Assert.Equal(new[] { "1 Head", "2 Abdomen", "3 Legs", "4 Upper arms" }, Level(extender, 0));
            }
        }

        [Fact]
        public void ClassesAreNamedAddedDeletedAndMovedWithTheirSetKeys()
        {
            using (var console = LoadedConsole())
            {
                IMasterDataAccessorExtender extender = console.Extender;
                string name;
                extender.GetMajorDivisionSetKeyName(out name, "1", "2");
                Assert.Equal("Neck", name);

                // SetMajorDivisionSetKey renames class 1/2 and creates class 1/3, both in existing
                // category 1.
                extender.SetMajorDivisionSetKey("Throat", "1", "2");
                extender.SetMajorDivisionSetKey("Ear", "1", "3");
                // For missing category 6 it creates the category too, with an empty name that
                // shows as '6 ' at depth 0.
                extender.SetMajorDivisionSetKey("Foot", "6", "1");
                Assert.Equal(new[] { "1/1 Skull", "1/2 Throat", "1/3 Ear", "2/1 Chest", "3/1 Abd", "6/1 Foot" }, Level(extender, 1));
                Assert.Equal("6 ", Level(extender, 0).Last());

                // Class 3 was the last class, so deleting it leaves no gap.
                extender.DeleteMajorDivisionSetKey("1", "3");
                IMajorDivisionSetKey[] classes;
                extender.GetMajorDivisionSetKeyList(out classes, "1");
                Assert.Equal(new[] { "1", "2" }, classes.Select(c => c.MajorDivisionSetKeyId));

                // Moving class 1 to 2: the classes swap and their set keys move by one class (180).
                extender.MajorDivisionSetKeyMove("1", "2", "1");
                // Set key ids run 180 to a class: Neck AP 181 becomes 1 in class 1, PA 1 becomes
                // 181, Face 7 becomes 187 and Jaw 13 becomes 193.
                Assert.Equal(
                    new[] { "1/1 Throat", "1/1/1 Neck", "1/1/1/1 Neck AP: 1002", "1/2 Skull", "1/2/1 Skull", "1/2/1/181 PA: 1001,1002", "1/2/1/182 LAT: 1003", "1/2/2 Face", "1/2/2/187 Face: 1004", "1/2/3 Jaw", "1/2/3/193 Jaw: 1001" },
                    Under(extender, "1/"));
            }
        }

        [Fact]
        public void GroupsAreNamedAddedDeletedAndMovedWithTheirSetKeys()
        {
            using (var console = LoadedConsole())
            {
                IMasterDataAccessorExtender extender = console.Extender;
                string name;
                extender.GetGroupSetKeyName(out name, "1", "1", "2");
                Assert.Equal("Face", name);
                // Groups follow the class pattern: a name on an existing id renames, on a new id
                // creates, and on a missing class also creates the class with an empty name.
                extender.SetGroupSetKey("Nose", "1", "1", "2");
                extender.SetGroupSetKey("Eye", "1", "1", "4");
                extender.SetGroupSetKey("Sole", "1", "5", "1");
                // The new class 5 of category 1 has no name, shown as '1/5 '.
                Assert.Equal(new[] { "1/5 ", "1/5/1 Sole" }, Under(extender, "1/5"));
                extender.DeleteGroupSetKey("1", "1", "4");
                // Group 4 is gone and group 2 has the new name, while its set key keeps the name
                // Face.
                Assert.Equal(new[] { "1/1 Skull", "1/1/1 Skull", "1/1/1/1 PA: 1001,1002", "1/1/1/2 LAT: 1003", "1/1/2 Nose", "1/1/2/7 Face: 1004", "1/1/3 Jaw", "1/1/3/13 Jaw: 1001" }, Under(extender, "1/1"));

                // Moving group 1 to 3: groups 1, 2, 3 are the old 2, 3, 1, set keys renumbered by 6 a group.
                extender.GroupSetKeyMove("1", "3", "1", "1");
                // With six set keys to a group, Face 7 becomes 1, Jaw 13 becomes 7, and the Skull
                // sets 1 and 2 become 13 and 14.
                Assert.Equal(new[] { "1/1 Skull", "1/1/1 Nose", "1/1/1/1 Face: 1004", "1/1/2 Jaw", "1/1/2/7 Jaw: 1001", "1/1/3 Skull", "1/1/3/13 PA: 1001,1002", "1/1/3/14 LAT: 1003" }, Under(extender, "1/1"));

                // Moving page 0 (groups 1-6) to page 1 (groups 7-12).
                extender.SetKeyPageMove(0, 1, "1", "1");
                // A page is six groups of six set keys, so groups move by 6 and set keys by 36: 1
                // to 37, 7 to 43, 13 to 49 and 14 to 50.
                Assert.Equal(new[] { "1/1 Skull", "1/1/7 Nose", "1/1/7/37 Face: 1004", "1/1/8 Jaw", "1/1/8/43 Jaw: 1001", "1/1/9 Skull", "1/1/9/49 PA: 1001,1002", "1/1/9/50 LAT: 1003" }, Under(extender, "1/1"));
            }
        }

        [Fact]
        public void SetKeysAreNamedAddedDeletedAndMoved()
        {
            using (var console = LoadedConsole())
            {
                IMasterDataAccessorExtender extender = console.Extender;
                // IsSetKeyExists is reached through the concrete class.
                var concrete = (MasterDataAccessorExtender)extender;
                string name;
                extender.GetSetKeyName(out name, "2", "1", "1", "1");
                Assert.Equal("PA", name);
                // The arguments are category, class, group and set key. 2/1/1/1 exists, and
                // 3/1/1/1 is New because class 1 of Abdomen exists without that group or set key.
                // 1/3/1/1 fails because category 1 has no class 3.
                Assert.Equal(eCreateType.Existing, concrete.IsSetKeyExists("2", "1", "1", "1"));
                Assert.Equal(eCreateType.New, concrete.IsSetKeyExists("3", "1", "1", "1"));
                Assert.Equal(eCreateType.Failed, concrete.IsSetKeyExists("1", "3", "1", "1"));

                // Naming set key 2 renames it, and naming unused set key 3 creates it with no
                // condition keys.
                extender.SetSetKeyName("Lateral", "1", "1", "1", "2");
                extender.SetSetKeyName("Oblique", "1", "1", "1", "3");
                // ModifySetKeyName renames set key 1, and AddSetKeyName adds set key 4, which is
                // deleted again below.
                extender.ModifySetKeyName("Posterior", "1", "1", "1", "1");
                extender.AddSetKeyName("Axial", "1", "1", "1", "4");
                // AddSetKey creates set key 5, named after key name K1004, holding condition key
                // 1004; the second call appends 1003 and keeps that name.
                extender.AddSetKey("5", "1004", "G1004", "K1004", "1", "1", "1");
                extender.AddSetKey("5", "1003", "G1003", "K1003", "1", "1", "1");
                // In missing group 4 it also creates the group, named after group name G1002.
                extender.AddSetKey("19", "1002", "G1002", "K1002", "1", "1", "4");
                // Here the set key id comes first, then category, class and group.
                extender.DeleteSetKey("4", "1", "1", "1");
                Assert.Equal(
                    new[] { "1/1/1 Skull", "1/1/1/1 Posterior: 1001,1002", "1/1/1/2 Lateral: 1003", "1/1/1/3 Oblique: ", "1/1/1/5 K1004: 1004,1003" },
                    Under(extender, "1/1/1"));
                Assert.Equal(new[] { "1/1/4 G1002", "1/1/4/19 K1002: 1002" }, Under(extender, "1/1/4"));

                // Moving set key 1 to 3 shifts 2 and 3 down.
                extender.SetKeyMove("1", "3", "1", "1", "1");
                // Set key 5 lies outside the moved range 1 to 3 and is left alone.
                Assert.Equal(
                    new[] { "1/1/1 Skull", "1/1/1/1 Lateral: 1003", "1/1/1/2 Oblique: ", "1/1/1/3 Posterior: 1001,1002", "1/1/1/5 K1004: 1004,1003" },
                    Under(extender, "1/1/1"));
            }
        }

        [Fact]
        public void ConditionKeysAreReplacedAndDeletedWithTheirLastSetKey()
        {
            using (var console = LoadedConsole())
            {
                IMasterDataAccessorExtender extender = console.Extender;
                IConditionKeyNumber[] conditionKeys;
                extender.GetConditionKeyNumberList(out conditionKeys, "1", "1", "1", "1");

                // Set key 2 gets a reversed copy of set key 1's keys, 1002 then 1001, which
                // replaces its own 1003.
                extender.SetConditionKeyNumberList(conditionKeys.Reverse().ToArray(), "1", "1", "1", "2");
                // Deleting 1001 from set key 1 leaves the copy of 1001 in set key 2 in place.
                extender.DeleteConditionKey(new SetKeyInfo { OperationID = "1", BodyPartID = "1", GroupID = "1", SetKeyID = "1", ConditionKeyID = "1001" });
                Assert.Equal(new[] { "1/1/1 Skull", "1/1/1/1 PA: 1002", "1/1/1/2 LAT: 1002,1001" }, Under(extender, "1/1/1"));

                // An id the set key does not hold deletes nothing.
                extender.DeleteConditionKey(new SetKeyInfo { OperationID = "1", BodyPartID = "1", GroupID = "1", SetKeyID = "1", ConditionKeyID = "9999" });
                Assert.Equal(new[] { "1/1/1 Skull", "1/1/1/1 PA: 1002", "1/1/1/2 LAT: 1002,1001" }, Under(extender, "1/1/1"));

                // The last condition key of a set key takes the set key with it.
                extender.DeleteConditionKey(new SetKeyInfo { OperationID = "1", BodyPartID = "1", GroupID = "1", SetKeyID = "1", ConditionKeyID = "1002" });
                Assert.Equal(new[] { "1/1/1 Skull", "1/1/1/2 LAT: 1002,1001" }, Under(extender, "1/1/1"));
            }
        }
    }
}
