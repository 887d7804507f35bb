using System;
using System.Text;

namespace ROFields {
	public class ROField {

		// The name of the element.
		string fieldname;

		// The record which this field belongs too.
		string recID;

		// If this is a master record, the master rec ID.
		string masterrecID;

		// The field type of this element.  Not all these types apply to rest data.
		// This is because all this information is being extracted from a master
		// .xsd file, and thus some things are not applicable, (image whose height and 
		// width are not present).  Define as an enum so that this can be passed into the object and 
		// used in a switch statement.
		uint fldtype;

		/// < summary >  The standard constructor.  </ summary >
		/// < param name = "fname" >  The name of this field.  </ param >
		/// < param name = "rID" >  The record ID of this field.  </ param >
		public ROField(string fname, string rID, string mrID, uint fieldtype) {
			fieldname = fname;
			recID = rID;
			masterrecID = mrID;
			fldtype = fieldtype;
		}
		/// < summary >  Retrive the private member values of this field.  </ summary >
		/// < returns >  The name of this field.  </ returns >
		public string GetFieldname { get  { return this.fieldname; } }
		/// < summary >  Retrive the private member values of this field.  </ summary >
		/// < returns >  The record ID of this field.  </ returns >
		public string GetRecID { get { return this.recID; } }
		public string GetMasterRecID { get { return this.masterrecID; } }
		public uint GetFieldType { get { return this.fldtype; } }

		public void SetFieldname(string name) { fieldname = name; }
		public void SetRecID(string recid) { recID = recid; }
		public void SetMasterRecID(string mrecid) { masterrecID = mrecid; }
		public void SetFieldType(uint ftype) { fldtype = ftype; }


		/// < summary >  Parse the field type from the given description.  </ summary >
		/// < param name = "info" >  The information to parse.  </ param >
		/// < returns >  The type of field this element has.  </ returns >
		public uint ParseFieldType(string info) {

			int s;

			// This pattern is fixed  (xsd:pattern).

			s = info.IndexOf("xsd:pattern");
			// Checks run in a fixed order and the first match wins, so text holding both a pattern
			// and a choice is classed as formatted single text. Reordering these tests changes the
			// result for such mixed input.
			if (s >= 0) return (uint)FieldTypes.FrmtSingleTxt;

			// This pattern is multi-choice (xsd:choice).

			s = info.IndexOf("xsd:choice");
			if (s >= 0) return (uint)FieldTypes.Combination;

			// Check for Image pattern.

			s = info.IndexOf("Image_Height");
			if (s >= 0) return (uint)FieldTypes.Image;

			// If its not any of that, we're stuck witht he basics.

			s = info.IndexOf("xsd:normalizedString");
			if (s >= 0) return (uint)FieldTypes.SingleTxt;

			s = info.IndexOf("xsd:string");
			if (s < 0) s = info.IndexOf("xsd:String");
			// Only a string type with one of the three keywords below gets a kind here; a plain
			// string with none of them falls through to 1000.
			if (s >= 0) {
				int s1;

				s1 = info.IndexOf("Variable");
				if (s1 >= 0) return (uint)FieldTypes.VariableTxt;

				s1 = info.IndexOf("Table");
				if (s1 >= 0) return (uint)FieldTypes.Table;

				s1 = info.IndexOf("XYPlot");
				if (s1 >= 0) return (uint)FieldTypes.XYPlot;
			}

			// Couldnt find it.

			return 1000;
		}

		/// < summary >  This will take a string and, after going through it,
		///  parsing and filtering everything, it will return
		///  a script friendly string.  All characters that are neither alphanumeric
		///  nor one of "-._" are replaced with "-._" followed by their three digit code.
		///  </ summary >
		/// <param name="fldname"> The string to parse for descriptors. </param>
		/// < returns >  A script friendly string. </ returns >
		public string MakeFieldName(string fldname) {

			// The new string to be built.


			string parsedstr;
			string parsedstr1;

			int tl;

			// Parsing variables.

			int k = 0;
			char ch;

			// Check the string for 1 char length.
			if (fldname.Length < 2)
				return fldname;

			// Check the numerical falg

			if (Char.IsDigit(fldname, 0)) {
				parsedstr1 = "__" + fldname;
			} else parsedstr1 = fldname;

			// This will fix all the whitespace characters first.

			parsedstr = parsedstr1.Replace(" ", "__");
			int i;
			string xtra = "-._";

			tl = parsedstr.Length;

			// Start going through this monster for non alphaNums.

			parsedstr1 = "";
			while (k < tl) {
				ch = parsedstr[k];

				// Underscore is let through because it is neither a letter nor in "-._"? No:
				// underscore is not a letter or digit, so it is escaped unless listed. Here the
				// two underscores from the space step become "-._095" each.
				if (!Char.IsLetterOrDigit(ch) && xtra.IndexOf(ch) == -1) {
					// Replace with the escape prefix and the three digit char code.
					i = (int)ch;
					// Each other character becomes "-._" plus its decimal code padded to three
					// digits, e.g. "#" (35) gives "-._035". Codes above 999 give more than three
					// digits.
					parsedstr1 = parsedstr1 + xtra + i.ToString("D3");
				}
				else {
					// Leave in place.
					parsedstr1 = parsedstr1 + ch.ToString();
				}
				k++;
			}

			return parsedstr1;
		}

		/// < summary > Makes a ROschema string.  It will take the
		/// given inputs, and wrap them into a schem friendly form, or at least try to.
		/// </ summary >
		/// <param name="fieldname"> The name of this field. </param>
		/// <param name="width"> The max width of this element. </param>
		/// <param name="pattern"> The pattern of this element. </param>
		public string MakeSchemaString(string fieldname, string width, string pattern) {

			// The kind comes from the stored field type, not from any argument, so set it before
			// calling.
			uint ftype = GetFieldType;

			System.Text.StringBuilder fieldstring = new System.Text.StringBuilder();

			fieldstring.Append("<xsd:element name=\"");
			fieldstring.Append(MakeFieldName(fieldname));
			fieldstring.Append("\" minOccurs=\"0\">\n");

			if (ftype == (uint)FieldTypes.VariableTxt || ftype == (uint)FieldTypes.Table ||
				ftype == (uint)FieldTypes.XYPlot) {


				fieldstring.Append("<xsd:annotation>\n<xsd:documentation xml:lang=\"en\">");
				if (ftype == (uint)FieldTypes.VariableTxt) fieldstring.Append("Variable");
				else if (ftype == (uint)FieldTypes.Table) fieldstring.Append("Table");
				else fieldstring.Append("XYPlot");
				fieldstring.Append("</xsd:documentation>\n</xsd:annotation>");
			}
			fieldstring.Append("<xsd:simpleType>\n<xsd:restriction base=\"xsd:");
			// Only single and formatted single text use normalizedString; every other kind, Image
			// and unknown included, gets base "xsd:String".
			if (ftype == (uint)FieldTypes.SingleTxt || ftype == (uint)FieldTypes.FrmtSingleTxt)
				fieldstring.Append("normalizedString\">\n<xsd:maxLength value=\"");
			else fieldstring.Append("String\">\n<xsd:maxLength value=\"");

			// Width and pattern are inserted as given with no escaping, so a quote in either ends
			// the attribute early.
			fieldstring.Append(width);
			fieldstring.Append("\" />\n");

			// The pattern argument is used only for formatted single text and ignored otherwise.
			if (ftype == (uint)FieldTypes.FrmtSingleTxt) {
				fieldstring.Append("<xsd:pattern value=\"");
				fieldstring.Append(pattern);
				fieldstring.Append("\" />\n");
			}

			fieldstring.Append("</xsd:restriction>\n</xsd:simpleType>\n</xsd:element>");

			return fieldstring.ToString();
		}
		public string MakeComboSchemaString(string fieldname, bool fixd, string fixdwid, bool multi, string multiwid,
						 bool table, string tablewid, bool xyplot, string xyplotwid) {

			System.Text.StringBuilder fieldstring = new System.Text.StringBuilder();

			// Each enabled form gets the escaped name plus a suffix letter a, b, c or d, so the
			// choice alternatives stay distinct. With all four flags false the result is an empty
			// choice element.
			fieldstring.Append("<xsd:choice>\n");
			if (fixd) {
				fieldstring.Append("<xsd:element name=\"");
				fieldstring.Append(MakeFieldName(fieldname) + 'a');
				fieldstring.Append("\" type=\"Fixed\" minOccurs=\"0\">\n");

				fieldstring.Append("<xsd:simpleType>\n<xsd:restriction base=\"xsd:normalizedString\">\n<xsd:maxLength value=\"");

				fieldstring.Append(fixdwid);
				fieldstring.Append("\" />\n</xsd:restriction>\n</xsd:simpleType>\n</xsd:element>\n");
			}

			if (multi) {
				fieldstring.Append("<xsd:element name=\"");
				fieldstring.Append(MakeFieldName(fieldname) + 'b');
				fieldstring.Append("\" type=\"Variable\" minOccurs=\"0\">\n");

				fieldstring.Append("<xsd:annotation>\n<xsd:documentation xml:lang=\"en\">\nVariable\n");
				fieldstring.Append("</xsd:documentation>\n</xsd:annotation>\n<xsd:simpleType name=\"Variable\">\n");

				fieldstring.Append("<xsd:restriction base=\"xsd:string\">\n<xsd:maxLength value=\"");

				fieldstring.Append(multiwid);
				fieldstring.Append("\" />\n</xsd:restriction>\n</xsd:simpleType>\n</xsd:element>\n");
			}

			if (table) {
				fieldstring.Append("<xsd:element name=\"");
				fieldstring.Append(MakeFieldName(fieldname) + 'c');
				fieldstring.Append("\" type=\"Table\" minOccurs=\"0\">\n");

				fieldstring.Append("<xsd:annotation>\n<xsd:documentation xml:lang=\"en\">\nTable\n");
				fieldstring.Append("</xsd:documentation>\n</xsd:annotation>\n<xsd:simpleType name=\"Variable\">\n");

				fieldstring.Append("<xsd:restriction base=\"xsd:string\">\n<xsd:maxLength value=\"");

				fieldstring.Append(tablewid);
				// Unlike the first two alternatives, no newline follows this closing tag, so the
				// next alternative or the closing choice starts on the same line.
				fieldstring.Append("\" />\n</xsd:restriction>\n</xsd:simpleType>\n</xsd:element>");
			}

			if (xyplot) {
				fieldstring.Append("<xsd:element name=\"");
				fieldstring.Append(MakeFieldName(fieldname) + 'd');
				fieldstring.Append("\" type=\"XY_Plot\" minOccurs=\"0\">\n");

				fieldstring.Append("<xsd:annotation>\n<xsd:documentation xml:lang=\"en\">\nXYPlot\n");
				fieldstring.Append("</xsd:documentation>\n</xsd:annotation>\n<xsd:simpleType name=\"Variable\">\n");

				fieldstring.Append("<xsd:restriction base=\"xsd:string\">\n<xsd:maxLength value=\"");

				fieldstring.Append(xyplotwid);
				fieldstring.Append("\" />\n</xsd:restriction>\n</xsd:simpleType>\n</xsd:element>");
			}

			fieldstring.Append("</xsd:choice>");

			return fieldstring.ToString();
		}

		/// <summary>
		/// The image element has fixed children whose names and limits ParseFieldType relies on: it
		/// detects images by the text "Image_Height".
		/// </summary>
		public string MakeImageSchemaString(string fieldname) {
			System.Text.StringBuilder fieldstring = new System.Text.StringBuilder();

			fieldstring.Append("<xsd:element name=\"");
			fieldstring.Append(MakeFieldName(fieldname));
			fieldstring.Append("\">\n<xsd:complexType>\n<xsd:sequence>");
			fieldstring.Append("<xsd:element name=\"Image_Filename\" minOccurs=\"0\">\n");
			fieldstring.Append("<xsd:simpleType>\n<xsd:annotation>\n");
			fieldstring.Append("<xsd:documentation xml:lang=\"en\">OBVOLOR_FINDFILE</xsd:documentation>\n");
			fieldstring.Append("</xsd:annotation>\n<xsd:restriction base=\"xsd:normalizedString\">\n");

			// The file name allows up to 70 characters; height and width each allow 10.
			fieldstring.Append("<xsd:maxLength value=\"70\" />\n</xsd:restriction>\n</xsd:simpleType>");

			fieldstring.Append("</xsd:element>\n<xsd:element name=\"Image_Height\" minOccurs=\"0\">\n");
			fieldstring.Append("<xsd:simpleType>\n<xsd:annotation>\n");
			fieldstring.Append("<xsd:documentation xml:lang=\"en\">Lines (6 lines per inch)</xsd:documentation>\n");
			fieldstring.Append("</xsd:annotation>\n<xsd:restriction base=\"xsd:normalizedString\">\n");
			fieldstring.Append("<xsd:maxLength value=\"10\" />\n</xsd:restriction>\n</xsd:simpleType>\n");
			fieldstring.Append("</xsd:element>\n<xsd:element name=\"Image_Width\" minOccurs=\"0\">\n");
			fieldstring.Append("<xsd:simpleType>\n<xsd:annotation>\n");
			fieldstring.Append("<xsd:documentation xml:lang=\"en\">Characters (12 chars. Per inch)</xsd:documentation>\n");
			fieldstring.Append("</xsd:annotation>\n<xsd:restriction base=\"xsd:normalizedString\">\n");
			fieldstring.Append("<xsd:maxLength value=\"10\" />\n</xsd:restriction>\n</xsd:simpleType>\n");
			fieldstring.Append("</xsd:element>\n</xsd:sequence>\n</xsd:complexType>\n</xsd:element>");
			return fieldstring.ToString();
		}
	}

	/// <summary>
	/// Values are not consecutive bit flags: Table is 10 and MultiTxt is 40, so they must be
	/// compared for equality, not tested with bit masks.
	/// </summary>
	public enum FieldTypes : uint { Nil = 0, SingleTxt = 1, VariableTxt = 2, FrmtSingleTxt = 4, XYPlot = 8, Table = 10, Image = 32, MultiTxt = 40, Combination = 128, MultiFld = 100 }
}
