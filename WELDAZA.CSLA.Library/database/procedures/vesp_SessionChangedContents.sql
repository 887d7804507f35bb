-- vesp_SessionChangedContents: each content changed after a row version (@LastChanged, a number), with its row version.
SELECT ContentID, rowversion_bigint(LastChanged) AS [LastChanged:bigint] FROM Contents
WHERE rowversion_bigint(LastChanged) > IFNULL(@LastChanged, 0) ORDER BY ContentID;
