-- The RO database (catalog "WELDAZA RO"): the master table. Each top-level group gets a table of the
-- same layout (RO000001, RO000002, ...), made by the editor with SELECT * INTO from ROMaster.
-- The columns stay in this order: the editor reads SELECT * by index.
CREATE TABLE ROMaster (
	RecID nvarchar(8) NOT NULL,
	RecType int NOT NULL,
	ParentID nvarchar(8) NOT NULL,
	AccPageID nvarchar(255),
	ModDateTime nvarchar(14),
	Info ntext
);
