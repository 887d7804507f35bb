/*
 * Builds PDF change reports for one procedure from the content-audit and annotation-audit lists
 * handed to the constructor. BuildChronology and BuildSummary each create a Letter-size document
 * through CreateResultsPDF, which settles on a writable file name and opens the writer over
 * _Stream. They then fill one five-column table (step label, action, user, timestamp, text) and
 * close the document and the stream before opening the file in the shell. The chronology prints
 * every audit row in list order under section and step headings taken from each row's path by
 * SplitPath, and flushes a step's annotations through AddStepAnnotation whenever the step or
 * section changes; the summary first collapses each item's history to the rows still worth showing
 * and then prints them the same way. Annotation rows not placed under a step end up in a trailing
 * ANNOTATIONS block, located with GetNewPath, and errors thrown while a report is built are
 * written into the PDF as text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Document = iTextSharp.text.Document;
using System.IO;
using System.Diagnostics;
using WELDAZA.CSLA.Library;
using System.Xml;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Jaldalin.Print.Library
{
    /// <summary>
    /// Holds the inputs for one report; each Build call creates a new file, and FileName afterwards
    /// names the file actually written, which may carry a numeric suffix.
    /// </summary>
    public class PDFChronologyReport
    {
        private static Dictionary<int, String> _AnnotationLookup;
        /// <summary>
        /// Built once on first access from AnnotationTypeInfoList.Get() and then shared by all
        /// instances, mapping an annotation TypeID to its display name. Dictionary.Add throws if
        /// two types share a TypeID, and the report code indexes the map directly, so an annotation
        /// whose TypeID is not in it throws KeyNotFoundException, which then shows up as the PDF's
        /// error text.
        /// </summary>
        public static Dictionary<int, String> AnnotationLookup
        {
            get
            {
                if (_AnnotationLookup == null)
                {
                    _AnnotationLookup = new Dictionary<int, string>();
                    AnnotationTypeInfoList list = AnnotationTypeInfoList.Get();
                    foreach (AnnotationTypeInfo ati in list)
                        _AnnotationLookup.Add(ati.TypeID, ati.Name);
                }
                return _AnnotationLookup;
            }
        }

        /// <summary>
        /// Starts as the caller's name and is rewritten by CreateResultsPDF to the path actually
        /// created, including the added ".pdf" extension and any "_N" suffix.
        /// </summary>
        private string _FileName;
        // The PDF's file: the library's writer flushes it on Close but never closes it, so it is closed here.
        private FileStream _Stream;
        /// <summary>
        /// Read this after BuildChronology or BuildSummary to get the real output path; setting it
        /// beforehand changes the base name the next build starts from.
        /// </summary>
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        /// <summary>
        /// Supplies the heading's DisplayNumber and DisplayText, the ChangeBarDate cutoff that
        /// decides whether a row is shown as "Original", the MyLookup filter used by the summary
        /// and MyDocVersion for the unit applicability text.
        /// </summary>
        private ProcedureInfo _MyProc;
        public ProcedureInfo MyProc
        {
            get { return _MyProc; }
            set { _MyProc = value; }
        }

        /// <summary>
        /// Rows are taken in list order and each is compared only with the row before it, so rows
        /// for one section, step or content item must be adjacent; a section or step that reappears
        /// later gets a second heading.
        /// </summary>
        private ContentAuditInfoList _AuditList;
        public ContentAuditInfoList AuditList
        {
            get { return _AuditList; }
            set { _AuditList = value; }
        }

        /// <summary>
        /// The chronology prints each entry of this list once, either under the step whose content
        /// it belongs to or in the closing ANNOTATIONS block.
        /// </summary>
        private AnnotationAuditInfoList _AnnotationList;
        public AnnotationAuditInfoList AnnotationList
        {
            get { return _AnnotationList; }
            set { _AnnotationList = value; }
        }

		/// <summary>
		/// Only stores the four inputs; no file is touched until a Build method runs.
		/// </summary>
		public PDFChronologyReport ( string fileName,
									ProcedureInfo myProc,
									ContentAuditInfoList auditList,
									AnnotationAuditInfoList annotationList )
		{
			_FileName = fileName;
			_MyProc = myProc;
			_AuditList = auditList;
			_AnnotationList = annotationList;
		}

		/// <summary>
		/// Writes the full change history and opens it in the shell when done; if the file cannot
		/// be created, nothing happens beyond the error message box.
		/// </summary>
		public void BuildChronology ( )
		{
			// 36 points is half an inch on every side; CreateResultsPDF sets the same margins
			// again before opening.
			Document doc = new Document ( PageSize.Letter,36f ,36f,36f,36f);
			// A false result means ShowException has already reported the problem and no document
			// is open, so there is nothing to close.
			if ( !CreateResultsPDF ( doc ) )
			{
			}
			else
			{
				try
				{
					BuildChronologyReport ( doc );
				}
				catch ( Exception e )
				{
					StringBuilder sb = new StringBuilder ();
					// The document is still open here, so the exception text becomes the PDF's
					// content; the table is only added at the very end of BuildChronologyReport,
					// so none of the partly built rows appear.
					doc.Add ( new Paragraph ( "Error:" ) );
					// Each exception in the InnerException chain contributes two paragraphs, its
					// type name and then its message, outermost first.
					while ( e != null )
					{
						doc.Add ( new Paragraph ( e.GetType ().Name ) );
						doc.Add ( new Paragraph ( e.Message ) );
						e = e.InnerException;
					}
				}
				finally
				{
					// Document.Close flushes the writer before the stream is closed, and the file
					// is only opened in the shell after both, so the viewer never gets a
					// half-written file.
					if ( doc.IsOpen () )
					{
						doc.Close ();
						_Stream.Close ();
						Jaldalin.Base.Library.ShellFile.Open ( _FileName );
					}
				}
			}
		}

		/// <summary>
		/// Same as BuildSummary(true): the finished file is opened in the shell.
		/// </summary>
		public void BuildSummary ()
		{
			BuildSummary(true);
		}
        /// <summary>
        /// Same document setup and error handling as BuildChronology but runs the collapsed
        /// summary; pass false to create the file without launching a viewer, with FileName still
        /// updated to the real path.
        /// </summary>
        public void BuildSummary(bool openReport)
        {
			bool combinedTypeChange = false;
			Document doc = new Document ( PageSize.Letter,36f ,36f,36f,36f);
			if ( !CreateResultsPDF ( doc ) )
			{
			}
			else
			{
				try
				{
					BuildSummaryReport ( doc );
				}
				catch ( Exception e )
				{
					StringBuilder sb = new StringBuilder ();
					doc.Add ( new Paragraph ( "Error:" ) );
					while ( e != null )
					{
						doc.Add ( new Paragraph ( e.GetType ().Name ) );
						doc.Add ( new Paragraph ( e.Message ) );
						e = e.InnerException;
					}
				}
				finally
				{
					// Close order matches BuildChronology: document, then stream, then the
					// optional shell open.
					if ( doc.IsOpen () )
					{
						doc.Close ();
						_Stream.Close ();
                        if (openReport)
                            Jaldalin.Base.Library.ShellFile.Open(_FileName);
					}
				}
			}
		}

		/// <summary>
		/// Creates the output file and opens the document on it, returning false after showing an
		/// error when that fails. The extension check ignores case, so "Report.PDF" is kept and
		/// "Report" becomes "Report.pdf". While the file is locked by another process the name
		/// gains "_1", then "_2" and so on until one opens, e.g. Report.pdf, Report_1.pdf,
		/// Report_2.pdf; any other failure stops at the first try.
		/// </summary>
		private bool CreateResultsPDF ( Document document )
		{
			bool success = false;
			string indext = "";
			int indexGenNum = 0;
			if ( !_FileName.ToUpper ().EndsWith ( ".PDF" ) )
				_FileName += ".pdf";
			while ( !success )
			{
				// Every attempt rebuilds the name from the part of _FileName before its last dot,
				// so suffixes replace each other instead of piling up as "_1_2".
				string fileName = _FileName;
				int index = fileName.LastIndexOf ( "." );
				if ( index > -1 )
				{
					string strRoot = fileName.Substring ( 0, index );
					fileName = strRoot + indext + ".pdf";
				}
				else
					fileName = fileName + indext + ".pdf";
				try
				{
					// The writer is bound to this document; the stream is kept in _Stream because
					// the Build methods close it themselves after Document.Close.
					PdfWriter writer = PdfWriter.GetInstance ( document, _Stream = new FileStream ( fileName, FileMode.Create ) );
					document.SetMargins ( 36f, 36f, 36f, 36f );
					document.Open ();
					// _FileName changes only after Open succeeds, so it always names the file that
					// was actually created.
					_FileName = fileName;
					success = true;
				}
				catch ( IOException ioe )
				{
					// The retry is chosen by matching this text in the exception message; an
					// IOException with any other message is reported and ends the attempt.
					if ( ioe.Message.Contains ( "because it is being used by another process" ) )
						indext = String.Format ( "_{0}", ++indexGenNum );
					else
					{
						ShowException ( ioe );
						return false;
					}
				}
				catch (Exception e)
				{
					// Any failure that is not an IOException, for example from the writer or
					// Document.Open, is reported and not retried.
					ShowException(e);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Reports an exception on the console and in a warning message box. The box lists the
		/// whole InnerException chain with each level indented two more spaces: an IOException
		/// wrapping an ArgumentException gives "IOException:" and its message, then "
		/// ArgumentException:" and its message indented by two spaces on the following lines.
		/// </summary>
		private static void ShowException(Exception ex)
		{
			Console.WriteLine("{0} - {1}", ex.GetType().Name, ex.Message);
			StringBuilder sb = new StringBuilder();
			string prefix = "";
			string indent = "";
			while (ex != null)
			{
				sb.Append(string.Format("{0}{1}{2}:\r\n{1}{3}", prefix, indent, ex.GetType().Name, ex.Message));
				ex = ex.InnerException;
				prefix = "\r\n";
				indent += "  ";
			}
			MessageBox.Show(sb.ToString(),
					"Error during PDF creation for search:",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
		}
		/// <summary>
		/// Borderless empty cell; with colSpan equal to the column count it forms a spacer row, and
		/// with 1 it fills the step-label column of a row that has no label.
		/// </summary>
		private PdfPCell BlankCell ( int colSpan )
		{
			PdfPCell c = new PdfPCell ();
			c.Colspan = colSpan;
			c.Border = 0;
			return c;
		}

		/// <summary>
		/// Writes every content audit row in list order as one table row, grouping rows under
		/// section and step headings and placing each step's annotations after its rows, then lists
		/// the remaining annotations. Every data row has exactly five cells: label, action, user,
		/// timestamp and text, with the text cell spanning cols - 4, which is the single last
		/// column.
		/// </summary>
		private void BuildChronologyReport ( Document doc )
		{
			int lastAnnotationID = 0;
			int cols = 5;
			int toDateCol = 0;
			int paddingBottom = 6;
			PdfPTable t = new PdfPTable ( cols );
			// The title, spacer, procedure line and spacer added below are the four header rows
			// and repeat on every page; the check at the end compares the row count with this
			// number to detect an empty report.
			t.HeaderRows = 4;
			t.DefaultCell.Padding = 4;
			t.WidthPercentage = 100;
			// The last column gets 4 of the 8 width parts, half the table width, for the changed
			// text.
			float[] widths = new float[] { 1f, 1f, 1f, 1f, 4f };
			t.SetWidths ( widths );  // this defines the relative widths of the table columns
			
			// All four fonts share one face: f2 is 14-point bold for the title, f3 10-point for
			// the procedure line, f4 9-point regular for labels and row data, and f5 9-point bold
			// for section names and changed text.
			Font f2 = pdf.GetFont ( "Arial Unicode MS", 14f, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black );
			Font f3 = pdf.GetFont ( "Arial Unicode MS", 10f, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black );
			Font f4 = pdf.GetFont ( "Arial Unicode MS", 9f, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black );
			Font f5 = pdf.GetFont ( "Arial Unicode MS", 9f, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black );
 
			Phrase ph = new Phrase ();
			ph.Font = f2;
			ph.Add ( "Chronology of Changes Report" );
			PdfPCell c = new PdfPCell ( ph );
			c.Colspan = cols;
			c.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
			c.PaddingBottom = paddingBottom;
			t.AddCell ( c );
			t.AddCell ( BlankCell(cols) );

			ph = new Phrase ();
			ph.Font = f3;
			ph.Add ( String.Format ( "{0} - {1}", MyProc.DisplayNumber, MyProc.DisplayText ) );
			c = new PdfPCell ( ph );
			c.Colspan = cols;
			c.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
			c.PaddingBottom = paddingBottom;
			t.AddCell ( c );
			t.AddCell ( BlankCell ( cols ) );

			// Running state for the loop: the last printed section and step names, the latest DTS
			// seen for the current content item, the row whose annotations get flushed at the next
			// step or section change, and the previous row's text and type name used to detect
			// type changes.
			string currentSection = String.Empty;
			string currentStep = String.Empty;
			DateTime maxDtsForThisContentID = DateTime.MinValue;
			int currContentID = 0;
			ContentAuditInfo currentChangedAuditInfo = null;
			string oldText = String.Empty;
			string oldTypeName = String.Empty;

			// Used as a set of annotation rows already printed, shared with AddStepAnnotation and
			// the two passes after the loop so no annotation is printed twice.
			Dictionary<AnnotationAuditInfo, AnnotationAuditInfo> processedAAI = new Dictionary<AnnotationAuditInfo, AnnotationAuditInfo> ();
			foreach ( ContentAuditInfo ai in AuditList )
			{
				// path[0] is the section name and path[1] the step name.
				string[] path = SplitPath ( ai.Path );
				// The previous step's annotations are flushed before the new section heading, so
				// they stay under the step they belong to; on the first row
				// currentChangedAuditInfo is null and nothing is flushed.
				if (path[0] != currentSection)
				{
					// Look for annotations related to this one and add them now:
					AddStepAnnotation(ref lastAnnotationID, cols, paddingBottom, t, f4, f5, ref ph, ref c, currentChangedAuditInfo, processedAAI);
					currentSection = path[0];
					ph = new Phrase ();
					ph.Font = f5;
					ph.Add ( currentSection );
					c = new PdfPCell ( ph );
					c.Colspan = cols;
					c.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
					c.PaddingBottom = paddingBottom;
					t.AddCell ( c );
					t.AddCell ( BlankCell(cols) );
				}
				// A new step also flushes annotations and resets the type-change baseline to this
				// row, so the first row of a step is never reported as a type change.
				if (path[1] != currentStep)
				{
					// Look for annotations related to this one and add them now:
					AddStepAnnotation(ref lastAnnotationID, cols, paddingBottom, t, f4, f5, ref ph, ref c, currentChangedAuditInfo, processedAAI);
					currentChangedAuditInfo = ai;
					oldText = ai.Text;
					oldTypeName = ai.TypeName;
					currentStep = path[1];
					// A dot between a digit and a letter becomes a space, then "RNO." loses its
					// dot: "2.b" becomes "2 b", and "4.RNO.1" becomes "4 RNO.1" and then "4 RNO1".
					string stepName = Regex.Replace(currentStep, "([0-9])[.]([A-Za-z])", "$1 $2");
					stepName = stepName.Replace("RNO.", "RNO");
					// An empty step name still needs a cell so the row keeps its five cells.
					if (stepName != "")
					{
						ph = new Phrase();
						ph.Font = f4;
						ph.Add(String.Format("Step {0}", stepName));
						c = new PdfPCell(ph);
						c.Colspan = 1;
						c.HorizontalAlignment = Element.ALIGN_RIGHT;
						c.PaddingBottom = paddingBottom;
						c.PaddingRight = 10;
						t.AddCell(c);
					}
					else
						t.AddCell(BlankCell(1));
				}
				else
					t.AddCell(BlankCell(1));

				// The latest DTS is tracked per content item, so it starts over whenever the
				// ContentID differs from the previous row's.
				if (ai.ContentID != currContentID)
					maxDtsForThisContentID = DateTime.MinValue;

				ph = new Phrase ();
				ph.Font = f4;
				// "Added" at or before ChangeBarDate shows "Original". "Changed" shows "Restored"
				// when its DTS is not later than one already seen for this content, "Changed" when
				// it is after ChangeBarDate, and otherwise "Original". Every other row, including
				// "Added" after the cutoff and "Deleted", shows its own ActionWhat. For example,
				// Changed rows for one item dated 10:00, 11:00 and 10:30 get the third labelled
				// "Restored" because 10:30 is not after 11:00.
				string show = "Original";
                if (ai.ActionWhat == "Added" && ai.DTS <= MyProc.ChangeBarDate)
                    show = "Original";
                else if (ai.ActionWhat == "Changed")
                {
                    if (ai.DTS <= maxDtsForThisContentID)
                        show = "Restored";
                    else if (ai.DTS > MyProc.ChangeBarDate)
                        show = ai.ActionWhat;
                    else
                        show = "Original";
                }
				else
					show = ai.ActionWhat;

				// The timestamp column shows DTS, so Deleted and Restored rows put their
				// ActionWhen under the label.
				if (show == "Deleted" || show == "Restored")
					ph.Add (show + "\r\n" + ai.ActionWhen.ToString ());
				else
					ph.Add ( show );
				// The maximum is updated only after the label is chosen, so a row is never
				// compared with its own DTS.
				if ( ai.DTS > maxDtsForThisContentID )
					maxDtsForThisContentID = ai.DTS;
				currContentID = ai.ContentID;
				c = new PdfPCell ( ph );
				c.Colspan = 1;
				c.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
				c.PaddingBottom = paddingBottom;
				t.AddCell ( c );

				ph = new Phrase ();
				ph.Font = f4;
				ph.Add ( ai.UserID );
				c = new PdfPCell ( ph );
				c.Colspan = 1;
				c.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
				c.PaddingBottom = paddingBottom;
				t.AddCell ( c );

				ph = new Phrase ();
				ph.Font = f4;
				ph.Add ( ai.DTS.ToString () );
				c = new PdfPCell ( ph );
				c.Colspan = 1;
				c.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
				c.PaddingBottom = paddingBottom;
				t.AddCell ( c );

				// Grid content is drawn as a nested table whose column count comes from the
				// separate grid audit record, not from the content row.
				if ( ai.Type == (int)PresentationObjectType.Grid )
				{
					// Grid audit entries are logged separately:
                    GridAuditInfoList alist = GridAuditInfoList.Get(ai.ContentID);
					if ( alist.Count > 0 )
					{
						// Only the first grid audit entry is read, and only for its column count.
						GridAuditInfo gai = alist[0];
						XmlDocument xdoc = new XmlDocument ();
						xdoc.LoadXml ( gai.Data );
						// The display text is cut at each ";" and every piece becomes one cell,
						// filling the nested table row by row: with 2 columns, "a;b;c;d;" gives
						// the rows a|b and c|d.
						int numberOfCols = int.Parse ( xdoc.SelectSingleNode ( "C1FlexGrid/ColumnInfo/Count" ).InnerText );
						String displayText = ItemInfo.ConvertToDisplayText ( ai.Text );
						PdfPTable gridTable = new PdfPTable ( numberOfCols );
						while ( displayText.Length > 0 )
						{
							String cell = displayText.Substring ( 0, displayText.IndexOf ( ";" ) );
							displayText = displayText.Substring ( displayText.IndexOf ( ";" ) + 1 );
							ph = new Phrase ();
							ph.Font = f5;
							ph.Add ( cell );
							PdfPCell pCell = new PdfPCell ( ph );
							gridTable.AddCell ( pCell );
						}
						// The nested table takes the last column, cols - 4; when there is no grid
						// audit record, a placeholder text cell takes that column instead.
						c = new PdfPCell ( gridTable );
						c.Colspan = cols - 4;
						c.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
						t.AddCell ( c );
					}
					else
					{
						ph = new Phrase ();
						ph.Font = f5;
						c = new PdfPCell ( ph );

						ph.Add ( "No Audit Details Available" );
						c.Colspan = cols - 4;
						c.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
						c.PaddingBottom = paddingBottom;
						t.AddCell ( c );
					}
				}
				else
				{
					// When both the text and the type name differ from the previous row, the cell
					// shows "[Type Change Old to New] - text"; when only the type name differs it
					// shows "Old to New"; otherwise it shows just the text.
					ph = new Phrase ();
					ph.Font = f5;
					//20036 printed Image
					//20037 CheckOff Image
					//20038 BulletOff Image
					//20039 BulletOn Image
					if (ai.Text != oldText && ai.TypeName != oldTypeName)
						ph.Add(String.Format("[Type Change {0} to {1}] - {2}", oldTypeName, ai.TypeName, ItemInfo.ConvertToDisplayText(ai.Text)));
					else if (ai.Text == oldText && ai.TypeName != oldTypeName)
						ph.Add(oldTypeName + " to " + ai.TypeName);
					else
					{
						// Image rows with no text show "Embedded Image", and other empty-text rows
						// whose Type is above 20099 show "Equation"; everything else is converted
						// with ItemInfo.ConvertToDisplayText.
						String showText = null;
						if (String.IsNullOrEmpty(ai.Text) && (ai.Type == (int)PresentationObjectType.PrintedImage ||
															  ai.Type == (int)PresentationObjectType.CheckOffImage ||
															  ai.Type == (int)PresentationObjectType.BulletOffImage ||
                                                              ai.Type == (int)PresentationObjectType.BulletOnImage))
							showText = "Embedded Image";
						else
                            if (String.IsNullOrEmpty(ai.Text) && ai.Type > 20099)
                                showText = "Equation";
                            else
							    showText = ItemInfo.ConvertToDisplayText(ai.Text);

						// With more than one unit, an applicability line is appended from the
						// Applicability attribute of the row's MasterSlave config node: no config
						// or no node means all units, "0" means no units, and a list such as "1,3"
						// becomes the names of units 1 and 3 joined by a comma without a space.
						if (MyProc.MyDocVersion.MultiUnitCount > 1)
						{
							XmlNode xmlconfig = null;
							if (ai.Config != String.Empty)
							{
								XmlDocument xdoc = new XmlDocument();
								xdoc.LoadXml(ai.Config);
								xmlconfig = xdoc.SelectSingleNode("//MasterSlave");
							}
							if (xmlconfig == null)
								showText += "\r\n\r\nApplicable to all units";
							else
							{
								xmlconfig = xmlconfig.Attributes.GetNamedItem("Applicability");
								if (xmlconfig.InnerText == "0")
									showText += "\r\n\r\nApplicable to no units";
								else
								{
									// Unit names are read by pointing the shared document version
									// config at each unit in turn, so the caller's selection is
									// saved here and put back after the loop.
									int selectedUnit = MyProc.MyDocVersion.DocVersionConfig.SelectedSlave;
									String[] applicableUnits = xmlconfig.InnerText.Split(",".ToCharArray());
									string appliesTo = "\r\n\r\nApplicable to ";
									string comma = string.Empty;
									foreach (String element in applicableUnits)
									{
										MyProc.MyDocVersion.DocVersionConfig.SelectedSlave = int.Parse(element);
										appliesTo = appliesTo + comma + MyProc.MyDocVersion.DocVersionConfig.Unit_Name;
										comma = ",";
									}
									showText += appliesTo;
									MyProc.MyDocVersion.DocVersionConfig.SelectedSlave = selectedUnit;
								}
							}
						}
						ph.Add(showText);
					}
					// Apart from the step change above, only non-grid rows move the type-change
					// baseline and the row whose annotations are flushed next; a grid row leaves
					// both at the previous row.
					currentChangedAuditInfo = ai;
					oldText = ai.Text;
					oldTypeName = ai.TypeName;
					c = new PdfPCell ( ph );
					c.Colspan = cols - 4;
					c.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
					c.PaddingBottom = paddingBottom;
					t.AddCell ( c );
				}
			}
			// Add any leftover Annotations that were associated as of change bar date:
			foreach ( AnnotationAuditInfo aai in AnnotationList )
			{
				// After the last row no further step change calls AddStepAnnotation, so the final
				// step's annotations are printed here; unlike AddStepAnnotation, this loop skips
				// entries already printed and keeps going instead of stopping.
				AnnotationAuditInfo newAAI = aai;
				if ( currentChangedAuditInfo != null && newAAI.IContentID == currentChangedAuditInfo.ContentID)
				{
					// Make sure it hasn't already been processed:
					if ( processedAAI.ContainsKey ( newAAI ) )
						continue;
					processedAAI.Add ( newAAI, newAAI );

					t.AddCell ( BlankCell ( 1 ) );


					ph = new Phrase ();
					ph.Font = f4;
					// The annotation type name is prefixed only when this row's AnnotationID
					// differs from the last printed annotation row, so consecutive rows of one
					// annotation show just their actions; lastAnnotationID carries across all
					// annotation passes.
					if ( newAAI.AnnotationID != lastAnnotationID )
					{
						lastAnnotationID = newAAI.AnnotationID;
						ph.Add ( AnnotationLookup [newAAI.TypeID] + " " + newAAI.ActionWhat );
					}
					else
						ph.Add ( newAAI.ActionWhat );
					c = new PdfPCell ( ph );
					c.Colspan = 1;
					c.HorizontalAlignment = Element.ALIGN_CENTER;
					c.PaddingBottom = paddingBottom;
					t.AddCell ( c );

					ph = new Phrase ();
					ph.Font = f4;
					ph.Add ( newAAI.UserID );
					c = new PdfPCell ( ph );
					c.Colspan = 1;
					c.HorizontalAlignment = Element.ALIGN_CENTER;
					c.PaddingBottom = paddingBottom;
					t.AddCell ( c );

					ph = new Phrase ();
					ph.Font = f4;
					ph.Add ( newAAI.ActionWhen.ToString () );
					c = new PdfPCell ( ph );
					c.Colspan = 1;
					c.HorizontalAlignment = Element.ALIGN_CENTER;
					c.PaddingBottom = paddingBottom;
					t.AddCell ( c );

					ph = new Phrase ();
					ph.Font = f5;
					ph.Add ( ItemInfo.ConvertToDisplayText ( newAAI.SearchText ) );
					c = new PdfPCell ( ph );
					c.Colspan = cols - 4;
					c.HorizontalAlignment = Element.ALIGN_LEFT;
					c.PaddingBottom = paddingBottom;
					t.AddCell ( c );
				}
			}
			// Whatever was not printed under a step goes here, in AnnotationList order, under one
			// ANNOTATIONS heading added before the first such row; the section and step names are
			// reset so headings restart for this block.
			bool addedAnnotationLable = false;
			currentSection = String.Empty;
			currentStep = String.Empty;
			foreach ( AnnotationAuditInfo aai in AnnotationList )
			{
				AnnotationAuditInfo newAAI = aai;
				if ( !processedAAI.ContainsKey ( newAAI ) )
				{
					if ( !addedAnnotationLable )
					{
						t.AddCell ( BlankCell ( cols ) );


						ph = new Phrase ();
						ph.Font = f5;
						ph.Add ( "ANNOTATIONS" );
						c = new PdfPCell ( ph );
						c.Colspan = cols;
						c.HorizontalAlignment = Element.ALIGN_LEFT;
						c.PaddingBottom = paddingBottom;
						t.AddCell ( c );
						t.AddCell ( BlankCell ( cols ) );
					}
					addedAnnotationLable = true;

					// Look up content info by ContentID from our previously
					// retrieved audit list
					String[] path = GetNewPath ( AuditList, newAAI.IContentID );
					// A new section resets the step name so the first annotation in it always gets
					// a step label; section headings here have no spacer row after them.
					if ( path [0] != currentSection )
					{
						currentSection = path [0];
						currentStep =  String.Empty;
						ph = new Phrase ();
						ph.Font = f5;
						ph.Add ( currentSection );
						c = new PdfPCell ( ph );
						c.Colspan = cols;
						c.HorizontalAlignment = Element.ALIGN_LEFT;
						c.PaddingBottom = paddingBottom;
						t.AddCell ( c );
					}
					if ( path [1] != currentStep )
					{
						currentStep = path [1];
						string stepName = Regex.Replace ( currentStep, "([0-9])[.]([A-Za-z])", "$1 $2" );
						stepName = stepName.Replace ( "RNO.", "RNO" );
						ph = new Phrase ();
						ph.Font = f4;
						ph.Add ( String.Format ( "Step {0}", stepName ) );
						c = new PdfPCell ( ph );
						c.Colspan = 1;
						c.HorizontalAlignment = Element.ALIGN_RIGHT;
						c.PaddingBottom = paddingBottom;
						c.PaddingRight = 10;
						t.AddCell ( c );
					}
					else
						t.AddCell ( BlankCell ( 1 ) );


					ph = new Phrase ();
					ph.Font = f4;
					if ( newAAI.AnnotationID != lastAnnotationID )
					{
						lastAnnotationID = newAAI.AnnotationID;
						ph.Add ( AnnotationLookup [newAAI.TypeID] + " " + newAAI.ActionWhat );
					}
					else
						ph.Add ( newAAI.ActionWhat );
					c = new PdfPCell ( ph );
					c.Colspan = 1;
					c.HorizontalAlignment = Element.ALIGN_CENTER;
					c.PaddingBottom = paddingBottom;
					t.AddCell ( c );

					ph = new Phrase ();
					ph.Font = f4;
					ph.Add ( newAAI.UserID );
					c = new PdfPCell ( ph );
					c.Colspan = 1;
					c.HorizontalAlignment = Element.ALIGN_CENTER;
					c.PaddingBottom = paddingBottom;
					t.AddCell ( c );

					ph = new Phrase ();
					ph.Font = f4;
					ph.Add ( newAAI.ActionWhen.ToString () );
					c = new PdfPCell ( ph );
					c.Colspan = 1;
					c.HorizontalAlignment = Element.ALIGN_CENTER;
					c.PaddingBottom = paddingBottom;
					t.AddCell ( c );

					ph = new Phrase ();
					ph.Font = f5;
					ph.Add ( ItemInfo.ConvertToDisplayText ( newAAI.SearchText ) );
					c = new PdfPCell ( ph );
					c.Colspan = cols - 4;
					c.HorizontalAlignment = Element.ALIGN_LEFT;
					c.PaddingBottom = paddingBottom;
					t.AddCell ( c );
				}
			}

			// Only the four header rows means no content row or annotation was added, so one
			// full-width "No changes to report" row follows them.
			if ( t.Rows.Count == t.HeaderRows )
			{
				// No data rows -- fix the header rows:
				c = new PdfPCell ( new Phrase ( "No changes to report" ) );
				c.Colspan = cols;
				t.AddCell ( c );
			}
			// The table is added only once complete, so an exception anywhere above leaves it out
			// of the document.
			doc.Add ( t );
		}
		/// <summary>
		/// Prints the annotation rows whose IContentID matches oldCAI's ContentID, in
		/// AnnotationList order, and records each one in processedAAI. It returns at the first
		/// matching row already printed, so a second call for the same content prints nothing more,
		/// and a null oldCAI prints nothing. Callers pass their regular font as f3 and their bold
		/// font as f4. ph and c come back pointing at the last cell built, and lastAnnotationID
		/// carries the type-name prefix rule across calls.
		/// </summary>
		private void AddStepAnnotation(ref int  lastAnnotationID, int cols, int paddingBottom, PdfPTable t, Font f3, Font f4, ref Phrase ph, ref PdfPCell c, ContentAuditInfo oldCAI, Dictionary<AnnotationAuditInfo, AnnotationAuditInfo> processedAAI)
		{
			// Look for annotations related to this thing and add them now:
			foreach (AnnotationAuditInfo newAAI in this.AnnotationList)
			{
				if (oldCAI != null && newAAI.IContentID == oldCAI.ContentID)
				{
					// Stop once an already processed annotation is reached:
					if (processedAAI.ContainsKey(newAAI))
						return;
					processedAAI.Add ( newAAI, newAAI );

					t.AddCell(BlankCell(1));

					ph = new Phrase();
					ph.Font = f3;
					if (newAAI.AnnotationID != lastAnnotationID)
					{
						lastAnnotationID = newAAI.AnnotationID;
						ph.Add(AnnotationLookup[newAAI.TypeID] + " " + newAAI.ActionWhat);
					}
					else
						ph.Add(newAAI.ActionWhat);
					c = new PdfPCell(ph);
					c.Colspan = 1;
					c.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
					c.PaddingBottom = paddingBottom;
					t.AddCell(c);

					ph = new Phrase();
					ph.Font = f3;
					ph.Add(newAAI.UserID);
					c = new PdfPCell(ph);
					c.Colspan = 1;
					c.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
					c.PaddingBottom = paddingBottom;
					t.AddCell(c);

					ph = new Phrase();
					ph.Font = f3;
					ph.Add(newAAI.ActionWhen.ToString());
					c = new PdfPCell(ph);
					c.Colspan = 1;
					c.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
					c.PaddingBottom = paddingBottom;
					t.AddCell(c);

					ph = new Phrase();
					ph.Font = f4;
					ph.Add(ItemInfo.ConvertToDisplayText(newAAI.SearchText));
					c = new PdfPCell(ph);
					c.Colspan = cols - 4;
					c.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
					c.PaddingBottom = paddingBottom;
					t.AddCell(c);
				}
			}
		}

		private static string[] SplitPath ( string path )
		{
			String strip = Regex.Replace(path + "", "^.+?\\u0007", "");
			strip = strip.Replace("\u0011", strip[0]==17?"":"  ");
			strip = strip.Replace("\\u160?", " ");
			return strip.Split ( "\u0007".ToCharArray () );
		}

		/// <summary>
		/// Finds the section and step for a content ID: the first audit row with that ContentID,
		/// else the first item from ItemInfoList.GetByContentID, else the fixed pair "Section" and
		/// "Step", so an annotation with no known location still gets headings.
		/// </summary>
		private String [] GetNewPath (ContentAuditInfoList AuditList, int contentID)
		{
			foreach (ContentAuditInfo ai in AuditList)
			{
				if (ai.ContentID == contentID)
					return SplitPath(ai.Path);                
			}
            ItemInfoList iilist = ItemInfoList.GetByContentID(contentID);
			if ( iilist.Count > 0 )
			{
				return SplitPath(iilist[0].SearchPath);
			}
			return ("Section" + '\x0007' + "Step").Split('\x0007');
        }


        private void BuildSummaryReport2(Document doc)
        {
            string currentSection = string.Empty;
            string currentStep = string.Empty;
            int currentContentID = 0;
            ContentAuditInfo oldContentAuditInfo = null;
            ContentAuditInfo newContentAuditInfo = null;
            ContentAuditInfo prevContentAuditInfo = null;
            List<ContentAuditInfo> toReportAllStepsThatStillExist = new List<ContentAuditInfo>();
            foreach (ContentAuditInfo auditInfo in AuditList)
            {
                String[] path = SplitPath(auditInfo.Path);
                if (path[1] != currentStep)
                {
                    currentStep = path[1];
                    if (oldContentAuditInfo != null)
                    {
                        if (newContentAuditInfo == null)
                        {
                            toReportAllStepsThatStillExist.Add(oldContentAuditInfo);
                        }
                        else if (newContentAuditInfo.ActionWhat == "Deleted" && oldContentAuditInfo.DTS < MyProc.ChangeBarDate)
                        {
                            toReportAllStepsThatStillExist.Add(newContentAuditInfo);
                        }
                        else if (newContentAuditInfo.ActionWhat == "Changed" && newContentAuditInfo.Text != oldContentAuditInfo.Text)
                        {
                            toReportAllStepsThatStillExist.Add(oldContentAuditInfo);
                            toReportAllStepsThatStillExist.Add(newContentAuditInfo);
                        }
                        else if (newContentAuditInfo.ActionWhat == "Changed" && oldContentAuditInfo.ActionWhat == "Added" && newContentAuditInfo.Text == oldContentAuditInfo.Text)
                        {
                            toReportAllStepsThatStillExist.Add(oldContentAuditInfo);
                        }
                        else if (newContentAuditInfo == null && oldContentAuditInfo.ActionWhat == "Added")
                        {
                            toReportAllStepsThatStillExist.Add(oldContentAuditInfo);
                        }
                        newContentAuditInfo = null;
                    }
                    oldContentAuditInfo = auditInfo;
                }
                else
                {
                    newContentAuditInfo = auditInfo;
                }
            }
            if (oldContentAuditInfo != null)
                toReportAllStepsThatStillExist.Add(oldContentAuditInfo);
            if (newContentAuditInfo != null)
                toReportAllStepsThatStillExist.Add(newContentAuditInfo);

            AnnotationAuditInfo oldAnnotationInfo = null;
            AnnotationAuditInfo newAnnotationInfo = null;
            AnnotationAuditInfo prevAnnotationInfo = null;
            currentContentID = 0;
            List<AnnotationAuditInfo> toReportAllAnnotationsThatStillExist = new List<AnnotationAuditInfo>();
            foreach (AnnotationAuditInfo auditInfo in AnnotationList)
            {
                AnnotationAuditInfo artificial = auditInfo;
                if (artificial.IContentID != currentContentID)
                {
                    currentContentID = artificial.IContentID;
                    if (oldAnnotationInfo != null)
                    {
                        if (newAnnotationInfo == null)
                        {
                            toReportAllAnnotationsThatStillExist.Add(oldAnnotationInfo);
                        }
                        else if (newAnnotationInfo.ActionWhat == "Deleted" && oldAnnotationInfo.DTS < MyProc.ChangeBarDate)
                        {
                            toReportAllAnnotationsThatStillExist.Add(newAnnotationInfo);
                        }
                        else if (newAnnotationInfo.ActionWhat == "Changed" && newAnnotationInfo.SearchText != oldAnnotationInfo.SearchText)
                        {
                            toReportAllAnnotationsThatStillExist.Add(oldAnnotationInfo);
                            toReportAllAnnotationsThatStillExist.Add(newAnnotationInfo);
                        }
                        else if (newAnnotationInfo.ActionWhat == "Changed" && oldAnnotationInfo.ActionWhat == "Added" && newAnnotationInfo.SearchText == oldAnnotationInfo.SearchText)
                        {
                            toReportAllAnnotationsThatStillExist.Add(oldAnnotationInfo);
                        }
                        else if (newAnnotationInfo == null && oldAnnotationInfo.ActionWhat == "Added")
                        {
                            toReportAllAnnotationsThatStillExist.Add(oldAnnotationInfo);
                        }
                        newAnnotationInfo = null;
                    }
                    oldAnnotationInfo = auditInfo;
                }
                else
                    newAnnotationInfo = auditInfo;
            }
            if (oldAnnotationInfo != null)
                toReportAllAnnotationsThatStillExist.Add(oldAnnotationInfo);
            if (newAnnotationInfo != null)
                toReportAllAnnotationsThatStillExist.Add(newAnnotationInfo);

            int cols = 5;
            int toDateCol = 0;
            int paddingBottom = 6;
            PdfPTable t = new PdfPTable ( cols );
            t.HeaderRows = 4;
            t.DefaultCell.Padding = 4;
            t.WidthPercentage = 100;
            float[] widths = new float[] { 1f, 1f, 1f, 1f, 4f };
            t.SetWidths ( widths );  // this defines the relative widths of the table columns
			
            Font f2 = pdf.GetFont ( "Arial Unicode MS", 14f, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black );
            Font f3 = pdf.GetFont ( "Arial Unicode MS", 10f, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black );
            Font f4 = pdf.GetFont ( "Arial Unicode MS", 9f, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black );
            Font f5 = pdf.GetFont ( "Arial Unicode MS", 9f, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black );

            Phrase ph = new Phrase ();
            ph.Font = f2;
            ph.Add ( "Summary of Changes Report" );
            PdfPCell c = new PdfPCell ( ph );
            c.Colspan = cols;
            c.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
            c.PaddingBottom = paddingBottom;
            t.AddCell ( c );
            // print header stuff - Procedure #, title, etc
            t.AddCell ( BlankCell(cols) );

            ph = new Phrase ();
            ph.Font = f3;
            ph.Add ( String.Format ( "{0} - {1}", MyProc.DisplayNumber, MyProc.DisplayText ) );
            c = new PdfPCell ( ph );
            c.Colspan = cols;
            c.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            c.PaddingBottom = paddingBottom;
            t.AddCell ( c );
            t.AddCell ( BlankCell ( cols ) );

            foreach (ContentAuditInfo ai in toReportAllStepsThatStillExist)
            {
                String[] path = SplitPath ( ai.Path );

                if ( path [0] != currentSection )
                {
                    currentSection = path [0];
                    ph = new Phrase ();
                    ph.Font = f5;
                    ph.Add ( currentSection );
                    c = new PdfPCell ( ph );
                    c.Colspan = cols;
                    c.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                    c.PaddingBottom = paddingBottom;
                    t.AddCell ( c );
                    t.AddCell ( BlankCell(cols) );
                }
                if ( path [1] != currentStep )
                {
                    oldContentAuditInfo = ai;
                    currentStep = path [1];
                    string stepName = Regex.Replace ( currentStep, "([0-9])[.]([A-Za-z])", "$1 $2" );
                    stepName = stepName.Replace ( "RNO.", "RNO" );
                    ph = new Phrase ();
                    ph.Font = f4;
                    ph.Add ( String.Format ( "Step {0}", stepName ) );
                    c = new PdfPCell ( ph );
                    c.Colspan = 1;
                    c.HorizontalAlignment = Element.ALIGN_RIGHT;
                    c.PaddingBottom = paddingBottom;
                    c.PaddingRight = 10;
                    t.AddCell ( c );
                }
                else
                {
                    t.AddCell ( BlankCell ( 1 ) );
                    prevContentAuditInfo = ai;
                }

                ph = new Phrase ();
                ph.Font = f4;
                ph.Add ( ai.ActionWhen > MyProc.ChangeBarDate ? ai.ActionWhat : "Original" );
                c = new PdfPCell ( ph );
                c.Colspan = 1;
                c.HorizontalAlignment = Element.ALIGN_CENTER;
                c.PaddingBottom = paddingBottom;
                t.AddCell ( c );

                ph = new Phrase ();
                ph.Font = f4;
                ph.Add ( ai.UserID );
                c = new PdfPCell ( ph );
                c.Colspan = 1;
                c.HorizontalAlignment = Element.ALIGN_CENTER;
                c.PaddingBottom = paddingBottom;
                t.AddCell ( c );

                ph = new Phrase ();
                ph.Font = f4;
                ph.Add ( ai.ActionWhen.ToString () );
                c = new PdfPCell ( ph );
                c.Colspan = 1;
                c.HorizontalAlignment = Element.ALIGN_CENTER;
                c.PaddingBottom = paddingBottom;
                t.AddCell ( c );

                ph = new Phrase ();
                ph.Font = f5;
                ph.Add ( ItemInfo.ConvertToDisplayText ( ai.Text ) );
                c = new PdfPCell ( ph );
                c.Colspan = cols - 4;
                c.HorizontalAlignment = Element.ALIGN_LEFT;
                c.PaddingBottom = paddingBottom;
                t.AddCell ( c );
            }
            t.AddCell ( BlankCell(cols) );

            ph = new Phrase ();
            ph.Font = f5;
            ph.Add ( "ANNOTATIONS" );
            c = new PdfPCell ( ph );
            c.Colspan = cols;
            c.HorizontalAlignment = Element.ALIGN_LEFT;
            c.PaddingBottom = paddingBottom;
            t.AddCell ( c );
            t.AddCell ( BlankCell(cols) );


            currentStep = String.Empty;
            foreach (AnnotationAuditInfo ai in toReportAllAnnotationsThatStillExist)
            {
                AnnotationAuditInfo newAI = ai;
                // Look up content info by ContentID from our previously retrieved audit list
                foreach (ContentAuditInfo cai in toReportAllStepsThatStillExist)
                {
                    ContentAuditInfo newCai = cai;
                    if (newCai.ContentID == newAI.IContentID)
                    {
                        String[] path = SplitPath(newCai.Path);
                        if (path[1] != currentStep)
                        {
                            currentStep = path[1];
                            string stepName = Regex.Replace(currentStep, "([0-9])[.]([A-Za-z])", "$1 $2");
                            stepName = stepName.Replace("RNO.", "RNO");
                            ph = new Phrase();
                            ph.Font = f4;
                            ph.Add(String.Format("Step {0}", stepName));
                            c = new PdfPCell(ph);
                            c.Colspan = 1;
                            c.HorizontalAlignment = Element.ALIGN_RIGHT;
                            c.PaddingBottom = paddingBottom;
                            c.PaddingRight = 10;
                            t.AddCell(c);
                            break;
                        }
                        else
                        {
                            t.AddCell(BlankCell(1));
                            break;
                        }
                    }
                }


                ph = new Phrase ();
                ph.Font = f4;
                ph.Add ( newAI.ActionWhat );
                c = new PdfPCell ( ph );
                c.Colspan = 1;
                c.HorizontalAlignment = Element.ALIGN_CENTER;
                c.PaddingBottom = paddingBottom;
                t.AddCell ( c );

                ph = new Phrase ();
                ph.Font = f4;
                ph.Add ( newAI.UserID );
                c = new PdfPCell ( ph );
                c.Colspan = 1;
                c.HorizontalAlignment = Element.ALIGN_CENTER;
                c.PaddingBottom = paddingBottom;
                t.AddCell ( c );
			
                ph = new Phrase ();
                ph.Font = f4;
                ph.Add ( newAI.ActionWhen.ToString () );
                c = new PdfPCell ( ph );
                c.Colspan = 1;
                c.HorizontalAlignment = Element.ALIGN_CENTER;
                c.PaddingBottom = paddingBottom;
                t.AddCell ( c );

                ph = new Phrase ();
                ph.Font = f5;
                ph.Add ( ItemInfo.ConvertToDisplayText ( newAI.SearchText ) );
                c = new PdfPCell ( ph );
                c.Colspan = cols - 4;
                c.HorizontalAlignment = Element.ALIGN_LEFT;
                c.PaddingBottom = paddingBottom;
                t.AddCell ( c );
            }
            doc.Add (t);
        }

        /// <summary>
        /// Writes the collapsed summary in four stages: reduce each content item's audit rows to
        /// the ones worth reporting, do the same for each annotation, filter the content rows again
        /// pairwise, and then render them much like BuildChronologyReport. Rows whose ItemID is
        /// missing from a non-null MyProc.MyLookup are left out of both reductions.
        /// </summary>
        private void BuildSummaryReport(Document doc)
		{
			int lastAnnotationID = 0;
			int currentContentID = 0;
			ContentAuditInfo oldContentAuditInfo = null;
			ContentAuditInfo newContentAuditInfo = null;
			ContentAuditInfo prevContentAuditInfo = null;
			// Receives the first-stage survivors in list order; the third stage reads consecutive
			// pairs from it.
			List<ContentAuditInfo> changedAdded = new List<ContentAuditInfo>();
            //... combine changedWith, added, and moved data so that we know if there are states to quash        
			foreach (ContentAuditInfo auditInfo in AuditList)
			{
				// Scip if part of non changed section
                if (MyProc.MyLookup != null && !MyProc.MyLookup.ContainsKey(auditInfo.ItemID))
					continue;

                // Rows are grouped by ContentID: oldContentAuditInfo is the group's first row and
                // newContentAuditInfo its last, since every later row overwrites it, so middle
                // rows never reach the report. A finished group is judged when the next group's
                // first row arrives.
                if (auditInfo.ContentID != currentContentID)
				{
					currentContentID = auditInfo.ContentID;
					if (oldContentAuditInfo != null)
					{
						// A lone row is kept. When the last row is later than the first, an
						// "Added" followed by anything but "Deleted" keeps only the last row,
						// relabelled "Added" if the item was added after ChangeBarDate, and two
						// rows with the same action are both kept. When the last row is not later,
						// an "Added" then "Deleted" at the same DTS is dropped, and an "Added"
						// after the cutoff then "Changed" keeps the last row as "Added". Any other
						// group is dropped.
						if (newContentAuditInfo == null)
						{
							changedAdded.Add(oldContentAuditInfo);
						}
						else if (newContentAuditInfo.DTS > oldContentAuditInfo.DTS)
						{
							if (oldContentAuditInfo.ActionWhat == "Added" && newContentAuditInfo.ActionWhat != "Deleted")
							{
								if (oldContentAuditInfo.DTS > MyProc.ChangeBarDate)
									newContentAuditInfo.ActionWhat = oldContentAuditInfo.ActionWhat;
								changedAdded.Add(newContentAuditInfo);
							}
							else if (oldContentAuditInfo.ActionWhat == newContentAuditInfo.ActionWhat)
							{
								changedAdded.Add(oldContentAuditInfo);
								changedAdded.Add(newContentAuditInfo);
							}
						}
						else if (oldContentAuditInfo.ActionWhat == "Added" && newContentAuditInfo.ActionWhat == "Deleted" && oldContentAuditInfo.DTS == newContentAuditInfo.DTS)
						{
						}
						else if (oldContentAuditInfo.ActionWhat == "Added" && newContentAuditInfo.ActionWhat == "Changed" && oldContentAuditInfo.DTS > MyProc.ChangeBarDate)
						{
							newContentAuditInfo.ActionWhat = oldContentAuditInfo.ActionWhat;
							changedAdded.Add(newContentAuditInfo);
						}
					}
					oldContentAuditInfo = auditInfo;
					newContentAuditInfo = null;
				}
				else
				{
					newContentAuditInfo = auditInfo;
				}
			}
			// The last group has no following row to trigger its decision, so it is judged here.
			// The rules match the loop except that an "Added" group whose last row is later keeps
			// both rows, and one whose last row is not later relabels any non-"Deleted" last row
			// as "Added" whatever its date.
			if (oldContentAuditInfo == null)
			{
			}
			else if (newContentAuditInfo == null)
			{
				changedAdded.Add(oldContentAuditInfo);
			}
			else if (newContentAuditInfo.DTS > oldContentAuditInfo.DTS)
			{
				if (oldContentAuditInfo.ActionWhat == "Added" && newContentAuditInfo.ActionWhat != "Deleted")
				{
					if (oldContentAuditInfo.DTS > MyProc.ChangeBarDate)
						newContentAuditInfo.ActionWhat = oldContentAuditInfo.ActionWhat;
					changedAdded.Add(oldContentAuditInfo);
					changedAdded.Add(newContentAuditInfo);
				}
				else if (oldContentAuditInfo.ActionWhat == newContentAuditInfo.ActionWhat)
				{
					changedAdded.Add(oldContentAuditInfo);
					changedAdded.Add(newContentAuditInfo);
				}
			}
			else if (oldContentAuditInfo.ActionWhat == "Added")
			{
				if (newContentAuditInfo.ActionWhat == "Deleted" && oldContentAuditInfo.DTS == newContentAuditInfo.DTS)
				{
				}
				else if (newContentAuditInfo.ActionWhat != "Deleted")
				{
					newContentAuditInfo.ActionWhat = oldContentAuditInfo.ActionWhat;
					changedAdded.Add(newContentAuditInfo);
				}
			}
			AnnotationAuditInfo oldAnnotationInfo = null;
			AnnotationAuditInfo newAnnotationInfo = null;
			AnnotationAuditInfo prevAnnotationInfo = null;
			int currentAnnotationID = 0;
			List<AnnotationAuditInfo> toReportAllAnnotationsThatStillExist = new List<AnnotationAuditInfo>();
			foreach (AnnotationAuditInfo auditInfo in AnnotationList)
			{
                if (MyProc.MyLookup != null && !MyProc.MyLookup.ContainsKey(auditInfo.ItemID))
					continue;

				// Annotation rows are grouped by AnnotationID in the same way, keeping only the
				// first and last row. A lone row is kept, and a "Deleted" last row keeps only
				// itself when the annotation began before ChangeBarDate. A "Changed" last row
				// keeps both rows unless the first was "Added"; in that case it is kept alone and
				// relabelled "Added", as is a "Restored" last row after "Added". Other groups,
				// such as an annotation added after the cutoff and then deleted, are dropped.
				if (auditInfo.AnnotationID != currentAnnotationID)
				{
					currentAnnotationID = auditInfo.AnnotationID;
					if (oldAnnotationInfo != null)
					{
						if (newAnnotationInfo == null)
						{
							toReportAllAnnotationsThatStillExist.Add(oldAnnotationInfo);
						}
						else if (newAnnotationInfo.ActionWhat == "Deleted" && oldAnnotationInfo.DTS < MyProc.ChangeBarDate)
						{
							toReportAllAnnotationsThatStillExist.Add(newAnnotationInfo);
						}
						else if (newAnnotationInfo.ActionWhat == "Changed" && oldAnnotationInfo.ActionWhat != "Added")
						{
							toReportAllAnnotationsThatStillExist.Add(oldAnnotationInfo);
							toReportAllAnnotationsThatStillExist.Add(newAnnotationInfo);
						}
						else if (newAnnotationInfo.ActionWhat == "Changed" && oldAnnotationInfo.ActionWhat == "Added")
						{
							newAnnotationInfo.ActionWhat = oldAnnotationInfo.ActionWhat;
							toReportAllAnnotationsThatStillExist.Add(newAnnotationInfo);
							oldAnnotationInfo = null;
							newAnnotationInfo = null;
						}
						else if (newAnnotationInfo.ActionWhat == "Restored" && oldAnnotationInfo.ActionWhat == "Added")
						{
							newAnnotationInfo.ActionWhat = oldAnnotationInfo.ActionWhat;
							toReportAllAnnotationsThatStillExist.Add(newAnnotationInfo);
							oldAnnotationInfo = null;
							newAnnotationInfo = null;
						}
						else if (newAnnotationInfo == null && oldAnnotationInfo.ActionWhat == "Added")
						{
							toReportAllAnnotationsThatStillExist.Add(oldAnnotationInfo);
						}
						newAnnotationInfo = null;
					}
					oldAnnotationInfo = auditInfo;
				}
				else
					newAnnotationInfo = auditInfo;
			}

			// The last annotation group is judged here with the same rules as inside the loop.
			if (oldAnnotationInfo == null)
			{
			}
			else if (newAnnotationInfo == null)
			{
				toReportAllAnnotationsThatStillExist.Add(oldAnnotationInfo);
			}
			else if (newAnnotationInfo.ActionWhat == "Deleted" && oldAnnotationInfo.DTS < MyProc.ChangeBarDate)
			{
				toReportAllAnnotationsThatStillExist.Add(newAnnotationInfo);
			}
			else if (newAnnotationInfo.ActionWhat == "Changed" && oldAnnotationInfo.ActionWhat != "Added")
			{
				toReportAllAnnotationsThatStillExist.Add(oldAnnotationInfo);
				toReportAllAnnotationsThatStillExist.Add(newAnnotationInfo);
			}
			else if (newAnnotationInfo.ActionWhat == "Changed" && oldAnnotationInfo.ActionWhat == "Added")
			{
				newAnnotationInfo.ActionWhat = oldAnnotationInfo.ActionWhat;
				toReportAllAnnotationsThatStillExist.Add(newAnnotationInfo);
				oldAnnotationInfo = null;
				newAnnotationInfo = null;
			}
			else if (newAnnotationInfo.ActionWhat == "Restored" && oldAnnotationInfo.ActionWhat == "Added")
			{
				newAnnotationInfo.ActionWhat = oldAnnotationInfo.ActionWhat;
				toReportAllAnnotationsThatStillExist.Add(newAnnotationInfo);
				oldAnnotationInfo = null;
				newAnnotationInfo = null;
			}
			else if (newAnnotationInfo == null && oldAnnotationInfo.ActionWhat == "Added")
			{
				toReportAllAnnotationsThatStillExist.Add(oldAnnotationInfo);
			}

			// The third stage walks changedAdded in pairs. When two consecutive rows share a
			// ContentID and differ in Text, an "Added" followed by "Added" or "Restored" keeps
			// only the second, and any other pair keeps both; the pair is then used up and the
			// next row starts afresh. Otherwise the earlier row is kept only if its Text is not
			// empty and neither row's UserID contains "Renumber", and the later row becomes the
			// one compared next.
			List<ContentAuditInfo> toReportAllStepsThatStillExist = new List<ContentAuditInfo>();
			oldContentAuditInfo = null;
			foreach (ContentAuditInfo auditInfo in changedAdded)
			{
				newContentAuditInfo = auditInfo;
				if (oldContentAuditInfo == null)
					oldContentAuditInfo = newContentAuditInfo;
				else
				{
					// For [A: id 5 Added "x", B: id 5 Restored "y", C: id 7 Changed "z"], the A
					// and B pair keeps B alone, then C becomes the pending row and is added after
					// the loop.
					if (newContentAuditInfo.ContentID == oldContentAuditInfo.ContentID && newContentAuditInfo.Text != oldContentAuditInfo.Text)
					{
						if (oldContentAuditInfo.ActionWhat == "Added" && (newContentAuditInfo.ActionWhat == "Added" || newContentAuditInfo.ActionWhat == "Restored"))
						{
							toReportAllStepsThatStillExist.Add(newContentAuditInfo);
							oldContentAuditInfo = null;
						}
						else
						{
							toReportAllStepsThatStillExist.Add(oldContentAuditInfo);
							toReportAllStepsThatStillExist.Add(newContentAuditInfo);
							oldContentAuditInfo = null;
						}
					}
					else
					{
						if (oldContentAuditInfo.Text != string.Empty && !oldContentAuditInfo.UserID.Contains("Renumber") && !newContentAuditInfo.UserID.Contains("Renumber")) toReportAllStepsThatStillExist.Add(oldContentAuditInfo);
						oldContentAuditInfo = newContentAuditInfo;
					}
				}
			}
			// The row still pending at the end is always kept, even with empty Text or a
			// "Renumber" user.
			if (oldContentAuditInfo != null)
                toReportAllStepsThatStillExist.Add(oldContentAuditInfo);

			int cols = 5;
			int toDateCol = 0;
			int paddingBottom = 6;
			// Same five-column layout, four header rows and fonts as BuildChronologyReport.
			PdfPTable t = new PdfPTable(cols);
			t.HeaderRows = 4;
			t.DefaultCell.Padding = 4;
			t.WidthPercentage = 100;
			float[] widths = new float[] { 1f, 1f, 1f, 1f, 4f };
			t.SetWidths(widths);  // this defines the relative widths of the table columns

			Font f2 = pdf.GetFont("Arial Unicode MS", 14f, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black);
			Font f3 = pdf.GetFont("Arial Unicode MS", 10f, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black);
			Font f4 = pdf.GetFont("Arial Unicode MS", 9f, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black);
			Font f5 = pdf.GetFont("Arial Unicode MS", 9f, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black);

			Phrase ph = new Phrase();
			ph.Font = f2;
			ph.Add("Summary of Changes Report");
			PdfPCell c = new PdfPCell(ph);
			c.Colspan = cols;
			c.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
			c.PaddingBottom = paddingBottom;
			t.AddCell(c);
			// print header stuff - Procedure #, title, etc
			t.AddCell(BlankCell(cols));

			ph = new Phrase();
			ph.Font = f3;
			ph.Add(String.Format("{0} - {1}", MyProc.DisplayNumber, MyProc.DisplayText));
			c = new PdfPCell(ph);
			c.Colspan = cols;
			c.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
			c.PaddingBottom = paddingBottom;
			t.AddCell(c);
			t.AddCell(BlankCell(cols));

			// currentSection is the first row of the step now being printed and plays the part of
			// currentChangedAuditInfo in the chronology; the section name itself is kept in
			// currSection.
			ContentAuditInfo currentSection = null;
			string oldTextOrImage = string.Empty;
			string oldTypeNameOrImage = string.Empty;
			string currSection = string.Empty;
			string currStep = string.Empty;
			Dictionary<AnnotationAuditInfo, AnnotationAuditInfo> processedAAI = new Dictionary<AnnotationAuditInfo, AnnotationAuditInfo>();
			foreach (ContentAuditInfo ai in toReportAllStepsThatStillExist)
			{
				string[] path = SplitPath(ai.Path);
				if (path[0] != currSection)
				{
					// Flushes the previous step's annotations before the new section heading;
					// currentSection is null before the first row, so nothing is printed then.
					AddStepAnnotation(ref lastAnnotationID, cols, paddingBottom, t, f4, f5, ref ph, ref c, currentSection, processedAAI);
					currSection = path[0];
					ph = new Phrase();
					ph.Font = f5;
					ph.Add(currSection);
					c = new PdfPCell(ph);
					c.Colspan = cols;
					c.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
					c.PaddingBottom = paddingBottom;
					t.AddCell(c);
					t.AddCell(BlankCell(cols));
				}
				// A new step also flushes annotations and resets the type-change baseline to this
				// row, as in the chronology.
				if (path[1] != currStep)
				{
					AddStepAnnotation(ref lastAnnotationID, cols, paddingBottom, t, f4, f5, ref ph, ref c, currentSection, processedAAI);
					// currentSection moves only at a step change, so annotations are flushed for
					// the content of a step's first row; annotations for other rows of the step
					// are left to the passes after the loop.
					currentSection = ai;
					oldTextOrImage = ai.Text;
					oldTypeNameOrImage = ai.TypeName;
					oldContentAuditInfo = ai;
					currStep = path[1];
					string stepName = Regex.Replace(currStep, "([0-9])[.]([A-Za-z])", "$1 $2");
					stepName = stepName.Replace("RNO.", "RNO");
					if (stepName != "")
					{
						ph = new Phrase();
						ph.Font = f4;
						ph.Add(String.Format("Step {0}", stepName));
						c = new PdfPCell(ph);
						c.Colspan = 1;
						c.HorizontalAlignment = Element.ALIGN_RIGHT;
						c.PaddingBottom = paddingBottom;
						c.PaddingRight = 10;
						t.AddCell(c);
					}
					else
						t.AddCell(BlankCell(1));
				}
				else
				{
					t.AddCell(BlankCell(1));
					prevContentAuditInfo = ai;
				}

				ph = new Phrase();
				ph.Font = f4;
				// Rows dated at or before ChangeBarDate show "Original" when "Added" or "Changed",
				// and all others show their ActionWhat; unlike the chronology, nothing is inferred
				// from the order of DTS values.
				string show = (ai.DTS <= MyProc.ChangeBarDate) && (ai.ActionWhat == "Added" || ai.ActionWhat == "Changed") ? "Original" : ai.ActionWhat;
				if ((show == "Deleted" || show == "Restored"))
					ph.Add(show + "\r\n" + ai.ActionWhen.ToString());
				else
					ph.Add(show);
				c = new PdfPCell(ph);
				c.Colspan = 1;
				c.HorizontalAlignment = Element.ALIGN_CENTER;
				c.PaddingBottom = paddingBottom;
				t.AddCell(c);

				ph = new Phrase();
				ph.Font = f4;
				ph.Add(ai.UserID);
				c = new PdfPCell(ph);
				c.Colspan = 1;
				c.HorizontalAlignment = Element.ALIGN_CENTER;
				c.PaddingBottom = paddingBottom;
				t.AddCell(c);

				ph = new Phrase();
				ph.Font = f4;
				ph.Add(ai.DTS.ToString());
				c = new PdfPCell(ph);
				c.Colspan = 1;
				c.HorizontalAlignment = Element.ALIGN_CENTER;
				c.PaddingBottom = paddingBottom;
				t.AddCell(c);

				ph = new Phrase();
				ph.Font = f5;
				// Grid rows are drawn as a nested table just as in BuildChronologyReport, with the
				// column count from the first grid audit record and one cell per ";"-ended piece
				// of text.
				if (ai.Type == (int)PresentationObjectType.Grid)
				{
					// Grid audit entries are logged separately:
                    GridAuditInfoList alist = GridAuditInfoList.Get(ai.ContentID);
					if (alist.Count > 0)
					{
						GridAuditInfo gai = alist[0];
						XmlDocument xdoc = new XmlDocument();
						xdoc.LoadXml(gai.Data);
						int numberOfCols = int.Parse(xdoc.SelectSingleNode("C1FlexGrid/ColumnInfo/Count").InnerText);
						String displayText = ItemInfo.ConvertToDisplayText(ai.Text);
						PdfPTable gridTable = new PdfPTable(numberOfCols);
						while (displayText.Length > 0)
						{
							String cell = displayText.Substring(0, displayText.IndexOf(";"));
							displayText = displayText.Substring(displayText.IndexOf(";") + 1);
							ph = new Phrase();
							ph.Font = f5;
							ph.Add(cell);
							PdfPCell pCell = new PdfPCell(ph);
							gridTable.AddCell(pCell);
						}
						c = new PdfPCell(gridTable);
						c.Colspan = cols - 4;
						c.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
						t.AddCell(c);
					}
					else
					{
						ph = new Phrase();
						ph.Font = f5;
						c = new PdfPCell(ph);

						ph.Add("No Audit Details Available");
						c.Colspan = cols - 4;
						c.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
						c.PaddingBottom = paddingBottom;
						t.AddCell(c);
					}
				}
				else
				{
					// Same three cases as the chronology's text cell, except that an empty-text
					// row that is not an image shows its converted text with no "Equation" label.
					ph = new Phrase();
					ph.Font = f5;
					//20036 printed Image
					//20037 CheckOff Image
					//20038 BulletOff Image
					//20039 BulletOn Image
					if (ai.Text != oldTextOrImage && ai.TypeName != oldTypeNameOrImage)
						ph.Add(String.Format("[Type Change {0} to {1}] - {2}", oldTypeNameOrImage, ai.TypeName, ItemInfo.ConvertToDisplayText(ai.Text)));
					else if (ai.Text == oldTextOrImage && ai.TypeName != oldTypeNameOrImage)
						ph.Add(oldTypeNameOrImage + " to " + ai.TypeName);
					else
					{
						String showText = null;
						if (String.IsNullOrEmpty(ai.Text) && (ai.Type == (int)PresentationObjectType.PrintedImage ||
															  ai.Type == (int)PresentationObjectType.CheckOffImage ||
															  ai.Type == (int)PresentationObjectType.BulletOffImage ||
															  ai.Type == (int)PresentationObjectType.BulletOnImage))
							showText = "Embedded Image";
						else
							showText = ItemInfo.ConvertToDisplayText(ai.Text);

						// Applicability line as in the chronology; the shared unit selection is
						// changed inside the loop and restored after it.
						if (MyProc.MyDocVersion.MultiUnitCount > 1)
						{
							XmlNode xmlconfig = null;
							if (ai.Config != String.Empty)
							{
								XmlDocument xdoc = new XmlDocument();
								xdoc.LoadXml(ai.Config);
								xmlconfig = xdoc.SelectSingleNode("//MasterSlave");
							}
							if (xmlconfig == null)
								showText += "\r\n\r\nApplicable to all units";
							else
							{
								xmlconfig = xmlconfig.Attributes.GetNamedItem("Applicability");
								if (xmlconfig.InnerText == "0")
									showText += "\r\n\r\nApplicable to no units";
								else
								{
									int selectedUnit = MyProc.MyDocVersion.DocVersionConfig.SelectedSlave;
									String[] applicableUnits = xmlconfig.InnerText.Split(",".ToCharArray());
									string appliesTo = "\r\n\r\nApplicable to ";
									string comma = string.Empty;
									foreach (String element in applicableUnits)
									{
										MyProc.MyDocVersion.DocVersionConfig.SelectedSlave = int.Parse(element);
										appliesTo = appliesTo + comma + MyProc.MyDocVersion.DocVersionConfig.Unit_Name;
										comma = ",";
									}
									showText += appliesTo;
									MyProc.MyDocVersion.DocVersionConfig.SelectedSlave = selectedUnit;
								}
							}
						}
						ph.Add(showText);
					}
					// Besides the step change, only non-grid rows move the type-change baseline; a
					// grid row leaves the previous row's values in place.
					oldTextOrImage = ai.Text;
					oldTypeNameOrImage = ai.TypeName;
					c = new PdfPCell(ph);
					c.Colspan = cols - 4;
					c.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
					c.PaddingBottom = paddingBottom;
					t.AddCell(c);
				}
			}
			// Annotations for the final step, which no later step change flushes; entries already
			// printed are skipped rather than ending the loop.
			foreach (AnnotationAuditInfo newAAI in toReportAllAnnotationsThatStillExist)
			{
				// Is this annotation for the last reported step?
				if (currentSection != null && newAAI.IContentID == currentSection.ContentID)
				{
					// Make sure it hasn't already been processed:
					if (!processedAAI.ContainsKey(newAAI))
					{
						processedAAI.Add(newAAI, newAAI);

						t.AddCell(BlankCell(1));

						ph = new Phrase();
						ph.Font = f4;
						// Here and in the closing block the type name is always prefixed, with no
						// lastAnnotationID check, so every summary annotation row names its type.
						ph.Add(AnnotationLookup[newAAI.TypeID] + " " + newAAI.ActionWhat);
						c = new PdfPCell(ph);
						c.Colspan = 1;
						c.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
						c.PaddingBottom = paddingBottom;
						t.AddCell(c);

						ph = new Phrase();
						ph.Font = f4;
						ph.Add(newAAI.UserID);
						c = new PdfPCell(ph);
						c.Colspan = 1;
						c.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
						c.PaddingBottom = paddingBottom;
						t.AddCell(c);

						ph = new Phrase();
						ph.Font = f4;
						ph.Add(newAAI.ActionWhen.ToString());
						c = new PdfPCell(ph);
						c.Colspan = 1;
						c.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
						c.PaddingBottom = paddingBottom;
						t.AddCell(c);

						ph = new Phrase();
						ph.Font = f5;
						ph.Add(ItemInfo.ConvertToDisplayText(newAAI.SearchText));
						c = new PdfPCell(ph);
						c.Colspan = cols - 4;
						c.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
						c.PaddingBottom = paddingBottom;
						t.AddCell(c);
					}
				}
			}
			// The remaining surviving annotations go under a single ANNOTATIONS heading; section
			// and step names restart so headings are printed afresh.
			bool addedAnnotationLable = false;
			currSection = string.Empty;
			currStep = string.Empty;
			foreach (AnnotationAuditInfo newAAI in toReportAllAnnotationsThatStillExist)
			{
				if (processedAAI.ContainsKey(newAAI))
					continue;

				if (!addedAnnotationLable)
				{
					t.AddCell(BlankCell(cols));

					ph = new Phrase();
					ph.Font = f5;
					ph.Add("ANNOTATIONS");
					c = new PdfPCell(ph);
					c.Colspan = cols;
					c.HorizontalAlignment = Element.ALIGN_LEFT;
					c.PaddingBottom = paddingBottom;
					t.AddCell(c);
					t.AddCell(BlankCell(cols));
					addedAnnotationLable = true;
				}

				// Look up content info by ContentID from our previously retrieved audit list
				String[] path = GetNewPath(AuditList, newAAI.IContentID);
				// GetNewPath searches the full AuditList rather than the reduced lists, so an
				// annotation still finds its section and step when its content rows were dropped
				// from the summary.
				if (path[0] != currSection)
				{
					currSection = path[0];
					currStep = string.Empty;
					ph = new Phrase();
					ph.Font = f5;
					ph.Add(currSection);
					c = new PdfPCell(ph);
					c.Colspan = cols;
					c.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
					c.PaddingBottom = paddingBottom;
					t.AddCell(c);
				}

				if (path[1] != currStep)
				{
					currStep = path[1];
					string stepName = Regex.Replace(currStep, "([0-9])[.]([A-Za-z])", "$1 $2");
					stepName = stepName.Replace("RNO.", "RNO");
					ph = new Phrase();
					ph.Font = f4;
					ph.Add(String.Format("Step {0}", stepName));
					c = new PdfPCell(ph);
					c.Colspan = 1;
					c.HorizontalAlignment = Element.ALIGN_RIGHT;
					c.PaddingBottom = paddingBottom;
					c.PaddingRight = 10;
					t.AddCell(c);
				}
				else
				{
					t.AddCell(BlankCell(1));
				}


				ph = new Phrase();
				ph.Font = f4;
				ph.Add(AnnotationLookup[newAAI.TypeID] + " " + newAAI.ActionWhat);
				c = new PdfPCell(ph);
				c.Colspan = 1;
				c.HorizontalAlignment = Element.ALIGN_CENTER;
				c.PaddingBottom = paddingBottom;
				t.AddCell(c);

				ph = new Phrase();
				ph.Font = f4;
				ph.Add(newAAI.UserID);
				c = new PdfPCell(ph);
				c.Colspan = 1;
				c.HorizontalAlignment = Element.ALIGN_CENTER;
				c.PaddingBottom = paddingBottom;
				t.AddCell(c);

				ph = new Phrase();
				ph.Font = f4;
				ph.Add(newAAI.ActionWhen.ToString());
				c = new PdfPCell(ph);
				c.Colspan = 1;
				c.HorizontalAlignment = Element.ALIGN_CENTER;
				c.PaddingBottom = paddingBottom;
				t.AddCell(c);

				ph = new Phrase();
				ph.Font = f5;
				ph.Add(ItemInfo.ConvertToDisplayText(newAAI.SearchText));
				c = new PdfPCell(ph);
				c.Colspan = cols - 4;
				c.HorizontalAlignment = Element.ALIGN_LEFT;
				c.PaddingBottom = paddingBottom;
				t.AddCell(c);
			}
			// As in the chronology, a table with nothing beyond the four header rows gets one "No
			// changes to report" row.
			if (t.Rows.Count == t.HeaderRows)
			{
				// No data rows -- fix the header rows:
				c = new PdfPCell(new Phrase("No changes to report"));
				c.Colspan = cols;
				t.AddCell(c);
			}
			// The table goes into the document only once complete, so an exception above leaves
			// only BuildSummary's error text in the file.
			doc.Add(t);
		}
    }
}
