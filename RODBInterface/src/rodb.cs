using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;
using System.Xml;
using System.Xml.Schema;
using System.Text;
using System.Xml.XPath;
using DBEncapsulation;
using ROFields;
using Org.Mentalis.Files;
using WelnoNo;

///File: rodb.cs
///Purpose: This file defines the Referenced Object Database class using
///         Microsoft OleDB and a ROMaster.mdb as the underlying database
///         structure. This file is only complied as a .dll.

namespace RODBInterface
{

    /// <summary>
    /// Encapsulates a database class for access to the Referenced Objects.
    /// </summary>
    public class RODB
    {
        ///enum DB_PROVIDER defines which type of database is used. The naming for these types is 
        ///much like the naming in Microsoft Data manipulation using OleDB
        enum DB_PROVIDER { ACCESS, SQL_SERVER, ORACLE };

        //*******ALL Class Variables needed to maintain an Access Database (RODBStruct) ****
        private DBEncapsulate DBE; //class used to open and update microsoft access database
        private OLEDB_DBEncap DBE_OLEDB;
        private ObvolorXmlDocument ROXml; //class used to store database into XML
        private string lastTable     = "";
        private string schemastart;
        private string schemaend;
        private HybridDictionary dicFldTypes; //stores the application type value for a field in a database
        private string strDatabaseConnectionCommand; //stores the connection string to the database
        private int dbProviderType = (int)DB_PROVIDER.ACCESS;
        private string dbServerPath = "";
        private string dbServerUserName = "";
        private string dbServerPassword = "";
        private string dbOdbcDriver = ""; //ODBC driver for SQL Server, from ROAPP.INI; none means OLE DB

        /// <summary>
        /// Constructor that intializes the database class.  The database type and location
        /// are obtain from the input parameter.
        /// </summary>
        /// <param name="RODirectoyPath">string containing the path to connection information for the database</param>
        public RODB(string RODirectoyPath)
        {
            //******Build the connection string to the database location******
            this.BuildConnectionString(RODirectoyPath);
            if(dbOdbcDriver != "")
                DBE = new ODBC_DBEncap(); //ODBC encapsulation of class
            else {
                DBE_OLEDB = new OLEDB_DBEncap(); //Microsoft OleDB encapsulation of class
                DBE = DBE_OLEDB;
            }
            //Store a constructed connection to the database file
            try {   DBE.Connection(this.strDatabaseConnectionCommand); }
            catch (Exception ex) { MessageBox.Show(ex.Message, "Setup of OLEDB/ODBC"); }
        }
        private void GetDbServerInfo(string ROdir)
        {
            string ROIniPath; //path to WELDAZA RO ini file
            string dbServerType; //can be SERVER or FILE
            IniReader rdrini;
            ROIniPath = ROdir + "\\ROAPP.INI";
            rdrini = new IniReader(ROIniPath);

            dbServerType  = rdrini.ReadString("Database Server", "Driver", "ACCESS");
            dbServerType  = dbServerType.ToUpper();
            if(dbServerType.Equals("SQL SERVER"))
                dbProviderType = (int)DB_PROVIDER.SQL_SERVER;
            else
                if(dbServerType.Equals("ORACLE"))
                    dbProviderType = (int)DB_PROVIDER.ORACLE;
                    else
                        dbProviderType = (int)DB_PROVIDER.ACCESS;
            dbServerPath = rdrini.ReadString("Database Server", "Path", ROdir);
            dbServerUserName = rdrini.ReadString("Database Server", "UserID", "");
            dbServerPassword = rdrini.ReadString("Database Server", "Password", "");
            if(dbProviderType.Equals((int)DB_PROVIDER.SQL_SERVER))
                dbOdbcDriver = rdrini.ReadString("Database Server", "ODBC Driver", "");
            userpass uinfo;
            if(dbProviderType.Equals((int)DB_PROVIDER.ACCESS))
            {
                if(dbServerUserName.Equals(""))
                    dbServerUserName = "Admin";
            }
            else
            {
                if(dbServerUserName.Equals("") ||
                    (dbServerUserName.Length > 0 && dbServerPassword.Equals("")) )
                {
                    uinfo = new userpass(dbServerUserName);
                    uinfo.Text = dbServerType + uinfo.Text;
                    if(uinfo.ShowDialog() == DialogResult.OK)
                    {
                        dbServerUserName = uinfo.uname;
                        dbServerPassword = uinfo.pword;
                    }
                    else
                    {
                        dbServerUserName = "";
                        dbServerPassword = "";
                    }
                }
            }    
        }
        
        /// <summary>
        /// public method builds a DataBase connection string which is stored in the private variable
        /// strDatabaseConnectionCommand.  The method currently applies the database defaults to the string.
        /// </summary>
        /// <param name="DataConnectionPath">string containing the path to connection information for the database</param>
        public void BuildConnectionString(string DataConnectionPath)
        {
            this.GetDbServerInfo(DataConnectionPath);
            //SQL Server through an ODBC driver: Path is the server, "host,port" or "host"
            if(dbOdbcDriver != "")
                strDatabaseConnectionCommand = "Driver={" + dbOdbcDriver + "};Server=" + dbServerPath.Split(',')[0] +
                                                (dbServerPath.Contains(",") ? ";Port=" + dbServerPath.Split(',')[1] : "") +
                                                ";UID=" + dbServerUserName + ";PWD=" + dbServerPassword + ";Database=WELDAZA RO;";
            else
            //if SQL Server Driver get from User INI
            if(dbProviderType.Equals((int)DB_PROVIDER.SQL_SERVER))
                strDatabaseConnectionCommand =  "Provider=SQLOLEDB;Persist Security Info=False;User ID=" + 
                                                dbServerUserName + ";Password=" + dbServerPassword +
                                                ";Initial Catalog=WELDAZA RO;Data Source=" + dbServerPath +
                                                ";Use Procedure for Prepare=1;Auto Translate=True;Packet Size=4096;Use Encryption for Data=False;Tag with column collation when possible=False";
            else
            //if Oracle Driver get from User INI
                if(dbProviderType.Equals((int)DB_PROVIDER.ORACLE))
                    strDatabaseConnectionCommand =  "Provider=MSDAORA;Persist Security Info=False;User ID=" + 
                                                    dbServerUserName + ";Password=" + dbServerPassword +
                                                    ";Initial Catalog=WELDAZA RO;Data Source=" + dbServerPath +
                                                    ";Use Procedure for Prepare=1;Auto Translate=True;Packet Size=4096;Use Encryption for Data=False;Tag with column collation when possible=False";
            //else Access driver so build string from Directory Path
                else
			        strDatabaseConnectionCommand = "Provider=Microsoft.Jet.OLEDB.4.0;Password=\"\";User ID=Admin;Data Source=" + DataConnectionPath
				        + "\\ROMaster.mdb;Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System database=\"\";Jet OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"\";Jet OLEDB:Engine Type=5;Jet OLEDB:Database Locking Mode=1;Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";Jet OLEDB:Create System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SFP=False";
        }

        /// <summary>
        /// RODB_GetNextGroupTable()
        /// This function reads the first record(RecID=0x00000001) in the ROMaster table, selects the Info field,
        /// which has the current Ro table filename in it, increments that name (RO0000xx), applies it to the
        /// DB Info field, then reselects it to see if it is there. It also returns the current filename which
        /// the new group record will be attached to in ROMaster.
        /// </summary>
        /// <returns>string which is the currently named RO table. Returns null on error</returns>
        public string RODB_GetNextGroupTable()
        {
            string cmdtext = "SELECT Info FROM ROMaster where RecID = '00000001' and RecType=0";
            string currtable = null;
            try {
                DBE.Command(cmdtext);
                DBE.Reader();
                if(DBE.Read()) {
                    currtable = DBE.GetString(0); //"ROxxxxxx"
                    string numpart = currtable.Substring(2,6);//"xxxxxxx"
                    int ipart = System.Convert.ToInt32(numpart,10);
                    ipart++;
                    numpart = ipart.ToString("d6"); //rowrite it with leading zeroes
                    string newtable = "RO" + numpart;
                    DBE.ReaderClose();
                    DBE.CommandDispose();

                    //update the record per the new name
                    string dtstr = String.Format("{0:yyyyMMddHHmmss}", DateTime.Now);
                    string currupd = "UPDATE ROMaster SET Info = '" + newtable + "'";
                    currupd = currupd + ", ModDateTime = '" + dtstr;
                    currupd = currupd + "' WHERE RecID = '00000001' and RecType=0";
                    DBE.Command(currupd); DBE.Reader(); DBE.ReaderClose();
                    DBE.CommandDispose();
                    return currtable;
                }
            }
            catch(Exception ex) { MessageBox.Show(ex.Message, "Getting new record id"); }
            return null;
        }

        /// <summary>
        /// RODB_GetNextRecId()
        /// This function will get the 0x00000000 record from the Master and retrieve the last record ID used
        /// and increment the number, convert it to hex, right justify it, change the database for this tale with the new number
        /// and return the new record ID in a form that can be used to put into a record. It will thrown an exception if the value
        /// is not available
        /// </summary>
        /// <param name="table">Table Name</param>
        /// <returns>val</returns>
        public string RODB_GetNextRecId(string table)
        {
            string currupd;
            string curr_sel = "SELECT Info FROM " + table + " where RecID = '00000000' and RecType="
                                + (uint)RECORD_TYPE.IS_NEXTRECID;
            try {
                DBE.Command(curr_sel);
                DBE.Reader();
                if(DBE.Read()) {
                    string recidtemp = DBE.GetString(0); //gets hex representation of recid
                    int intid = System.Convert.ToInt32(recidtemp,16); //get int from hex string
                    intid++;
                    recidtemp = intid.ToString("x"); //convert back to hex string
                    string recid = recidtemp.PadLeft(8,'0'); //Right justify it to make new RecID
                    DBE.ReaderClose();
                    DBE.CommandDispose();

                    string dts = String.Format("{0:yyyyMMddHHmmss}", DateTime.Now);
                    currupd = "UPDATE " + table + " SET Info = '" + recid + "'";
                    currupd = currupd + ", ModDateTime = '" + dts;
                    currupd = currupd + "' WHERE RecID = '00000000' and RecType=" +
                              (uint)RECORD_TYPE.IS_NEXTRECID;
                    DBE.Command(currupd); DBE.Reader(); DBE.ReaderClose();
                    DBE.CommandDispose();
                    return recid;
                }
            }
            catch(Exception ex) { MessageBox.Show(ex.Message, "Getting new record id"); }
            return null;
        } //end RODB_GetNextRecId

        /// <summary>
        /// public member function that accesses the database and generates an XML document tree
        /// of the Ref Object highest level (root) groups.  This method calls several utility functions
        /// to generate the root group.
        /// </summary>
        /// <returns>ObvolorXmlDocument which contains the tree structure of the Ref Objects</returns>
        public ObvolorXmlDocument RODB_GetRoot()
        {
            //create the documnet and the root node
            ROXml = new ObvolorXmlDocument();
            System.Xml.XmlNode rootnd = ROXml.CreateNode(XmlNodeType.Element, "RO_Root", "");
            ROXml.AppendChild(rootnd);
            return ROXml;
        } //end RODB_GetRoot

        /// <summary>
        /// Retrieve's the top level group data from the database.
        /// </summary>
        /// <param name="root">The Root tag of the XML structure</param>
        /// <returns>bool true = success, false = failed to read data</returns>
        public bool RODB_GetRootGroups(ObvolorXmlElement root)
        {
            try { DBE.OpenConnection(); }
            catch(Exception ex) {
                MessageBox.Show(ex.Message, "Could not open database connection");
                return false;
            }
            string sORecCMD = "SELECT RecID,Info FROM ROMaster where RecType = " 
                + (uint)RECORD_TYPE.IS_SUBGROUP;
            sORecCMD += " ORDER BY RecID ASC";
            DBE.Command(sORecCMD);
            DBE.Reader();
            string rtbl;
            string recid;
            string retrec;
            string recinfo;
            SortedList RoTable = new SortedList();
            while(DBE.Read()) {
                recid = DBE.GetString(0); //get RecID
                recinfo = DBE.GetString(1); //get RecInfo out of ROMaster
                RoTable.Add(recid, recinfo); //Add RecID as key and RecInfo as value
            }
            DBE.CommandDispose();
            DBE.ReaderClose();
            for(int i=0;i<RoTable.Count;i++) { //for every root groups
                //parse the master table for the filename
                retrec = RoTable.GetByIndex(i).ToString();
                int tabindex = retrec.IndexOf("\t"); //look for tab seperator
                if(tabindex == -1) { //if no seperator, then is default table
                    rtbl = "RO000001";
                    recinfo = retrec;
                }
                else { //has a filename
                    StringBuilder sl = new StringBuilder(70);
                    sl.Append(retrec);
                    sl.Remove(0,tabindex+1);
                    rtbl = sl.ToString();
                    recinfo = retrec.Substring(0,tabindex);
                }
                sORecCMD = "SELECT RecID,Info FROM " + rtbl 
                                + " where RecType = " + (uint)RECORD_TYPE.IS_GROUP;
                sORecCMD += " and ParentID = '00000000'";
                sORecCMD += " ORDER BY RecID ASC";
                try {
                    DBE.Command(sORecCMD);
                    DBE.Reader();
                    if(DBE.Read()) {
                        recid = DBE.GetString(0);
                        recinfo = DBE.GetString(1);
                        XmlTextReader rd = new XmlTextReader(recinfo,
                                                    XmlNodeType.Element, null);
                        System.Xml.XmlNode rt8 = ROXml.ReadNode(rd);
                        ObvolorXmlElement grptag = (ObvolorXmlElement)rt8;
                        grptag.MyROID = recid; //record id in databse
                        root.AppendChild(grptag);
                        grptag.SetAttribute("RecID",recid);
                        grptag.SetAttribute("ParentID","00000000");
                        grptag.SetAttribute("Table",rtbl);
                        grptag.SetAttribute("MasterRecID",(string)RoTable.GetKey(i));
                    }
                }
                catch(Exception ex) {
                    MessageBox.Show(ex.Message, "Error getting group data");
                }
                DBE.CommandDispose();
                DBE.ReaderClose();
            }
            System.Xml.XmlNode curr_grp = root.FirstChild;
            while(curr_grp!=null) {
                if(curr_grp is ObvolorXmlElement) {
                    ObvolorXmlElement currRO = (ObvolorXmlElement)curr_grp;
                    //look each element has children
                    string hc = "SELECT COUNT (RecID) as cnt FROM " +
                                currRO.GetAttribute("Table") + " WHERE ";
                    hc = hc + "ParentID='" + currRO.GetAttribute("RecID") + "'";
                    try {
                        DBE.Command(hc);
                        DBE.Reader();
                    }
                    catch(Exception ex) {
                        MessageBox.Show(ex.Message, "Error reading RO Data");
                        return false;
                    }
                    if(DBE.Read()) {
                        int numval = DBE.GetInt32(0);
                        if(numval > 0) currRO.SetAttribute("HasChild","True");
                        else currRO.SetAttribute("HasChild","False");
                        currRO.SetAttribute("ChildLoaded","False");
                    }
                    DBE.CommandDispose();
                    DBE.ReaderClose();
                }
                curr_grp = curr_grp.NextSibling;
            }
            schemastart = null;
            string STCMD =  "SELECT Info From ROMaster where (ParentID='00000000' and RecType = "
                            + (uint)RECORD_TYPE.IS_SCHEMA_START + ")";
            DBE.Command(STCMD);
            DBE.Reader();
            if(DBE.Read()) schemastart = DBE.GetString(0);
            else { DBE.CommandDispose(); DBE.ReaderClose(); return false; }
            DBE.CommandDispose();
            DBE.ReaderClose();

            schemaend = null;
            STCMD = "SELECT Info From ROMaster where (ParentID='00000000' and RecType = "
                    + (uint)RECORD_TYPE.IS_SCHEMA_END + ")";
            DBE.Command(STCMD);
            DBE.Reader();
            if(DBE.Read()) schemaend = DBE.GetString(0);
            else { DBE.CommandDispose(); DBE.ReaderClose(); return false; }
            DBE.CommandDispose();
            DBE.ReaderClose();

            return true;
        }  //end function RODB_GetRootGroups

        /// <summary>
        /// public method to delete a RO Group (subgroup) from the Database.
        /// </summary>
        /// <param name="group">Pointer to the group to be deleted.</param>
        /// <param name="tbname">Passed only if group is null to delete specified table</param>
        /// <param name="toprecid">Passed only if group is null to delete specified top record</param>
        /// <returns>bool true = success, false = failed</returns>
        public bool RODB_DeleteGroup(System.Xml.XmlNode group, string tbname, string toprecid)
        {
            ObvolorXmlElement curr = null;
            string CMD;
            if(group!=null) {
                curr = (ObvolorXmlElement)group;
                //Clean up of SubGroup record in master
                CMD = "DELETE FROM ROMaster WHERE ";
                CMD = CMD + "RecID='" + curr.GetAttribute("MasterRecID") + "'";
            }
            else {
                CMD = "DELETE FROM ROMaster WHERE ";
                CMD = CMD + "RecID='" + toprecid + "'";
            }
            try { DBE.Command(CMD); DBE.Reader(); DBE.Read(); }
            catch(Exception ex) {
                MessageBox.Show(ex.Message, "Error When deleting SubGroup ROs.");
                DBE.CommandDispose(); DBE.ReaderClose();
                return false;
            }
            DBE.CommandDispose();
            DBE.ReaderClose();
            if(curr!=null)
                CMD = "DROP TABLE " + curr.GetAttribute("Table");
            else
                CMD = "DROP TABLE " + tbname;
            try { DBE.Command(CMD); DBE.Reader(); DBE.Read(); }
            catch(Exception ex) {
                MessageBox.Show(ex.Message, "Error When deleting SubGroup ROs.");
                DBE.CommandDispose(); DBE.ReaderClose();
                return false;
            }
            DBE.CommandDispose();
            DBE.ReaderClose();
            return true;
        } //end RODB_DeleteGroup

        /// <summary>
        /// public function to delete a RO from a database.  This function calls itself
        /// to delete all children of this node within the specified table.
        /// </summary>
        /// <param name="group">RO Node to be deleted from database.</param>
        /// <returns>bool true = success, false = failure</returns>
        public bool RODB_DeleteRO(XmlNode group)
        {
            System.Xml.XmlNode curr = group.FirstChild;
            ObvolorXmlElement child;
            ObvolorXmlElement curr_ro = (ObvolorXmlElement)group;
            string CMD;
            if(group.Name=="obvolorGroup") {
                //process all the child groups 1st
                while(curr!=null) {
                    if(curr is ObvolorXmlElement) {
                        child = (ObvolorXmlElement)(object)curr;
                        if(child.Name=="obvolorGroup") {
                            bool dccres = RODB_DeleteRO(curr);
                            if(!dccres) {
                                MessageBox.Show("error in RODB_DeleteGroup");
                                return false;
                            }
                        }
                    }
                    curr = curr.NextSibling;
                }
                CMD = "DELETE FROM " + curr_ro.GetAttribute("Table") + " WHERE ";
                CMD = CMD + "ParentID='" + curr_ro.GetAttribute("RecID") + "'";
                try { DBE.Command(CMD); DBE.Reader(); DBE.Read(); }
                catch(Exception ex) {
                    MessageBox.Show(ex.Message, "Error When deleting SubGroup ROs.");
                    DBE.CommandDispose(); DBE.ReaderClose();
                    return false;
                }
                DBE.CommandDispose();
                DBE.ReaderClose();
            }
            //process this node
            CMD = "DELETE FROM " + curr_ro.GetAttribute("Table") + " WHERE ";
            CMD = CMD + "RecID='" + curr_ro.GetAttribute("RecID") + "'";
            try { DBE.Command(CMD); DBE.Reader(); DBE.Read(); }
            catch(Exception ex) {
                MessageBox.Show(ex.Message, "Error When deleting this RO.");
                DBE.CommandDispose(); DBE.ReaderClose();
                return false;
            }
            DBE.CommandDispose();
            DBE.ReaderClose();
            return true;
        } //end RODB_DeleteRO()

        /// <summary>
        /// Private member function to extract the group data from a Group element and its next sibling element
        /// nodes and sibling nodes.  The output string does not contain a root element since the group
        /// may not have a common root, can be just a list of individual nodes, has several elements and attributes
        /// which are not to be saved.
        /// </summary>
        /// <param name="node">System.Xml.XmlNode containing the node that is the start of the string</param>
        /// <param name="isgroup">bool flag indicating we are processing a group.</param>
        /// <returns>string containing the data</returns>
        private string GenerateXmlString(XmlNode node, bool isgroup)
        {
            string outstr;
            StringWriter stwtr = new StringWriter();
            XmlTextWriter wtr = new XmlTextWriter(stwtr);
            System.Xml.XmlNode curr = node.FirstChild;
            ObvolorXmlElement ele = (ObvolorXmlElement)(object)node;
            if(isgroup) {
                wtr.WriteStartElement("obvolorGroup");
                if(ele.HasAttribute("RetVal")) {
                    wtr.WriteStartAttribute("RetVal",null);
                    wtr.WriteString(ele.GetAttribute("RetVal"));
                    wtr.WriteEndAttribute();
                }
                if(ele.HasAttribute("MenuItem")) {
                    wtr.WriteStartAttribute("MenuItem",null);
                    wtr.WriteString(ele.GetAttribute("MenuItem"));
                    wtr.WriteEndAttribute();
                }
                if(ele.HasAttribute("FieldsInUse")) {
                    wtr.WriteStartAttribute("FieldsInUse",null);
                    wtr.WriteString(ele.GetAttribute("FieldsInUse"));
                    wtr.WriteEndAttribute();
                }
                if(ele.HasAttribute("GroupMenuItem")) {
                    wtr.WriteStartAttribute("GroupMenuItem",null);
                    wtr.WriteString(ele.GetAttribute("GroupMenuItem"));
                    wtr.WriteEndAttribute();
                }
                if(ele.HasAttribute("GroupFieldsInUse")) {
                    wtr.WriteStartAttribute("GroupFieldsInUse",null);
                    wtr.WriteString(ele.GetAttribute("GroupFieldsInUse"));
                    wtr.WriteEndAttribute();
                }
                if(ele.HasAttribute("AccPageID")) {
                    wtr.WriteStartAttribute("AccPageID",null);
                    wtr.WriteString(ele.GetAttribute("AccPageID"));
                    wtr.WriteEndAttribute();
                }
                if(ele.HasAttribute("AccPageIDPrefix")) {
                    wtr.WriteStartAttribute("AccPageIDPrefix",null);
                    wtr.WriteString(ele.GetAttribute("AccPageIDPrefix"));
                    wtr.WriteEndAttribute();
                }
                wtr.WriteStartAttribute("MenuTitle",null);
                wtr.WriteString(ele.GetAttribute("MenuTitle"));
                wtr.WriteEndAttribute();
                while(curr!=null) {
                    // The group's own field values; not its ROs read under it (records of their own, with a RecID), even of one field.
                    if((curr is System.Xml.XmlText) || ((curr.ChildNodes.Count==1) &&
                        (curr.Name!="obvolorGroup") && !((XmlElement)curr).HasAttribute("RecID"))) {
                        curr.WriteTo(wtr);
                    }
                    curr = curr.NextSibling;
                }
            }
            else {
                wtr.WriteStartElement(node.Name);
                wtr.WriteStartAttribute("MenuTitle",null);
                wtr.WriteString(ele.GetAttribute("MenuTitle"));
                wtr.WriteEndAttribute();
                while(curr!=null) {
                    curr.WriteTo(wtr);
                    curr = curr.NextSibling;
                }
            }
            wtr.WriteEndElement();
            wtr.Flush();

            wtr.Close();

            outstr = stwtr.ToString(); //Convert string writer output to a string
            outstr = outstr.Replace("'","&apos;");
            return outstr;
        }

        /// <summary>
        /// public method to write the Reference Object Group data to the database.
        /// the method generates a string of the group data to be written and substitutes that
        /// string into a generated SQL command and executes it.  The group data on the attributes
        /// to the primary group element are not written to the database.  This is because they 
        /// contain and can be generated from extensive element and attribute data from the children.
        /// </summary>
        /// <param name="group">System.Xml.XmlNode which contains the group</param>
        /// <param name="master">ObvolorXmlElement containing the master node the group belongs to</param>
        /// <returns>bool true = success, false = write operation failed</returns>
        public bool RODB_WriteGroup(System.Xml.XmlNode group, ObvolorXmlElement master)
        {
            bool retflag = true;
            string dts = String.Format("{0:yyyyMMddHHmmss}", DateTime.Now);
            string outstrx = this.GenerateXmlString(group, true);
            string Cmd;
            //need to generate unique ID per table within the record, build SQL string
            Cmd = "UPDATE " + master.GetAttribute("Table") + " SET Info = '" + outstrx + "'";
            Cmd = Cmd + ", ModDateTime = '" + dts;
            Cmd = Cmd + "' WHERE RecID='" + master.GetAttribute("RecID") + "'";
            try {   DBE.Command(Cmd); DBE.Reader();   }
            catch(Exception ex) {
                MessageBox.Show(ex.Message, "Error on write group");
                retflag = false;
            }
            DBE.ReaderClose();
            DBE.CommandDispose();
            return retflag;
        } //end RODB_WriteGroup

        /// <summary>
        /// Method to insert a RO group into the database.  The method parses the XML structure to
        /// generate a string of the group node and it's children.  The string is substituted
        /// into an SQL command to insert into the database.
        /// </summary>
        /// <param name="group">System.Xml.XmlNode which contains the group</param>
        /// <returns>bool true = success, false = insert operation failed</returns>
        public bool RODB_InsertGroup(ObvolorXmlElement group)
        {
            bool retflag = true;
            string dts = String.Format("{0:yyyyMMddHHmmss}", DateTime.Now);
            string outstrx = this.GenerateXmlString(group, true);
            //need to generate unique ID per table within the record, build SQL string
            string Cmd = "INSERT INTO " + group.GetAttribute("Table") +
                            "(RecID, RecType, ParentID, ModDateTime, Info) ";
            Cmd = Cmd + " VALUES ('" + group.GetAttribute("RecID") + "'," +
                            (uint)RECORD_TYPE.IS_GROUP + ",'" + 
                            group.GetAttribute("ParentID") + "','" + dts + "','" +
                            outstrx + "');";
            try { DBE.Command(Cmd); DBE.Reader(); }
            catch(Exception ex) {
                MessageBox.Show(ex.Message, "Error on insert group");
                retflag = false;
            }
            DBE.ReaderClose();
            DBE.CommandDispose();
            return retflag;
        }  //end RODB_InsertGroup

        /// <summary>
        /// Method to create a new group table.  The table is created with the layout of ROMaster,
        /// its next record id record is written and the new table is registered in ROMaster.
        /// </summary>
        /// <param name="TblName">string containing the name of the new table</param>
        /// <param name="newgrpname">string containing the name of the new group</param>
        /// <returns>string containing the new ROMaster record id, null on failure</returns>
        public string RODB_AddNewTable(string TblName, string newgrpname)
        {
            bool retflag = false;
            string CMD = "SELECT  * INTO " + TblName;
            CMD += " FROM ROMaster WHERE RecID = '00000000';";
            try { DBE.Command(CMD); DBE.Reader(); retflag = true; }
            catch(Exception ex) {
                MessageBox.Show(ex.Message, "Error creating table.");
            }
            DBE.ReaderClose();
            DBE.CommandDispose();
            if(!retflag) return null;
            //remove the copied record so the table starts empty
            CMD = "DELETE FROM " + TblName + " WHERE RecID = '00000000'";
            try { DBE.Command(CMD); DBE.Reader(); DBE.Read(); }
            catch(Exception ex) {
                MessageBox.Show(ex.Message, "Error When deleting SubGroup ROs.");
                DBE.CommandDispose(); DBE.ReaderClose();
                return null;
            }
            DBE.CommandDispose();
            DBE.ReaderClose();
            //write the next record id record for the new table
            string dts = String.Format("{0:yyyyMMddHHmmss}", DateTime.Now);
            CMD = "INSERT INTO " + TblName + "( RecID, RecType, ParentID, ModDateTime, Info ) ";
            CMD = CMD + " VALUES ('00000000', 0,'00000000','" + dts + "','00000001');";
            retflag = false;
            try { DBE.Command(CMD); DBE.Reader(); retflag = true; }
            catch(Exception ex) {
                MessageBox.Show(ex.Message, "Error creating table.");
            }
            DBE.ReaderClose();
            DBE.CommandDispose();
            if(!retflag) return null;
            //register the new table in the master
            string newrecid = this.RODB_GetNextRecId("ROMaster");
            string masterinfo = CvtUserFldToFld(newgrpname) + "\t" + TblName;
            CMD = "INSERT INTO ROMaster ( RecID, RecType, ParentID, ModDateTime, Info ) ";
            CMD = CMD + " VALUES ('" + newrecid + "', 1,'00000001','" + dts + "','" + masterinfo + "');";
            retflag = false;
            try { DBE.Command(CMD); DBE.Reader(); retflag = true; }
            catch(Exception ex) {
                MessageBox.Show(ex.Message, "Error writing new table to master.");
            }
            DBE.ReaderClose();
            DBE.CommandDispose();
            if(!retflag) return null;
            return newrecid;
        } //end RODB_AddNewTable

        /// <summary>
        /// Function to copy the RO field records from the ROMaster.db structure into
        /// a grouping for a subgroup.  When a new subgroup is created, it must get all
        /// the field and basic field records (Record Types 0,1,2) from the ROMaster.db.
        /// The copies take place from the fields defined in ROMaster into the zero RecID is
        /// the specified table.  
        /// </summary>
        /// <param name="fromtb">string containing the name of the table to copy from</param>
        /// <param name="totb">string containing the name of the table to copy to.</param>
        /// <param name="type">containing the types to copy.  Any combination of
        /// IS_BASICFIELDS  = 0x01 , IS_MDISPLAY = 0x02 and IS_CONTIANER = 0x04.
        /// </param>
        /// <returns>bool true = success, false = failure</returns>
        public bool RODB_CopyFieldDefs(string fromtb, string totb, int type)
        {
            //issue select on the Master for the specified set
            ArrayList seltyps = new ArrayList();
            string sORecCMD = "SELECT RecID, Info from ROMaster where RecType = 2";
            DBE.Command(sORecCMD);
            DBE.Reader();
            string recid;
            string tmpfldinfo;
            while(DBE.Read()) {
                recid = DBE.GetString(0); //gets RecID
                tmpfldinfo = DBE.GetString(1);  //gets the info which contains the element name
                string fldname = ParseEleName(tmpfldinfo);
                if( fldname != null)
                {
                    uint rectype;
                    ROField tROF = new ROField(fldname, recid, null, 0);
                    rectype = tROF.ParseFieldType(tmpfldinfo);
                    tROF.SetFieldType(rectype);
                    seltyps.Add(tROF);
                }
            }
            DBE.ReaderClose();
            DBE.CommandDispose();
            //now take all the records and add them to the specified CONTAINER table
            for(int i=0;i<seltyps.Count;i++) {
                ROField tROF = (ROField)seltyps[i];
                if(tROF.GetFieldname==null) continue;
                string recID = tROF.GetRecID;
                string newrecid = this.RODB_GetNextRecId(totb); //get new id
                StringBuilder sb = new StringBuilder();
                sb.Append(recID); sb.Append(" ");
                string ft = tROF.GetFieldType.ToString();
                sb.Append(ft.PadLeft(3,'0')); sb.Append(" ");
                if(ft == "128")
                    sb.Append(tROF.MakeFieldName(tROF.GetFieldname)+"a");
                else
                    sb.Append(tROF.MakeFieldName(tROF.GetFieldname));
                bool updres = this.RODB_NewSchemaPiece(newrecid, "00000002", totb, sb.ToString(),
                    (uint)RECORD_TYPE.IS_FIELD);
                if(!updres) return false;
            }
            return true;
        } //end RODB_CopyFieldDefs

        /// <summary>
        /// function to read a groups data and all children subgroups data from the database
        /// and store it into the node specified.  This method is called to read the groups
        /// children and all subsequent children of them.
        /// </summary>
        /// <param name="node">node specifies the start point in the XML tree to store the data</param>
        /// <param name="sb">StringBuilder for possible error messages during database updates</param>
        /// <returns>false on failure, true on success</returns>
        public bool RODB_GetGroupAndSubgroups(ObvolorXmlElement node, StringBuilder sb)
        {
            WelnoNoBar prog = new WelnoNoBar("Reading from the Database");
            string rtbl = node.GetAttribute("Table");
            string sCMD = "SELECT * FROM " + rtbl;
            sCMD += " where (RecType = " + (uint)RECORD_TYPE.IS_GROUP + " or RecType = " +
                                (uint)RECORD_TYPE.IS_VALUERECORD + ") AND ParentID <> '00000002' ORDER BY ParentID,RecID ASC";
            HybridDictionary grptable = new HybridDictionary();
            string grprecid = node.GetAttribute("RecID");
            grptable.Add(node.GetAttribute("RecID").ToString(), node);
            prog.BarMax = 
                RODB_GetNumberOfGroupRecords(rtbl);
            prog.BarStepValue = 5;
            prog.StatMsg = node.InnerText;
            DBE.Command(sCMD);
            DBE.Reader();
            if(!DBE.Read()) {
                DBE.ReaderClose();
                prog.PerformStep(1);
                return false;
            }

            do {
                string recid = DBE.GetString(0);
                int rectyp = DBE.GetInt32(1);
                string parid = DBE.GetString(2);
                string apd = DBE.GetString(3);
                string recinfo = DBE.GetString(5);
                if(recid.Equals(grprecid)) continue; //the group's own record is not a child
                if(parid.Equals(node.GetAttribute(("RecID")))) //RecordID is the same as the parent
                    node.SetAttribute("ChildLoaded","True");
                else {
                    if(!grptable.Contains(parid)) {
                        if(sb.Length==0) {
                            sb.AppendLine("The following records were skipped.");
                            sb.AppendLine("The parent for these RO's was missing.");
                            sb.AppendLine();
                        }
                        string tsb = "RecID: " + recid + "\n\n  Table: " + rtbl + "\n";
                        sb.AppendLine(tsb);  //the parent is not the ID
                        continue;
                    }
                    //the parent is a value Id so find that value Id in the group table
                    //and modify it's child append the new child to it's children
                    node = (ObvolorXmlElement)grptable[parid];
                    node.SetAttribute("HasChild","True"); //since we got a new child
                    //we also loaded this elements children
                    node.SetAttribute("ChildLoaded","True");
                }
                //parse the information
                if(rectyp==(int)RECORD_TYPE.IS_GROUP) {
                    prog.PerformStep();
                    //create a reader and put it into the document
                    XmlTextReader rd;
                    System.Xml.XmlNode rt8;
                    ObvolorXmlElement grptag;
                    try {
                        rd = new XmlTextReader(recinfo,
                            XmlNodeType.Element, null);
                        rt8 = ROXml.ReadNode(rd);
                        grptag = (ObvolorXmlElement)rt8;
                    }
                    catch(Exception ex) {
                        MessageBox.Show(ex.Message, "Error reading Xml Group From data");
                        DBE.ReaderClose();
                        return false;
                    }

                    grptag.MyROID = recid; //record id in databse
                    grptag.SetAttribute("RecID",recid);
                    grptag.SetAttribute("ParentID",node.GetAttribute("RecID"));
                    grptag.SetAttribute("Table",node.GetAttribute("Table"));
                    if(!grptable.Contains(recid)) {
                        node.AppendChild(rt8);
                        grptable.Add(recid,grptag);
                    }
                    System.Xml.XmlNode curchld = grptag;
                    System.Xml.XmlNode nxtchld = curchld.FirstChild;
                    while(nxtchld!=null) {
                        System.Xml.XmlNode nxt = nxtchld.NextSibling;
                        if(nxtchld is ObvolorXmlElement) {
                            if(nxtchld.ChildNodes.Count > 1)
                                curchld.RemoveChild(nxtchld);
                        }
                        nxtchld = nxt;
                    }
                } //if
                else {
                    //it's a value record
                    if(rectyp==(int)RECORD_TYPE.IS_VALUERECORD) {
                        XmlTextReader rd;
                        System.Xml.XmlNode rt8;
                        try {
                            rd = new XmlTextReader(recinfo,
                                XmlNodeType.Element, null);
                            rt8 = ROXml.ReadNode(rd);
                        }
                        catch(Exception ex) {
                            MessageBox.Show(ex.Message, "Error reading Xml RRO From data");
                            DBE.ReaderClose();
                            return false;
                        }
                        ObvolorXmlElement rrotag = (ObvolorXmlElement)rt8;
                        node.AppendChild(rt8);
                        rrotag.MyROID = recid; //record id in databse
                        rrotag.SetAttribute("RecID",recid);
                        rrotag.SetAttribute("ParentID",node.GetAttribute("RecID"));
                        rrotag.SetAttribute("Table",node.GetAttribute("Table"));
                        rrotag.SetAttribute("AccPageID",apd);
                    }
                }
            } while(DBE.Read()); //store children off real RO's with same Record ID
            DBE.ReaderClose();
            grptable = null;
            prog.Dispose();
            return true;
        } //end function RODB_GetGroupAndSubgroups

        /// <summary>
        /// public function to read the children of a node (ObvolorXmlElement) from the database.
        /// the method is passed the element to place the returned data into.  The method calls
        /// itself recursively to build more than one layer in the tree.
        /// </summary>
        /// <param name="node">System.Xml.XmlNode containing the group node</param>
        /// <param name="CheckChildCount">bool flag that indicates it the function should look
        /// at each child nodes children and mark flags whether the child nodes have children
        /// or not.  This is done only 1 level deep so each child has it's children checked</param>
        /// <returns>false on failed read, true on success</returns>
        public bool RODB_GetChildData(ObvolorXmlElement node, bool CheckChildCount)
        {
            string rtbl = node.GetAttribute("Table");
            string sCMD = "SELECT RecID,RecType,AccPageID, Info FROM " + rtbl + " where ";
            sCMD = sCMD + "(RecType = " + (uint)RECORD_TYPE.IS_GROUP + " or RecType = " +
                    (uint)RECORD_TYPE.IS_VALUERECORD + ") and ";
            sCMD = sCMD + "ParentID='" + node.GetAttribute("RecID") + "'";
            sCMD += " ORDER BY RecID ASC";
            DBE.Command(sCMD);
            DBE.Reader();
            while(DBE.Read())
            {
                string recid = DBE.GetString(0);  //the value record ID
                int rectyp = DBE.GetInt32(1);
                MyRecID = recid;
                string apd = DBE.GetString(2);
                string recinfo = DBE.GetString(3);
                node.SetAttribute("HasChild","True");
                if(rectyp == (int)RECORD_TYPE.IS_GROUP) {
                    XmlTextReader rd;
                    System.Xml.XmlNode rt8;
                    ObvolorXmlElement grptag;
                    try {
                        rd = new XmlTextReader(recinfo,
                        XmlNodeType.Element, null);
                        rt8 = ROXml.ReadNode(rd);
                        grptag = (ObvolorXmlElement)rt8;
                    }
                    catch(Exception ex) {
                        MessageBox.Show(ex.Message, "Error reading Xml Group From data");
                        DBE.ReaderClose();
                        return false;
                    }
                    node.AppendChild(grptag);
                    grptag.MyROID = recid; //record id in databse
                    grptag.SetAttribute("RecID",recid);
                    grptag.SetAttribute("ParentID",node.GetAttribute("RecID"));
                    grptag.SetAttribute("Table",node.GetAttribute("Table"));
                    System.Xml.XmlNode curchld = grptag;
                    System.Xml.XmlNode nxtchld = curchld.FirstChild;
                    while(nxtchld!=null) {
                        System.Xml.XmlNode nxt = nxtchld.NextSibling;
                        if(nxtchld is ObvolorXmlElement) {
                            if(nxtchld.ChildNodes.Count > 1)
                                curchld.RemoveChild(nxtchld);
                        }
                        nxtchld = nxt;
                    }
                } 
                else {
                    //it's a value record
                    if(rectyp == (int)RECORD_TYPE.IS_VALUERECORD) {
                        XmlTextReader rd;
                        System.Xml.XmlNode rt8;
                        try {
                            rd = new XmlTextReader(recinfo,
                                XmlNodeType.Element, null);
                            rt8 = ROXml.ReadNode(rd);
                        }
                        catch(Exception ex) {
                            MessageBox.Show(ex.Message, "Error reading Xml RRO From data");
                            DBE.ReaderClose();
                            return false;
                        }
                        ObvolorXmlElement rrotag = (ObvolorXmlElement)rt8;
                        rrotag.MyROID = recid; //record id in databse
                        node.AppendChild(rt8);
                        rrotag.SetAttribute("RecID",recid);
                        rrotag.SetAttribute("ParentID",node.GetAttribute("RecID"));
                        rrotag.SetAttribute("Table",node.GetAttribute("Table"));
                        rrotag.SetAttribute("AccPageID",apd);
                    }
                } //else
            }
            DBE.ReaderClose();
            if(CheckChildCount) {
                string numc = "SELECT R1.ParentID,COUNT(*) AS CNT FROM "
                    + rtbl + " R1 INNER JOIN  " + rtbl + " R2 ON R1.ParentID = R2.RecID "
                    + "WHERE (R1.RecType = " + (uint)RECORD_TYPE.IS_GROUP + " or R1.RecType="
                    + (uint)RECORD_TYPE.IS_VALUERECORD + ") and R2.ParentID ='"
                    + node.GetAttribute("RecID") + "'" + " group by R1.ParentID;";
                try {
                    DBE.Command(numc);
                    DBE.Reader();
                } catch(Exception ex) {
                    MessageBox.Show(ex.Message, "Error reading data");
                }
                HybridDictionary Ronumschld = new HybridDictionary();
                //read all the parent id's and count together
                while(DBE.Read()) Ronumschld[DBE.GetString(0)] = DBE.GetInt32(1);
                DBE.CommandDispose();
                DBE.ReaderClose();
                //loop through all the child nodes and see if it's in the hash, if so mark it has child,
                //else mark it doesn't have child, then set the child loaded to 0.
                System.Xml.XmlNode currnd = node.FirstChild;
                while(currnd != null) {
                    if(currnd is ObvolorXmlElement) {
                        ObvolorXmlElement grpel = (ObvolorXmlElement)currnd;
                        if(grpel.Name == "obvolorGroup") {
                            if(Ronumschld.Contains(grpel.GetAttribute("RecID")))
                                grpel.SetAttribute("HasChild","True");
                            else
                                grpel.SetAttribute("HasChild","False");
                            grpel.SetAttribute("ChildLoaded","False");
                        }
                    }
                    currnd = currnd.NextSibling;
                }
                Ronumschld = null;
            }
            node.SetAttribute("ChildLoaded","True");
            return true;
        } //end function RODB_GetChildData

        /// <summary>
        /// Method to check the database for a duplicate of a newly created or ready to be
        /// modified value record.  Each value record's Access Page ID must be unique within
        /// the same group.
        /// </summary>
        /// <param name="ro">ObvolorXmlElement containing the record to be checked</param>
        /// <param name="newacc">string containing the new access page id</param>
        /// <returns>bool true = duplicate found or check failed, false = no duplicate</returns>
        public bool IsDuplicateAccPageID(ObvolorXmlElement ro, string newacc)
        {
            string sCMD;
            string newacc2 = null;
            bool dup = false;
            int i = newacc.IndexOf("'"); //look for apostrophe's to replace for SQL
            if(i >= 0)
                newacc2 = newacc.Replace("'", "''"); //change to ' + '
            else
                newacc2 = newacc;
            sCMD = "SELECT Count(RecID) AS CNT FROM " + ro.GetAttribute("Table");
            sCMD += " WHERE AccPageID = '" + newacc2 + "'";
            if(ro.HasAttribute("RecID"))
                sCMD += " AND (NOT RecID = '" + ro.GetAttribute("RecID") + "')"; //still need that anomily
            try  {
                DBE.Command(sCMD);
                DBE.Reader();
            }
            catch(Exception ex) {
                MessageBox.Show(ex.Message, "Error on check");
                return true;
            }
            if(DBE.Read()) {
                int numvals = DBE.GetInt32(0);
                if(numvals > 0) dup = true;
                else dup = false;
            }
            DBE.CommandDispose();
            DBE.ReaderClose();
            return dup;
        } //end IsDuplicateAccPageID

        /// <summary>
        /// Read an RO record given a rec id
        /// </summary>
        /// <param name="tbl"></param>
        /// <param name="recid"></param>
        /// <returns></returns>
        public ObvolorXmlElement RODB_ReadRO(string tbl, string recid)
        {
            ObvolorXmlElement rtn = null;
            string sCmd = "SELECT ParentID, AccPageID, Info FROM " + tbl +
                " WHERE " + ((recid==null)?"RecType=3 and ParentID = '00000000'":"RecID = '" + recid + "'");
            try
            {
                DBE.Command(sCmd);
                DBE.Reader();
                if (DBE.Read())
                {
                    string parid = DBE.GetString(0);
                    string apdid = DBE.GetString(1);
                    string recval = DBE.GetString(2);
                    XmlTextReader rd = new XmlTextReader(recval,XmlNodeType.Element,null);
                    System.Xml.XmlNode rt8 = ROXml.ReadNode(rd);
                    rtn = (ObvolorXmlElement)rt8;
                    rtn.SetAttribute("RecID", recid);
                    rtn.SetAttribute("ParentID", parid);
                    rtn.SetAttribute("Table", tbl);
                    if(rtn.Name!="obvolorGroup")
                        rtn.SetAttribute("AccPageID", apdid);
                }
                DBE.CommandDispose();
                DBE.ReaderClose();
                if ((rtn != null)&&(rtn.Name == "obvolorGroup"))
                {
                    string hc = "SELECT COUNT (RecID) as cnt FROM " + tbl + " WHERE ";
                    hc = hc + "ParentID='" + recid + "'";
                    DBE.Command(hc);
                    DBE.Reader();
                    if (DBE.Read())
                    {
                        int numval = DBE.GetInt32(0);
                        if (numval > 0) rtn.SetAttribute("HasChild", "True");
                        else rtn.SetAttribute("HasChild", "False");
                        rtn.SetAttribute("ChildLoaded", "False");
                    }
                    DBE.CommandDispose();
                    DBE.ReaderClose();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error on Read of RO");
                return null;
            }
            return rtn;
        }

        /// <summary>
        /// Method to write a value record to the database given the RecID, table and data
        /// </summary>
        /// <param name="ro">ObvolorXmlElement containing the record data</param>
        /// <returns>bool true = success, false = write operation failed</returns>
        public bool RODB_WriteRO(ObvolorXmlElement ro)
        {
            if(ro.Name=="obvolorGroup")
                return RODB_WriteGroup(ro,ro); 
            bool retflag;
            string sCMD;
            string idpost = null;
            string cp = ro.GetAttribute("AccPageID");
            int i = cp.IndexOf("'"); //look for apostrophe's to replace for SQL
            if(i >= 0)
                idpost = cp.Replace("'", "''"); //change to ' + '
            else
                idpost = cp;
            string dts = String.Format("{0:yyyyMMddHHmmss}", DateTime.Now);
            string outstrx = this.GenerateXmlString(ro, false);
            sCMD = "UPDATE " + ro.GetAttribute("Table") + " SET Info = '" + outstrx + "'";
            sCMD = sCMD + ", ModDateTime = '" + dts;
            sCMD = sCMD + "', AccPageID = '" + idpost +
                                    "' WHERE RecID='" + ro.GetAttribute("RecID") + "'";
            try  //Run the databse command to update the database
            {
                DBE.Command(sCMD);
                DBE.Reader();
                retflag = true;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "Database Write Error");
                retflag = false;
            }
            DBE.ReaderClose();
            DBE.CommandDispose();
            return retflag;
        } //esnd RODB_WriteRO

        /// <summary>
        /// Method to insert a value record into the database. The method generates a database
        /// command and inserts the data into the database given the record ID and table and
        /// the XmlElement data
        /// </summary>
        /// <param name="ro">ObvolorXmlElement containing the data to insert into the database</param>
        /// <returns>bool true = success, false = insert operation failed</returns>
        public bool RODB_InsertRO(ObvolorXmlElement ro)
        {
            //issue write command to the specified group with the specified 
            //Record ID
            bool retflag = false;
            string sCMD = null;
            string idpost = null;
            string dts = String.Format("{0:yyyyMMddHHmmss}", DateTime.Now);
            ObvolorXmlElement parent = (ObvolorXmlElement)ro.ParentNode;
            string rrecid = this.RODB_GetNextRecId(parent.GetAttribute("Table"));
            ro.SetAttribute("Table",parent.GetAttribute("Table"));
            ro.SetAttribute("RecID",rrecid);
            ro.SetAttribute("ParentID",parent.GetAttribute("RecID"));
            string hc = parent.GetAttribute("HasChild");
            if(hc == "False" || hc == "") {
                parent.SetAttribute("HasChild","True");
                parent.SetAttribute("ChildLoaded","True");
            }

            string outstrx = this.GenerateXmlString(ro, false);

            //Insert new element into database with all associated information
            int i;
            if(ro.HasAttribute("AccPageID")) {
                string accst = ro.GetAttribute("AccPageID");
                i = accst.IndexOf("'");
                if(i >= 0)
                    idpost = accst.Replace("'", "''"); //change to ' + '
                else
                    idpost = accst;
            }
            if(ro.Name=="obvolorGroup") {
                ro.SetAttribute("HasChild","False");
                if(ro.HasAttribute("AccPageID")) {
                    sCMD = "INSERT INTO " + parent.GetAttribute("Table") +
                        "( RecID, RecType, ParentID, AccPageID, ModDateTime, Info ) ";
                    sCMD = sCMD + " VALUES ('" + ro.GetAttribute("RecID") + "'," +
                        (uint)RECORD_TYPE.IS_GROUP + ",'" + ro.GetAttribute("ParentID") +
                        "','" + 
                        idpost + "','" + dts + "','" + outstrx + "');";
                }
                else {
                    sCMD = "INSERT INTO " + parent.GetAttribute("Table")
                        + "( RecID, RecType, ParentID, ModDateTime, Info ) ";
                    sCMD = sCMD + " VALUES ('" + ro.GetAttribute("RecID") + "'," +
                        (uint)RECORD_TYPE.IS_GROUP + ",'" + ro.GetAttribute("ParentID")
                        + "','" + dts + "','" + outstrx + "');";
                }
            } else {
                sCMD = "INSERT INTO " + parent.GetAttribute("Table") +
                    "( RecID, RecType, ParentID, AccPageId, ModDateTime, Info ) ";
                sCMD = sCMD + " VALUES ('" + ro.GetAttribute("RecID") + "'," +
                    (uint)RECORD_TYPE.IS_VALUERECORD + ",'" + ro.GetAttribute("ParentID") +
                                        "','" + idpost + "','" + dts + "','" + outstrx + "');";
            }
            try { //Run the database command to update the value in the database
                DBE.Command(sCMD);
                DBE.Reader();
                retflag = true;
            } catch(Exception ex) {
                MessageBox.Show(ex.Message, "Database Write Error");
            }
            DBE.ReaderClose();
            DBE.CommandDispose();
            return retflag;
        } //end RODB_InsertRO

        /// <summary>
        /// private method to parse out the element name from the inforamtion portion.
        /// giving a description of an element
        /// </summary>
        /// <param name="info">string containing informtion about an element from the database</param>
        /// <returns>string containing the element name, null if not found</returns>
        private string ParseEleName(string info)
        {
            int indpos = info.IndexOf("Single");   // check for Single label
            int fpos = info.IndexOf("element name=");
            if(fpos > 0) {      
                // Accept anything that has "element name" in the information
                string tmpname = info.Substring(fpos+14,info.Length - fpos - 14);
                fpos = tmpname.IndexOf("\"");
                tmpname = CvtFldToUserFld(tmpname.Substring(0,fpos)); //looking for 1st seg
                if(info.IndexOf("xsd:choice") > 0) {
                    string extenstemp = tmpname.Remove(tmpname.Length-1,1);//get rid of "a" at the end
                    return extenstemp;
                }
                else return tmpname;
            } else return null;
        }

        /// <summary>
        /// This function parses an XML tree and validates the records for which fields
        /// have already been used in nested records. This is used to display more
        /// intelligently which fields have been used already. When Adding new fields, the
        /// user can't select a field that has already been used, since the fields are 
        /// available on a by group basis.  This method also follows and interates through
        /// the inheritly created records when an Object Record is next. It stops at 
        /// global groups such as "Parameter" or "Setpoint", etc.
        /// </summary>
        /// <param name="elem">ObvolorXmlElement of the group to begin scaning from</param>
        /// <param name="avail">ArrayList which contains the current list of available fields</param>
        /// <param name="strFieldsInUse">String that describes the attribute containing the strings</param>
        /// <param name="origFieldsInUse"></param>
        /// <param name="RemoveFromAvailList">bool that indicates whether to remove the fields from avail list
        /// (true) use this to place what fields are already there in the UI. When false it is to calculate
        /// which fields are not there and need to be copied.</param>
        /// <returns>ArrayList which contains the available fields from the database
        /// after removing the used fields from the passed in available list</returns>
        public ArrayList RODB_GetFieldsInUse(ObvolorXmlElement elem, ArrayList avail, 
            string strFieldsInUse, ref string origFieldsInUse, bool RemoveFromAvailList)
        {
            ObvolorXmlElement chelem = elem;
            string rec;
            if(!chelem.HasAttribute(strFieldsInUse)) {
                ObvolorXmlElement curr = (ObvolorXmlElement)chelem.ParentNode;
                rec = "";
                while(curr != null && rec=="") {
                    rec = curr.GetAttribute(strFieldsInUse);
                    if(curr.Name != "RO_Root")
                        curr = (ObvolorXmlElement)curr.ParentNode;
                    else curr = null;
                };
            } else rec = chelem.GetAttribute(strFieldsInUse);
            origFieldsInUse = rec;
            ArrayList rtnusedList = new ArrayList();
            if(rec=="") return rtnusedList;
            int indx = 0;
            string currRecId = rec.Substring(indx,8);
            MyRecID = currRecId;
            while(currRecId!=null) {
                for(int j=0;j<avail.Count;j++) {
                    ROField gtROs = (ROField)avail[j];
                    string cava = gtROs.GetRecID;
                    if(cava == currRecId) {
                        ROField romathing = new ROField(gtROs.GetFieldname,gtROs.GetRecID,
                            gtROs.GetMasterRecID,gtROs.GetFieldType);
                        rtnusedList.Add(romathing);
                        if(RemoveFromAvailList)
                            avail.RemoveAt(j);
                        break;
                    }
                } //end for
                indx+=9;
                if(indx>rec.Length) currRecId = null;
                else {
                    currRecId = rec.Substring(indx,8);
                }
            } //end while(currRecId != null)
            return rtnusedList;
        } //end RODB_GetFieldsInUse

        /// <summary>
        /// Function to convert a field name containing spaces into a form in which
        /// it can be used in a schema for type index.  Schema's and XML documents do
        /// not allow spaces in variable names or define new variables with their own value,
        /// but do allow Encoding according to Unicode standard 14-15, hex: 0x0e to 0x0f.
        /// All spaces in the name are replaced by a two hex digit zero character.
        /// </summary>
        /// <param name="fldname">string containing the name of the field</param>
        /// <returns>string containing the name of the field encoded in UTF-16</returns>
        private string CvtUserFldToFld(string fldname)
        {
            if(fldname.Length < 2) return fldname;
            string fl2;
            if(char.IsDigit(fldname,0))
                fl2 = "__" + fldname;
            else fl2 = fldname;
            string ssn = fl2.Replace(" ","__");
            int strlen = ssn.Length;
            int i=0;
            string delimits="-._";
            string tstr="";
            while(i<strlen)  {
                char chr = ssn[i];
                if(!char.IsLetterOrDigit(chr) && delimits.IndexOf(chr) == -1)  {
                    int ich = (int)chr;
                    tstr = tstr + delimits + ich.ToString("D3");
                } 
                else  { 
                    tstr = tstr + chr;
                }
                i++;
            }
            return tstr;
        }

        /// <summary>
        /// Function to convert a field name containing spaces into a form in which
        /// it can be used in a schema for type index.  Schema's and XML documents do
        /// not allow spaces in variable names or define new variables with their own value,
        /// but do allow Encoding according to Unicode standard 14-15, hex: 0x0e to 0x0f.
        /// The encoded chars are replaced by spaces in the name.
        /// </summary>
        /// <param name="fldname">string containing the name of the field</param>
        /// <returns>string containing the name of the field decoded from UTF-16</returns>
        private string CvtFldToUserFld(string fldname)
        {
            if(fldname.Length < 2) return fldname;
            string fl2;
            if((fldname.Substring(0,2)=="__")&&char.IsDigit(fldname,2))
                fl2 = fldname.Substring(2,fldname.Length-2);
            else fl2 = fldname;
            string ssn = fl2.Replace("__"," ");
            int strlen = ssn.Length;
            int i=0;
            string delimits="-._";
            string tstr = "";
            int di;
            string hv;
            int v;
            if(ssn.Length < 6) di = -1;
            else di = ssn.IndexOf(delimits,i);
            while(di >= 0)  {
                tstr += ssn.Substring(i,di-i);
                hv = ssn.Substring(di+3,3);
                v = System.Convert.ToInt16(hv,10);
                tstr += System.Convert.ToChar(v);
                i = di+6;
                if(i+6>strlen) di = -1;
                else di = ssn.IndexOf(delimits,i);
            }
            if(i<strlen) tstr += ssn.Substring(i,strlen-i);
            return tstr;
        }
        private ushort GetFSTreturnType(ushort fldtype, string fldname, ObvolorXmlElement elem)
        {
            ushort fst = 0x00;
            switch(fldtype)
			{
				case 1:
				case 2:
				case 4:
				case 40:
					fst = 1; break;
				case 10:
					fst = 2; break;
				case 8:
					fst = 4; break;
				case 32:
					fst = 8; break;
				default:
					break;
			} //end switch
            return fst;
        } //end GetFSTreturnType

        /// <summary>
        /// This method returns a type corresponding to the type
        /// from FrameApiDrver that should be returned by a call to 
        /// extract infor from the frame document.  To see the types
        /// look in the rodb for FrameApi software in FrameAccess.cpp
        /// </summary>
        /// <param name="elem">ObvolorXmlElement at the root of the element being decoded.</param>
        /// <param name="TableName">Name of the Table in the database</param>
        /// <param name="Fld">The actual field name to retrieve its type from</param>
        /// <returns>FrameVariableTypes containing the type to be returned</returns>
        public ushort RODB_GetFieldType(ObvolorXmlElement elem, string TableName, string Fld)
        {
            string trf;
            ushort rtrnt = 0;
            if(TableName != lastTable || dicFldTypes == null || !dicFldTypes.Contains(Fld)) {
                lastTable = TableName;
                dicFldTypes = new HybridDictionary();
                trf = "SELECT RecID, Info from " + TableName;
                trf += " where RecType = " + (uint)RECORD_TYPE.IS_FIELD;
                DBE.Command(trf);
                DBE.Reader();
                while(DBE.Read()) {
                    string recid = DBE.GetString(0);  //get field name
                    string tstr = DBE.GetString(1); //get type
                    if("<"==tstr.Substring(0,1)) {
                        //***schema parsing code moved to ROFields.ROFields.ParseFieldType()***
                        string tFldnm = ParseEleName(tstr);
                        if(tFldnm!=null) {
                            string convfld = CvtUserFldToFld(tFldnm);
                            ROField romth = new ROField(tFldnm,recid,null,0);
                            rtrnt = this.GetFSTreturnType(Convert.ToUInt16(romth.ParseFieldType(tstr)),
                                                convfld,elem);
                            dicFldTypes[convfld] = rtrnt;
                        }
                    }
                    else {
                        string rtrstr = tstr.Substring(9,3);
                        string convfld = tstr.Substring(13,tstr.Length-13);
                        rtrnt = this.GetFSTreturnType(Convert.ToUInt16(rtrstr),convfld,elem);
                        dicFldTypes[convfld] = rtrnt;
                    }
                } //end while(DBE.Read())
                DBE.ReaderClose();
                DBE.CommandDispose();
            } //end if lastTable change
            rtrnt = dicFldTypes.Contains(Fld) ? (ushort)dicFldTypes[Fld] : (ushort)0;
            return rtrnt;
        } //end RODB_GetFieldType

        /// <summary>
        /// a get/set variable that gets and stored the Database RODB ID number
        /// </summary>
        string _MyDBID;
        public string MyDBID
        {
            get { return _MyDBID; }
            set { _MyDBID = value; }
        } //end MyDBID

        /// <summary>
        /// a get/set variable that stores and gets the RO field record ID
        /// </summary>
        string _MyRecID;
        public string MyRecID
        {
            get { return _MyRecID; }
            set { _MyRecID = value; }
        } //end MyRecID

        /// <summary>
        /// Method to get all the fields from the database table given an Xml element
        /// the records are then stored into an ArrayList and returned to the caller.
        /// </summary>
        /// <param name="elem">ObvolorXmlElement containing the element to be processed</param>
        /// <param name="rtype">the type of records being added.  Used to differentiate
        /// what field types are inteded to be selected frome the database.</param>
        /// <returns>ArrayList containing the fields for the specified XML Element has available
        /// to be selected.</returns>
        public ArrayList RODB_GetFields(ObvolorXmlElement elem, uint rtype)
        {
            ArrayList GotFlds = new ArrayList(); //list of data read from the database
            //read the fields from the database	
            //make sure the field in the table contains the name of the Document transposed.
            string CMD_ROList = "SELECT RecID, Info from " + elem.GetAttribute("Table");
            CMD_ROList = CMD_ROList + " where RecType = " + (int)RECORD_TYPE.IS_FIELD;
            DBE.Command(CMD_ROList);
            DBE.Reader();
            while(DBE.Read()) {
                string recid = DBE.GetString(0);  //get field name
                MyRecID = recid;
                string tstr = DBE.GetString(1); //get info in database
                uint rectyp;
                ROField rofld;
                if("<"==tstr.Substring(0,1)) {
                    string fname = ParseEleName(tstr);
                    if(fname != null) {
                        rofld = new ROField(fname, recid, null, 0);
                        rectyp = rofld.ParseFieldType(tstr);
                        rofld.SetFieldType(rectyp);
                        GotFlds.Add(rofld);
                    }
                }
                else {
                    string mid = tstr.Substring(0,8);
                    string ftype = tstr.Substring(9,3); //type is after recid
                    rectyp = System.Convert.ToUInt32(tstr.Substring(9,3)); //type is after recid
                    string fname = CvtFldToUserFld(tstr.Substring(13,tstr.Length-13));
                    if(rectyp == 128) { //** only strings need the extension to denote they are an element= 

                        string tempname = fname.Remove(fname.Length-1,1);//get rid of "a" at the end  
                        fname = tempname;
                    }
                    rofld = new ROField(fname, recid, mid, rectyp);
                    GotFlds.Add(rofld);
                }
            }
            DBE.ReaderClose();
            DBE.CommandDispose();
            return GotFlds;
        } //end RODB_GetFields

        /// <summary>
        /// function to get a schema from the database, returns the schema piece
        /// </summary>
        /// <param name="Recid">The required record id</param>
        /// <param name="table">Then name of the database group/table</param>
        /// <returns>schema string if found, null if not found</returns>
        public string RODB_GetSchemaPiece(string Recid, string table)
        {
            string tstr;
            string ValsCMD = "SELECT Info From " + table + " where (RecID = '" + Recid + "')";
            DBE.Command(ValsCMD);
            DBE.Reader();
            if(DBE.Read()) tstr = DBE.GetString(0); else tstr = null;
            DBE.ReaderClose();
            DBE.CommandDispose();
            if(tstr == null) return null;
            return tstr.Replace("&apos;","'");
        }

        /// <summary>
        /// Function to create a new piece of schema within the database
        /// </summary>
        /// <param name="recid">This is the new record id for the record type</param>
        /// <param name="parentid">Parent of the new schema piece</param>
        /// <param name="table">Name of the group/table to create the new record</param>
        /// <param name="schpiece">String containing the schema data</param>
        /// <param name="rtype">Record Type for the new schema data</param>
        /// <returns>True if it worked, false if it failed.</returns>
        public bool RODB_NewSchemaPiece(string recid, string parentid, string table,
            string schpiece, uint rtype)
        {
            string CMD;
            bool retflag = true;
            string dts = String.Format("{0:yyyyMMddHHmmss}", DateTime.Now);
            CMD = "INSERT INTO " + table + " (RecID, RecType, ParentID, ModDateTime, Info) VALUES ('"
                + recid + "', " + (uint)RECORD_TYPE.IS_FIELD + ", '" + parentid
                + "', '" + dts + "', '" + schpiece.Replace("'","&apos;") + "');";
            DBE.Command(CMD);
            try { DBE.Command(CMD); DBE.Reader(); }
            catch(Exception ex) {
                retflag = false;
                MessageBox.Show(ex.Message, "Database Write Error");
            }
            DBE.ReaderClose();
            DBE.CommandDispose();
            return retflag;
        } //end RODB_NewSchemaPiece

        /// <summary>
        /// function to write a new piece of schema within the database
        /// </summary>
        /// <param name="recid">This is the record id of the record to update</param>
        /// <param name="table">Name of the group/table to create record in</param>
        /// <param name="schpiece">String containing the schema data</param>
        /// <returns>True if it worked, false if it failed.</returns>
        public bool RODB_WriteSchemaPiece(string Recid, string table, string schpiece)
        {
            string CMD;
            bool retflag = true;
            string dts = String.Format("{0:yyyyMMddHHmmss}", DateTime.Now);
            CMD = "UPDATE " + table + " SET " + table + ".Info = '" +
                schpiece.Replace("'","&apos;") + "'";
            CMD = CMD + ", ModDateTime = '" + dts + "' WHERE RecID = '" + Recid + "';";
            try { DBE.Command(CMD); DBE.Reader(); }
            catch(Exception ex) {
                retflag = false;
                MessageBox.Show(ex.Message, "Database Update Error");
            }
            DBE.ReaderClose();
            DBE.CommandDispose();
            return retflag;
        }

        /// <summary>
        /// function to create a new field record in the database
        /// </summary>
        /// <param name="myrof">ROField instance of the newly defined RO Field.</param>
        /// <param name="myelem">XmlElement containing the current group to add the field to</param>
        /// <param name="strschema">string containing the schema to add (one piece only)</param>
        /// <param name="editlevel">Record Type of the field.</param>
        /// <param name="apd">string containing the extension to use with combo box names. The
        /// combo boxes have extensions because of they way the FrameMaker handles the combo box
        /// fields.  Our implementation is to append a letter to the end to give the combo boxes unique names.
        /// as and ordering convention.  </param>
        /// <returns>bool true=success, false = error while writing schema piece</returns>
        public bool RODB_NewFieldRecord(ROField myrof, ObvolorXmlElement myelem,
            string strschema, uint editlevel,string apd)
        {
            bool retflag;
            //now update the database with the new element schema	
            //First Store Types and New Document Name which where defined in the above lines
            string newrofid = this.RODB_GetNextRecId("ROMaster");
            System.Xml.XmlNode findmstr = myelem;
            while(findmstr != null) {
                if(((ObvolorXmlElement)findmstr).HasAttribute("MasterRecID")) break;
                findmstr = findmstr.ParentNode;
            }
            retflag = this.RODB_NewSchemaPiece(newrofid, findmstr.Attributes["MasterRecID"].Value, //"Info" RecID
                "ROMaster", strschema, editlevel);
            if(!retflag) return false;
            string newrecid;
            newrecid = this.RODB_GetNextRecId(myelem.GetAttribute("Table")); //get new record ID
            myrof.SetRecID(newrecid);
            myrof.SetMasterRecID(newrofid);
            StringBuilder sb = new StringBuilder();
            sb.Append(newrofid); sb.Append(" ");
            string ft = myrof.GetFieldType.ToString();
            sb.Append(ft.PadLeft(3,'0')); sb.Append(" ");
            sb.Append(myrof.MakeFieldName(myrof.GetFieldname));
            if(apd != null) sb.Append(apd);
            //member the MasterRecID may not be in the elem but should be in one of the parents
            findmstr = myelem;
            while(findmstr != null) {
                if(((ObvolorXmlElement)findmstr).HasAttribute("ParentID")) {
                    if(((ObvolorXmlElement)findmstr).GetAttribute("ParentID")=="00000000") break;
                }
                findmstr = findmstr.ParentNode;
            }
            retflag =
                this.RODB_NewSchemaPiece(newrecid, findmstr.Attributes["RecID"].Value, 
                myelem.GetAttribute("Table"),sb.ToString(), editlevel);
            return retflag;
        } //end RODB_NewFieldRecord

        /// <summary>
        /// Method which replaces a combo for with the suffix letter in an enumeration tag at parsed
        /// schemas returned from the database. Each time a new combo field is added the letters will start to
        /// conflict with each other unless the letter is incremented as well.  This method handles the
        /// replacement of the letter.
        /// </summary>
        /// <param name="repstring">String within which the replacement is to occur</param>
        /// <param name="oname">The old field name</param>
        /// <param name="nname">String containing the new and old names</param>
        /// <param name="letter">The letter to be appended to the name</param>
        /// <returns>String value which contains the string with the replacement within it.</returns>
        private string DoCmbFieldReplace(string repstring, string oname, string nname, string letter)
        {
            string onamestr = oname.Insert(oname.Length-1,letter);
            string nnamestr = nname.Insert(nname.Length-1,letter);
            return repstring.Replace(onamestr,nnamestr);
        } //end of DoCmbFieldReplace
        private bool RODB_ProcessRROFieldChange(ObvolorXmlElement child, string oldname,
            string newname, uint editlevel, WelnoNoMessage StatMsgWindow, bool combofield)
        {
            string oldnamestr = "<" + oldname + ">";
            string newnamestr = "<" + newname + ">";
            string oldnamestr2 = "</" + oldname + ">";
            string newnamestr2 = "</" + newname + ">";
            string oldnamestr3 = "&lt;" + oldname + "&gt;";
            string newnamestr3 = "&lt;" + newname + "&gt;";
            string oldnamestr4 = "&lt;" + oldname + ",";
            string newnamestr4 = "&lt;" + newname + ",";
            string CMD;
            bool retflag;
            string dts = String.Format("{0:yyyyMMddHHmmss}", DateTime.Now);
            try {
                CMD = "SELECT Info From " + child.GetAttribute("Table") + " where (RecID = '" +
                    child.GetAttribute("RecID") + "')"; //get the info field 1st
                DBE.Command(CMD);
                DBE.Reader();
                string dbinfo;
                if(DBE.Read()) dbinfo = DBE.GetString(0); else dbinfo = null;
                DBE.ReaderClose();
                DBE.CommandDispose();
                //Pass the Name change to the Info here 
                string temp1stmaj = dbinfo.Replace(oldnamestr,newnamestr);
                string temp2ndmaj = temp1stmaj.Replace(oldnamestr2,newnamestr2);
                string temp3thmaj = temp2ndmaj.Replace(oldnamestr4,newnamestr4);
                string replstr = temp3thmaj.Replace(oldnamestr3,newnamestr3);
                if(replstr != dbinfo) {
                    StatMsgWindow.StatusMessage = child.GetAttribute("MenuTitle");
                    CMD = "UPDATE " + child.GetAttribute("Table") + " SET Info = '" + replstr + "'";
                    CMD = CMD + ", ModDateTime = '" + dts + "' WHERE RecID = '" +
                        child.GetAttribute("RecID") + "';";
                    DBE.Command(CMD); DBE.Reader();
                    DBE.ReaderClose();
                    DBE.CommandDispose();
                    if((child.Name == "obvolorGroup") && (child.ParentNode.Name != "RO_Root")) {
                        System.Xml.XmlNodeList xx = child.SelectNodes(oldname);
                        foreach(System.Xml.XmlNode crrlnk in xx) {
                            System.Xml.XmlNode repwith = ROXml.CreateNode(XmlNodeType.Element,newname,"");
                            repwith.InnerXml = crrlnk.InnerXml;
                            child.ReplaceChild(repwith,crrlnk);
                        } //end foreach
                    }
                    if(child.ParentNode.Name == "RO_Root") {
                        //update the RetVal Attribute
                        string rtrval = child.GetAttribute("RetVal");
                        if(rtrval != null) {
                            string rplrval1 = rtrval.Replace(oldnamestr,newnamestr);
                            child.SetAttribute("RetVal",rplrval1);
                        }
                        //update the MenuItem Attribute
                        rtrval = child.GetAttribute("MenuItem");
                        if(rtrval != null) {
                            string ongt = "<" + oldname + ",";
                            string nngt = "<" + newname + ",";
                            string rplrval1 = rtrval.Replace(oldnamestr,newnamestr);
                            string rplrval2 = rplrval1.Replace(ongt,nngt);
                            child.SetAttribute("MenuItem",rplrval2);
                        }
                        //Update AccPageID
                        rtrval = child.GetAttribute("AccPageID");
                        if(rtrval != null) {
                            string rplrval1 = rtrval.Replace(oldnamestr,newnamestr);
                            child.SetAttribute("AccPageID",rplrval1);
                        }
                        //update GroupMenuItem Attribute
                        rtrval = child.GetAttribute("GroupMenuItem");
                        if(rtrval != null) {
                            string rplrval1 = rtrval.Replace(oldnamestr,newnamestr);
                            child.SetAttribute("GroupMenuItem",rplrval1);
                        }
                    }
                }
                if(editlevel == (uint)RECORD_TYPE.IS_FIELD) {
                    System.Xml.XmlNode curchld = child.FirstChild;
                    while(curchld!=null) {
                        if(curchld is ObvolorXmlElement) {
                            ObvolorXmlElement ccc = (ObvolorXmlElement)curchld;
                            if(ccc.Name!="obvolorGroup") {
                                //make sure loaded all children, then do this
                                bool childcount = curchld.ChildNodes.Count >= 1;
                                //if childcount < 1 then child not loaded so skip it
                                string tttl = ccc.GetAttribute("MenuTitle");
                                if(childcount && !tttl.Equals("")) { //bothering to process and change name
                                    CMD = "SELECT Info From " + ccc.GetAttribute("Table") +
                                        " where (RecID = '" + ccc.GetAttribute("RecID") + "')"; 
                                    //get the info field 1st
                                    DBE.Command(CMD);
                                    DBE.Reader();
                                    if(DBE.Read()) dbinfo = DBE.GetString(0); else dbinfo = null;
                                    DBE.ReaderClose();
                                    DBE.CommandDispose();
                                    //did the field change for combos?
                                    if(!combofield) { //NO - normal field change
                                        string xtemp1stmaj = dbinfo.Replace(oldnamestr,newnamestr);
                                        replstr = xtemp1stmaj.Replace(oldnamestr2,newnamestr2);
                                        System.Xml.XmlNodeList ll = ccc.SelectNodes(oldname);
                                        foreach(System.Xml.XmlNode crrlnk in ll) {
                                            System.Xml.XmlNode repwith = ROXml.CreateNode(
                                                XmlNodeType.Element,newname,"");
                                            repwith.InnerXml = crrlnk.InnerXml;
                                            ccc.ReplaceChild(repwith,crrlnk);
                                        } //end foreach
                                    } 
                                    else {  //YES - handle combo changes						    
                                        string repstrngappa = DoCmbFieldReplace(dbinfo,oldnamestr,newnamestr,"a");
                                        string repstrngappb = DoCmbFieldReplace(repstrngappa,oldnamestr,newnamestr,"b");
                                        string repstrngappc = DoCmbFieldReplace(repstrngappb,oldnamestr,newnamestr,"c");
                                        string repstrngappd = DoCmbFieldReplace(repstrngappc,oldnamestr,newnamestr,"d");
                                        string repstrngclosea = DoCmbFieldReplace(repstrngappd,oldnamestr2,newnamestr2,"a");
									    string repstrngcloseb = DoCmbFieldReplace(repstrngclosea,oldnamestr2,newnamestr2,"b");
									    string repstrngclosec = DoCmbFieldReplace(repstrngcloseb,oldnamestr2,newnamestr2,"c");
									    replstr = DoCmbFieldReplace(repstrngclosec,oldnamestr2,newnamestr2,"d");

                                        for(char i='a';i<'e';i++)  {
                                            System.Xml.XmlNodeList ll = ccc.SelectNodes(oldname+i);
                                            foreach(System.Xml.XmlNode crrlnk in ll) {
                                                System.Xml.XmlNode repwith = ROXml.CreateNode(XmlNodeType.Element,newname+i,"");
                                                repwith.InnerXml = crrlnk.InnerXml;
                                                ccc.ReplaceChild(repwith,crrlnk);
                                            } //end foreach
                                        }
                                    }
                                    StatMsgWindow.StatusMessage = ccc.GetAttribute("MenuTitle");
                                    CMD = "UPDATE " + ccc.GetAttribute("Table") + " SET Info = '" + replstr + "'";
                                    CMD = CMD + ", ModDateTime = '" + dts + "' WHERE RecID = '" +
                                        ccc.GetAttribute("RecID") + "';";
                                    DBE.Command(CMD); DBE.Reader();
                                    DBE.ReaderClose();
                                    DBE.CommandDispose();
                                }
                            }
                        }
                        curchld = curchld.NextSibling;
                    }
                } // end Update whashed group
                retflag = true;
            }
            catch(Exception ex) {
                retflag = false;
                MessageBox.Show(ex.Message, "Database Update Error");
            }
            return retflag;
        } //end RODB_ProcessRROFieldChange

        /// <summary>
        /// Method to write an updated field record to the database. The function copies
        /// the new field data to all members of the group which have this field in use.
        /// </summary>
        /// <param name="fld">initial group which the database is to begin processing</param>
        /// <param name="myrecid">string containing the record ID to search for</param>
        /// <param name="oldname">string containing the old name of the field</param>
        /// <param name="newname">string containing the new field name</param>
        /// <param name="editlevel">string with the new updated schema portion for this field</param>
        /// <param name="parentused">bool flag indicating that the parent organization used
        /// a schema reference to a global object according to the FieldsInUse attribute</param>
        /// <param name="StatMsgWindow">Access to the current message window so update
        /// processes can communicate their status.</param>
        /// <param name="combofield">bool flag indicating if this field being modified is a combo box,
        /// which is wierd in the Frame implementation because of their extensions</param>
        /// <returns>bool, true = process success, false = terminate</returns>
        public bool RODB_UpdateFieldNames(ObvolorXmlElement fld, string myrecid, string oldname, 
            string newname, uint editlevel, bool parentused,  
            WelnoNoMessage StatMsgWindow, bool combofield)
        {
            bool fguse = false;
            System.Xml.XmlNode child = fld;
            string usenm;
            if(editlevel==(uint)RECORD_TYPE.IS_FIELD)
                usenm = "FieldsInUse";
            else usenm = "GroupFieldsInUse";
            if(child.Name == "obvolorGroup") {
                if(((ObvolorXmlElement)child).HasAttribute(usenm)) {
                    string chfield = ((ObvolorXmlElement)child).GetAttribute(usenm);
                    if(chfield.IndexOf(myrecid) >= 0) fguse = true;
                }
                if((fguse==false) && (parentused == true)) fguse = true;
                if (fguse == true) {
                    string haschld = ((ObvolorXmlElement)child).GetAttribute("HasChild");
                    string ldchld = ((ObvolorXmlElement)child).GetAttribute("ChildLoaded");
                    if((haschld == "True") && (ldchld == "False")) {
                        if(!this.RODB_GetChildData((ObvolorXmlElement)child,true)) return false;
                        ((ObvolorXmlElement)child).SetAttribute("ChildLoaded","True");
                    }
                    parentused = true;
                    bool rval = RODB_ProcessRROFieldChange((ObvolorXmlElement)child, oldname, newname, editlevel,
                                StatMsgWindow, combofield);
                    if(!rval) return false;
                }
            }
            child = fld.FirstChild;
            while(child!=null) {
                if(child is ObvolorXmlElement) {
                    fguse = false;
                    {
                        ObvolorXmlElement chele = (ObvolorXmlElement)child;
                        if(chele.Name =="obvolorGroup") {
                            if(chele.HasAttribute(usenm)) {
                                string chfield = chele.GetAttribute(usenm);
                                if(chfield.IndexOf(myrecid) >= 0) fguse = true;
                            }
                            if((fguse==false) && (parentused == true)) fguse = true;
                            bool rval = RODB_UpdateFieldNames(chele,myrecid, oldname, newname, editlevel,
                                fguse, StatMsgWindow, combofield );
                            if(!rval) return false;
                        }
                    }
                }
                System.Xml.XmlNode nxt = child.NextSibling;
                child = nxt;
            }
            return true;
        } //end RODB_UpdateFieldNames

        /// <summary>
        /// Function to check for a name contained in the catalog of already defined
        /// elements/names in Setpoints and Graphics or Parameters
        /// </summary>
        /// <param name="oname">The proposed name for the new element</param>
        /// <returns>true = the element already exists in catalog, false = does not exist</returns>
        private bool RODB_CheckForStandardName(string oname)
        {
            string cnvname = this.CvtFldToUserFld(oname);
            if(cnvname.CompareTo("Name")==0) return true;
            if(cnvname.CompareTo("Image ID")==0) return true;
            if(cnvname.CompareTo("Image")==0) return true;
            if(cnvname.CompareTo("Setpoint ID")==0) return true;
            if(cnvname.CompareTo("Setpoint Value")==0) return true;
            if(cnvname.CompareTo("Associated System/Component")==0) return true;
            if(cnvname.CompareTo("Applicability")==0) return true;
            if(cnvname.CompareTo("Revision")==0) return true;
            if(cnvname.CompareTo("Short Description")==0) return true;
            if(cnvname.CompareTo("Description")==0) return true;
            if(cnvname.CompareTo("Key Assumptions")==0) return true;
            if(cnvname.CompareTo("Basis")==0) return true;
            if(cnvname.CompareTo("References")==0) return true;
            if(cnvname.CompareTo("Group")==0) return true;
            if(cnvname.CompareTo("Parameter")==0) return true;
            return false;
        }

        /// <summary>
        /// Method to update the database field definition in ROMaster.  The method tests if the
        /// field being used is a global/defining name in which changes to it would affect
        /// all instances of it. The method then queries the user what to do with the new 
        /// updated global field.
        /// </summary>
        /// <param name="myrof">ROField containing the new modified field.  The field
        /// contains the newly updated schema information in the Single or Multi attributes.</param>
        /// <param name="myelem">ObvolorXmlElement containing the current group the field is being
        /// modified in.</param>
        /// <param name="strschema">string containing the updated schema information for this field.
        /// The contents are the same as the Single or Multi attributes in the rof field</param>
        /// <param name="oldname">The previous name of the field</param>
        /// <param name="newname">The new updated name for the field</param>
        /// <param name="editlevel">The Record Type which specifides whether the field is
        /// a basic field (IS_BASICFIELD), a memory display field (IS_MDISPLAY),
        /// or a container fields (IS_CONTAINER)</param>
        /// <param name="combofield">bool flag indicating this is a combobox field</param>
        /// <returns>bool true = success, false == the schema update operation failed.</returns>
        public bool RODB_UpdateFieldRecord(ROField myrof, ObvolorXmlElement myelem, 
            string strschema, string oldname, string newname, uint editlevel, bool combofield)
        {
            bool rval = false;
            if(myrof.GetMasterRecID != null) {  //this is a Global Variable
                bool chdr = true;
                if(oldname != newname) { //Global Name changing
                    bool isgvn = this.RODB_CheckForStandardName(oldname);
                    if(isgvn) { //New Name Already existing defined variables, it's an global object
                        MessageBox.Show("The field name is used to define new Setpoints or Graphics Database.\n" 
                        +" The update will be for this local (database) group only.","Field name modification.");
                        chdr = false; //it's a global object so force local change
                    }
                }//end if(oldname != newname)
                //force the local change if the name is bein changed and used in global defn.
                if(chdr) {
                    DialogResult res = MessageBox.Show("Update Generic definition?",
                        "Referenced Object Definition",MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if(res == DialogResult.No) chdr = false;
                }
                if(chdr) {
                    rval = this.RODB_WriteSchemaPiece(myrof.GetMasterRecID,
                        "ROMaster", strschema);
                    if(!rval) return false;
                    if(oldname != newname) {
                        WelnoNoMessage pstm = new WelnoNoMessage("Status of RO Field Change");
                        //Go thru all RO elements and update if necessary
                        ObvolorXmlElement chele = (ObvolorXmlElement)ROXml.FirstChild.FirstChild;//skip Root
                        while(chele != null) {
                            //for each groups
                            string table = chele.GetAttribute("Table");
                            string approCMD = "SELECT RecID FROM " + table;
                            approCMD = approCMD + " WHERE (((" + table + ".RecType) = "
                                + (uint)RECORD_TYPE.IS_FIELD + ") AND ((" + table
                                + ".Info) like ('" + myrof.GetMasterRecID + "%')));";
                            DBE.Command(approCMD);
                            DBE.Reader();
                            string rrc;
                            if(DBE.Read()) rrc = DBE.GetString(0); else rrc = null;
                            DBE.ReaderClose();
                            DBE.CommandDispose();
                            if(rrc != null) {
                                StringBuilder sb = new StringBuilder();
                                sb.Append(myrof.GetMasterRecID);
                                sb.Append(" ");
                                string ft = myrof.GetFieldType.ToString();
                                sb.Append(ft.PadLeft(3,'0'));
                                sb.Append(" ");
                                sb.Append(myrof.MakeFieldName(myrof.GetFieldname));

                                rval = this.RODB_WriteSchemaPiece(rrc, chele.GetAttribute("Table"), sb.ToString());
                                chele.SetAttribute("TreeNotData","True");
                                chele.RemoveAttribute("Schema"); //its RO form reads the new definition
                                if(rval) rval = this.RODB_UpdateFieldNames(chele, rrc, oldname,
                                    newname, editlevel, false, pstm, combofield);
                            }
                            chele = (ObvolorXmlElement)chele.NextSibling;
                        }
                        pstm.Dispose();
                    }
                } //end if(chdr)
                else { //local change only
                    rval = this.RODB_WriteSchemaPiece(myrof.GetRecID,
                        myelem.GetAttribute("Table"), strschema);
                    if(rval && (oldname != newname)) {
                        WelnoNoMessage pstm = new WelnoNoMessage("Status of RO Field Change");
                        ObvolorXmlElement fndmstr = myelem;
                        ObvolorXmlElement tparent = myelem;
                        while(fndmstr.Name != "RO_Root") {
                            tparent = fndmstr;
                            fndmstr = (ObvolorXmlElement)fndmstr.ParentNode;
                        }
                        tparent.SetAttribute("TreeNotData","True");
                        rval = this.RODB_UpdateFieldNames(tparent, 
                                    myrof.GetRecID, oldname, newname, editlevel, false, pstm, combofield);
                        pstm.Dispose();
                    }
                }
            } else {//not a global variable
                rval = this.RODB_WriteSchemaPiece(myrof.GetRecID,
                    myelem.GetAttribute("Table"), strschema);
                if(rval && (oldname != newname)) {
                    WelnoNoMessage pstm = new WelnoNoMessage("Status of RO Field Change");
                    ObvolorXmlElement fndmstr = myelem;
                    ObvolorXmlElement tparent = myelem;
                    while(fndmstr.Name != "RO_Root") {
                        tparent = fndmstr;
                        fndmstr = (ObvolorXmlElement)fndmstr.ParentNode;
                    }
                    tparent.SetAttribute("TreeNotData","True");
                    rval = this.RODB_UpdateFieldNames(tparent, 
                                myrof.GetRecID, oldname, newname, editlevel, false, pstm, combofield);
                    pstm.Dispose();
                }
            }
            if(rval) myelem.RemoveAttribute("Schema"); //the cached schema is read again
            return rval;
        } //end RODB_UpdateFieldRecord

        /// <summary>
        /// public member function to read the schemas from the database table
        /// This returns the schema currently in use for the group.  The XML format of
        /// the schema is then used to validate the reference objects.
        /// </summary>
        /// <param name="elem">ObvolorXmlElement containing the document root element</param>
        /// <returns>System.Xml.XmlSchema containing the schema for this document</returns>
        public System.Xml.Schema.XmlSchema RODB_GetGroupSchema(ObvolorXmlElement elem)
        {
            System.Xml.Schema.XmlSchema rtnsch;
            ObvolorXmlElement use = elem;
            if(elem.ParentNode.Name!="RO_Root") use = elem;
            while(use!=null) {
                if(use.HasAttribute("GroupFieldsInUse")) break;
                if(use.ParentNode is ObvolorXmlElement) use = (ObvolorXmlElement)use.ParentNode;
                else use = null;
            }
            if(use==null) return null;
            string scs;
            scs = null;
            string fldinfo = use.GetAttribute("GroupFieldsInUse");
            int indx = 0;
            string currRecId = fldinfo.Substring(indx,8);
            while(currRecId != null) {
                string IdsCMD = "SELECT Info From " + elem.GetAttribute("Table") + " where (RecID = '" + currRecId + "')";
                string ValsCMD;
                DBE.Command(IdsCMD);
                DBE.Reader();
                string tstr;
                if(DBE.Read()) {
                    tstr = DBE.GetString(0); //get info from database			
                    if("<"==tstr.Substring(0,1)) {
                        scs = scs + tstr;
                    } else {
                        string iccr = tstr.Substring(0,8);
                        ValsCMD = "SELECT Info From RoMaster where (RecID = '" + iccr + "')";
                        DBE.ReaderClose();
                        DBE.CommandDispose();
                        DBE.Command(ValsCMD);
                        DBE.Reader();
                        if(DBE.Read()) {
                            tstr = DBE.GetString(0);
                            scs = scs + tstr;
                        }
                    }
                    DBE.ReaderClose();
                    DBE.CommandDispose();
                }
                DBE.ReaderClose();
                DBE.CommandDispose();
                indx+=9;
                if(indx>fldinfo.Length) currRecId = null;
                else currRecId = fldinfo.Substring(indx,8);
            }
            scs = schemastart + scs + schemaend;
            XmlTextReader rdschm = new XmlTextReader(scs,
                XmlNodeType.Element, null);
            try  {
                rtnsch = System.Xml.Schema.XmlSchema.Read(rdschm,null);
                return rtnsch;
            }
            catch(Exception ex) {
                MessageBox.Show(ex.Message, "Schema Error");
                return null;
            }
        } //end RODB_GetGroupSchema

        /// <summary>
        /// This function builds and reads the schema for the specified Reference Object.
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        public System.Xml.Schema.XmlSchema RODB_GetSchema(ObvolorXmlElement elem)
        {
            System.Xml.Schema.XmlSchema rtnsch;
            ObvolorXmlElement use;
            string SchemaCmd;
            System.Xml.XmlNode root = elem;
            if(root is ObvolorXmlDocument) {
                use = elem;
            } else {
                use = (ObvolorXmlElement)root;
                while(use!=null) {
                    if(use.HasAttribute("Schema")) break;
                    if(use.HasAttribute("FieldsInUse")) break;
                    use = (ObvolorXmlElement)use.ParentNode;
                }
            }
            string scs;
            if(use.HasAttribute("Schema")) {
                scs = use.GetAttribute("Schema");
            } else {
                scs = null;
                string fldinfo = use.GetAttribute("FieldsInUse");
                if(fldinfo == "") return null; //no fields defined yet: no RO definition
                int indx = 0;
                string currRecId = fldinfo.Substring(indx,8);
                while(currRecId != null) {
                    SchemaCmd = "SELECT Info From " + elem.GetAttribute("Table") +
                        " where (RecID = '" + currRecId + "')";
                    DBE.Command(SchemaCmd);
                    DBE.Reader();
                    string tstr;
                    if(DBE.Read()) {
                        tstr = DBE.GetString(0); //get info from database
                        if("<"==tstr.Substring(0,1)) {
                            scs = scs + tstr;
                        } else {
                            string iccr = tstr.Substring(0,8);
                            string convname = tstr.Substring(13,tstr.Length-13);
                            string ValsCMD = "SELECT Info From RoMaster where (RecID = '" + iccr + "')";
                            DBE.ReaderClose();
                            DBE.CommandDispose();
                            DBE.Command(ValsCMD);
                            DBE.Reader();
                            if(DBE.Read()) {
                                tstr = DBE.GetString(0);
                                int staa = tstr.IndexOf("\"");
                                int endaa = tstr.IndexOf("\"",staa+1);
                                string subs = tstr.Substring(staa+1,endaa-staa-1);
                                string replstr;
                                if(convname != subs) replstr = tstr.Replace(subs,convname);
                                else replstr = tstr;
                                scs = scs + replstr;
                            }
                        }
                    }
                    DBE.ReaderClose();
                    DBE.CommandDispose();
                    indx+=9;
                    if(indx>fldinfo.Length) currRecId = null;
                    else currRecId = fldinfo.Substring(indx,8);
                }
                DBE.ReaderClose();
                DBE.CommandDispose();
                scs = schemastart + scs + schemaend;
            }
            XmlTextReader rdschm = new XmlTextReader(scs,
                XmlNodeType.Element, null);
            try {
                rtnsch = System.Xml.Schema.XmlSchema.Read(rdschm, null);
                use.SetAttribute("Schema",scs);
                return rtnsch;
            }
            catch(Exception ex) {
                MessageBox.Show(ex.Message, "Schema Read Error");
                return null;
            }
        } //end RODB_GetSchema

        /// <summary>
        /// Method to return the number of value records in a group table
        /// </summary>
        /// <param name="tablename">Group/Table to count the records in</param>
        /// <returns>int number of records in the table</returns>
		public int RODB_GetNumberOfROValueRecords(string tablename)
		{
			string CMD = "SELECT COUNT(RecType) AS NumRecs FROM " + tablename;
            CMD = CMD + " WHERE RecType = " + (uint)RECORD_TYPE.IS_VALUERECORD;
			DBE.Command(CMD);
			DBE.Reader();
			DBE.Read();
			int NumRecs = DBE.GetInt32(0);
			DBE.ReaderClose();
			DBE.CommandDispose();
			return NumRecs;
		} //end function RODB_GetNumberOfROs

        /// <summary>
        /// Method to return the number of group records in a group table
        /// </summary>
        /// <param name="tablename">Group/Table to count the records in</param>
        /// <returns>int number of records in the table</returns>
		public int RODB_GetNumberOfGroupRecords(string tablename)
		{
			string CMD = "SELECT COUNT(RecType) AS NumRecs FROM " + tablename;
            CMD = CMD + " WHERE RecType = " + (uint)RECORD_TYPE.IS_GROUP;
			DBE.Command(CMD);
			DBE.Reader();
			DBE.Read();
			int NumRecs = DBE.GetInt32(0);
			DBE.ReaderClose();
			DBE.CommandDispose();
			return NumRecs;
		} //end RODB_GetNumberOfGroupRecords

    } //end class RODB
} //end namespace RODBInterface
