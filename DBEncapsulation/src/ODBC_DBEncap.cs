/*
 * Runs SQL over ODBC, keeping one connection, one command and one reader in fields, so each call
 * acts on what an earlier call stored. The order is Connection, OpenConnection, Command, then
 * NonQuery or Reader with Read and the getters, then ReaderClose, CommandDispose, CloseConnection.
 */
using System.Data.Odbc;

namespace DBEncapsulation
{
	/*******************************/
    /* Define specific methods for */
	/* ODBC database.              */
	/*******************************/
	public class ODBC_DBEncap: DBEncapsulate
	{
		private System.Data.Odbc.OdbcConnection myDatabaseConn=null;
		private System.Data.Odbc.OdbcCommand myCommand=null;
		private System.Data.Odbc.OdbcDataReader myReader=null;

		/* Connection  database function */
		public override void Connection(string strconnect)
		{
			myDatabaseConn = new System.Data.Odbc.OdbcConnection(strconnect);
		}
			
		public override void OpenConnection()
		{
			myDatabaseConn.Open();
		}

		public override void CloseConnection()
		{
			myDatabaseConn.Close();
		}

		public override void Command(string strCommand)
		{
			// Binds to the connection held now, so Connection must come first.
			myCommand = new System.Data.Odbc.OdbcCommand(strCommand,myDatabaseConn);
		}

		public override void CommandDispose()
		{
			myCommand.Dispose();
		}

		public override bool Reader()
		{
			myReader  = myCommand.ExecuteReader();

			if (myReader !=null)
			return true;
			else
			return false;
		}

		public override void ReaderClose()
		{
			myReader.Close();
		}

		public override bool Read()
		{
			return myReader.Read();
		}

		public override string GetString(int num)
		{
			// A SQL NULL comes back as null, not read as text.
			if (!myReader.IsDBNull(num))
			return myReader.GetString(num);
			else
			return null;
		}

		public override int GetInt32(int num)
		{
			// No NULL check here, so a NULL column makes the reader throw.
			return myReader.GetInt32(num);
		}

		public override void NonQuery()
		{
			myCommand.ExecuteNonQuery();
		}
	}
}
