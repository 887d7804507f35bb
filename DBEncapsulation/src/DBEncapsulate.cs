/*
 * Declares the shared database interface as virtual members that do nothing, for the ODBC and OLE
 * DB subclasses to override. Without an override, Reader and Read return false, GetInt32 returns 0
 * and GetString returns "tmp".
 */
namespace DBEncapsulation

{
	public class DBEncapsulate
	{
		/* define common methods */
		
		/* Connection  database function */
		public virtual void Connection(string strconnect)
		{
		}

		public virtual void OpenConnection()
		{
		}

		public virtual void CloseConnection()
		{
		}

		public virtual void Command(string strCommand)
		{
		}
		
		public virtual void CommandDispose()
		{
		}

		public virtual bool Reader()
		{
		return false;
		}

		public virtual void ReaderClose()
		{
		}

		public virtual bool Read()
		{
			return false;
		}

		/* Get returned database data function */
		public virtual string GetString(int num)
		{
			string temp = "tmp";
			return temp;
		}

		public virtual int GetInt32(int num)
		{
			return 0;
		}

		public virtual void NonQuery()
		{
		}
	}

}	
