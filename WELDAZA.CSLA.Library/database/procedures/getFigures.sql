-- getFigures: every Figures row, with its counts and parent columns.
SELECT * FROM vFigures ORDER BY FigureID;
