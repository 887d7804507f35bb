-- getDetails: every Details row, with its counts and parent columns.
SELECT * FROM vDetails ORDER BY DetailID;
