#region Using Directives
using RODBInterface;
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Runtime.InteropServices;
using Org.Mentalis.Files;
using Utils;
#endregion

namespace ctlXMLEditLib
{
	/// <summary>
	/// This control generates a XML Edit Control
	/// </summary>
	public class ctlXMLEdit : System.Windows.Forms.UserControl
	{

		#region Private Member Variables
		/// <summary>
		/// Contains the XmlSchema
		/// </summary>
		private XmlSchema myXmlSchema;

		/// <summary>
		/// Contains the Screen X cordinate
		/// </summary>
		private int screenx;

		/// <summary>
		/// Contains the Screen Y cordinate
		/// </summary>
		private int screeny;
		/// <summary>
		/// Tabindx = tab index of where we are.
		/// </summary>
		private int tabindx;

		/// <summary>
		/// mysavexml = true indicates something didn’t get saved with savedata.
		/// </summary>
		private bool mysavexml;

		/// <summary>
		/// myHT - hash table in which we save pointers to textboxes keyed by XML element name.
		/// </summary>
		private Hashtable myHT;
		/// <summary>
		/// dosaveflag - tells us if we’re in initialization or loading process.  
		/// If we’re in these we don’t want to react to things like a radio button being checked, e.g., by setting mysavexml to false,
		/// plus things that happen with radio buttons call-back with a row of buttons with the same ‘parent’ name
		/// /// </summary>
		private bool dosaveflag;

		/// <summary>
		/// editelement - XML node containing the RO data or null if this node will be added in SaveData.
		/// </summary>
		private RODBInterface.ObvolorXmlElement editelem;

		/// <summary>
		/// editdoc - XML document of reviewobs.
		/// </summary>
		private XmlDocument editdoc;

		/// <summary>
		/// zoomtextbox - textbox the cursor is in.  If user does a Shift F2 we will attempt to zoom the textbox reference by this variable.
		/// </summary>
		private TextBox zoomtextbox;

		/// <summary>
		/// GraphicsFiletextbox - textbox we are using to fix up the graphics filename.
		/// </summary>
		private TextBox GraphicsFiletextbox;
		/// <summary>
		/// GraphicsWdtextbox - textbox with character width of the graphic.
		/// </summary>
		private TextBox GraphicsWdtextbox;
		/// <summary>
		/// GraphicsHttextbox - textbox with line height of the graphic.
		/// </summary>
		private TextBox GraphicsHttextbox;
		/// <summary>
		/// Find Graphics File button
		/// </summary>
		private System.Windows.Forms.Button btnFindFile;

		/// <summary>
		/// the XML element name of the parent element under which the graphics fields are placed.
		/// </summary>
		private string GraphicsText = null;

		/// <summary>
		/// zmtooltip - tooltip to let user know how to get to zoombox.
		/// </summary>
		private ToolTip zmtooltip;

		/// <summary>
		/// DefaultGraphicFileExtension - .TIF - if we don't have on from user we use .TIF
		/// </summary>
		private string DefaultGraphicFileExtension;

		/// <summary>
		/// MaxWidth of the control
		/// </summary>
		private int MaxWidth;

		/// <summary>
		/// himage - image height.
		/// </summary>
		private int himage;
		/// <summary>
		/// wimage - image width.
		/// </summary>
		private int wimage;
		/// <summary>
		/// hmin - image min height.
		/// </summary>
		private int hmin;
		/// <summary>
		/// hmax - image max height.
		/// </summary>
		private int hmax;
		/// <summary>
		/// wmin - image min width.
		/// </summary>
		private int wmin;
		/// <summary>
		/// wmax - image max width.
		/// </summary>
		private int wmax;
		/// <summary>
		/// height - holds height for storing in RO Database.
		/// </summary>
		private int height;
		/// <summary>
		/// width - holds width for storing in RO Database.
		/// </summary>
		private int width;
		#endregion

		#region DLLImport
		/// <summary>
		/// This windows function will get the windows short pathname.
		/// </summary>
		/// <param name="lpszLongPath">Long pathname.</param>
		/// <param name="lpszShortPath">Short Pathname.</param>
		/// <param name="cchBuffer">Character Buffer size</param>
		/// <returns>Returns in reference to a stringbuilder the short pathname</returns>
		[DllImport("kernel32.dll", SetLastError=true, CharSet=CharSet.Auto)]
		public static extern void GetShortPathName([MarshalAs(UnmanagedType.LPTStr)]  string lpszLongPath,
			[MarshalAs(UnmanagedType.LPTStr)]  StringBuilder lpszShortPath,
			[MarshalAs(UnmanagedType.U4)]  int cchBuffer);
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Random random = new System.Random();
		private int MAXLT = 60;		/* maximum number of lines	*/
		private int MAXWT = 84;		/* maximum width in characters	*/
		private int STDCPI = 12;	/* standard characters per inch	*/
		private int STDLPI = 6;		/* standard lines per inch	*/
		private int DPPL = 120;
		private int DPPC = 60;
		#endregion

        /// <summary>
        /// constructor builds the control.
        /// </summary>
        /// <param name="myelem">XML element where we get RO data.</param>
        /// <param name="myschema">XmlSchema which describes the RO data</param>
        /// <param name="reqfields">ArrayList of fields which may have their required fields overridden by office-specific info.</param>
        public ctlXMLEdit(RODBInterface.ObvolorXmlElement myelem, XmlSchema myschema, ArrayList reqfields)
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();

			//
			// Add any constructor code after InitializeComponent call
			//
			zmtooltip = new System.Windows.Forms.ToolTip();


			/*  Fill in the hash table.  The xml element names (taken from the schema) will be the keys and the
			 *  pointers to the textbox that displays them is the value.
			 */
			myHT = new Hashtable();
			// Layout starts at (8,10). Every label, textbox and group box advances screeny, which
			// also drives GetMaxLength.
			tabindx = 0;
			screenx = 8;
			screeny = 10;
			MaxWidth = 0;
			mysavexml = false;
			dosaveflag = false;
			editelem = myelem;
			editdoc = myelem.OwnerDocument;
			myXmlSchema = myschema;
			GraphicsText = null;
			GraphicsFiletextbox = null;
			string mypath = System.Windows.Forms.Application.StartupPath;
			// ROAPP.INI is read from the current directory, not the startup path.
			string inipath = System.IO.Directory.GetCurrentDirectory() + "\\ROAPP.INI";
			IniReader inifile = new IniReader(inipath);
			DefaultGraphicFileExtension = inifile.ReadString("ROApp", "Extention", "");
			// If ROAPP.INI gives no extension and the application runs from a VE-PROMS.NET\BIN
			// path, WELDAZA.INI next to it is read. Otherwise ".TIF" is the default.
			if (DefaultGraphicFileExtension.Equals(""))
			{
				string mypathuc = mypath.ToUpper();
				int indx = mypathuc.IndexOf("VE-PROMS.NET\\BIN");
				if (indx >= 0)
				{
					string promsinistr = mypath.Substring(0, indx);
					promsinistr += "VE-PROMS\\WELDAZA.INI";
					IniReader promsini =  new IniReader(promsinistr);
					DefaultGraphicFileExtension = promsini.ReadString("Graphics", "defaultext", ".TIF");
				}
				else
					DefaultGraphicFileExtension = ".TIF";
			}
			// Ensures the extension has a leading dot, for example "tif" becomes ".tif", because
			// it is appended straight onto filenames that have no dot.
			if (!DefaultGraphicFileExtension.StartsWith("."))
				DefaultGraphicFileExtension = "." + DefaultGraphicFileExtension;

			/* Now create all the controls and fill in the textboxes.  */
			DisplaySchemaControls(myXmlSchema);
			DisplayFieldContents(myelem);
			SetRequiredFields(reqfields);
			// Turned on only after loading. Until then, TextChanged and CheckedChanged events
			// fired by filling the controls do not mark the data as changed.
			dosaveflag = true;
		}

		/// <summary>
		/// DoSet - set the required flag and message on a textbox associated with a control.
		/// </summary>
		/// <param name="hwnd">Textbox associated with a particular control.</param>
		/// <param name="msg">Text to be set as required message.</param>
		private void DoSet(TextBox hwnd, string msg)
		{
			TextBoxAttrTag tag;


			if( hwnd == null) return;
			if( hwnd.Tag != null )
			{
				tag = (TextBoxAttrTag) hwnd.Tag;
				tag.SetRequired(true);
				tag.SetRequiredMessage(msg);
				// Writes the modified copy back. Without this the required flag is lost.
				hwnd.Tag = tag;
			}
		}

		/// <summary>
		/// SetRequiredFields - go through the list of required fields and set them as required.
		/// </summary>
		/// <remarks>
		/// The list is anything like Date,Review Lead or Date, Review Date we’re assuming that it’s a radio button set for Review Lead and Review Date.
		/// </remarks>
		/// <param name="reqfields">Arraylist of office specific required fields.</param>
		private void SetRequiredFields(ArrayList reqfields)
		{
			object myobj;
			TextBox mytextbox;
			string element;
			string reqmsg;
			int indx;
			string combofld;
			TextBoxAttrTag tag;

			foreach (string str in reqfields)
			{
				// Each entry is "element<TAB>message". The message keeps the leading tab. An entry
				// with no tab makes Substring throw.
				indx = str.IndexOf('\t');
				/* fields are separated by a tab */
				element = str.Substring(0, indx);
				reqmsg = str.Substring(indx, str.Length - indx);
				myobj = null;

				myobj = myHT[element];
				if( myobj == null )
				{
					/* could be a date field, so we have hopefully a group of four and are setting all to required. */
					myobj = myHT[element + "a"];
					if( myobj != null )      /* if we find the first then set them all */
					{
						DoSet((TextBox) myobj, reqmsg);
						DoSet((TextBox) myHT[element+"b"], reqmsg);
						DoSet((TextBox) myHT[element+"c"], reqmsg);
						DoSet((TextBox) myHT[element+"d"], reqmsg);
					}

				}
				else
				{
					if( myobj != null )
					{
						mytextbox = (TextBox) myobj;
						if( mytextbox.Tag != null )
						{
							tag = (TextBoxAttrTag) mytextbox.Tag;
							tag.SetRequired(true);
							tag.SetRequiredMessage(reqmsg);
							// Writes the modified tag copy back into the textbox.
							mytextbox.Tag = tag;
						}
					}
				}		// if in hashtable
			}		//foreach
}		//setrequired

		/// <summary>
		/// DisplayFieldContents - Goes through a XmlNode of RO data and displays it in the appropriate column.
		/// If the screendata doesn’t have a node for the XML element we ignore the discrepancy, i.e., screendata may have data we don’t handle in schema.
		/// </summary>
		/// <param name="node">Parent node of which the data will be children (these nodes are further defined in the String (xml element name) and defined
		/// in the parallel XmlSchema).</param>
		private void DisplayFieldContents(XmlNode node)
		{
			object myobj;
			TextBox mytextbox;
			XmlNode child;
			string eltname;
			TextBoxAttrTag tbattr;
			RadioButton radiobtn;
			GroupBox radiobox;


			foreach (string str in myHT.Keys)
			{
				myobj = myHT[str];
				mytextbox = (TextBox) myobj;
				// Fields are looked up as direct children first, then one level down, because
				// image fields are stored under their image parent element.
				child = node.SelectSingleNode(str);    /* will this park a pointer to the element named str? */

				/* if the element is not a direct child, look for it one level down (e.g. under an image element) */
				if (child == null) child = node.SelectSingleNode("*/" + str);
				if( child != null )
				{
					mytextbox.Text = child.InnerText;
					if( mytextbox.Tag != null)
					{
						tbattr = (TextBoxAttrTag) mytextbox.Tag;
						radiobtn = tbattr.GetRadio;
						if( radiobtn != null )
						{
							radiobox = (GroupBox) radiobtn.Parent;
							// A non-null GroupBox Tag means the group's choice was already made
							// during this load. RestoreData clears it so the choice can be made
							// again.
							if( radiobox.Tag == null && !radiobtn.Checked )   /* don't consider a radio button of a group already processed */
							{
								// Choice alternatives share an element name except for their last
								// character. Dropping it gives the base name used to find the
								// sibling alternatives.
								eltname = str.Substring(0, str.Length - 1);
								// The button is checked only if its element is the first stored
								// alternative of its group. SaveData prepends the checked
								// alternative's element, so the selection survives a reload.
								XmlNode peer = editelem.FirstChild;     /* we want to find the first occurrence of any item that matches str */
								bool firstpeer = true;
								while (peer != null)
								{
									if (peer.Name.Substring(0, peer.Name.Length - 1) == eltname)
									{
										if( peer.Name == str ) /* if the element in the RO data (peer) is the one we're showing then */
										{
											if (firstpeer)
											{
												radiobtn.Checked = true;
												// Marks the group as decided, so alternatives met
												// later in the loop cannot override the choice.
												radiobtn.Parent.Tag = true;
											}
											break;
										}
										firstpeer = false;
									}
									peer = peer.NextSibling;
								}
							}		// if radiobox.Tag == null
						}

						if( tbattr.GetImageChild )    
						{
							if( str == "Image_Filename" )
							{
								// A stored Image_Filename is "<date> <filename>". The date before
								// the first space goes back into the tag and only the filename is
								// shown. SaveData rejoins the two parts.
								int indxspace = mytextbox.Text.IndexOf(" ");
								if(indxspace >= 0)
								{
									tbattr.SetImageDate(mytextbox.Text.Substring(0, indxspace));
									mytextbox.Tag = tbattr;
									mytextbox.Text = mytextbox.Text.Substring(indxspace + 1, mytextbox.Text.Length - indxspace - 1);
								}
							}
						}
						// Convert.ToInt32 throws if the stored width or height is not an integer.
						if( tbattr.GetImageChild && str == "Image_Width")
							width = Convert.ToInt32(mytextbox.Text);
						if( tbattr.GetImageChild && str == "Image_Height")
							height = Convert.ToInt32(mytextbox.Text);
					}	// if mytag != null
				}		// if child != null
			}		// foreach
			// Works out the image limits once the filename is loaded, using the height read above.
			if( GraphicsFiletextbox != null && GraphicsFiletextbox.Text != "" )
				UpdateHtWd();
		}		// display

		/// <summary>
		/// GetGraphicsFiletextbox - Retrieves textbox where we display the graphics filename.
		/// </summary>
		/// <returns>Textbox or null if user didn't specify a graphics filename</returns>
		public TextBox GetGraphicsFiletextbox()
		{
			return GraphicsFiletextbox;
		}

		/// <summary>
		/// GetMaxWidth - returns maximum width of control; for forms layout.
		/// </summary>
		/// <returns>Maximum width of control</returns>
		public int GetMaxWidth()
		{
			// Adds a right margin for the form layout: 60 pixels when the widest control is under
			// 30, otherwise 30.
			if( MaxWidth < 30 )
				return MaxWidth + 60;
			else
				return MaxWidth + 30;
		}


		/// <summary>
		/// GetMaxLength - gets this formview's maximum height or length; for forms layout.
		/// </summary>
		/// <returns>The length or height of the form</returns>
		public int GetMaxLength()
		{
			// Adds 50 pixels of bottom margin below the last control placed.
			return screeny + 50;
		}

		/// <summary>
		/// SetNotSaved - Provides a way for outside routines to tell us we should act as if data has changed since last save, e.g. a trim in 
		///  the edit form's InnerXML.
		/// </summary>
		public void SetNotSaved()
		{
			mysavexml = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Removes the tooltip entries before the textboxes are disposed.
			zmtooltip.RemoveAll();
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// RestoreData- routine for Cancel command; restore from InnerXML saved in memory
		/// </summary>
		public void RestoreData()
		{
			/* why don't we just do text = "" in the fields?  Because we don't touch the 
			* textbox until we put it into hashtable and then it shows up redundantly.
			*/
			dosaveflag = false;		// turn off do save, we'll turn it back on after we restore the fields.
			mysavexml = false;		// no need to save right now.

			TextBox mytextbox;
			string keyname;
			object myobj;
			TextBoxAttrTag tbattr;
			RadioButton radiobtn;
			GroupBox radiobox;


			foreach (string str in myHT.Keys)
			{
				keyname = str;
				myobj = myHT[keyname];
				mytextbox = (TextBox) myobj;
				mytextbox.Text = "";
				tbattr = (TextBoxAttrTag) mytextbox.Tag;
				radiobtn = tbattr.GetRadio;
				if( radiobtn != null )
				{
					radiobox = (GroupBox) radiobtn.Parent;
					// Clears the group's "already decided" mark, so DisplayFieldContents can check
					// a radio button again.
					radiobox.Tag = null;   /* can't do a radio checked for this group when restoring */
				}

			}		// foreach string

			// Reloads from editelem, which reflects whatever was last saved or restored with
			// RestoreInnerXml.
			DisplayFieldContents(editelem);
			dosaveflag = true;
		}

		/// <summary>
		/// This routine is to tell if anything has changes since it was loaded; so containing
		/// class doesn't have to do a tricky check to see if anything's changed.
		/// </summary>
		/// <returns>false if nothing changed</returns>
		public bool DataChanged()
		{
			if( mysavexml )
				return true;
			else
				return false;

		}


		/// <summary>
		/// Retore the xml element that we are editing to its original xml text
		/// </summary>
		/// <param name="savedInnerXml">Xml to restore to</param>
		public void RestoreInnerXml(string savedInnerXml)
		{
			// Replaces the edited element's children. The textboxes are not refreshed here, so
			// call RestoreData afterwards.
			editelem.InnerXml = savedInnerXml;
		}

		/// <summary>
		/// SaveData - saves the data; make sure elements match keywords in schema.
		/// Note that we look for the case where we have deleted something already entered in XML because editelem.SelectSingleNode(str) above will fail
		/// </summary>
		/// <returns>true if something was saved</returns>
		public bool SaveData()
		{
			TextBox mytextbox;
			TextBoxAttrTag tbattr;
			string datestr = null;
			object myobj;
			string eltname;
			string messagestring;
			string errtype;
			MessageBoxButtons buttons;
			DialogResult retval;
			XmlNode child;
			XmlNode parnode;
			XmlNode newchild;
			XmlNode imageparent;
			bool imgparentrequired;
			string imgparname;
			RODBInterface.ObvolorXmlElement image;
			RODBInterface.ObvolorXmlElement imgchild;
			RadioButton radiobtn;
			


			// Nothing is written unless a change was flagged since the last load or save.
			if( mysavexml == true )
			{
				foreach (string str in myHT.Keys)
				{
					eltname = str;
					myobj = myHT[str];
					mytextbox = (TextBox) myobj;
					datestr = null;
					if( mytextbox.Tag != null )    /* is it a required field and is it empty; we do this check as we go through a loop here
					                                * because we also collect the image date for graphics file setup.
					                                */
					{
						tbattr = (TextBoxAttrTag) mytextbox.Tag;
						// Hidden textboxes, such as unselected radio alternatives, are never
						// required even if flagged.
						if( tbattr.GetRequired && mytextbox.Visible && (mytextbox.Text == null || mytextbox.Text == "" ) )
						{
							messagestring = CvtFldToUserFld(eltname) + " must be entered because it is\nused to define the " + tbattr.GetRequiredMessage;
							errtype = "Error on Save RO Data";
							buttons = MessageBoxButtons.OK;
							retval = MessageBox.Show(messagestring, errtype, buttons);
							return false;
						}
						else
							datestr = tbattr.GetImageDate;
					}


					child = editelem.SelectSingleNode(eltname);    /* does this child element exist already (data replacement case) */
					if( child == null )
					{
						/* if the element is not a direct child, look for it one level down (e.g. under an image element) */
						child = editelem.SelectSingleNode("*/" + eltname);
					}

					// An emptied field removes its stored element instead of keeping an empty one.
					if( (mytextbox.Text == null || mytextbox.Text == "") && (child != null) )     /* if no text and we have a data element we need to delete it */
					{
						parnode = child.ParentNode;
						parnode.RemoveChild(child);
					}
					else
					{
						if( child != null )     /* replacement */
						{
							// Keeps the "<date> <filename>" format that DisplayFieldContents
							// splits apart.
							if( eltname == "Image_Filename" )
								child.InnerText = datestr + " " + mytextbox.Text;
							else
								child.InnerText = mytextbox.Text;
						}
						else		/* New add of data */
						{
							if( mytextbox.Text != null && mytextbox.Text != "" )
							{
								imgparentrequired = false;
								if( mytextbox.Tag != null )
								{
									tbattr = (TextBoxAttrTag) mytextbox.Tag;
									if( tbattr.GetImageChild )
										imgparentrequired = true;
								}

								// Image fields are created under their image parent element, which
								// is added the first time it is needed.
								if(imgparentrequired)      /* need a parent node (image) in which to write this stuff */
								{
									tbattr = (TextBoxAttrTag) mytextbox.Tag;
									imgparname = tbattr.GetImageName;
									imageparent = editelem.SelectSingleNode(imgparname);
									if( imageparent == null )
									{
										imgchild = (RODBInterface.ObvolorXmlElement) editdoc.CreateElement(imgparname);
										editelem.AppendChild(imgchild);
										image = imgchild;
									}
									else
										image = (RODBInterface.ObvolorXmlElement) imageparent;

									imgchild = (RODBInterface.ObvolorXmlElement) editdoc.CreateElement(eltname);
									if( eltname == "Image_Filename")
										imgchild.InnerText = datestr + " " + mytextbox.Text;
									else
										imgchild.InnerText = mytextbox.Text;
									image.AppendChild(imgchild);
								}
								else
								{
									newchild = (RODBInterface.ObvolorXmlElement) editdoc.CreateElement(eltname);
									newchild.InnerText = mytextbox.Text;
									editelem.AppendChild(newchild);
									// The new child element is needed below to move a checked
									// radio alternative to the front.
									child = newchild;
								}
							}
						}		// if/else child  is null
						if( mytextbox.Tag != null )
						{
							tbattr = (TextBoxAttrTag) mytextbox.Tag;
							radiobtn = tbattr.GetRadio;
							if( radiobtn != null )
							{
								// Moves the selected alternative's element to the front of its
								// parent, which is how the choice is read back on load.
								if( radiobtn.Checked && child != null )
								{
									parnode = child.ParentNode;
									parnode.RemoveChild(child);
									parnode.PrependChild(child);
								}
							}
						}


					}
				}		// foreach key
				// Cleared only after every field is written. An early return for a missing
				// required field leaves the data marked as changed.
				mysavexml = false;

				return true;
			}		// if mysavexml - if this is false then nothing needs to be saved

			return false;
		}		// SaveData

		/// <summary>
		/// InitializeComponent- initialize the schema and graphics button.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnFindFile = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnFindFile
			// 
			this.btnFindFile.Location = new System.Drawing.Point(608, 8);
			this.btnFindFile.Name = "btnFindFile";
			this.btnFindFile.Size = new System.Drawing.Size(96, 24);
			this.btnFindFile.TabIndex = 1;
			this.btnFindFile.Text = "Find File";
			this.btnFindFile.Visible = false;
			this.btnFindFile.Click += new System.EventHandler(this.btnFindFile_click);

			this.ResumeLayout(false);
			this.Controls.Add(this.btnFindFile);
	}

		/// <summary>
		/// DisplaySchemaControls - loop through schema and display controls
		/// </summary>
		/// <param name="myXmlSchema">XmlSchema that will tell us what XML elements are allowed in an RO in VE-PROMS</param>
		private void DisplaySchemaControls(XmlSchema myXmlSchema)
		{
			bool firstone = true;

			try
			{
				foreach( XmlSchemaObject schemaobj in myXmlSchema.Items )
				{
					// The first top-level element is skipped. Fields come only from the complex
					// types that follow it.
					if( schemaobj is XmlSchemaElement && firstone == true )
					{
						firstone = false;
						continue;
					}
					if( schemaobj is XmlSchemaComplexType )
						DisplayXmlSchemaComplexType((XmlSchemaComplexType) schemaobj);
				}

			}
			catch (Exception e)
			{
				// A schema error is shown to the user rather than thrown, so the control still
				// appears with whatever fields were built.
				MessageBox.Show(e.ToString(), "Error displaying fields from schema");
			}

		}


		/// <summary>
		/// DisplayXmlSchemaComplexType - display a complex type
		/// </summary>
		/// <param name="complexType">Element containing complex type for RO</param>
		private void DisplayXmlSchemaComplexType(XmlSchemaComplexType complexType)
		{
			// Only complex types without simpleContent or complexContent are laid out.
			if( complexType.ContentModel == null )
			{
				if( complexType.Particle != null )
					DisplayXmlSchemaParticle(complexType.Particle);
			}
		}

		/// <summary>
		/// DisplayXmlSchemaSimpleType - setup a textbox
		/// </summary>
		/// <param name="simpleType">Element containing simple type</param>
		/// <param name="mytextbox">Textbox where this field will be displayed/entered</param>
		/// <param name="radio">Radio button parent associated with this field or null if not one</param>
		/// <param name="img">true if this is an attribute/field under Image tag</param>
		/// <param name="imgname">Image tag name or null</param>
		/// <returns></returns>
		private string DisplayXmlSchemaSimpleType(XmlSchemaSimpleType simpleType, TextBox mytextbox, RadioButton radio, bool img, string imgname)
		{
			string pattern = null;
			string annotation = null;
			object annobj;
			XmlSchemaDocumentation annodoc;
			XmlNode[] textnodes;
			XmlSchemaFacet facet;

			/* if this element has an annotation then replace the name with the text
			* of the (up to first |) documentation which is the text annotation.
			*/
			if( simpleType.Annotation != null )
			{
				// Only the first annotation item is used, and only the text of its first node.
				annobj = simpleType.Annotation.Items[0];
				if( annobj is XmlSchemaDocumentation )
				{
					annodoc = (XmlSchemaDocumentation) annobj;
					textnodes = annodoc.Markup;
					annotation = textnodes[0].InnerText;
					// This annotation marks the graphics filename field. The Find File button is
					// placed to the right of the field and shown, and the annotation is not
					// displayed as a label.
					if( annotation == "OBVOLOR_FINDFILE" )
					{
						btnFindFile.Location = new System.Drawing.Point(mytextbox.Location.X + mytextbox.Width + 50, mytextbox.Location.Y - 2*(int)mytextbox.Font.GetHeight());
						btnFindFile.Visible = true;
						GraphicsFiletextbox = mytextbox;
						GraphicsFiletextbox.LostFocus +=new EventHandler(GraphicText_lostfocus);
						annotation = null;
					}
					if( annotation != null && annotation != "" )
					{
						// An annotation containing "Lines" marks the height field, and one
						// containing "Character" marks the width field. Both recalculate the other
						// dimension when they lose focus.
						if( annotation.IndexOf("Lines") >= 0 )
						{
							GraphicsHttextbox = mytextbox;
							mytextbox.LostFocus += new EventHandler(GraphicsHt_lostfocus);
						}
						if( annotation.IndexOf("Character") >= 0 )
						{
							GraphicsWdtextbox = mytextbox;
							mytextbox.LostFocus += new EventHandler(GraphicsWd_lostfocus);
						}
					}
				}
			}

			/* there should be a restriction for every field - the restrictions define the text datatype
			* and maxlength - some have a additional pattern which we want to use for validating the data input.
			*/
			if( simpleType.Content is XmlSchemaSimpleTypeRestriction )
			{
				XmlSchemaSimpleTypeRestriction rest = (XmlSchemaSimpleTypeRestriction) simpleType.Content;
				/* normalizedString is the datatype for a XML element (i.e., the <Image_Filename> with text (maxlength in chars) into which we want to lay down a single line if possible (isMultiline = false)  */
				if( rest.BaseTypeName.Name == "normalizedString" )
					mytextbox.Multiline = false;
				else
				{
					mytextbox.Multiline = true;
					mytextbox.AcceptsReturn = true;
					mytextbox.Height = (int) mytextbox.Font.GetHeight() * 4;
					mytextbox.ScrollBars = ScrollBars.Vertical;
					zmtooltip.SetToolTip(mytextbox, "Press Shift F2 To Zoom");
				}

				/* RO schema has all fields with maxlength tags explaining the number of characters for the field */
				foreach( XmlSchemaFacet baseObject in rest.Facets )
				{
					if( baseObject is XmlSchemaMaxLengthFacet )
					{
						// MaxLength is enforced only on single-line fields.
						if( mytextbox.Multiline == false )			// if it's a single line field then we set the confines - otherwise we don't as it will spill over into next textbox.
							mytextbox.MaxLength = Convert.ToInt32(baseObject.Value);
						int len = Convert.ToInt32(baseObject.Value);

						// Very short fields get one extra character of width so the text stays
						// readable.
						if (len < 5) len++; 

						// Width is roughly one font point per character. For example a
						// 20-character field in a 9-point font is 180 pixels wide.
						mytextbox.Width = (int) mytextbox.Font.SizeInPoints * len;

						MaxWidth = (mytextbox.Width > MaxWidth ? mytextbox.Width : MaxWidth);
					}
					else if( baseObject is XmlSchemaPatternFacet )
					{
						facet = baseObject;
						pattern = facet.Value;
					}

				}		// foreach baseObject
			}		// simpletype restriction
			// A tag already set is kept, so earlier settings are not overwritten.
			if( mytextbox.Tag == null )
			{
				TextBoxAttrTag tag = new TextBoxAttrTag(false, pattern, radio, img, img ? imgname : null, null);
				mytextbox.Tag = tag;
			}

			return annotation;
		}


		/// <summary>
		/// DisplayXmlSchemaParticle- do the equivalent of recursion for conplex types that are really sequences.
		/// </summary>
		/// <param name="particle">Element containing Schema Complex Type for this particular RO field or grouping (element, sequence, choice types only)</param>
		private void DisplayXmlSchemaParticle(XmlSchemaParticle particle)
		{

			if(particle is XmlSchemaElement)	/* handles case of no radio button - just one element in element */
				DisplayXmlSchemaElement((XmlSchemaElement) particle);
			else if(particle is XmlSchemaSequence )   /* case of more than one element (sequence) - recurse for each sequence */
			{
				foreach( XmlSchemaParticle seq in ((XmlSchemaSequence) particle).Items )
					DisplayXmlSchemaParticle(seq);
			}
			/* choice handles the radio button and a group containing all radio buttons for a particular field where text datatype may differ among fields */
			else if(particle is XmlSchemaChoice )		
				DisplayXmlSchemaChoice((XmlSchemaChoice) particle);
			else
				MessageBox.Show(particle.ToString(), "Not Implemented for this type");

		}


		/// <summary>
		/// DisplayXmlSchemaRadioAndTextBox - setup a radio button
		/// </summary>
		/// <param name="element">XML schema element containing element for field; normally a simple element, not a complex type</param>
		/// <param name="gbox">GroupBox window which is like a frame and which has the radio button inside it</param>
		/// <param name="first">If this is the first radio button; if first then mark it as checked; used when displaying content</param>
		/// <param name="x">The x cordinate for the radio button textbox</param>
		/// <param name="y">The y cordinate within the group box</param>
		/// <param name="boxx">The starting x cordinate for the radio buttons</param>
		/// <param name="retx">The Return x where we want textbox to be width wise</param>
		/// <param name="rety">Where we want the second row of radio buttons</param>
		private void DisplayXmlSchemaRadioAndTextBox(XmlSchemaElement element, GroupBox gbox, bool first, int x, int y, int boxx, ref int retx, ref int rety)
		{
			int yhight;
			RadioButton radiobtn = new RadioButton();

			radiobtn.Location = new Point(x, 20);
			// The name joins the element name and type name. radiocheckchg strips the converted
			// type name from it to get the element key in myHT.
			radiobtn.Name = element.Name + element.SchemaTypeName.Name;
			string reflname;
			// If the type name's second character is a digit, the first character is dropped
			// before the name is shown as the button text.
			if( element.SchemaTypeName.Name.Length > 1 &&  Char.IsDigit(element.SchemaTypeName.Name, 1))
				reflname = element.SchemaTypeName.Name.Substring(1, element.SchemaTypeName.Name.Length - 1);
			else
				reflname = element.SchemaTypeName.Name;
			radiobtn.Text = CvtFldToUserFld(reflname);
			radiobtn.TabIndex = 0;

			yhight = radiobtn.Height;

			if( first )
				radiobtn.Checked = true;					/* first radio button is checked */

			radiobtn.CheckedChanged += new EventHandler(this.radiocheckchg);	/* adds a checkbox setup */

			gbox.Controls.Add(radiobtn);
			TextBox rtextbox = new TextBox();
			// The textbox is added to the form, not the group box, and all alternatives share one
			// position inside the group's area. Only the checked alternative's box is visible.
			rtextbox.Location = new Point(boxx + 20, y + 25);
			if( first == false )
				rtextbox.Visible = false;											/* only the first radio graphics button 's textbox is visible after we're done */
			myHT.Add(element.Name, rtextbox);
			this.Controls.Add(rtextbox);
			rtextbox.TextChanged += new EventHandler(this.textbox_change);		/* adds a event handler change */
			rtextbox.GotFocus += new EventHandler(this.textbox_zoombtn);        /* adds a event handler gotfocus */
			rtextbox.KeyDown += new KeyEventHandler(this.MyOnKeyDown);          /* define key down handler for a textbook zoom control */
			gbox.Contains(rtextbox);

			DisplayXmlSchemaSimpleType((XmlSchemaSimpleType) element.SchemaType, rtextbox, radiobtn, false, null);

			// Reports the height and width used, so the group box can be sized to its largest
			// alternative.
			rety = yhight + 25 + rtextbox.Height;
			retx = rtextbox.Width;
		}


		/// <summary>
		/// DisplayXmlSchemaChoice - display a choice in a groupbox and use the first item as the groupbox label.
		/// </summary>
		/// <param name="choice">Element containing schema choice - which can be a list  of elements or a sequence of multi-element sequences.</param>
		private void DisplayXmlSchemaChoice(XmlSchemaChoice choice)
		{
			bool first = true;
			int x;
			int y;
			/* max wd  of the widest controls in a group box; max hite of the longest - for forms layout */
			int maxwd = 0;
			int maxhite = 0;
			GroupBox gbox = new GroupBox();
			gbox.SuspendLayout();
			gbox.Location = new System.Drawing.Point(screenx, screeny);			/* Put the choice (groupbox) at screenx, screeny for forms layout purposes */
			XmlSchemaElement element = (XmlSchemaElement) choice.Items[0];		/* get the first element name in the schema for this particular choice element */
			gbox.Name = element.Name;														/* name the groupbox element with the same name to avoid confusion */
			gbox.TabStop = false;

			string labelname = CvtFldToUserFld(element.Name);							/* the label for the groupbox is the first element in that group - removed the  last underscore */
			// Drops the trailing character that tells the alternatives apart, leaving the shared
			// group name as the label.
			gbox.Text = labelname.Remove(labelname.Length - 1, 1);
			x = screenx + 20;
			y = screeny + 20;

			int retx;
			int rety;
			int count;
			foreach( XmlSchemaObject baseObject in choice.Items )
			{
				retx = 0;
				rety = 0;
				DisplayXmlSchemaRadioAndTextBox((XmlSchemaElement) baseObject, gbox, first, x, y, screenx, ref retx, ref rety);
				first = false;										/* unchecks the radio buttons */

				maxhite = ( rety > maxhite ? rety : maxhite );						/* finds the highest textbox (rety = hight returned) */
				maxwd = ( retx > maxwd ? retx : maxwd );								/* finds the widest box (retx = width returned) */
				// Each alternative's radio button sits in a column 160 pixels to the right of the
				// previous one.
				x += 160;	/* assumes next column */
			}


			count = gbox.Controls.Count;
			// Moves the layout below the group box, leaving a 10-pixel gap.
			screeny = screeny + maxhite + 10;												/* increment the global screeny saving where the next textbox could be - see below */
			MaxWidth = (maxwd + 40 > MaxWidth ? maxwd + 40 : MaxWidth);
			gbox.Size = new System.Drawing.Size(maxwd + 40, maxhite + 10);
			this.Controls.Add(gbox);
		}




		/// <summary>
		/// DisplayXmlSchemaElement - display an element
		/// </summary>
		/// <param name="element">XmlSchemaElement containing a simple element (not a container like sequence or choice)</param>
		private void DisplayXmlSchemaElement(XmlSchemaElement element)
		{
			Label label = new Label();										/* label it with the text from lookup of element name */
			label.Location = new Point(screenx, screeny);				/* put label at screenx, screeny for forms layout */
			label.Name = element.Name;
			label.Text = CvtFldToUserFld(element.Name);
			label.AutoSize = true;
			this.Controls.Add(label);
			// Moves below the label, adding 3 pixels of padding.
			screeny = screeny + label.Height + 3;								/* increment screeny by height of label (3 is padding) */
			int saveysimple = screeny;

			if( element.SchemaType != null && element.SchemaType is XmlSchemaComplexType )
			{
				// A complex element becomes the parent name used for the image fields laid out
				// inside it.
				GraphicsText = element.Name;
				DisplayXmlSchemaComplexType((XmlSchemaComplexType) element.SchemaType);
				screeny += 30;
			}
			else
			{
				TextBox mytextbox = new TextBox();
				mytextbox.Location = new Point(screenx, screeny);
				myHT.Add(element.Name, mytextbox);
				tabindx++;

				this.Controls.Add(mytextbox);
				screeny = screeny + mytextbox.Height;
				mytextbox.TextChanged += new EventHandler(this.textbox_change);     /* sets up a callback in case the user changes the content of the textbox */
				mytextbox.Validating += new CancelEventHandler(this.textbox_Validating);
				mytextbox.GotFocus += new EventHandler(this.textbox_zoombtn);								/* put text in ToolTip */
				mytextbox.KeyDown += new KeyEventHandler(this.MyOnKeyDown);									/* For the Zoom Control */
				bool img = false;
				// Only these three names are stored under the image parent element.
				if( element.Name == "Image_Filename" || element.Name == "Image_Height" || element.Name == "Image_Width")
					img = true;
				string annotation = DisplayXmlSchemaSimpleType((XmlSchemaSimpleType) element.SchemaType, mytextbox, null, img, GraphicsText);

				if( annotation != null )
				{
					Label annot = new Label();
					annot.Location = new Point(screenx + mytextbox.Width + 10, saveysimple);
					annot.Name = "annot" + screeny.ToString();
					annot.Text = annotation;
					annot.AutoSize = true;
					this.Controls.Add(annot);
				}
				screeny = screeny + mytextbox.Height;
			}
		}

		/// <summary>
		/// ctlXMLEdit_Load - Load the control.
		/// </summary>
		/// <param name="sender">Object sending the event.</param>
		/// <param name="e">Arguments related to the event.</param>
		private void ctlXMLEdit_Load(object sender, System.EventArgs e)
		{
		}

		#region Textbox callbacks
		/// <summary>
		/// textbox_change - called when the textbox is changed; user changed content
		/// </summary>
		/// <param name="sender">Textbox object which triggered the event</param>
		/// <param name="e">Event type</param>
		private void textbox_change(object sender, System.EventArgs e)
		{
			if( dosaveflag )
				mysavexml = true;			// ok if we're not in initialization
		}


		/// <summary>
		/// radiocheckchg - called when a radio button changes
		/// </summary>
		/// <param name="sender">Textbox object which triggered the event</param>
		/// <param name="e">Event type</param>
		private void radiocheckchg(object sender, System.EventArgs e)
		{
			RadioButton radiobtn = (RadioButton) sender;
			TextBox radiotextbox;
			string filtered;
			string reflectiveField; 

			if( dosaveflag )
				mysavexml = true;

			// The button text is the display form of the type name. Converting it back and
			// removing it from the button name leaves the element key, for example Name
			// "Date_aDays" with Text "Days" gives key "Date_a".
			filtered = CvtUserFldToFld(radiobtn.Text);   /* remove spaces so we get the radio button's own textbox's name */
			reflectiveField = radiobtn.Name.Replace(filtered, "");

			object myobj = myHT[reflectiveField];
			if( myobj == null )
				return;	 		/* oops - controls mess up */
			
			radiotextbox = (TextBox) myobj;
			// Shows only the checked alternative's textbox. This also affects SaveData, because
			// hidden fields skip the required-field check.
			radiotextbox.Visible = radiobtn.Checked;								/* textbox visibility is toggled by this call back */
		}

				/// <summary>
		/// CvtUserFldToFld - goes through a string given as a userfld and converts it to the schema fld name
		/// </summary>
		/// <param name="fldname">The userfld name which will be changed to a valid XML tag name for storage in the xml store file</param>
		/// <returns>Converted field name</returns>
		private string CvtUserFldToFld(string fldname)
		{
			string workingfld;

			if( fldname.Length < 2 )
				return fldname;
			// A leading digit gets a "__" prefix so the result can start an XML element name. For
			// example "2nd Date" becomes "__2nd__Date".
			if( Char.IsDigit(fldname, 0) )
				workingfld = "__" + fldname;
			else
				workingfld = fldname;

			// Spaces become "__" here. This must happen before the loop below, which would
			// otherwise encode each space as "-._032".
			string nospace = workingfld.Replace(" ", "__");

			/* XML - presave cleanup; you can't have spaces in an xml document tag. */
			int len = nospace.Length;
			int i = 0;
			string allowabletrans = "-._";						
			string myfield = "";
			char onechar;

			while(i < len)
			{
				onechar = nospace[i];
				if( !Char.IsLetterOrDigit(onechar) && allowabletrans.IndexOf(onechar) == -1)		/* char is letter or digit or in list - allowabletrans */
				{
					// A character that is not a letter, digit or one of "-._" becomes the three
					// characters "-._" plus its decimal code in three digits. For example "/" (47)
					// becomes "-._047", so "A/B" becomes "A-._047B". CvtFldToUserFld reverses
					// this.
					int conv = (char) onechar;
					myfield = myfield + allowabletrans + conv.ToString("D3");			/* Adds at the end _ascii decimal */
				}
				else
				{
					myfield += onechar.ToString();
				}
				i++;
			}

			return myfield;
		}

		/// <summary>
		/// CvtFldToUserFld - goes through a string converting field names with tokens to characters.
		/// </summary>
		/// <param name="fldname">The field name from the XML store</param>
		/// <returns>The user field name for use on screen</returns>
		private string CvtFldToUserFld(string fldname)
		{
			string workingfld, hexchar;
			int len, i, conv;
			string allowabletrans = "-._";
			string myfield = "";
			int appearsat;

			if( fldname.Length < 2 )
				return fldname;
			// Inverse of CvtUserFldToFld. A "__" prefix is dropped only when a digit follows it,
			// so names that really start with "__" keep it.
			if( fldname.Substring(0, 2) == "__" && Char.IsDigit(fldname, 2) )
				workingfld = fldname.Substring(2, fldname.Length - 2);
			else
				workingfld = fldname;
			string nospace = workingfld.Replace("__", " ");

			len = nospace.Length;
			i = 0;
			/* handle the ascii character '---' which we don't allow in XML - convert to one of our favorites */
			if(nospace.Length < 6)
				appearsat = -1;
			else
				appearsat = nospace.IndexOf(allowabletrans, i);
			while(appearsat >= 0)
			{
				myfield = myfield + nospace.Substring(i, appearsat - i);
				// The three digits after the "-._" marker are read as a decimal character code.
				hexchar = nospace.Substring(appearsat+3, 3);
				conv = Convert.ToInt16(hexchar, 10);
				myfield = myfield + Convert.ToChar(conv).ToString();
				i = appearsat + 6;
				// The search stops once fewer than six characters remain. Anything left over is
				// copied unchanged after the loop.
				if( i + 6 > len )
					appearsat = -1;
				else
					appearsat = nospace.IndexOf(allowabletrans, i);
			}
			if( i < len )
				myfield = myfield + nospace.Substring(i, len- i);

			return myfield;
		}

		/// <summary>
		/// MyValidatingCode - checks the pattern
		/// </summary>
		/// <param name="tb">Textbox to be validated</param>
		private void MyValidatingCode(TextBox tb)
		{
			TextBoxAttrTag tag = (TextBoxAttrTag) tb.Tag;
			string itterm = tag.GetPattern;
			if( itterm != null )
			{
			}
		}

		/// <summary>
		/// textbox_zoombtn - called when a textbox receives focus - establish that you may be here when the z button is pressed.
		/// </summary>
		/// <param name="sender">Object sending the event.</param>
		/// <param name="e">Arguments related to the event.</param>
		private void textbox_zoombtn(object sender, System.EventArgs e)
		{
			TextBox textbox = (TextBox) sender;
			// Only multi-line boxes and the graphics filename box can be zoomed. Any other box
			// clears the target, so Shift+F2 reports an error.
			if( textbox.Multiline || (textbox == GraphicsFiletextbox) )
				zoomtextbox = textbox;
			else
				zoomtextbox = null;

		}

		/// <summary>
		/// textbox_Validating - validate entered data; takes place as you leave a field navigating to another.
		/// </summary>
		/// <param name="sender">Object sending the event.</param>
		/// <param name="e">Arguments related to the event.</param>
		private void textbox_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				MyValidatingCode((TextBox) sender);
			}
			catch(Exception ex)
			{
				e.Cancel = true;
				MessageBox.Show(ex.ToString(), "Error in validation");
			}
		}

		/// <summary>
		/// MyOnKeyDown - 
		/// </summary>
		/// <param name="objSender"></param>
		/// <param name="kea"></param>
		private void MyOnKeyDown(Object objSender, KeyEventArgs kea)
		{
			// Checks the Shift bit alone, so Ctrl+Shift+F2 also opens the zoom.
			if( (((int) kea.Modifiers & (int) Keys.Shift) == (int) Keys.Shift ) && kea.KeyCode == Keys.F2 )
			{
				/* did user just press shift F2?  Wants to zoom? */
				if( zoomtextbox == null)
				{
					MessageBox.Show("Must have cursor in text box which should be zoomed.");
					return;		/* must not have an zoom control in an editable box */
				}

				// zoomtextbox was checked for null just above. btnZoom_click reads it without
				// checking.
				btnZoom_click(null, null);   /* set parameters null - this isn't a regular event call back */
			}

			return;
		}


		/// <summary>
		/// btnZoom_click - zoom the current textbox, or view its graphics file.
		/// </summary>
		/// <param name="sender">Object sending the event.</param>
		/// <param name="e">Arguments related to the event.</param>
		public void btnZoom_click(Object sender, EventArgs e)
		{
			TextBoxAttrTag tag;
			bool findfile = false;
			string filename;
			FileInfo myFileInfo;
			ZoomDialog zd;
			string zoomedtext;
			ImageDialog id;

			if( zoomtextbox.Tag != null)
			{
				tag = (TextBoxAttrTag) zoomtextbox.Tag;
				// A non-empty field under an image parent (the graphics filename) opens an image
				// viewer instead of the text zoom.
				if( tag.GetImageChild && zoomtextbox.Text != null && zoomtextbox.Text != "" )
					findfile = true;
			}
		
			if(findfile)
			{
				filename = zoomtextbox.Text;
				// A filename with no dot gets the default graphics extension, the same rule used
				// when the file is validated and measured.
				if(filename.IndexOf('.') == -1)
					filename += DefaultGraphicFileExtension;
				myFileInfo = new FileInfo(filename);
				if(!myFileInfo.Exists)
				{
					MessageBox.Show("Cannot view a missing graphics file.","Error");
				}
				else
				{
					id = new ImageDialog(filename); 
					id.ShowDialog();
				}

			}
			else
			{
				zd = new ZoomDialog(zoomtextbox.Text); 
				zd.ShowDialog();
				if(zd.DialogResult == DialogResult.OK)
				{
					zoomedtext = zd.ZoomText;
					zoomtextbox.Text = zoomedtext;			/* replaces textbox w/ zoomed box. */
				}
			}

		}

		/// <summary>
		/// GraphicText_lostfocus - parse to see if a valid filename has been entered
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GraphicText_lostfocus(object sender, EventArgs e)
		{
			TextBox text = (TextBox) sender;
			FileInfo f;
			MessageBoxButtons buttons;
			bool result;

			// Modified is true only for user edits, so filenames set by code are not checked again
			// here.
			if( text.Text != "" && text.Modified )
			{
				f = new FileInfo(text.Text);
				if(!f.Exists)
				{
					buttons = MessageBoxButtons.OK;
					MessageBox.Show("File does not exist.", "File Input Error", buttons);
					return;
				}

				result = ValidGraphicsFile(text.Text);
				if( !result )		/* we return false if we can't parse it out */
				{
					/* user input a bad filename - clear out width and height */
					if( text.Text != "" )
						text.Text = "";
					if( GraphicsWdtextbox.Text != "" )
						GraphicsWdtextbox.Text = "";
					if( GraphicsHttextbox.Text != "" )
						GraphicsHttextbox.Text = "";
				}
				else
				{
					GraphicsWdtextbox.Enabled = true;
					GraphicsHttextbox.Enabled = true;
					UpdateHtWd();
				}
			}

			// An empty filename disables the width and height fields.
			if( (text.Text == null || text.Text == "") )
			{
				GraphicsWdtextbox.Enabled = false;
				GraphicsHttextbox.Enabled = false;
			}
		}
		#endregion

		/// <summary>
		/// CalculatePromsDate - translate the windows datetime to seconds like we use for the last change in Proms.
		/// </summary>
		/// <param name="imgdate">The file datetime (last changed) datetime.</param>
		/// <returns>A string representing the last change date in seconds from 1970</returns>
		private string CalculatePromsDate(DateTime imgdate)
		{
			// Converts the time to seconds since 1970. The absolute value of the local offset at
			// 1970 is then added, so the result does not depend on the sign of the time zone.
			DateTime epochdate = new DateTime(1970, 1, 1, 0, 0, 0);
			DateTime epoch = epochdate.ToUniversalTime();
			long epochsecs = epoch.Ticks/10000000;

			DateTime convimgdate = imgdate.ToUniversalTime();
			long imgchangedate = convimgdate.Ticks/10000000;

			ThisTimeZone thistimezone = new ThisTimeZone();		 
			TimeSpan tsd = thistimezone.GetUtcOffset(epochdate);
			long timezone = Math.Abs(tsd.Ticks/10000000);
			long datediff = imgchangedate - epochsecs + timezone;

			string str = datediff.ToString();
			return str;
		}

		/// <summary>
		/// ValidGraphicsFile - parse the graphics filename to see if we can get the size i.e., suggested length, width.
		/// </summary>
		/// <param name="GraphicFileName">Text box containing what the user typed in.</param>
		/// <returns>True if were able to parse out the local name.</returns>
		private bool ValidGraphicsFile(string GraphicFileName)
		{
			string testfile = GraphicFileName;

			if( testfile == null || testfile == "" )
				return false;

			GraphicsWdtextbox.Enabled = true;
			GraphicsHttextbox.Enabled = true;

			if(testfile.IndexOf('.') == -1)
				testfile += DefaultGraphicFileExtension;

			FileInfo myFileInfo = new FileInfo(testfile);
			string extension = myFileInfo.Extension;

			if( extension == null )
			{
				MessageBox.Show("Missing file extension.","Error");
				return false;
			}
			// Only the three characters after the dot are compared, for example ".tiff" counts as
			// "TIF".
			string extuc = extension.Length >= 4 ? extension.Substring(1, 3).ToUpper() : "";
			if( (extuc != "BMP") && (extuc != "EMF") && (extuc != "GIF") && (extuc != "ICO") && (extuc != "JPG") && (extuc != "PNG") && (extuc != "TIF") && (extuc != "WMF") )
			{
				MessageBoxButtons buttons;
				buttons = MessageBoxButtons.OK;
				MessageBox.Show("Not a supported graphics file type.", "Unsupported extension.", buttons);
				return false;
			}

			// are we on a network?  Get the local name without a pathname.
			int backslashAt = testfile.LastIndexOf(Path.DirectorySeparatorChar);
			string localname;
			if( backslashAt > 0 )
				localname = testfile.Substring(backslashAt + 1, testfile.Length - backslashAt - 1);
			else
				localname = testfile;

			// If no local copy exists yet, the file is copied in and stamped with the source
			// file's write time.
			FileInfo f = new FileInfo(localname);
			if( !f.Exists )
			{
				myFileInfo.CopyTo(localname);

				// fill in the filename textbox so we can save it later
				GraphicsFiletextbox.Text = f.Name;
				TextBoxAttrTag tag = (TextBoxAttrTag) GraphicsFiletextbox.Tag;
				tag.SetImageDate(CalculatePromsDate(myFileInfo.LastWriteTime));
				GraphicsFiletextbox.Tag = tag;
				UpdateHtWd();
				return true;		// we didn't have one so we just copied it into the  directory
			}

			/* make sure our input file doesn't already exist - if it does, then just fix up width and length,
			 * but this if and else is just to keep from getting an exception.
			 */
			if( !myFileInfo.Exists )
			{
				MessageBox.Show("Input file doesn't exist.", "Error");
				return false;
			}

			int retcmp = String.Compare(myFileInfo.DirectoryName, f.DirectoryName, true);
			/* Check for 8.3 filenames and do the appropriate thing before testing below */
			if( myFileInfo.DirectoryName.IndexOf("~") >= 0 || f.DirectoryName.IndexOf("~") >= 0 )      /* if the file has an abreviated directory name handle it */
			{
				StringBuilder sFilePath = new StringBuilder(257);
				StringBuilder ssInput = new StringBuilder(257);
				GetShortPathName(myFileInfo.DirectoryName, ssInput, 257);
				GetShortPathName(f.DirectoryName, sFilePath, 257);
				retcmp = String.Compare(ssInput.ToString(), sFilePath.ToString(), true);
			}

			if( retcmp == 0 )
			{
				// if the local name (no pathname) matches exactly, then don't bother with copy or delete
				// see if our file  is newer, older, or different and offer to replace it with user selected
				// graphics file.
				TextBoxAttrTag tag = (TextBoxAttrTag) GraphicsFiletextbox.Tag;
				tag.SetImageDate(CalculatePromsDate(f.LastWriteTime));
				GraphicsFiletextbox.Tag = tag;

				return true;		// use what we've got.
			}

			string message = null;

			// Each prefix ends in "t" and is completed by "he selected file" below.
			if( f.LastWriteTime > myFileInfo.LastWriteTime )
				message = "A newer copy of t";
			else if( f.LastWriteTime < myFileInfo.LastWriteTime )
				message = "An older copy of t";
			else
			{
				if( f.Length != myFileInfo.Length )
					message = "A different copy of t";
			}

			message = message + "he selected file\nexists in the RO directory\n";
			message = message + "Do you want to replace it\n";
			message = message + "with the selected file?";


			MessageBoxButtons buttons2 = MessageBoxButtons.YesNoCancel;
			DialogResult myreturn = MessageBox.Show(message, "Graphics File Copy", buttons2);

			// Yes replaces the local copy. No and Cancel both return false, which reopens the file
			// dialog in btnFindFile_click.
			if( myreturn == DialogResult.Yes )
			{
				f.Delete();						/* delete current file, replace it with selected above */
				myFileInfo.CopyTo(localname, true);

				// fill in the filename textbox so we can save it later
				GraphicsFiletextbox.Text = f.Name;
				TextBoxAttrTag tag = (TextBoxAttrTag) GraphicsFiletextbox.Tag;
				tag.SetImageDate(CalculatePromsDate(f.LastWriteTime));
				GraphicsFiletextbox.Tag = tag;
				UpdateHtWd();
				return true;
			}
			else
			{
				/* a new file isn't being selected */
				if( myreturn == DialogResult.No )
				{
					return false;
				}
				else
				{
					return false;
				}

			}


		}	/* end else we already had graphics file */
		
		/// <summary>
		/// GraphicsHt_lostfocus - extract the user input for the height control line number.
		/// </summary>
		/// <param name="sender">Textbox object which triggered the event</param>
		/// <param name="e">Event type</param>
		private void GraphicsHt_lostfocus(object sender, EventArgs e)
		{
			TextBox htcontrol = (TextBox) sender;
			if( htcontrol.Modified )
			{
				try
				{
					int nuval = Convert.ToInt32(htcontrol.Text);
					setHtWdBasedUponHeight(nuval);
				}
				catch(Exception ex)
				{
					MessageBox.Show("Invalid Height Input", ex.ToString());
				}

			}
		}
		/// <summary>
		/// GraphicsWd_lostfocus - extract the user input for the width control character line length.
		/// </summary>
		/// <param name="sender">Textbox object which triggered the event</param>
		/// <param name="e">Event type</param>
		private void GraphicsWd_lostfocus(object sender, EventArgs e)
		{
			TextBox wdcontrol = (TextBox) sender;
			if( wdcontrol.Modified )
			{
				try
				{
					int nuval = Convert.ToInt32(wdcontrol.Text);
					setHtWdBasedUponWidth(nuval);
				}
				catch(Exception ex)
				{
					MessageBox.Show("Invalid Width Input", ex.ToString());
				}

			}
		}


		/// <summary>
		/// setHtWdBasedUponHeight - subroutine to set the width and height.
		/// </summary>
		/// <param name="nuval">The height.  A zero value gives default that fills the page in terms of height.</param>
		private void setHtWdBasedUponHeight(int nuval)
		{
			int max;
			int min;
			int adjust;
			
			int adjustedwidth;
			int adjustedhite;
			
			if(himage != 0)
			{

				if( nuval == 0 )
					nuval = ( himage + DPPL - 1 ) / DPPL ;	/* Round up to the next higher integer */

				// The height is clamped to the range set by UpdateHtWd.
				if( nuval > this.hmax )
					nuval = this.hmax;
				else if( nuval < this.hmin )
					nuval = this.hmin;

				adjustedhite = nuval;

				// width = lines * STDCPI * wimage / (STDLPI * himage), rounded half up by
				// doubling, adding 1 and halving. For example 10 lines of a 600x400 image gives
				// 2*72000/2400 = 60, then 61 >> 1 = 30 characters.
				max = nuval  * STDCPI * wimage;
				min = STDLPI * himage;
				adjust = 2 * max / min;		/* For round off */
				adjust = ( adjust + 1 ) >> 1;

				adjustedwidth = adjust;
			}
			else
			{
				adjustedwidth = adjustedhite = 0;
			}

			GraphicsWdtextbox.Text = adjustedwidth.ToString();
			GraphicsHttextbox.Text = adjustedhite.ToString();

		}		// SetHtWdBasedUponHeight




		/// <summary>
		/// setHtWdBasedUponWidth - subroutine to set the width and height.
		/// </summary>
		/// <param name="nuval">The width.  A zero value gives default that fills the page in terms of width.</param>
		private void setHtWdBasedUponWidth(int nuval)
		{
			int max;
			int min;
			int adjust;
			
			int adjustedwidth;
			int adjustedhite;
			
			if(himage != 0)
			{

				if( nuval == 0 )
					nuval = ( wimage + DPPC - 1 ) / DPPC;	/* Round up to the next higher integer */

				if( nuval > this.wmax)
					nuval = this.wmax;
				else if( nuval < this.wmin)
					nuval = this.wmin;

				adjustedwidth = nuval;

				// Mirror of the height case: height = chars * STDLPI * himage / (STDCPI * wimage),
				// with the same half-up rounding.
				max = nuval  * STDLPI * himage;
				min = STDCPI * wimage;
				adjust = 2 * max / min;		/* For round off */
				adjust = ( adjust + 1 ) >> 1;

				adjustedhite = adjust;
			}
			else
			{
				adjustedwidth = adjustedhite = 0;
			}

			GraphicsWdtextbox.Text = adjustedwidth.ToString();
			GraphicsHttextbox.Text = adjustedhite.ToString();

		}		// SetHtWdBasedUponWidth



		/// <summary>
		/// UpdateHtWd - calculates and stores values for maximul linecount, charactercount which size the graphics files so it is sized as a single pageof console output to display
		/// </summary>
		private void UpdateHtWd()
		{
			try
			{
				Bitmap bmp;
				string mypath;
				string testfile;
				FileInfo f;
				int newhighsetting;
				int newwidthsetting;

				mypath = Directory.GetCurrentDirectory();
				testfile = GraphicsFiletextbox.Text;
				if(testfile.IndexOf('.') == -1)
					testfile += DefaultGraphicFileExtension;

				f = new FileInfo(testfile);
				if( !f.Exists )
				{
					MessageBox.Show("Graphics File is missing", "Error");
					// A missing file resets all sizes to zero, which makes both setters write 0.
					himage = wimage = width = height = 0;
					return;
				}


				bmp = new Bitmap(testfile);

				// hmax is reset on every call so limits from a previous image do not carry over.
				this.hmax = this.MAXLT;

				himage = bmp.Height;		// these are members of the class
				wimage = bmp.Width;
				// The most lines that still fit within MAXWT characters. For example a 600x400
				// image gives 6*84*400/(600*12) = 28, under 60, so hmax = 28 and wmax = 84.
				newhighsetting = (int) (((float) STDLPI * (float) MAXWT * (float) himage) / ((float) wimage * STDCPI));

				if( (newhighsetting) < this.hmax )
				{
					this.hmax = newhighsetting;
					this.wmax = this.MAXWT;
				}
				else
				{
					// The image is taller than the page allows, so width is limited by the 60-line
					// height cap instead.
					this.wmax = (int) (((float) STDCPI * (float) this.hmax * (float) wimage) / ((float) himage * (float) STDLPI));
				}

				hmin = 1;
				// The smallest height that is at least 6 characters wide. For example 600x400
				// gives 6*6*400/7200 = 2, so hmin = 2 and wmin = 6.
				newwidthsetting = (int) ((float) (STDLPI * 6 * himage) / (float) (wimage * STDCPI));
				if( newwidthsetting > hmin )
				{
					hmin = newwidthsetting;
					wmin = 6;
				}
				else
				{
					wmin = (int) ((float) (STDCPI * wimage) / (float) (himage * STDLPI));
				}

				/* now set the HT WD based upon the current HT */
				setHtWdBasedUponHeight(height);

			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message.ToString(), "error on processing of graphics file");
			}

		}




		/// <summary>
		/// btnFindFile_click - button indicating file has been found - parse it and fill in the width, height.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnFindFile_click(Object sender, EventArgs e)
		{
			bool contin = false;

			while(!contin)
			{
				OpenFileDialog openFileDialog1 = new OpenFileDialog();

				openFileDialog1.InitialDirectory = Directory.GetCurrentDirectory();
				openFileDialog1.Filter = "Bitmap files (*.bmp)|*.bmp|" +
					"Enhanced Windows metafiles (*.emf)|*.emf|" +
					"Graphics Interchange Format (*.gif)|*.gif|" +
					"Icons (*.ico)|*.ico|" +
					"JPEG (*.jpg)|*.jpg|" +
					"Portable Network Graphics (*.png)|*.png|" +
					"TIFF (*.tif)|*.tif|" +
					"Windows Metafile (*.wmf)|*.wmf";

				// FilterIndex is 1-based, so 7 selects the TIFF entry.
				openFileDialog1.FilterIndex = 7;
				openFileDialog1.RestoreDirectory = true;
				openFileDialog1.CheckFileExists = true;


				// Cancelling the dialog ends the loop. A file rejected by ValidGraphicsFile shows
				// the dialog again.
				if( openFileDialog1.ShowDialog() != DialogResult.OK )
				{
					contin = true;
					continue;
				}
	
				string filen = openFileDialog1.FileName;

				contin = ValidGraphicsFile(filen);
				if(contin)
				{
					FileInfo myFileInfo = new FileInfo(filen);
					GraphicsFiletextbox.Text = myFileInfo.Name;
					UpdateHtWd();
				}
			}	// while
		}
	
		/// <summary>
		/// TextBoxAttrTag - stores information about textbox; maybe there is a better way to do this instead of the developer tag in Visual Studio but I don't know it.
		/// </summary>
		private struct TextBoxAttrTag
		{

			private bool required;        /* indicates that this field must be filled in, e.g., Title in reviewable unit == textbox */
			private string req_msg;		/* at the end of this message is the field that is required, e.g., Title, Review Lead, Review End Date in our example along with the required message define the requirement, e.g., Title must be entered because it is used to define the title of the review for an RO inside of a unit */           
			private string pattern;      /* a regular expression pattern the must be matched */
			private RadioButton radio;    /* parent radio button for this textbox, if it has one.  If it doesn't this is NULL. */
			private bool imagechild;         /* true if this element will be placed under an "Image" parent element */
			private string imagename;         /* this will be Image or whatever element this child should be placed under */
			private string imagedate;		/* A string which holds the imagedate (file creation date) that needs to be placed as a prefix in the imagefilename for RO's */

			/// <summary>
			/// Routine to initialize the tag register
			/// </summary>
			/// <param name="reqd"></param>
			/// <param name="ptn"></param>
			/// <param name="rd"></param>
			public TextBoxAttrTag(bool reqd, string ptn, RadioButton rd, bool img, string imgname, string imgdate)
			{
				req_msg = null;
				required = reqd;
				pattern = ptn;
				radio = rd;
				imagechild = img;
				imagename = imgname;
				imagedate = imgdate;
			}

			/// <summary>
			/// SetPattern - set a pattern into the tag register
			/// </summary>
			/// <param name="pattern"></param>
			public void SetPattern(string pattern)
			{
				this.pattern = pattern;
			}

			/// <summary>
			/// SetRequired - set required into the tag register
			/// </summary>
			/// <param name="req"></param>
			public void SetRequired(bool req)
			{
				required = req;
			}

			/// <summary>
			/// SetRequiredMessage - set the required message for a field that is required.  This messaage is appended to the field when we get an error saving, letting the user know what the fields mean.
			/// </summary>
			/// <param name="ireq_msg"></param>
			public void SetRequiredMessage(string ireq_msg)
			{
				req_msg = ireq_msg;
			}

			/// <summary>
			/// GetPattern - return pattern from the tag index register
			/// </summary>
			/// <returns></returns>
			public string GetPattern
			{
				get
				{
					return pattern;
				}
			}

			/// <summary>
			/// GetRequiredMessage - return required message from the tag index register
			/// </summary>
			/// <returns></returns>
			public string GetRequiredMessage
			{
				get
				{
					return req_msg;
				}
			}

			/// <summary>
			/// GetRequired - return required flag from the tag index register
			/// </summary>
			/// <returns></returns>
			public bool GetRequired
			{
				get
				{
					return required;
				}
			}

			/// <summary>
			/// GetRadio - return the parent radio button or null
			/// </summary>
			/// <returns></returns>
			public RadioButton GetRadio
			{
				get
				{
					return radio;
				}
			}
			/// <summary>
			/// GetImageChild - return true if this element is placed under an image element
			/// </summary>
			/// <returns></returns>
			public bool GetImageChild
			{
				get
				{
					return imagechild;
				}
			}
			/// <summary>
			/// GetImageName - return the image parent element name
			/// </summary>
			/// <returns></returns>
			public string GetImageName
			{
				get
				{
					return imagename;
				}
			}
			/// <summary>
			/// GetImageDate - return the image date
			/// </summary>
			/// <returns></returns>
			public string GetImageDate
			{
				get
				{
					return imagedate;
				}

			}
			/// <summary>
			/// SetImageDate - set the image date
			/// </summary>
			/// <param name="imgdate"></param>
			public void SetImageDate(string imgdate)
			{
				imagedate = imgdate;
			}
		}

	}
}
