-- vesp_SessionCheckInItem: releases what a check-out holds.
DELETE FROM Owners WHERE OwnerID = @OwnerID;
