-- An empty RO database: the last record id used in ROMaster, the table the next top-level group
-- gets, and the start and end of the schema that the fields' pieces go between (record types:
-- 0 counters, 5 schema start, 6 schema end).
INSERT INTO ROMaster (RecID, RecType, ParentID, ModDateTime, Info) VALUES ('00000000', 0, '00000000', '20000101000000', '00000003');
INSERT INTO ROMaster (RecID, RecType, ParentID, ModDateTime, Info) VALUES ('00000001', 0, '00000000', '20000101000000', 'RO000001');
INSERT INTO ROMaster (RecID, RecType, ParentID, ModDateTime, Info) VALUES ('00000002', 5, '00000000', '20000101000000',
	'<xsd:schema xmlns:xsd="http://www.w3.org/2001/XMLSchema"><xsd:element name="RO_Data" type="RO_Fields" /><xsd:complexType name="RO_Fields"><xsd:sequence>');
INSERT INTO ROMaster (RecID, RecType, ParentID, ModDateTime, Info) VALUES ('00000003', 6, '00000000', '20000101000000',
	'</xsd:sequence></xsd:complexType></xsd:schema>');
