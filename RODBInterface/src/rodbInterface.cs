using System;
using System.Xml;
using System.Collections;
using Org.Mentalis.Files;
using System.IO;
using ROFields;

namespace RODBInterface
{
  public class ObvolorXmlDocument: XmlDocument
  {
    FileStream Rptfs;

    BinaryWriter RptBW;

    /**
     * Default Constructor
     */
    public ObvolorXmlDocument()
    {
    }

    /**
     * Create an element with a prefix, a local name, and a namespace
     * URI.  Use the ObvolorXMLElement instead of the default xmlElement.
     */
    public override XmlElement CreateElement(String prefix, String localname,
                                             String nsURI)
    {
      // Every element this document creates, including those built while loading XML, is a
      // ObvolorXmlElement, so callers can cast elements from it.
      ObvolorXmlElement xe = new ObvolorXmlElement(prefix, localname, nsURI, this);
      return xe;
    }

    /**
     * Open the temp file used for paper reports.  This is a binary file.
     */
    public bool OpenTemp()
    {
      try
      {
        // Append keeps records already in the file and adds new ones after them. The relative name
        // resolves against the current directory.
        Rptfs = new FileStream("print.tmp", FileMode.Append);
        RptBW = new BinaryWriter(Rptfs);
      }
      catch (Exception e2)
      {
        Console.WriteLine("Open Print.Tmp: {0}", e2.Message);
        // On failure the writer stays unset, so the write methods may be called only after this
        // returned true.
        return false;
      }
      return true;
    }

    /**
     * Close the temp binary file used for paper reports
     */
    public void CloseTemp()
    {
      // The writer is closed before the stream so its buffered bytes reach the file.
      RptBW.Close();
      Rptfs.Close();
    }

    /**
     * Write a short type to the temp report binary file used for paper reports
     */
    public void writeInt(short val)
    {
      // Every tag and length is written as two bytes, little-endian.
      RptBW.Write(val);
    }

    /**
     * Write a short type string to the temp report binary file used for paper
     * reports
     */
    public void writeText(string str)
    {
      short length;

      // The length counts characters, which equals the byte count because each character is
      // written as one byte.
      length = (short)str.Length;
      writeInt(length);
      for (int i = 0; i<str.Length; i++)
      {
        // Only the low 8 bits of each character are kept.
        byte abyte = (byte)str[i];
        RptBW.Write(abyte);
      }
    }

    /**
     * Write a short type tagged string to the temp report binary file used for
     * paper reports
     */
    public void writeTextValue(string str)
    {
      // Each record is a short tag followed by length-prefixed text, if any. The reader must use
      // the same tag numbers: 100 value, 101 plot, 102 image, 2/3 header, 4/5 RRO, 103/104 multi.
      writeInt(100);
      writeText(str);
    }

    /**
     * Write a plot to the temp report binary file used for
     * paper reports
     */
    public void writePlot(string str)
    {
      writeInt(101);
      writeText(str);
    }

    /**
     * Write the path of an image to the temp report binary file used for
     * paper reports
     */
    public void writeImage(string str)
    {
      writeInt(102);
      writeText(str);
    }

    /**
     * Write a repeated head title to the temp report binary file used for
     * paper reports
     */
    public void pushHeader(string str)
    {
      writeInt(2);
      writeText(str);
    }

    /**
     * Write that we have finished adding repeated head titles to the
     * temp report binary file used for paper reports
     */
    public void popHeader()
    {
      writeInt(3);
    }

    /**
     * Write the list of repeating header titles to the temp report binary
     * file used for paper reports, indenting the deeper levels
     */
    public void doHeader(ArrayList headers)
    {
      // Count trails the index by one, so headers 0–2 get no indent and header 3 gets two spaces.
      // For five headers the indents are 0, 0, 0, 2 and 4 spaces.
      int count = -1;
      short size = (short)headers.Count;
      writeInt(255);
      writeInt(1);
      writeInt(size);
      for (int index =0; index< size; index++)
      {
        writeInt(0);
        if (count > 0)
        {
          String repetition = new String(' ', 2*(count -1));
          writeText(repetition + headers[index].ToString());
        }
        else
          writeText(headers[index].ToString());
        count++;
      }
    }

    /**
     * Write that we are starting to add RRO child nodes to the temp report
     * binary file used for paper reports.  This makes sure the RRO children are
     * next to each other on the paper reports
     */
    public void writeRROBegin()
    {
      writeInt(4);
    }

    /**
     * Write that we have finished adding RRO child nodes to the temp report
     * binary file used for paper reports.  This makes sure the RRO children are
     * next to each other on the paper reports
     */
    public void writeRROEnd()
    {
      writeInt(5);
    }

    /**
     * Write a BeginMulti to the temp  binary file used for paper reports
     */
    public void writeMultiBegin()
    {
      writeInt(103);
    }

    /**
     * Write an End to the temp binary file used for paper reports
     */
    public void writeMultiEnd()
    {
      writeInt(104);
    }
  }

  /// <summary>
  /// Window for logging into a database
  /// </summary>
  public class userpass: System.Windows.Forms.Form
  {
    private System.Windows.Forms.Label uidLbl;
    private System.Windows.Forms.Label pwLbl;
    private System.Windows.Forms.Button OKBtn;
    internal System.Windows.Forms.Button CancelBtn;
    private System.Windows.Forms.TextBox uidTxtBx;
    private System.Windows.Forms.TextBox pwTxtBx;
    private System.ComponentModel.Container components = null;
    public string uname = null;
    public string pword = null;

    public userpass()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    public userpass(string PassedInName)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      uidTxtBx.Text = PassedInName;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if( disposing )
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.uidTxtBx = new System.Windows.Forms.TextBox();
      this.uidLbl = new System.Windows.Forms.Label();
      this.pwLbl = new System.Windows.Forms.Label();
      this.pwTxtBx = new System.Windows.Forms.TextBox();
      this.OKBtn = new System.Windows.Forms.Button();
      this.CancelBtn = new System.Windows.Forms.Button();
      this.SuspendLayout();
      //
      // uidTxtBx
      //
      this.uidTxtBx.Location = new System.Drawing.Point(8, 40);
      this.uidTxtBx.Name = "uidTxtBx";
      this.uidTxtBx.Size = new System.Drawing.Size(134, 22);
      this.uidTxtBx.TabIndex = 0;
      this.uidTxtBx.Text = "";
      this.uidTxtBx.KeyUp += new System.Windows.Forms.KeyEventHandler(this.uidTxtBx_KeyUp);
      //
      // uidLbl
      //
      this.uidLbl.Location = new System.Drawing.Point(16, 16);
      this.uidLbl.Name = "uidLbl";
      this.uidLbl.Size = new System.Drawing.Size(115, 18);
      this.uidLbl.TabIndex = 1;
      this.uidLbl.Text = "User ID";
      //
      // pwLbl
      //
      this.pwLbl.Location = new System.Drawing.Point(184, 16);
      this.pwLbl.Name = "pwLbl";
      this.pwLbl.Size = new System.Drawing.Size(86, 18);
      this.pwLbl.TabIndex = 2;
      this.pwLbl.Text = "Password";
      //
      // pwTxtBx
      //
      this.pwTxtBx.AcceptsTab = true;
      this.pwTxtBx.Location = new System.Drawing.Point(176, 40);
      this.pwTxtBx.Name = "pwTxtBx";
      this.pwTxtBx.PasswordChar = '*';
      this.pwTxtBx.Size = new System.Drawing.Size(125, 22);
      this.pwTxtBx.TabIndex = 3;
      this.pwTxtBx.Text = "";
      this.pwTxtBx.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pwTxtBx_KeyUp);
      //
      // OKBtn
      //
      this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.OKBtn.Location = new System.Drawing.Point(336, 16);
      this.OKBtn.Name = "OKBtn";
      this.OKBtn.Size = new System.Drawing.Size(96, 28);
      this.OKBtn.TabIndex = 4;
      this.OKBtn.Text = "OK";
      this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
      //
      // CancelBtn
      //
      this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelBtn.Location = new System.Drawing.Point(336, 56);
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.Size = new System.Drawing.Size(96, 28);
      this.CancelBtn.TabIndex = 5;
      this.CancelBtn.Text = "Cancel";
      //
      // userpass
      //
      this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
      this.ClientSize = new System.Drawing.Size(448, 96);
      this.ControlBox = false;
      this.Controls.Add(this.CancelBtn);
      this.Controls.Add(this.OKBtn);
      this.Controls.Add(this.pwTxtBx);
      this.Controls.Add(this.uidTxtBx);
      this.Controls.Add(this.pwLbl);
      this.Controls.Add(this.uidLbl);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "userpass";
      this.Text = " Login";
      this.ResumeLayout(false);

    }
    #endregion

    private void OKBtn_Click(object sender, System.EventArgs e)
    {
      // This copies the text before the OK DialogResult closes the form. Both fields stay null if
      // the form is cancelled.
      uname = uidTxtBx.Text;
      pword = pwTxtBx.Text;
    }

    private void pwTxtBx_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      // Enter in either box submits the dialog through the OK button.
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
        OKBtn.PerformClick();
    }

    private void uidTxtBx_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
        OKBtn.PerformClick();
    }
  }
}
