-- vesp_SessionChangedItems: each item changed after a row version (@LastChanged, a number), with its row version.
SELECT ItemID, rowversion_bigint(LastChanged) AS [LastChanged:bigint] FROM Items
WHERE rowversion_bigint(LastChanged) > IFNULL(@LastChanged, 0) ORDER BY ItemID;
