-- existsFigure: the number of Figure rows with this key (ExecuteScalar > 0).
SELECT COUNT(*) FROM Figures WHERE FigureID = @FigureID;
