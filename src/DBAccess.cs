/*
 * Runs one fixed, parameterized query against a local Access database through OLE DB and turns
 * each result row into an image-area detail object. The constructor builds an unopened connection
 * and a command bound to it, with the query's single parameter. ReadExposeImageInfoData opens that
 * connection on first use, starts a transaction on the command if it has none, and reads the rows.
 * CommitTransaction or RollbackTransaction then end that transaction, and do nothing if no read
 * has started one. ExecuteNonQuery runs the same command on the same connection, and both read and
 * execute errors are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.OleDb;

using Dradevio.Consoles.Extenders.Interfaces;
using Dradevio.Consoles.DataAccessors.Datas.Orders;



namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
    /// <summary>
    /// Database access class.
    /// </summary>
    public class DBAccess
    {

        #region Parameter
        /// <summary>
        /// Filled only by GetConnection; the command built in the constructor never uses this
        /// connection.
        /// </summary>
        public OleDbConnection oledbConnection;

		/// <summary>
		/// Backing field for OLEDBConnection, the connection the command is bound to.
		/// </summary>
		private OleDbConnection _oledbConnection;
		/// <summary>
		/// Database connection instance 
		/// </summary>
		public OleDbConnection OLEDBConnection
		{
			get { return this._oledbConnection; }
			set { this._oledbConnection = value; }
		}

		/// <summary>
		/// An instance of Database command 
		/// </summary>
		private OleDbCommand _oledbCommand;
		/// <summary>
		/// The command used by every method here; it also holds the transaction that
		/// CommitTransaction and RollbackTransaction act on.
		/// </summary>
		public OleDbCommand OLEDBCommand
		{
			get { return this._oledbCommand; }
			set { this._oledbCommand = value; }
		}

		/// <summary>
		/// A separate command instance that no method here reads or sets.
		/// </summary>
		public OleDbCommand oledbCommand = new OleDbCommand();

		/// <summary>
		/// Jet OLE DB provider opening a local .mdb file; GetConnection and the constructor both
		/// build connections from this string.
		/// </summary>
		private string sConnectionString =
			"Provider=Microsoft.Jet.OLEDB.4.0;" +
			@"Data Source=C:\DradeVio\Console\Data\DB\LocalDB.mdb;" +
			"User Id=;" +
			"Password=;";
		#endregion

		/// <summary>
		/// 【ローカルデータベース】からのデータ取得
		/// SQLで直接DBにアクセスして結果を取得。
		/// </summary>
		/// <returns></returns>
		public DBAccess(string ippUNo) {
			#region コネクション作成
			// Created closed; the read and execute methods open it only when its state is not
			// Open.
			this.OLEDBConnection = new OleDbConnection(sConnectionString);
			#endregion
			#region コマンド作成
			OLEDBCommand = new OleDbCommand();
			if (OLEDBCommand != null)
			{
                OLEDBCommand.CommandText =
                "SELECT EXPOSURE_KEY_TBL.EXPOSURE_KEY_CODE, EXPOSURE_KEY_TBL.EXPOSURE_KEY_LID, " +
                "EXPOSE_IMAGE_INFO_TBL.EXPOSE_IMAGE_INFO_LID, EXPOSE_IMAGE_INFO_TBL.PERFORMED_SERIES_SQ_LID, EXPOSE_IMAGE_INFO_TBL.CONTENT_DATETIME, " +
                "PERFORMED_SERIES_SQ_TBL.PERFORMED_PS_LID, " +
                "PERFORMED_PROCEDURE_STEP_TBL.PATIENT_NAME_SINGLE, PERFORMED_PROCEDURE_STEP_TBL.PATIENT_NAME_IDEO, PERFORMED_PROCEDURE_STEP_TBL.PATIENT_NAME_PHONO " +

                "FROM (PERFORMED_PROCEDURE_STEP_TBL INNER JOIN " +
                "PERFORMED_SERIES_SQ_TBL ON PERFORMED_PROCEDURE_STEP_TBL.PERFORMED_PS_LID=PERFORMED_SERIES_SQ_TBL.PERFORMED_PS_LID) " +
                "INNER JOIN (EXPOSURE_KEY_TBL INNER JOIN EXPOSE_IMAGE_INFO_TBL ON EXPOSURE_KEY_TBL.EXPOSURE_KEY_LID=EXPOSE_IMAGE_INFO_TBL.EXPOSURE_KEY_LID) " +
                "ON PERFORMED_SERIES_SQ_TBL.PERFORMED_SERIES_SQ_LID=EXPOSE_IMAGE_INFO_TBL.PERFORMED_SERIES_SQ_LID" +
                " where EXPOSURE_KEY_TBL.IMAGE_PROCESSING_PARAM_NO=?";
                // OLE DB binds parameters by position to the "?" in the query, not by name; a null
                // ippUNo is sent as an empty string, so it matches only rows whose parameter
                // number is empty.
                OLEDBCommand.Parameters.AddWithValue("@ippUNo", ippUNo ?? string.Empty);
			}
			// The command keeps this instance, so assigning OLEDBConnection later does not rebind
			// the command.
			OLEDBCommand.Connection = OLEDBConnection;
            #endregion
        }

		/// <summary>
		/// 【ローカルデータベース】への接続獲得
		/// </summary>
		/// <returns></returns>
		public OleDbConnection GetConnection()
        {
            // Returns a new, unopened connection each call and stores it in the public field,
            // replacing any earlier one there.
            return this.oledbConnection = new OleDbConnection(sConnectionString);
        }

		/// <summary>
		/// SQLの結果を、パレーサーへデータを返す（データベースのSearch結果をアクセサ毎のデータへ変換する）
		/// </summary>
		/// <returns></returns>
		public List<IImageAreaDetailForIpp> ReadExposeImageInfoData()
		{
			// 接続していなければ接続する
			if (this.OLEDBCommand.Connection.State != System.Data.ConnectionState.Open)
			{
				// Opening here relies on the connection bound in the constructor; the connection
				// stays open after the method returns.
				this.OLEDBCommand.Connection.Open();
			}

			if (this.OLEDBCommand.Transaction == null)
			{
				// The transaction lives on the command and stays open after the read, so the
				// caller must end it with CommitTransaction or RollbackTransaction.
				this.OLEDBCommand.Transaction = this.OLEDBConnection.BeginTransaction();
			}

			List<IImageAreaDetailForIpp> list = new List<IImageAreaDetailForIpp>();
			try
			{
				using OleDbDataReader oledbDataReader = this.OLEDBCommand.ExecuteReader();
				// Ordinals are looked up once before the loop; a missing column throws here and
				// the outer catch returns an empty list.
				int indexExposeImageInfoLid = oledbDataReader.GetOrdinal("EXPOSE_IMAGE_INFO_LID");
				int indexKeyCode = oledbDataReader.GetOrdinal("EXPOSURE_KEY_CODE");
				int indexContentAt = oledbDataReader.GetOrdinal("CONTENT_DATETIME");
				int indexPatientSingle = oledbDataReader.GetOrdinal("PATIENT_NAME_SINGLE");
				int indexPatientIdeo = oledbDataReader.GetOrdinal("PATIENT_NAME_IDEO");
				int indexPatientPhono = oledbDataReader.GetOrdinal("PATIENT_NAME_PHONO");
				while (oledbDataReader.Read())
				{
					IImageAreaDetailForIpp info = new ImageAreaDetailForIpp();

					try
					{
						info.ImageHeader = null;

						// GetInt32 throws on a null key id; a row that fails part way is not
						// added.
						info.OrderLID = (uint)oledbDataReader.GetInt32(indexExposeImageInfoLid);
						// GetString throws on a null key code, which also drops the row.
						info.ConditionKey = oledbDataReader.GetString(indexKeyCode);
						// A null content time gives an empty string; otherwise the format has a
						// four-digit year, a 24-hour clock and the culture's date separator in
						// place of "/".
						info.ExposedDateTime = (oledbDataReader.IsDBNull(indexContentAt) == false ? oledbDataReader.GetDateTime(indexContentAt).ToString("yyyy/MM/dd HH:mm:ss") : string.Empty);

						// GetValue returns DBNull.Value for a null column, whose ToString is
						// empty, so null names become empty strings instead of throwing.
						info.PatientNameSingle = oledbDataReader.GetValue(indexPatientSingle).ToString();
						info.PatientNameIdeo = oledbDataReader.GetValue(indexPatientIdeo).ToString();
						info.PatientNamePhono = oledbDataReader.GetValue(indexPatientPhono).ToString();
						list.Add(info);
					}
					catch (Exception ex)
					{
						// Only the message is logged and reading continues, so the list can be
						// shorter than the query's row count.
						Platform.Log.Error(ex.Message);
					}
				}
			}
			catch (Exception ex)
			{
				// A failure here returns the rows read so far, possibly an empty list.
				Platform.Log.Error(ex.Message);
			}

			return list;
		}

		/// <summary>
		/// 【ローカルデータベース】へのデータ格納
		/// </summary>
		public void ExecuteNonQuery()
		{
			try
			{
				if (this.OLEDBCommand.Connection.State != System.Data.ConnectionState.Open)
				{
					this.OLEDBCommand.Connection.Open();
				}
				// Runs whatever CommandText the command holds at call time, which is the
				// constructor's query unless a caller changed it through OLEDBCommand; after a
				// read it runs inside that read's transaction.
				this.OLEDBCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				// The whole exception is logged and swallowed, so the caller cannot tell that
				// execution failed.
				Platform.Log.Error(ex);
			}
		}

		/// <summary>
		/// 「transaction」のコミット
		/// </summary>
		public void CommitTransaction()
		{
			// Without an earlier read no transaction exists and the commit is skipped.
			if (this.OLEDBCommand.Transaction != null)
			{
				this.OLEDBCommand.Transaction.Commit();
			}
		}

		/// <summary>
		///「transaction」のロールバック
		/// </summary>
		public void RollbackTransaction()
		{
			if (this.OLEDBCommand.Transaction != null)
			{
				// Undoes work done under the transaction that the read started; without one this
				// does nothing.
				this.OLEDBCommand.Transaction.Rollback();
			}
		}
    }
}
