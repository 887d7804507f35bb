using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using System.Xml;
using RODBInterface;
using WelnoNo;
using Jaldalin.Base.Library;

namespace ROEditor
{
  /// <summary>
  /// class used for RO.FST filer
  /// </summary>
  public class RO_FST
  {
    string FstDir;
    string FstPath;
    string FstOld;
    string FstNew;

    StringBuilder OrphanedRecords = new StringBuilder();
    private ROFST_FILE.FST_FileHeader FstHeader;
    private BinaryWriter fhFST;
    private WelnoNo.WelnoNoBar StatusWin;
    private RODBInterface.RODB ROdatabase;
    private System.Xml.XmlDocument FSTroXmlDoc;
    private ushort widestAcPgId;
    private System.Collections.SortedList IdsAndAccPgIds;
    private System.Collections.SortedList IdsAndOffsets;
    private ushort AllTypesUsed;
    private System.Collections.Stack InUseListStack;
    private System.Collections.Stack RtnValTmplateStack;

    public RO_FST (RODBInterface.RODB TheROdb, System.Xml.XmlDocument TheXmlDoc)
    {
      ROdatabase   = TheROdb;
      FSTroXmlDoc = TheXmlDoc;
    }

    /// <summary>
    /// Writes ROFST.New first and only then replaces RO.FST, keeping the previous file as
    /// ROFST.Old, so a failed build leaves RO.FST as it was.
    /// </summary>
    public bool Create()
    {
      bool ret=true;

      FstDir	= System.IO.Directory.GetCurrentDirectory();
      FstPath	= Path.Combine(FstDir, "RO.FST");
      FstOld	= Path.Combine(FstDir, "ROFST.Old");
      FstNew	= Path.Combine(FstDir, "ROFST.New");

      try // to open new FST file
      {
        fhFST	= new System.IO.BinaryWriter(System.IO.File.Open(FstNew,FileMode.Create, FileAccess.ReadWrite));
      }
      catch (Exception ex)
      {
        string sError = ex.Message;
        MessageBox.Show(sError, "Error Creating RO.FST file", MessageBoxButtons.OK);
        ret = false;
      }
        
      if(ret){
        ret=BuildNewRoFST();
      }
      // The orphan report and the success message come only after the new file has been copied
      // into place.
      if(ret)// if FST file is saved, back up existing file and copy the new one over
      {

        if (System.IO.File.Exists(FstPath))
        {
          System.IO.File.Copy(FstPath,FstOld,true);
          System.IO.File.Delete(FstPath);
        }
        System.IO.File.Copy(FstNew,FstPath,true);
        System.IO.File.Delete(FstNew);

        if (OrphanedRecords.Length > 0)
        {
          System.IO.StreamWriter sw = new System.IO.StreamWriter(Path.Combine(ObvolorSettings.TemporaryFolder, "Orphaned RO Records.txt"));
          sw.Write(OrphanedRecords.ToString());
          sw.Close();
          MessageBox.Show("The file Orphaned RO Records.txt has been created", "Warning - Orphan RO Record");
        }
		        MessageBox.Show("New RO.FST file created successfully.", "Create RO.FST file", MessageBoxButtons.OK);
      }
      return ret;
    }
    /// <summary>
    /// The header is written as a placeholder first so the tables follow it; it is rewritten at
    /// offset 0 once the DB info offset is known.
    /// </summary>
    private bool BuildNewRoFST()
    {
      bool ret=true;
      FstHeader=new ROFST_FILE.FST_FileHeader();
      FstHeader.Write(fhFST);
						
      RODBInterface.ObvolorXmlElement TheMainNode=(RODBInterface.ObvolorXmlElement) FSTroXmlDoc.FirstChild;//get RO Root node
      int DbCount=TheMainNode.ChildNodes.Count;
      ROFST_FILE.ROFST_DbInfo[] DbPtrArray=new ROFST_FILE.ROFST_DbInfo[DbCount];
                                        // convert each database to FST format in memory

      System.Xml.XmlNode CurrentTable=TheMainNode.FirstChild;

      StatusWin =new WelnoNo.WelnoNoBar("Creating RO.FST file");      

      // Every table is written before its DB info block, because that block records offsets into
      // the table data.
      for(int i=0;i<DbCount && ret==true;i++)
      {
        DbPtrArray[i]=new ROFST_FILE.ROFST_DbInfo();
        ret =SaveToFSTFile(CurrentTable,DbPtrArray[i]);
        DbPtrArray[i].dbiType=AllTypesUsed;
        CurrentTable=CurrentTable.NextSibling;
      }

      if(ret)
      {
        RODBInterface.ObvolorXmlElement RootGroupNode=(RODBInterface.ObvolorXmlElement)TheMainNode.FirstChild;
        StatusWin.BarMax=Math.Max(DbCount*2,1); // the bar's label divides by its Maximum
        StatusWin.BarStepValue=1;
        StatusWin.BarValue=0;

        // Now write the DBi's and strings to the FST file
        uint TheID=0;
        uint DBiOffset=(uint)fhFST.BaseStream.Position;
        fhFST.Write(TheID); // never used
        ushort ushDbCount=System.Convert.ToUInt16(DbCount);
        fhFST.Write(ushDbCount); // save dbi count
        // String offsets are counted from the end of the fixed-size DB info entries. With 2
        // tables, the first title starts at 2 * struct size, and each string takes its length plus
        // 1 for its terminator.
        uint currLen=new ROFST_FILE.ROFST_DbInfo().GetStructSize()*(uint) DbCount; 
        // save initial title offset for first one, will increment after each one.

        // write out the DB Info sections
        for(int i=0;i<DbCount;i++){
          StatusWin.PerformStep();
          DbPtrArray[i].WriteUntAndShort(fhFST);
          fhFST.Write(currLen); // write Title offset
          currLen+=((uint)DbPtrArray[i].dbiTitle.Length +1);
          fhFST.Write(currLen); // write Acc Page prefix offset
          currLen+=((uint)DbPtrArray[i].dbiAP.Length +1);
        }

        // write out strings
        for(int i=0;i<DbCount;i++){
          ((XmlElement)RootGroupNode).SetAttribute("TreeNotData","True");
          StatusWin.PerformStep();
          DbPtrArray[i].WriteStrings(fhFST);
          RootGroupNode=(RODBInterface.ObvolorXmlElement)RootGroupNode.NextSibling;
        }
                
        // The placeholder ID at DBiOffset is replaced with the section length, not counting its
        // own 4 bytes.
        int LastOffSet=(int)fhFST.BaseStream.Position;
        fhFST.Seek((int)DBiOffset,System.IO.SeekOrigin.Begin);
        TheID=(uint)((long)LastOffSet-(long)DBiOffset-4);
        fhFST.Write(TheID);

        fhFST.Seek(0,System.IO.SeekOrigin.Begin);
        FstHeader.SetHeader(DBiOffset);
        FstHeader.Write(fhFST);

        StatusWin.Dispose();
                
        fhFST.Close();
      }
      return ret;
    }
    /// <summary>
    /// Removes a leading "__" before a digit, turns "__" into a space, and decodes each "-._"
    /// followed by 3 decimal digits into that character code; "-._065" becomes "A". A null
    /// name, the template of a group left with no return value, comes back null.
    /// </summary>
    private string CvtFldToUserFld(string fldname){
      if(fldname==null || fldname.Length<2) return fldname;
      string str;
      if(fldname.Substring(0,2)=="__" && Char.IsDigit(fldname,2))
        str= fldname.Substring(2,fldname.Length-2);
      else str= fldname;
      str=str.Replace("__"," ");

      int len = str.Length;
      int startPos=0;
      int substrPos;
      string findStr = "-._";
      string outstr="";
      if(str.Length<6) 
        substrPos=-1;
      else substrPos=str.IndexOf(findStr,startPos);
      while(substrPos>=0)
      {
        outstr += str.Substring(startPos,substrPos-startPos);
        string tmpstr=str.Substring(substrPos+3,3);
        int TmpInt=System.Convert.ToInt16(tmpstr,10);
        outstr += System.Convert.ToChar(TmpInt);
        startPos=substrPos+6;
        // Another escape is searched for only when a full 6-character sequence can still fit.
        if(startPos+6<=len)
          substrPos=str.IndexOf(findStr,startPos);
        else substrPos=-1;
      }
      if(startPos<len)
        outstr +=str.Substring(startPos,len-startPos);
      return outstr;
    }
    private void RemoveGroupChildNodes(System.Xml.XmlNode TheROtableNode){
      ObvolorXmlElement GroupNode= (ObvolorXmlElement)TheROtableNode;
      String Has=GroupNode.GetAttribute("HasChild");
      String Des=GroupNode.GetAttribute("ChildLoaded");
      if(Has.Equals("True") && Des.Equals("True")){
        System.Xml.XmlNode TheNode=TheROtableNode.FirstChild;
        while(TheNode!=null){
          ObvolorXmlElement ToDelete=null;
          if(TheNode is RODBInterface.ObvolorXmlElement){
            ObvolorXmlElement XmlElmPtr=(RODBInterface.ObvolorXmlElement) TheNode;
            if(XmlElmPtr.HasAttribute("RecID"))
              ToDelete=XmlElmPtr;
          }
          // NextSibling has to be read before RemoveChild, because a removed node no longer has
          // siblings.
          TheNode=TheNode.NextSibling;//need to get this before removing the child
          if(ToDelete!=null)
            GroupNode.RemoveChild(ToDelete);
        }
        GroupNode.SetAttribute("ChildLoaded","False");
      }
    }

    /// <summary>
    /// Writes one table's groups and values, then its ID-to-offset index and its accelerator-page
    /// index. It returns false when no group or value offsets were recorded.
    /// </summary>
    private bool SaveToFSTFile(System.Xml.XmlNode TheROtableNode, ROFST_FILE.ROFST_DbInfo Thedbinfo){
      bool ret=false;

      System.Collections.IComparer myComparer = new MyComparer();
      // Accelerator page keys use MyComparer's byte order so the written list is sorted the same
      // way a reader compares.
      IdsAndAccPgIds = new System.Collections.SortedList(myComparer);
      IdsAndOffsets  = new System.Collections.SortedList();
      RODBInterface.ObvolorXmlElement TmpNode= (RODBInterface.ObvolorXmlElement)TheROtableNode;
      string tb=TmpNode.GetAttribute("Table");
      ushort ID = System.Convert.ToUInt16(tb.Substring(2),10);
      Thedbinfo.dbiID=ID;
      Thedbinfo.dbiTitle=CvtFldToUserFld(TmpNode.ChildNodes[0].InnerText);

      StatusWin.StatusBoxTitle="Processing "+Thedbinfo.dbiTitle;
      Thedbinfo.dbiAP=TmpNode.GetAttribute("AccPageIDPrefix");
      string AccPageIDTemplate=TmpNode.GetAccPageIDTemplate();
      ArrayList availlist = ROdatabase.RODB_GetFields(TmpNode,2);
      InUseListStack=new Stack();
      RtnValTmplateStack=new Stack();
      widestAcPgId = 0;
      AllTypesUsed = 0;

      StatusWin.BarMax=this.ROdatabase.RODB_GetNumberOfROValueRecords(tb)+1;
      StatusWin.BarStepValue=1;
      StatusWin.BarValue=0;
      StatusWin.StatMsg="Saving To RO.FST File";
      // Drops any loaded record children so that SaveFstGroup reloads every group from the
      // database.
      RemoveGroupChildNodes(TheROtableNode);
      Thedbinfo.dbiGL=SaveFstGroup(TheROtableNode,0, ref AllTypesUsed, availlist,AccPageIDTemplate);

      // Write out Reference to Group Pointers

      Thedbinfo.dbiIL=(uint)fhFST.BaseStream.Position;
      StatusWin.StatMsg="Saving RO References";
      StatusWin.BarMax=IdsAndOffsets.Count + IdsAndAccPgIds.Count;
      StatusWin.BarStepValue=1;
      StatusWin.BarValue=0;
      for(int i=0;i<IdsAndOffsets.Count;i++)
      {
        StatusWin.PerformStep();
        uint key = System.Convert.ToUInt32(IdsAndOffsets.GetKey(i));
        uint offsets = System.Convert.ToUInt32(IdsAndOffsets.GetByIndex(i));
        fhFST.Write(key); // ID of RO
        fhFST.Write(offsets); // Offset to RO
        ret=true;
      }

      IdsAndOffsets.Clear();  // no longer needed

      // Write out Accelerator Page pointers
      Thedbinfo.dbiAL=(uint)fhFST.BaseStream.Position;
      Thedbinfo.dbiAW=widestAcPgId;
      for(int i=0;i<IdsAndAccPgIds.Count; i++)
      {
        StatusWin.PerformStep();
        string key = System.Convert.ToString(IdsAndAccPgIds.GetKey(i));
        // Every key is padded with zero bytes to widestAcPgId, so all entries have the same width.
        key = key.PadRight(widestAcPgId, '\0');
        uint RecId = System.Convert.ToUInt32(IdsAndAccPgIds.GetByIndex(i));
        fhFST.Write(RecId);
        WriteString(key, false);
      }
      IdsAndAccPgIds.Clear();
      Thedbinfo.dbiEND=(uint)fhFST.BaseStream.Position; // reset Offset
      return ret;
    }
    /// <summary>
    /// A group's children are written before the group's own record, so every child offset is
    /// already known. The returned value is the offset of the group record.
    /// </summary>
    private uint SaveFstGroup(System.Xml.XmlNode GroupNode, uint parentID, ref ushort typ, System.Collections.ArrayList AvailList, string AccPageIDTplate)
    {
      uint myOffset;
      uint myID; 
      uint myParentID;
                  
      ushort subhdrs=0;
      ushort match=0;
      uint myGoffset;
      System.Collections.ArrayList OurSubGroup;
      FstTmpSTRC  tmpSTRC;
      bool IsFieldsInUsePushed=false;
      bool IsRTXPushed=false;

      OurSubGroup =new System.Collections.ArrayList();
      RODBInterface.ObvolorXmlElement TheGroupNode= (RODBInterface.ObvolorXmlElement)GroupNode;
      string str1=TheGroupNode.GetAttribute("RecID");
      myID = System.Convert.ToUInt32(str1,16); 
      string str=TheGroupNode.GetAttribute("ParentID");
      myParentID = System.Convert.ToUInt32(str,16);
      subhdrs=0;
      string HasChild = TheGroupNode.GetAttribute("HasChild");
      string hasChildLoaded=TheGroupNode.GetAttribute("ChildLoaded");
      if(hasChildLoaded!="True" && HasChild.Equals("True")){
        ROdatabase.RODB_GetGroupAndSubgroups(TheGroupNode,OrphanedRecords);
      }
      System.Xml.XmlNode TheNode=GroupNode;
      System.Xml.XmlNode CurrentNode = TheNode.FirstChild;
                                
      if(CurrentNode!= null)
      {
        string FieldsInUseStr="";
        ArrayList NewInUseList;
        // Field lists and return templates are inherited. A group pushes its own only when it has
        // the attribute, otherwise it uses the nearest ancestor's. This depends on the root group
        // having both.
        if(TheGroupNode.HasAttribute("FieldsInUse"))
        {
          NewInUseList = ROdatabase.RODB_GetFieldsInUse(TheGroupNode,AvailList,"FieldsInUse",ref FieldsInUseStr,false);                         
          InUseListStack.Push(NewInUseList);
          IsFieldsInUsePushed=true;
        }
        else{
          NewInUseList=(ArrayList)InUseListStack.Peek();
          IsFieldsInUsePushed=false;
        }
        string RtnValTmplate="";
        if(TheGroupNode.HasAttribute("RetVal"))
        {
          RtnValTmplate = TheGroupNode.GetReturnValueTemplate();
          RtnValTmplateStack.Push(RtnValTmplate);
          IsRTXPushed=true;
        }
        else{
          RtnValTmplate=(string)RtnValTmplateStack.Peek();
          IsRTXPushed=false;
        }
        while(CurrentNode!=null)
        { 
          myOffset=0;

          if(CurrentNode is RODBInterface.ObvolorXmlElement)
          {
            bool bIgnoreNode = false;
            RODBInterface.ObvolorXmlElement ObvolorNode=(RODBInterface.ObvolorXmlElement)CurrentNode;
            // A new group or RO still in the editor has no record yet, so it is left out.
            if(!ObvolorNode.HasAttribute("RecID"))
              bIgnoreNode=true;
            else if(ObvolorNode.Name=="obvolorGroup")
            {
              match=0;
              // Subgroups get their own type accumulator; its result is OR'd into this group's
              // typ.
              myOffset=SaveFstGroup(CurrentNode, myID, ref match, AvailList, AccPageIDTplate);
            }
            else
            {
              int ngkids = CurrentNode.ChildNodes.Count;
              string title = ObvolorNode.GetAttribute("MenuTitle");
              // Values with no children or an empty MenuTitle are left out of the group's entries.
              if(ngkids>= 1 && !title.Equals(""))
              {
                myOffset=(uint)fhFST.BaseStream.Position;
                match=SaveROToFST(CurrentNode, NewInUseList, RtnValTmplate, AccPageIDTplate);
              }
              else bIgnoreNode=true;
            }
            if(!bIgnoreNode)
            {
              string str5=ObvolorNode.GetAttribute("MenuTitle");
              tmpSTRC=new FstTmpSTRC(match,myOffset,str5);
              OurSubGroup.Add(tmpSTRC);
              typ|=match;
              subhdrs++;
            }
          }
          CurrentNode=CurrentNode.NextSibling;
        }
        if(IsFieldsInUsePushed)InUseListStack.Pop();
        if(IsRTXPushed)RtnValTmplateStack.Pop();
      }
      myGoffset=(uint)fhFST.BaseStream.Position;
      // Group and value IDs share IdsAndOffsets, so a repeated ID makes SortedList.Add throw.
      IdsAndOffsets.Add(myID,myGoffset);// Add to Table Offsets that will be eventually saved in FST
      fhFST.Write(myID);
      fhFST.Write(myParentID);
      fhFST.Write(subhdrs);
      for(int i=0;i<OurSubGroup.Count;i++)
      {
        tmpSTRC=(FstTmpSTRC)OurSubGroup[i];
        tmpSTRC.Write(fhFST);
      }
      OurSubGroup.Clear();
      return myGoffset;
    }

    /// <summary>
    /// Input ends with a line break and holds "class screen" followed by Y and X lines. The output
    /// is the screen name, the class as 8 hex digits, and Y and X as 4 hex digits each, separated
    /// by LF; only the last part ends with a zero.
    /// </summary>
    public void WriteGraphicsReturnValue(string OrigStr)
    {
      string Hdr;
      string ScreenName;
      string ClassNbr;
      string XCord;
      string YCord;
      int IntCord;
      int IntClassNbr;
      byte EndOfLn = 0xA;
      Hdr = OrigStr.Substring(0,OrigStr.Length-2);
      int LastLF = Hdr.LastIndexOf("\r\n");
      XCord = Hdr.Substring(LastLF+2, Hdr.Length-(LastLF+2));
      IntCord = System.Convert.ToInt32(XCord, 10);
      XCord = IntCord.ToString("x4");
      Hdr = Hdr.Substring(0,LastLF);
      LastLF = Hdr.LastIndexOf("\r\n");
      YCord = Hdr.Substring(LastLF+2, Hdr.Length-(LastLF+2));
      IntCord = System.Convert.ToInt32(YCord, 10);
      YCord = IntCord.ToString("x4");
      Hdr = Hdr.Substring(0,LastLF);

      int FirstSpace              = Hdr.IndexOf(" ");
      ScreenName                  = (Hdr.Substring(FirstSpace+1, Hdr.Length-(FirstSpace+1)));
      // A leading CRLF is skipped. If there is no space, or the space is the first character, the
      // class number becomes 0.
      if (Hdr.StartsWith("\r\n"))  ClassNbr = Hdr.Substring(2, FirstSpace-2);
      else if (FirstSpace < 1)     ClassNbr = null;
      else                         ClassNbr = Hdr.Substring(0, FirstSpace);
      if (ClassNbr == null || ClassNbr == "")  IntClassNbr = 0;
      else                         IntClassNbr = System.Convert.ToInt32(ClassNbr, 10);

      WriteString(ScreenName, false);
      fhFST.Write(EndOfLn);
      WriteString(IntClassNbr.ToString("x8"), false);
      fhFST.Write(EndOfLn);
      WriteString(YCord, false);
      fhFST.Write(EndOfLn);
      WriteString(XCord, true);
    }

    private ushort SaveROToFST(System.Xml.XmlNode RONode, System.Collections.ArrayList InUseList, string RtnValTmplate, string AccPageIDTplate)
    {
      ushort type;
      uint myOffset = (uint)fhFST.BaseStream.Position;
      uint myID;
      uint myParentID;
								
      RODBInterface.ObvolorXmlElement ObvolorRONode=(RODBInterface.ObvolorXmlElement)RONode;
      string idStr=ObvolorRONode.GetAttribute("RecID");
      // IDs are parsed as hex into 16 bits, so IDs larger than FFFF throw.
      myID = System.Convert.ToUInt16(idStr ,16);
      fhFST.Write(myID);
      string accpgstr=ObvolorRONode.GetAccPageIDString(AccPageIDTplate);

      string pidStr=ObvolorRONode.GetAttribute("ParentID");
      myParentID = System.Convert.ToUInt16(pidStr , 16);
      fhFST.Write(myParentID);
      short shSkip=-1;
      // The 2 bytes of -1 are written in place as part of the record layout.
      fhFST.Write(shSkip); // skip 2 bytes
      {
        string TableName=ObvolorRONode.GetAttribute("Table");
        type = 0;
        string TheCveRtnTplate=CvtFldToUserFld(RtnValTmplate);
        string strtxt=ObvolorRONode.GetReturnValue(this.ROdatabase,TableName,TheCveRtnTplate, InUseList, ref type);
        fhFST.Write(type);
        // Type 8 marks a graphics value, which gets the special multi-line encoding.
        if(type==8)
          WriteGraphicsReturnValue(strtxt);
        else
          WriteString(strtxt);
        if(accpgstr!=null)
          accpgstr=accpgstr.Trim();
        else accpgstr=" ";
        WriteString(accpgstr); // accelerator page of RO
      }
      // save myOffset so that it can be written out in the Reference to Record Offsets section
      IdsAndOffsets.Add(myID,myOffset);// Add to Table Offsets that will be eventually saved in FST

      // Save Accelerator Page Array List and Save the RTX ID to the Accelerator Page Array List
      IdsAndAccPgIds[accpgstr]=myID;

      // Keep track of the number of characters that are needed to store the Accelerator Page for this RO, later make the storage the same size
      int AccLen = accpgstr.Length;
      if(AccLen>widestAcPgId)
      {
        widestAcPgId=(ushort)AccLen;
      }

      StatusWin.StatMsg=accpgstr;
      StatusWin.PerformStep();

      return type;
    }

    public void WriteString(string str)
    {
      WriteString(str, true);
    }

    /// <summary>
    /// Each character is written as its low byte; AddNull appends a zero byte.
    /// </summary>
    public void WriteString(string str, bool AddNull)
    {
      int len = str.Length;
      if(AddNull) len++;
      byte[] op = new byte[len];

      for (int i = 0; i < str.Length; i++) op[i] = (byte)str[i];

      fhFST.Write(op, 0, len);
    }

  }
}
