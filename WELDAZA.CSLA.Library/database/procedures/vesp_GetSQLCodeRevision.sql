-- vesp_GetSQLCodeRevision: the date this database's procedures were last revised (set by the seed).
SELECT SQLCodeRevision FROM DatabaseInfo;
