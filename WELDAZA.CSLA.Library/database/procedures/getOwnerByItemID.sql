-- getOwnerByItemID: the check-out of an object (@OwnerType: CheckOutType, @ItemID: its key) by an open session.
SELECT o.* FROM vOwners o JOIN Sessions s ON s.SessionID = o.SessionID
WHERE o.OwnerType = @OwnerType AND o.OwnerItemID = @ItemID AND s.DTSEnd IS NULL ORDER BY o.OwnerID LIMIT 1;
