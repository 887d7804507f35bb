-- getAssociation: one Association row by its key, with its counts and parent columns.
SELECT * FROM vAssociations WHERE AssociationID = @AssociationID;
