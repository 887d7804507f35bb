-- getAssociations: every Associations row, with its counts and parent columns.
SELECT * FROM vAssociations ORDER BY AssociationID;
