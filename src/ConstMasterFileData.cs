/*
 * Builds relative paths to the master-data folders and name-list XML files from fixed string
 * pieces, and picks the variant folder from the static LicenseType. GetMasterDataPath joins
 * ROOT_PATH, PATH_MST and a variant suffix, then appends a per-type subfolder, an optional
 * MakerMaster segment and an optional file name. The extension and key constants are declared here
 * but are not read by the path builder.
 */
using Dradevio.Consoles.Extenders.Interfaces;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
    public class ConstMasterFileData
    {
        #region 定数 定義

        #region 拡張子
        /// <summary>
        /// File extensions, one per master data kind, each written with its leading dot;
        /// GetMasterDataPath reads none of them.
        /// </summary>
        public const string EXT_BDY = ".bdy";
        public const string EXT_CON = ".cnt";
		public const string EXT_EPM = ".epm";
		public const string EXT_EXP = ".exp";
		public const string EXT_FIL = ".fmt";
        public const string EXT_GRD = ".gmt";
        public const string EXT_HST = ".hst";       
        public const string EXT_IHD = ".ihd";
        public const string EXT_IPP = ".ipp";
        public const string EXT_LAT = ".ltr";
        public const string EXT_OLY = ".ovr";
        public const string EXT_ORI = ".orn";
        public const string EXT_OUT = ".out";
        public const string EXT_PPM = ".ppm";
        public const string EXT_PRT = ".prt";
        #endregion

        public const string EXIkeyinfo_KeyUno = "0031100A";
        public const string EXIkeyinfo_Usr_ClassName = "00311006";
        public const string EXIrdrspc = "00181164";
        public const string EXIrdsize = "00181403";
        public const string EXIrddir = "00181402";

        #region パス　定義
        /// <summary>
        /// ROOT_PATH and PATH_MST form the prefix of every built path. Each PATH_ subfolder starts
        /// with a slash, so it can be appended directly after the variant folder name.
        /// </summary>
        public const string ROOT_PATH = "../";
        public const string PATH_MST = "Config/ExpMaster.";
        public const string PATH_BDY = "/Bdy";
        public const string PATH_CNT = "/Cnt";
        public const string PATH_EPM = "/Epm";
        public const string PATH_EXP = "/Exp";
        public const string PATH_FMT = "/Fmt";
        public const string PATH_GMT = "/Gmt";
        public const string PATH_HST = "/Hst";
        public const string PATH_IPP = "/Ipp";
        public const string PATH_LTR = "/Ltr";
        public const string PATH_ORN = "/Orn";
        public const string PATH_OVR = "/Ovr";
        public const string PATH_PPM = "/Ppm";
        public const string PATH_PRT = "/Prt";
        #endregion

        //InfoExtender用
        public const string PATH_IHD = "Data/Header/";
        #endregion

        /// <summary>
        /// Mutable process-wide setting that every GetMasterDataPath call reads. Only CS5 selects
        /// the CS3 folder; every other value, including the default CS3, selects CS2.
        /// </summary>
        public static LicenseType LicenseType = LicenseType.CS3;

        #region パス　余白処理
        /// <summary>
        /// パス　余白処理
        /// </summary>
        /// <param name="type">リストタイプ</param>
        /// <param name="masterPathFlag">CS5で取得するか</param>
        /// <param name="makerFlag">マスタディレクトリの指定を行うかどうか</param>
        /// <param name="nameListFlag">名称管理XMLファイル名の指定を行うかどうか</param>
        /// <returns>生成パス</returns>
        public static string GetMasterDataPath(EnumNameListType type, bool masterPathFlag, bool makerFlag = false, bool nameListFlag = false)
        {
			var path = "";
			var nameFile = "KeyName.xml";

			// The caller's masterPathFlag is overwritten here, so the folder choice depends only
			// on LicenseType at the moment of the call.
			masterPathFlag = LicenseType == LicenseType.CS5;

            path = string.Format("{0}{1}{2}", ROOT_PATH, PATH_MST, masterPathFlag ? "CS3" : "CS2");
	 
			// Types with no case below return null instead of a path, so callers must check the
			// result. Only ExposureParam and InputIPP replace the default KeyName.xml name file.
			switch (type)
			{
				case EnumNameListType.Body:
					path += PATH_BDY;
					break;
				case EnumNameListType.Contrast:
					path += PATH_CNT;
					break;
				case EnumNameListType.EffectParam:
					path += PATH_EPM;
					break;
				case EnumNameListType.ExposureParam:
                    nameFile = "ExpName.xml";
                    path += PATH_EXP;
					break;
                case EnumNameListType.InputIPP:
                    nameFile = "IppName.xml";
                    path += PATH_IPP;
					break;
				case EnumNameListType.Histogram:
					path += PATH_HST;
					break;
				case EnumNameListType.Latitude:
					path += PATH_LTR;
					break;
				case EnumNameListType.Orientation:
					path += PATH_ORN;
					break;
				case EnumNameListType.Presentation:
					path += PATH_PRT;
					break;
				case EnumNameListType.Film:
					path += PATH_FMT;
					break;
				case EnumNameListType.Grid:
					path += PATH_GMT;
					break;
				case EnumNameListType.Overlay:
					path += PATH_OVR;
					break;
				case EnumNameListType.PostProcess:
					path += PATH_PPM;
					break;
				default:
					return null;
			}
			// MakerMaster is appended with no separator in front of it. Example: ExposureParam
			// with LicenseType CS5 and both flags true gives
			// ../Config/ExpMaster.CS3/ExpMakerMaster/ExpName.xml. With both flags false and
			// LicenseType CS3 it gives ../Config/ExpMaster.CS2/Exp/, ending in a slash.
			path = string.Format("{0}{1}/{2}", path, makerFlag ? "MakerMaster" : "", nameListFlag ? nameFile : "");

			return path;
        }
        #endregion
    }
}
