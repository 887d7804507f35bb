-- vesp_ListContentsAfterLastChanged: the contents changed after a row version (@LastChanged: a number, as a session's
-- LastContentChange, or the 8 bytes of a LastChanged).
SELECT * FROM vContents
WHERE CASE WHEN typeof(@LastChanged) = 'blob' THEN LastChanged > @LastChanged
  ELSE rowversion_bigint(LastChanged) > IFNULL(@LastChanged, 0) END
ORDER BY ContentID;
