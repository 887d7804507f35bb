-- deleteAssociation: deletes one Association row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Associations WHERE AssociationID = @AssociationID;
