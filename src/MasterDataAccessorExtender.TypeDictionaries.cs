/*
 * Maps header tag identifiers to the CLR types their values are handled as. There is one table for
 * reading and one for writing in each header category. InitTypeDictionary first empties the two
 * shared collections, _typeDictionaryList4Read and _typeDictionaryList4Write. For each category it
 * then builds a fresh Dictionary<string, Type>, stores it in its own field and adds it to the
 * matching collection under an EnumNameListType value. Because both collections are cleared before
 * any Add, the method can run again and rebuild every table from the start. Many read and write
 * pairs match, but several write tables hold fewer tags or give a tag another type, and the ihd
 * read table is built last and stored in the ihdBaseType4Read field.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Data.Sql;
using System.Data.SqlClient;


using Dradevio.Consoles.Extenders.Interfaces;
using Dradevio.Consoles.DataAccessors.Datas.Orders;
using Dradevio.Consoles.DataAccessors.Datas.Orders.HeaderDetailStructure;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
    /// <summary>
    /// Masterデータアクセスのエクステンダです
    /// </summary>
    public partial class MasterDataAccessorExtender : IMasterDataAccessorExtender
    {
        /// <summary>
        /// ヘッダ型辞書初期化
        /// </summary>
        /// <remarks>
        /// ヘッダ情報型辞書の初期化を行います。
        /// </remarks>
        private void InitTypeDictionary()
        {
            //読込み用辞書
            _typeDictionaryList4Read.Clear();
            //書込み用辞書
            _typeDictionaryList4Write.Clear();

            #region 部位情報
            // Keys are eight hex digits, four for the group and then four for the element, so
            // "00082218" below is group 0008, element 2218, the tag named in the comment above.
            // The default string comparer is ordinal and case-sensitive, so a lookup with
            // "0031112e" would not find "0031112E", and lookups need the same upper-case form. The
            // field gets a new instance rather than a cleared one, so any reference taken after an
            // earlier call still sees the earlier dictionary.
            bodyPartBaseType4Read = new Dictionary<string, Type>();
            //--(0008,2218)
            bodyPartBaseType4Read.Add("00311128", typeof(string)); // view_position
            // In DICOM, tags in odd groups such as 0031 are private and tags in even groups such
            // as 0008 and 0018 are standard, and the tables in this method mix both kinds.
            // 00311128 is also listed, as string, in the exposure read and write tables and in the
            // ihd table.
            bodyPartBaseType4Read.Add("00180015", typeof(string)); // body_part_examined
            // The Bdprt entry exists only on the read side. The body part write table below has
            // just the two string tags, so this tag has no write type in this category.
            bodyPartBaseType4Read.Add("00082218", typeof(Bdprt));
            // The category is added only after its last Add has run, so if any Add above throws,
            // BodyPart never reaches the read collection and nothing after this point runs.
            _typeDictionaryList4Read.Add(EnumNameListType.BodyPart, bodyPartBaseType4Read);
            // 部位情報(DICOM読み込み用)
            bodyPartBaseType4Write = new Dictionary<string, Type>();
            // The write table repeats the first two read entries with the same types. The two
            // tables are separate instances, so editing one of them leaves the other as it is.
            bodyPartBaseType4Write.Add("00311128", typeof(string)); // view_position
            bodyPartBaseType4Write.Add("00180015", typeof(string)); // body_part_examined
            _typeDictionaryList4Write.Add(EnumNameListType.BodyPart, bodyPartBaseType4Write);
            #endregion

            #region 造影剤情報
            // The contrast read and write tables hold the same nine tags with identical types in
            // the same order. A tag added to only one of them would be known on only that path.
            contrastBaseType4Read = new Dictionary<string, Type>();
            // 0031112E is also a string key in both exposure tables and in the ihd table.
            contrastBaseType4Read.Add("0031112E", typeof(string));
            contrastBaseType4Read.Add("00180010", typeof(string));
            contrastBaseType4Read.Add("00181040", typeof(string));

            // Most numeric contrast tags from here on are double, but 00181048 sits among them and
            // stays string.
            contrastBaseType4Read.Add("00181041", typeof(double));
            contrastBaseType4Read.Add("00181044", typeof(double));
            contrastBaseType4Read.Add("00181046", typeof(double));
            contrastBaseType4Read.Add("00181047", typeof(double));
            contrastBaseType4Read.Add("00181048", typeof(string));
            contrastBaseType4Read.Add("00181049", typeof(double));
            _typeDictionaryList4Read.Add(EnumNameListType.Contrast, contrastBaseType4Read);

            // 造影剤情報(DICOM読み込み用)
            contrastBaseType4Write = new Dictionary<string, Type>();
            // Same nine entries as the read table above; the two are separate literals, so a type
            // change here has to be repeated there by hand.
            contrastBaseType4Write.Add("0031112E", typeof(string));
            contrastBaseType4Write.Add("00180010", typeof(string));
            contrastBaseType4Write.Add("00181040", typeof(string));

            contrastBaseType4Write.Add("00181041", typeof(double));
            contrastBaseType4Write.Add("00181044", typeof(double));
            contrastBaseType4Write.Add("00181046", typeof(double));
            contrastBaseType4Write.Add("00181047", typeof(double));
            contrastBaseType4Write.Add("00181048", typeof(string));
            contrastBaseType4Write.Add("00181049", typeof(double));

            _typeDictionaryList4Write.Add(EnumNameListType.Contrast, contrastBaseType4Write);
            #endregion

            #region XrayExpMatrix情報
            // The three string tags 00311120, 00311060 and 00311061 are also keys of the exposure
            // read table, with the same string type there.
            epmBaseType4Read = new Dictionary<string, Type>();
            epmBaseType4Read.Add("00311120", typeof(string));
            epmBaseType4Read.Add("00311060", typeof(string));
            epmBaseType4Read.Add("00311061", typeof(string));
            // The four consecutive tags 003110E7 to 003110EA share the XrayExpMatrix type, and
            // only the read side carries them.
            epmBaseType4Read.Add("003110E7", typeof(XrayExpMatrix));
            epmBaseType4Read.Add("003110E8", typeof(XrayExpMatrix));
            epmBaseType4Read.Add("003110E9", typeof(XrayExpMatrix));
            epmBaseType4Read.Add("003110EA", typeof(XrayExpMatrix));
            _typeDictionaryList4Read.Add(EnumNameListType.Epm, epmBaseType4Read);
            // XrayExpMatrix情報(DICOM読み込み用)
            epmBaseType4Write = new Dictionary<string, Type>();
            // The write table keeps only the three string tags. None of the four XrayExpMatrix
            // tags has a write entry.
            epmBaseType4Write.Add("00311120", typeof(string));
            epmBaseType4Write.Add("00311060", typeof(string));
            epmBaseType4Write.Add("00311061", typeof(string));
            _typeDictionaryList4Write.Add(EnumNameListType.Epm, epmBaseType4Write);
            #endregion

            #region 撮影情報
            // This is the largest table and overlaps most other categories. Every filter read tag,
            // and every grid read tag except 00187046, is listed here again with the same type.
            expBaseType4Read = new Dictionary<string, Type>();
            // Dictionary.Add throws ArgumentException when a key is already present, so no tag may
            // appear twice in this long list. A repeat would stop InitTypeDictionary at that Add
            // and leave this and every later category unregistered.
            expBaseType4Read.Add("00311000", typeof(Int16));
            expBaseType4Read.Add("0031100F", typeof(string));
            // Int16 is the same type as the C# keyword short used in the write tables, so
            // typeof(Int16) == typeof(short) holds and both spellings give equal entries.
            expBaseType4Read.Add("00311001", typeof(Int16));
            expBaseType4Read.Add("00311002", typeof(string));
            expBaseType4Read.Add("00311003", typeof(string));
            expBaseType4Read.Add("00311004", typeof(string));
            expBaseType4Read.Add("00311006", typeof(string));
            expBaseType4Read.Add("00311007", typeof(string));
            expBaseType4Read.Add("00311008", typeof(string));
            expBaseType4Read.Add("0031100A", typeof(string));
            expBaseType4Read.Add("0031100B", typeof(Int16));
            expBaseType4Read.Add("0031100E", typeof(Int16));
            expBaseType4Read.Add("00311010", typeof(Int16));
            expBaseType4Read.Add("0031101F", typeof(Int16));
            expBaseType4Read.Add("00311019", typeof(Int16));            
            expBaseType4Read.Add("00280300", typeof(string));
            expBaseType4Read.Add("00181147", typeof(string));
            // 00311150 and 00181403 share the ReadSize type and 00181402 uses ReadDir. The
            // exposure write table and the ihd table list the same three tags with the same types.
            expBaseType4Read.Add("00311150", typeof(ReadSize));
            expBaseType4Read.Add("00181403", typeof(ReadSize));
            expBaseType4Read.Add("00181402", typeof(ReadDir));
            expBaseType4Read.Add("0031110C", typeof(Int16));
            expBaseType4Read.Add("00186000", typeof(double));
            expBaseType4Read.Add("0018700A", typeof(string));
            // 00187032 is double here but Rotate in the exposure write table, so this tag maps to
            // a different type depending on direction.
            expBaseType4Read.Add("00187032", typeof(double));
            expBaseType4Read.Add("00187034", typeof(string));

            expBaseType4Read.Add("00311154", typeof(Int16));
            // 00311062 uses EXIrdpos in both exposure tables and in the ihd table.
            expBaseType4Read.Add("00311062", typeof(EXIrdpos));

            // 00311018 (PRINTERType) also has a write entry. The five opd tags, 00311020 to
            // 00311023 and 00311028, exist on the read side only.
            expBaseType4Read.Add("00311018", typeof(PRINTERType));
            expBaseType4Read.Add("00311020", typeof(opd));
            expBaseType4Read.Add("00311021", typeof(opd));
            expBaseType4Read.Add("00311022", typeof(opd));
            expBaseType4Read.Add("00311023", typeof(opd));
            expBaseType4Read.Add("00311028", typeof(opd));

            expBaseType4Read.Add("00311063", typeof(Int16));
            expBaseType4Read.Add("00311152", typeof(string));
            expBaseType4Read.Add("00311158", typeof(string));
            expBaseType4Read.Add("0031115B", typeof(string));
            // 00311045 and 00311047 are also Ovr tags, with the same Int16 type there.
            expBaseType4Read.Add("00311045", typeof(Int16));
            expBaseType4Read.Add("00311047", typeof(Int16));
            // From 00311120 to 00311132, apart from 00311122 and the Int16 0031101D, each tag here
            // is also a string key of another category: Epm, Ltr, Orn, body part, IPP, HST and
            // printer, contrast, filter and grid.
            expBaseType4Read.Add("00311120", typeof(string));
            expBaseType4Read.Add("00311122", typeof(string));
            expBaseType4Read.Add("00311124", typeof(string));
            expBaseType4Read.Add("00311126", typeof(string));
            expBaseType4Read.Add("00311128", typeof(string));
            expBaseType4Read.Add("0031101D", typeof(Int16));
            expBaseType4Read.Add("0031112A", typeof(string));
            expBaseType4Read.Add("0031112C", typeof(string));
            expBaseType4Read.Add("0031112E", typeof(string));
            expBaseType4Read.Add("00311130", typeof(string));
            expBaseType4Read.Add("00311132", typeof(string));

            //付帯情報
            expBaseType4Read.Add("00200013", typeof(string));           //STUDY_ID
            // Content date and time are kept as string, not DateTime, so this table sets no date
            // parsing for them.
            expBaseType4Read.Add("00080023", typeof(string));           //CONTENT_DATE
            expBaseType4Read.Add("00080033", typeof(string));           //CONTENT_TIME

            expBaseType4Read.Add("00204000", typeof(string));           //IMAGE_COMMENTS
            // Rows and columns use UInt16, with a range of 0 to 65535, while most other integer
            // tags in this table are signed Int16, with a range of -32768 to 32767.
            expBaseType4Read.Add("00280010", typeof(UInt16));           //ROWS
            expBaseType4Read.Add("00280011", typeof(UInt16));           //COLUMNS
            expBaseType4Read.Add("00187004", typeof(string));           //Detector Type
            expBaseType4Read.Add("00187005", typeof(string));           //Detector Configuration
            expBaseType4Read.Add("0018700C", typeof(string));           //Detector Mode
            expBaseType4Read.Add("0018700E", typeof(string));           //Detector_ID
            expBaseType4Read.Add("00187010", typeof(string));           //Dose_Value_Indicator
            expBaseType4Read.Add("00187011", typeof(string));           //Column_Angulation
            expBaseType4Read.Add("00187012", typeof(double));           //Tomo_Layer_Height
            expBaseType4Read.Add("00187024", typeof(string));           //Filter_Material
            expBaseType4Read.Add("0031106F", typeof(Int16));            //DAEntry.GetOptImageProcStatus()
            // 003110A6, 003110A7 and 003110F3 are UInt16 like the rows and columns tags, not the
            // Int16 used for most group 0031 integers.
            expBaseType4Read.Add("003110A6", typeof(UInt16));           //DAEntry.GetRowsBefore()
            expBaseType4Read.Add("003110A7", typeof(UInt16));           //DAEntry.GetColumnsBefore()
            expBaseType4Read.Add("003110F3", typeof(UInt16));           //DAEntry.GetOptHeightPer()
            expBaseType4Read.Add("003110F5", typeof(string));           //DAEntry.GetOptProcessOutputPath()
            expBaseType4Read.Add("00080080", typeof(string));           //Institution Name
            expBaseType4Read.Add("00080081", typeof(string));           //Institution Address
            expBaseType4Read.Add("00081010", typeof(string));           //Station Name
            expBaseType4Read.Add("00081040", typeof(string));           //Institutional Department Name
            expBaseType4Read.Add("00081090", typeof(string));           //Manufacturers Model Name
            expBaseType4Read.Add("00181000", typeof(string));           //Device Serial Number
            // KVP and the distance tags are double. 00181150 to 00181153 are string, while the
            // microsecond and microampere tags 00188150 and 00188151 further down are double.
            expBaseType4Read.Add("00180060", typeof(double));           //KVP
            expBaseType4Read.Add("00181110", typeof(double));           //Distance Source To Detector
            expBaseType4Read.Add("00181111", typeof(double));           //Distance Source To Entrance
            expBaseType4Read.Add("00181114", typeof(double));           //Estimated Radiographic Magnification Factor
            expBaseType4Read.Add("00181150", typeof(string));           //Exposure Time
            expBaseType4Read.Add("00181151", typeof(string));           //X-Ray Tube Current
            expBaseType4Read.Add("00181152", typeof(string));           //Exposure
            expBaseType4Read.Add("00181153", typeof(string));           //Exposure in uAs
            expBaseType4Read.Add("0018115E", typeof(double));           //Image Area Dose Product
            expBaseType4Read.Add("00181156", typeof(string));           //Filter Thickness Minimum
            expBaseType4Read.Add("00181190", typeof(double));           //Focal Spot
            expBaseType4Read.Add("00181191", typeof(string));           //Anode Target Material
            expBaseType4Read.Add("001811A0", typeof(double));           //Body Part Thickness (Exam)
            expBaseType4Read.Add("001811A2", typeof(double));           //Compression Force (Exam)
            expBaseType4Read.Add("00181530", typeof(double));           //Body Part Thickness (part)
            expBaseType4Read.Add("00186EE1", typeof(double));           //Mammography View Label
            expBaseType4Read.Add("00186EE2", typeof(double));           //Compression Force
            expBaseType4Read.Add("00186EE3", typeof(double));           //Compression Thickness
            expBaseType4Read.Add("00187060", typeof(string));           //Exposure Control Mode
            expBaseType4Read.Add("00187062", typeof(string));           //Exposure Control Mode Description
            expBaseType4Read.Add("00187064", typeof(string));           //Exposure Status
            expBaseType4Read.Add("00187065", typeof(double));           //Phototimer Setting
            expBaseType4Read.Add("00188150", typeof(double));           //Exposure Time in uS
            expBaseType4Read.Add("00188151", typeof(double));           //X-Ray Tube Current in uA
            // 00189471 is the only float entry in this table; every other fractional value here
            // uses double.
            expBaseType4Read.Add("00189471", typeof(float));            //Image and Fluoroscopy Area Dose Product

            // 0031・・のPM情報
            expBaseType4Read.Add("00311060", typeof(string));           //Patients Sex PM情報の性別
            // This tag and the one above also belong to both Epm tables, with the same string
            // type.
            expBaseType4Read.Add("00311061", typeof(string));           //Patients Age PM情報の年齢
            expBaseType4Read.Add("00311065", typeof(string));           //First Name
            expBaseType4Read.Add("00311067", typeof(string));           //Middle Name
            expBaseType4Read.Add("00311068", typeof(double));           //Height
            expBaseType4Read.Add("00311069", typeof(double));           //Weight
            expBaseType4Read.Add("0031106A", typeof(string));           //Size code
            // 003110FC is also in the exposure write table as double, so both directions agree on
            // it.
            expBaseType4Read.Add("003110FC", typeof(double));           //Body Weight
            // 0031106B is Int16 here and in the exposure write table.
            expBaseType4Read.Add("0031106B", typeof(Int16));            //Pregnancy Status
            expBaseType4Read.Add("0031106C", typeof(string));           //Last Menstrual Date

            // PM情報
            expBaseType4Read.Add("00400300", typeof(UInt16));           //Current Patient Location
            expBaseType4Read.Add("00400302", typeof(UInt16));           //Patients Birth Time
            expBaseType4Read.Add("00400306", typeof(double));           //Patients Weight
            expBaseType4Read.Add("00408302", typeof(double));           //Entrance Dose

            expBaseType4Read.Add("003110FB", typeof(Int16));           //Body Weight Over
            expBaseType4Read.Add("003110EB", typeof(string));           //Study Description
            expBaseType4Read.Add("003110F0", typeof(double));           //Entrance Dose
            expBaseType4Read.Add("003110F8", typeof(double));           //Entrance Dose in mGy

            // The four filter tags here and the six grid tags below repeat entries of the Filter
            // and Grid read tables. These are separate literals, so a type changed in one table
            // has to be changed in the other as well.
            expBaseType4Read.Add("00181160", typeof(string));           //Filter Material
            expBaseType4Read.Add("00187050", typeof(string));           //Filter Information
            expBaseType4Read.Add("00187052", typeof(double));           //Filter Thickness Minimum
            expBaseType4Read.Add("00187054", typeof(double));           //Filter Thickness Maximum

            expBaseType4Read.Add("00181166", typeof(string));           //Grid Information
            expBaseType4Read.Add("00187040", typeof(string));           //Grid ID
            expBaseType4Read.Add("00187041", typeof(string));           //Grid Name
            expBaseType4Read.Add("00187042", typeof(double));           //Grid Thickness
            expBaseType4Read.Add("00187044", typeof(double));           //Grid Pitch
            expBaseType4Read.Add("0018704C", typeof(double));           //Focal Distance
            // Start time, stop time, frame increment pointer and number of frames are all string
            // here, so none of them is typed as a number.
            expBaseType4Read.Add("00181702", typeof(string));           //Start Time
            expBaseType4Read.Add("00181704", typeof(string));           //Stop Time
            expBaseType4Read.Add("00181706", typeof(string));           //Frame Increment Pointer
            expBaseType4Read.Add("00181708", typeof(string));           //Number of Frames

            expBaseType4Read.Add("003110F9", typeof(double));           //Dose Square
            expBaseType4Read.Add("003110FA", typeof(double));           //Product Sum
            expBaseType4Read.Add("003110FD", typeof(string));           //Result of Judgement
            expBaseType4Read.Add("003110FE", typeof(Int16));            //Skip Frame

            // All six shutter tags are string, including the corner, radius and vertex values.
            expBaseType4Read.Add("00181600", typeof(string));           //Shutter Shape
            expBaseType4Read.Add("00181602", typeof(string));           //Shutter Lower Left Hand Corner
            expBaseType4Read.Add("00181604", typeof(string));           //Shutter Upper Right Hand Corner
            expBaseType4Read.Add("00181606", typeof(string));           //Radius of Circular Shutter
            expBaseType4Read.Add("00181608", typeof(string));           //Vertices of a Polygonal Shutter
            expBaseType4Read.Add("00181612", typeof(string));           //Shutter Presentation Value

            //==========　読込み調整用 Entity定義側が戸惑うのでDataAccessorSupportの中で調整する必要あり実験用にオフラインで先に定義済み
            expBaseType4Read.Add("003110CE", typeof(Int16)); // DAEntry.GetOptSctRecommendation());
            // The recommendation and count tags in this group are Int16, and the ihd table repeats
            // them with the same types.
            expBaseType4Read.Add("003110CF", typeof(Int16)); // DAEntry.GetOptSsrCalcCount());
            expBaseType4Read.Add("003110D4", typeof(Int16)); // DAEntry.GetOptSsrCorrectCalcCount());
            expBaseType4Read.Add("003110D7", typeof(Int16)); // DAEntry.GetOptSctCalcCount());
            expBaseType4Read.Add("003110D8", typeof(Int16)); // DAEntry.GetOptSctCorrectCalcCount());

            // 003110DB and 003110DD are uint, that is UInt32 with a range of 0 to 4294967295. They
            // are the only 32-bit unsigned entries in this table.
            expBaseType4Read.Add("003110DB", typeof(uint)); // DAEntry.GetSprCreateDate());
            expBaseType4Read.Add("003110DD", typeof(uint)); // DAEntry.GetOptScrCreateDate());
            expBaseType4Read.Add("003110DE", typeof(Int16)); // DAEntry.GetOptSctCorrectionValue());

            // 003110E2 appears in this table but not in the ihd table further down.
            expBaseType4Read.Add("003110E2", typeof(Int16)); // DAEntry.GetOptSlgrMoveLen());

            // Exp is added to the read collection only after all the Adds above have succeeded.
            _typeDictionaryList4Read.Add(EnumNameListType.Exp, expBaseType4Read);

            // 撮影情報
            expBaseType4Write = new Dictionary<string, Type>();

            // Detect Type StationのMWLで繋げられるかを確認する処理用Tag
            expBaseType4Write.Add("00311000", typeof(short));
            // MWL 特定情報
            expBaseType4Write.Add("0031100A", typeof(string));
            // The write table is a separate, smaller set. 00311000 and 0031100A are shared with
            // the read table, for example, but 0031100F and 00311001 have no write entry.
            expBaseType4Write.Add("0031115B", typeof(string));

            // 撮影種別情報
            expBaseType4Write.Add("00311019", typeof(short));
            // 00280300 and 0031100B keep their read-side types, string and short (Int16).
            expBaseType4Write.Add("00280300", typeof(string));
            expBaseType4Write.Add("0031100B", typeof(short));
            // 画像サイズ情報
            expBaseType4Write.Add("00181147", typeof(string));
            // 00311154 is short here and Int16 in the read table, one type under two names.
            expBaseType4Write.Add("00311154", typeof(short));
            expBaseType4Write.Add("00311150", typeof(ReadSize));
            expBaseType4Write.Add("00181403", typeof(ReadSize));
            expBaseType4Write.Add("00181402", typeof(ReadDir));

            // 配送情報
            expBaseType4Write.Add("00311062", typeof(EXIrdpos));

            // ディテクタ回転情報
            expBaseType4Write.Add("0031101F", typeof(short));
            expBaseType4Write.Add("0031110C", typeof(short));
            // IO情報
            expBaseType4Write.Add("00311063", typeof(short));
            // 00311159 and 0031115A have no entry in either the exposure read table or the ihd
            // table, so only this write table gives them a type.
            expBaseType4Write.Add("00311159", typeof(string));
            expBaseType4Write.Add("0031115A", typeof(string));
            // The Rotate type here differs from the double that both read tables give 00187032.
            expBaseType4Write.Add("00187032", typeof(Rotate));
            expBaseType4Write.Add("00187034", typeof(string));

            // 照射録
            expBaseType4Write.Add("003110FC", typeof(double));
            // The string tags from 00311120 to 00311132 mirror the same run in the read table,
            // except 0031112A and 0031112C, which have no write entry here.
            expBaseType4Write.Add("00311120", typeof(string));
            expBaseType4Write.Add("00311122", typeof(string));
            expBaseType4Write.Add("00311124", typeof(string));
            expBaseType4Write.Add("00311126", typeof(string));
            expBaseType4Write.Add("00311128", typeof(string));
            expBaseType4Write.Add("0031112E", typeof(string));
            expBaseType4Write.Add("00311132", typeof(string));
            // 00311130 is listed after 00311132, and insertion order has no effect on a Dictionary
            // lookup.
            expBaseType4Write.Add("00311130", typeof(string)); // Filter UID

            // IPP情報
            expBaseType4Write.Add("00311018", typeof(PRINTERType));
            // 0031101E is a string array and 0031107A to 0031107E are Int16 arrays. None of these
            // six tags appears in the exposure read table.
            expBaseType4Write.Add("0031101E", typeof(string[]));
            // 0031101D is Int16 in both directions.
            expBaseType4Write.Add("0031101D", typeof(Int16)); // structuredDisplayImageBox
            expBaseType4Write.Add("0031107A", typeof(Int16[])); // referenceImageBox
            expBaseType4Write.Add("0031107B", typeof(Int16[])); // preDisplayImageBox
            expBaseType4Write.Add("0031107C", typeof(Int16[])); // preFilmAnnotationSequence
            expBaseType4Write.Add("0031107D", typeof(Int16[])); // curDisplayImageBox
            expBaseType4Write.Add("0031107E", typeof(Int16[])); // curFilmAnnotationSequence
            // 0031100E and the next tag, 0031106B, are Int16 in both directions as well.
            expBaseType4Write.Add("0031100E", typeof(Int16)); // imageAttributes
            expBaseType4Write.Add("0031106B", typeof(Int16));

            // The read and write exposure tables are independent instances registered under the
            // same Exp key in different collections.
            _typeDictionaryList4Write.Add(EnumNameListType.Exp, expBaseType4Write);
            #endregion

            #region Filter情報
            // The filter read and write tables hold the same five tags with the same types.
            // 00311130 also appears in both exposure tables and in the ihd table.
            filterBaseType4Read = new Dictionary<string, Type>();
            filterBaseType4Read.Add("00311130", typeof(string));
            filterBaseType4Read.Add("00181160", typeof(string));
            filterBaseType4Read.Add("00187050", typeof(string));
            filterBaseType4Read.Add("00187052", typeof(double));
            filterBaseType4Read.Add("00187054", typeof(double));
            _typeDictionaryList4Read.Add(EnumNameListType.Filter, filterBaseType4Read);
            // Filter情報(DICOM読み込み用)
            filterBaseType4Write = new Dictionary<string, Type>();
            filterBaseType4Write.Add("00311130", typeof(string)); // User Filter Setting

            filterBaseType4Write.Add("00181160", typeof(string));
            filterBaseType4Write.Add("00187050", typeof(string));
            filterBaseType4Write.Add("00187052", typeof(double));
            filterBaseType4Write.Add("00187054", typeof(double));
            _typeDictionaryList4Write.Add(EnumNameListType.Filter, filterBaseType4Write);
            #endregion

            #region Grid情報
            // The grid read and write tables hold the same eight tags and types. 00187046, typed
            // EXIgrd, is the one grid tag that no exposure table carries.
            gridBaseType4Read = new Dictionary<string, Type>();
            gridBaseType4Read.Add("00311132", typeof(string)); // User Grid Setting
            gridBaseType4Read.Add("00187046", typeof(EXIgrd));
            gridBaseType4Read.Add("00181166", typeof(string));
            gridBaseType4Read.Add("00187040", typeof(string));
            gridBaseType4Read.Add("00187041", typeof(string));
            gridBaseType4Read.Add("00187042", typeof(double));
            gridBaseType4Read.Add("00187044", typeof(double));
            gridBaseType4Read.Add("0018704C", typeof(double));
            _typeDictionaryList4Read.Add(EnumNameListType.Grid, gridBaseType4Read);
            // Grid情報(DICOM読み込み用)
            gridBaseType4Write = new Dictionary<string, Type>();
            gridBaseType4Write.Add("00311132", typeof(string));
            gridBaseType4Write.Add("00187046", typeof(EXIgrd));

            gridBaseType4Write.Add("00181166", typeof(string));
            gridBaseType4Write.Add("00187040", typeof(string));
            gridBaseType4Write.Add("00187041", typeof(string));
            gridBaseType4Write.Add("00187042", typeof(double));
            gridBaseType4Write.Add("00187044", typeof(double));
            gridBaseType4Write.Add("0018704C", typeof(double));

            _typeDictionaryList4Write.Add(EnumNameListType.Grid, gridBaseType4Write);
            #endregion

            #region HST情報
            // The HST read and write tables are identical: eight Int16 tags and the string
            // 0031112C. All nine are also in the printer tables below, with the same types.
            hstBaseType4Read = new Dictionary<string, Type>();
            hstBaseType4Read.Add("00311033", typeof(Int16));
            hstBaseType4Read.Add("00311034", typeof(Int16));
            hstBaseType4Read.Add("00311037", typeof(Int16));
            hstBaseType4Read.Add("0031103B", typeof(Int16));
            hstBaseType4Read.Add("0031103E", typeof(Int16));
            hstBaseType4Read.Add("0031104D", typeof(Int16));
            hstBaseType4Read.Add("0031104E", typeof(Int16));
            hstBaseType4Read.Add("00311053", typeof(Int16));
            hstBaseType4Read.Add("0031112C", typeof(string));
            _typeDictionaryList4Read.Add(EnumNameListType.Hst, hstBaseType4Read);
            // HST情報(DICOM読み込み用)
            hstBaseType4Write = new Dictionary<string, Type>();
            hstBaseType4Write.Add("00311033", typeof(Int16));
            hstBaseType4Write.Add("00311034", typeof(Int16));
            hstBaseType4Write.Add("00311037", typeof(Int16));
            hstBaseType4Write.Add("0031103B", typeof(Int16));
            hstBaseType4Write.Add("0031103E", typeof(Int16));
            hstBaseType4Write.Add("0031104D", typeof(Int16));
            hstBaseType4Write.Add("0031104E", typeof(Int16));
            hstBaseType4Write.Add("00311053", typeof(Int16));
            hstBaseType4Write.Add("0031112C", typeof(string));
            _typeDictionaryList4Write.Add(EnumNameListType.Hst, hstBaseType4Write);
            #endregion

            #region IPP情報
            // The IPP read and write tables are identical, 25 entries each in the same order.
            // 0031112A is also a string key of the exposure read table.
            ippBaseType4Read = new Dictionary<string, Type>();
            ippBaseType4Read.Add("0031112A", typeof(string));       // IPP Setting

            // 00311073 and 00311075 share IBodyPartParameter, and 00311076 and 00311077 share
            // ICalculation. Most other tags up to 00311087 have a type of their own.
            ippBaseType4Read.Add("00311071", typeof(IIrradiationParameter));
            ippBaseType4Read.Add("00311072", typeof(string));
            ippBaseType4Read.Add("00311073", typeof(IBodyPartParameter));
            ippBaseType4Read.Add("00311074", typeof(string));
            ippBaseType4Read.Add("00311075", typeof(IBodyPartParameter));
            ippBaseType4Read.Add("00311076", typeof(ICalculation));
            ippBaseType4Read.Add("00311077", typeof(ICalculation));
            ippBaseType4Read.Add("00311078", typeof(IIPIsgborder));
            // 00311079, 00311088, 00311095, 00311096 and 00311098 are Int16[], while 00311099 and
            // 0031109A hold a single Int16. An array type and its element type are distinct Type
            // objects.
            ippBaseType4Read.Add("00311079", typeof(Int16[]));
            ippBaseType4Read.Add("00311081", typeof(IIPIrsParameter));
            ippBaseType4Read.Add("00311082", typeof(IIPIeParameter));
            ippBaseType4Read.Add("00311083", typeof(IIPIebParameter));
            ippBaseType4Read.Add("00311084", typeof(IIPIfParameter));
            ippBaseType4Read.Add("00311085", typeof(IIPIfbParameter));
            ippBaseType4Read.Add("00311086", typeof(IIPIhParameter));
            ippBaseType4Read.Add("00311087", typeof(IIPIh2Parameter));
            ippBaseType4Read.Add("00311088", typeof(Int16[]));
            // 00311089 is a single float and 0031108A a float array. These are the only float
            // entries in either IPP table.
            ippBaseType4Read.Add("00311089", typeof(float));
            ippBaseType4Read.Add("0031108A", typeof(float[]));
            ippBaseType4Read.Add("00311095", typeof(Int16[]));
            ippBaseType4Read.Add("00311096", typeof(Int16[]));
            ippBaseType4Read.Add("00311098", typeof(Int16[]));
            ippBaseType4Read.Add("00311099", typeof(Int16));
            ippBaseType4Read.Add("0031109A", typeof(Int16));

            _typeDictionaryList4Read.Add(EnumNameListType.Ipp, ippBaseType4Read);

            // IPP情報(DICOM読み込み用)
            ippBaseType4Write = new Dictionary<string, Type>();
            // Same 25 entries as the IPP read table. Changing a type here does not change the read
            // side.
            ippBaseType4Write.Add("0031112A", typeof(string));

            ippBaseType4Write.Add("00311071", typeof(IIrradiationParameter));
            ippBaseType4Write.Add("00311072", typeof(string));
            ippBaseType4Write.Add("00311073", typeof(IBodyPartParameter));
            ippBaseType4Write.Add("00311074", typeof(string));
            ippBaseType4Write.Add("00311075", typeof(IBodyPartParameter));
            ippBaseType4Write.Add("00311076", typeof(ICalculation));
            ippBaseType4Write.Add("00311077", typeof(ICalculation));
            ippBaseType4Write.Add("00311078", typeof(IIPIsgborder));
            ippBaseType4Write.Add("00311079", typeof(Int16[]));
            ippBaseType4Write.Add("00311081", typeof(IIPIrsParameter));
            ippBaseType4Write.Add("00311082", typeof(IIPIeParameter));
            ippBaseType4Write.Add("00311083", typeof(IIPIebParameter));
            ippBaseType4Write.Add("00311084", typeof(IIPIfParameter));
            ippBaseType4Write.Add("00311085", typeof(IIPIfbParameter));
            ippBaseType4Write.Add("00311086", typeof(IIPIhParameter));
            ippBaseType4Write.Add("00311087", typeof(IIPIh2Parameter));
            ippBaseType4Write.Add("00311088", typeof(Int16[]));
            ippBaseType4Write.Add("00311089", typeof(float));
            ippBaseType4Write.Add("0031108A", typeof(float[]));
            ippBaseType4Write.Add("00311095", typeof(Int16[]));
            ippBaseType4Write.Add("00311096", typeof(Int16[]));
            ippBaseType4Write.Add("00311098", typeof(Int16[]));
            ippBaseType4Write.Add("00311099", typeof(Int16));
            ippBaseType4Write.Add("0031109A", typeof(Int16));

            _typeDictionaryList4Write.Add(EnumNameListType.Ipp, ippBaseType4Write);
            #endregion

            #region Ltr情報
            // The Ltr read and write tables are identical: 00311124 and 00200062, both string.
            ltrBaseType4Read = new Dictionary<string, Type>();
            ltrBaseType4Read.Add("00311124", typeof(string));
            
            // 0031・・のPM情報
            ltrBaseType4Read.Add("00200062", typeof(string));
            _typeDictionaryList4Read.Add(EnumNameListType.Ltr, ltrBaseType4Read);
            // Ltr情報(DICOM読み込み用)
            ltrBaseType4Write = new Dictionary<string, Type>();
            ltrBaseType4Write.Add("00311124", typeof(string));
            
            // 0031・・のPM情報
            ltrBaseType4Write.Add("00200062", typeof(string));
            _typeDictionaryList4Write.Add(EnumNameListType.Ltr, ltrBaseType4Write);
            #endregion

            #region Orn情報
            // The two Bdprt tags 00540220 and 00540222 are on the read side only, and the Orn
            // write table holds just 00311126.
            ornBaseType4Read = new Dictionary<string, Type>();
            ornBaseType4Read.Add("00311126", typeof(string));
            // 0054・・のPM情報
            ornBaseType4Read.Add("00540220", typeof(Bdprt));
            ornBaseType4Read.Add("00540222", typeof(Bdprt));
            _typeDictionaryList4Read.Add(EnumNameListType.Orn, ornBaseType4Read);

            // Orn情報(DICOM読み込み用)
            ornBaseType4Write = new Dictionary<string, Type>();
            ornBaseType4Write.Add("00311126", typeof(string));
            _typeDictionaryList4Write.Add(EnumNameListType.Orn, ornBaseType4Write);
            #endregion

            #region Ovr情報
            // The Ovr read and write tables are identical: the string 00311133 followed by nine
            // Int16 tags. Unlike 00311132, 00311133 is in no exposure table.
            ovrBaseType4Read = new Dictionary<string, Type>();
            ovrBaseType4Read.Add("00311133", typeof(string)); // OVR Setting
            ovrBaseType4Read.Add("00311041", typeof(Int16));
            ovrBaseType4Read.Add("00311042", typeof(Int16));
            ovrBaseType4Read.Add("00311044", typeof(Int16));
            ovrBaseType4Read.Add("00311045", typeof(Int16));
            ovrBaseType4Read.Add("00311046", typeof(Int16));
            ovrBaseType4Read.Add("00311047", typeof(Int16));
            ovrBaseType4Read.Add("00311048", typeof(Int16));
            ovrBaseType4Read.Add("00311057", typeof(Int16));
            ovrBaseType4Read.Add("00311058", typeof(Int16));
            _typeDictionaryList4Read.Add(EnumNameListType.Ovr, ovrBaseType4Read);
            // Ovr情報(DICOM読み込み用)
            ovrBaseType4Write = new Dictionary<string, Type>();
            ovrBaseType4Write.Add("00311133", typeof(string));
            ovrBaseType4Write.Add("00311041", typeof(Int16));
            ovrBaseType4Write.Add("00311042", typeof(Int16));
            ovrBaseType4Write.Add("00311044", typeof(Int16));
            ovrBaseType4Write.Add("00311045", typeof(Int16));
            ovrBaseType4Write.Add("00311046", typeof(Int16));
            ovrBaseType4Write.Add("00311047", typeof(Int16));
            ovrBaseType4Write.Add("00311048", typeof(Int16));
            ovrBaseType4Write.Add("00311057", typeof(Int16));
            ovrBaseType4Write.Add("00311058", typeof(Int16));
            _typeDictionaryList4Write.Add(EnumNameListType.Ovr, ovrBaseType4Write);
            #endregion

            #region プリンタ情報
            // The printer read and write tables are identical: twelve Int16 tags and the string
            // 0031112C, a superset of the HST tables.
            prtBaseType4Read = new Dictionary<string, Type>();
            prtBaseType4Read.Add("00311032", typeof(Int16));
            prtBaseType4Read.Add("00311033", typeof(Int16));
            prtBaseType4Read.Add("00311034", typeof(Int16));
            prtBaseType4Read.Add("00311035", typeof(Int16));
            prtBaseType4Read.Add("00311037", typeof(Int16));
            prtBaseType4Read.Add("00311038", typeof(Int16));
            prtBaseType4Read.Add("0031103A", typeof(Int16));
            prtBaseType4Read.Add("0031103B", typeof(Int16));
            prtBaseType4Read.Add("0031103E", typeof(Int16));
            prtBaseType4Read.Add("0031104D", typeof(Int16));
            prtBaseType4Read.Add("0031104E", typeof(Int16));
            prtBaseType4Read.Add("00311053", typeof(Int16));
            prtBaseType4Read.Add("0031112C", typeof(string));
            _typeDictionaryList4Read.Add(EnumNameListType.Prt, prtBaseType4Read);
            // プリンタ情報(DICOM読み込み用)
            prtBaseType4Write = new Dictionary<string, Type>();
            prtBaseType4Write.Add("00311032", typeof(Int16));
            prtBaseType4Write.Add("00311033", typeof(Int16));
            prtBaseType4Write.Add("00311034", typeof(Int16));
            prtBaseType4Write.Add("00311035", typeof(Int16));
            prtBaseType4Write.Add("00311037", typeof(Int16));
            prtBaseType4Write.Add("00311038", typeof(Int16));
            prtBaseType4Write.Add("0031103A", typeof(Int16));
            prtBaseType4Write.Add("0031103B", typeof(Int16));
            prtBaseType4Write.Add("0031103E", typeof(Int16));
            prtBaseType4Write.Add("0031104D", typeof(Int16));
            prtBaseType4Write.Add("0031104E", typeof(Int16));
            prtBaseType4Write.Add("00311053", typeof(Int16));
            prtBaseType4Write.Add("0031112C", typeof(string));
            _typeDictionaryList4Write.Add(EnumNameListType.Prt, prtBaseType4Write);
            #endregion

            #region 撮影情報
            // The ihd table repeats the exposure read table with the same types. It adds 00311151,
            // 00311153 and the three ICalculationResult[] tags 003110D0 to 003110D2, and it has no
            // 003110E2 entry. Only a read table is built for it. Its entries are separate Adds, so
            // a tag added to the exposure table is not copied here unless it is added here too.
            ihdBaseType4Read = new Dictionary<string, Type>();
            ihdBaseType4Read.Add("00311000", typeof(Int16));
            ihdBaseType4Read.Add("0031100F", typeof(string));
            ihdBaseType4Read.Add("00311001", typeof(Int16));
            ihdBaseType4Read.Add("00311002", typeof(string));
            ihdBaseType4Read.Add("00311003", typeof(string));
            ihdBaseType4Read.Add("00311004", typeof(string));
            ihdBaseType4Read.Add("00311006", typeof(string));
            ihdBaseType4Read.Add("00311007", typeof(string));
            ihdBaseType4Read.Add("00311008", typeof(string));
            ihdBaseType4Read.Add("0031100A", typeof(string));
            ihdBaseType4Read.Add("0031100B", typeof(Int16));
            ihdBaseType4Read.Add("0031100E", typeof(Int16));
            ihdBaseType4Read.Add("00311010", typeof(Int16));
            ihdBaseType4Read.Add("0031101F", typeof(Int16));
            ihdBaseType4Read.Add("00311019", typeof(Int16));            
            ihdBaseType4Read.Add("00280300", typeof(string));
            ihdBaseType4Read.Add("00181147", typeof(string));
            ihdBaseType4Read.Add("00311150", typeof(ReadSize));
            ihdBaseType4Read.Add("00181403", typeof(ReadSize));
            ihdBaseType4Read.Add("00181402", typeof(ReadDir));
            ihdBaseType4Read.Add("0031110C", typeof(Int16));
            ihdBaseType4Read.Add("00186000", typeof(double));
            ihdBaseType4Read.Add("0018700A", typeof(string));
            ihdBaseType4Read.Add("00187032", typeof(double));
            ihdBaseType4Read.Add("00187034", typeof(string));

            ihdBaseType4Read.Add("00311154", typeof(Int16));
            ihdBaseType4Read.Add("00311062", typeof(EXIrdpos));

            ihdBaseType4Read.Add("00311018", typeof(PRINTERType));
            ihdBaseType4Read.Add("00311020", typeof(opd));
            ihdBaseType4Read.Add("00311021", typeof(opd));
            ihdBaseType4Read.Add("00311022", typeof(opd));
            ihdBaseType4Read.Add("00311023", typeof(opd));
            ihdBaseType4Read.Add("00311028", typeof(opd));
            ihdBaseType4Read.Add("00311063", typeof(Int16));

            // 00311151 and 00311153 are found in this table only. The exposure read table has
            // 00311152 but neither of these two.
            ihdBaseType4Read.Add("00311151", typeof(string));
            ihdBaseType4Read.Add("00311152", typeof(string));
            ihdBaseType4Read.Add("00311153", typeof(string));
            ihdBaseType4Read.Add("00311158", typeof(string));
            ihdBaseType4Read.Add("0031115B", typeof(string));
            ihdBaseType4Read.Add("00311045", typeof(Int16));
            ihdBaseType4Read.Add("00311047", typeof(Int16));

            ihdBaseType4Read.Add("00311120", typeof(string));
            ihdBaseType4Read.Add("00311122", typeof(string));
            ihdBaseType4Read.Add("00311124", typeof(string));
            ihdBaseType4Read.Add("00311126", typeof(string));
            ihdBaseType4Read.Add("00311128", typeof(string));
            ihdBaseType4Read.Add("0031101D", typeof(Int16));
            ihdBaseType4Read.Add("0031112A", typeof(string));
            ihdBaseType4Read.Add("0031112C", typeof(string));
            ihdBaseType4Read.Add("0031112E", typeof(string));
            ihdBaseType4Read.Add("00311130", typeof(string));
            ihdBaseType4Read.Add("00311132", typeof(string));

            //付帯情報
            ihdBaseType4Read.Add("00200013", typeof(string));           //STUDY_ID
            ihdBaseType4Read.Add("00080023", typeof(string));           //CONTENT_DATE
            ihdBaseType4Read.Add("00080033", typeof(string));           //CONTENT_TIME

            ihdBaseType4Read.Add("00204000", typeof(string));           //IMAGE_COMMENTS
            // Rows and columns are UInt16 here, as in the exposure read table.
            ihdBaseType4Read.Add("00280010", typeof(UInt16));
            ihdBaseType4Read.Add("00280011", typeof(UInt16));
            ihdBaseType4Read.Add("00187004", typeof(string));           //Detector Type
            ihdBaseType4Read.Add("00187005", typeof(string));           //Detector Configuration
            ihdBaseType4Read.Add("0018700C", typeof(string));           //Detector Mode
            ihdBaseType4Read.Add("0018700E", typeof(string));           //Detector_ID
            ihdBaseType4Read.Add("00187010", typeof(string));           //Dose_Value_Indicator
            ihdBaseType4Read.Add("00187011", typeof(string));           //Column_Angulation
            ihdBaseType4Read.Add("00187012", typeof(double));           //Tomo_Layer_Height
            ihdBaseType4Read.Add("00187024", typeof(string));           //Filter_Material
            ihdBaseType4Read.Add("0031106F", typeof(Int16));            //Opt_Image_Proc_Status

            ihdBaseType4Read.Add("003110A6", typeof(UInt16));
            ihdBaseType4Read.Add("003110A7", typeof(UInt16));
            ihdBaseType4Read.Add("003110F3", typeof(UInt16));
            // DICOM OUTPUTで考えていなかった処理
            ihdBaseType4Read.Add("003110F5", typeof(string));           //Opt_Process_Output_Path

            ihdBaseType4Read.Add("00080080", typeof(string));           //Institution_Name
            ihdBaseType4Read.Add("00080081", typeof(string));           //Institution Address
            ihdBaseType4Read.Add("00081010", typeof(string));           //Station_Name
            ihdBaseType4Read.Add("00081040", typeof(string));           //Institutional_Department_Name
            ihdBaseType4Read.Add("00081090", typeof(string));           //Manufacturers_Model_Name
            ihdBaseType4Read.Add("00181000", typeof(string));           //Device_Serial_Number
            ihdBaseType4Read.Add("00180060", typeof(double));           //KVP
            ihdBaseType4Read.Add("00181110", typeof(double));           //Distance_Source_To_Detector
            ihdBaseType4Read.Add("00181111", typeof(double));           //Distance_Source_To_Entrance
            ihdBaseType4Read.Add("00181114", typeof(double));           //Estimated_Radiographic_Magnification_Factor
            ihdBaseType4Read.Add("00181150", typeof(string));           //Exposure_Time
            ihdBaseType4Read.Add("00181151", typeof(string));           //X-Ray_Tube_Current
            ihdBaseType4Read.Add("00181152", typeof(string));           //Exposure
            ihdBaseType4Read.Add("00181153", typeof(string));           //Exposure_in_uAs
            ihdBaseType4Read.Add("0018115E", typeof(double));           //Image_Area_Dose_Product
            ihdBaseType4Read.Add("00181156", typeof(string));           //Filter_Thickness_Minimum
            ihdBaseType4Read.Add("00181190", typeof(double));           //Focal_Spot
            ihdBaseType4Read.Add("00181191", typeof(string));           //Anode_Target_Material
            ihdBaseType4Read.Add("001811A0", typeof(double));           //Body_Part_Thickness (Exam)
            ihdBaseType4Read.Add("001811A2", typeof(double));           //Compression_Force (Exam)
            ihdBaseType4Read.Add("00181530", typeof(double));           //Body Part Thickness (part)
            ihdBaseType4Read.Add("00186EE1", typeof(double));           //Mammography View Label
            ihdBaseType4Read.Add("00186EE2", typeof(double));           //Compression_Force
            ihdBaseType4Read.Add("00186EE3", typeof(double));           //Compression_Thickness
            ihdBaseType4Read.Add("00187060", typeof(string));           //Exposure_Control_Mode
            ihdBaseType4Read.Add("00187062", typeof(string));           //Exposure_Control_Mode_Description
            ihdBaseType4Read.Add("00187064", typeof(string));           //Exposure_Status
            ihdBaseType4Read.Add("00187065", typeof(double));           //Phototimer_Setting
            ihdBaseType4Read.Add("00188150", typeof(double));           //Exposure_Time_in_uS
            ihdBaseType4Read.Add("00188151", typeof(double));           //X-Ray_Tube_Current_in_uA
            ihdBaseType4Read.Add("00189471", typeof(float));            //Image_and_Fluoroscopy_Area_Dose_Product

            // 0031・・のPM情報
            ihdBaseType4Read.Add("00311060", typeof(string));           //Patients_Sex
            ihdBaseType4Read.Add("00311061", typeof(string));           //Patients_Age
            ihdBaseType4Read.Add("00311065", typeof(string));           //First_Name
            ihdBaseType4Read.Add("00311067", typeof(string));           //Middle_Name
            ihdBaseType4Read.Add("00311068", typeof(double));           //Height
            ihdBaseType4Read.Add("00311069", typeof(double));           //Weight
            ihdBaseType4Read.Add("0031106A", typeof(string));           //Size_code
            // 003110FC is double here, in the exposure read table and in the exposure write table.
            ihdBaseType4Read.Add("003110FC", typeof(double));            //Body Weight
            ihdBaseType4Read.Add("0031106B", typeof(Int16));           //Pregnancy_Status
            ihdBaseType4Read.Add("0031106C", typeof(string));           //Last_Menstrual_Date

            // PM情報
            ihdBaseType4Read.Add("00400300", typeof(UInt16));           //Current_Patient_Location
            ihdBaseType4Read.Add("00400302", typeof(UInt16));            //Patients_Birth_Time
            ihdBaseType4Read.Add("00400306", typeof(double));            //Patients_Weight
            ihdBaseType4Read.Add("00408302", typeof(double));            //Entrance_Dose

            ihdBaseType4Read.Add("003110FB", typeof(Int16));           //Body Weight Over
            ihdBaseType4Read.Add("003110EB", typeof(string));            //Study_Description
            ihdBaseType4Read.Add("003110F0", typeof(double));            //Entrance_Dose
            ihdBaseType4Read.Add("003110F8", typeof(double));            //Entrance_Dose_in_mGy

            ihdBaseType4Read.Add("00181160", typeof(string));           //Filter_Material
            ihdBaseType4Read.Add("00187050", typeof(string));           //Filter_Information
            ihdBaseType4Read.Add("00187052", typeof(double));           //Filter_Thickness_Minimum
            ihdBaseType4Read.Add("00187054", typeof(double));           //Filter_Thickness_Maximum

            ihdBaseType4Read.Add("00181166", typeof(string));           //Grid_Information
            ihdBaseType4Read.Add("00187040", typeof(string));           //Grid_ID
            ihdBaseType4Read.Add("00187041", typeof(string));           //Grid_Name
            ihdBaseType4Read.Add("00187042", typeof(double));           //Grid_Thickness
            ihdBaseType4Read.Add("00187044", typeof(double));           //Grid_Pitch
            ihdBaseType4Read.Add("0018704C", typeof(double));           //Focal_Distance
            ihdBaseType4Read.Add("00181702", typeof(string));           //Start_Time
            ihdBaseType4Read.Add("00181704", typeof(string));           //Stop_Time
            ihdBaseType4Read.Add("00181706", typeof(string));           //Frame_Increment_Pointer
            ihdBaseType4Read.Add("00181708", typeof(string));           //Number_of_Frames

            ihdBaseType4Read.Add("003110F9", typeof(double));            //Dose_Square
            ihdBaseType4Read.Add("003110FA", typeof(double));            //Product_Sum
            ihdBaseType4Read.Add("003110FD", typeof(string));            //Result_of_Judgement
            ihdBaseType4Read.Add("003110FE", typeof(Int16));           //Skip_Frame

            ihdBaseType4Read.Add("00181600", typeof(string));           //Shutter_Shape
            ihdBaseType4Read.Add("00181602", typeof(string));           //Shutter_Lower_Left_Hand_Corner
            ihdBaseType4Read.Add("00181604", typeof(string));           //Shutter_Upper_Right_Hand_Corner
            ihdBaseType4Read.Add("00181606", typeof(string));           //Radius_of_Circular_Shutter
            ihdBaseType4Read.Add("00181608", typeof(string));           //Vertices of a Polygonal Shutter
            ihdBaseType4Read.Add("00181612", typeof(string));           //Shutter_Presentation_Value

            //==========　読込み調整用 Entity定義側が戸惑うのでDataAccessorSupportの中で調整する必要あり実験用にオフラインで先に定義済み
            ihdBaseType4Read.Add("003110CE", typeof(Int16)); // DAEntry.GetOptSctRecommendation());
            ihdBaseType4Read.Add("003110CF", typeof(Int16)); // DAEntry.GetOptSsrCalcCount());
            ihdBaseType4Read.Add("003110D4", typeof(Int16)); // DAEntry.GetOptSsrCorrectCalcCount());
            ihdBaseType4Read.Add("003110D7", typeof(Int16)); // DAEntry.GetOptSctCalcCount());
            ihdBaseType4Read.Add("003110D8", typeof(Int16)); // DAEntry.GetOptSctCorrectCalcCount());

            // 左右別
            ihdBaseType4Read.Add("003110D0", typeof(ICalculationResult[])); // DAEntry.GetOptSts());
            // 003110D0 to 003110D2 are arrays of ICalculationResult and occur in no other table
            // built in this method.
            ihdBaseType4Read.Add("003110D1", typeof(ICalculationResult[])); // DAEntry.GetOptSsr());
            ihdBaseType4Read.Add("003110D2", typeof(ICalculationResult[])); // DAEntry.GetOptSct());

            // 003110DB and 003110DD are uint here, as in the exposure read table.
            ihdBaseType4Read.Add("003110DB", typeof(uint)); // DAEntry.GetSprCreateDate());
            ihdBaseType4Read.Add("003110DD", typeof(uint)); // DAEntry.GetOptScrCreateDate());
            ihdBaseType4Read.Add("003110DE", typeof(Int16)); // DAEntry.GetOptSctCorrectionValue());
            #endregion
        }
    }
}
