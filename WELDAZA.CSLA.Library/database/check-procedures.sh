#!/bin/bash
# Lists each stored procedure that the business library (WELDAZA.CSLA.Library) calls and that has no file in database/procedures, and
# exits non-zero when one lacks its file. A name is any string on a line that sets CommandText or makes a SqlCommand,
# and any string shaped like a procedure name (getX, addX, updateX, deleteX, existsX, vesp_X) handed on elsewhere.
# Run from anywhere: bash WELDAZA.CSLA.Library/database/check-procedures.sh
here="$(cd "$(dirname "$0")" && pwd)"
names=$( (grep -hE 'CommandText *=|new SqlCommand\(' "$here"/../src/*.cs | grep -oE '"[A-Za-z_][A-Za-z0-9_]*"'
	grep -ohE '(^|[^=])"(get|add|update|delete|exists|vesp_)[A-Z][A-Za-z0-9_]*"' "$here"/../src/*.cs | grep -oE '"[^"]+"') | tr -d '"' | sort -u)
missing=0
for name in $names; do
	if [ -z "$(find "$here/procedures" -maxdepth 1 -iname "$name.sql" -print -quit)" ]; then
		echo "no procedure file: $name"
		missing=1
	fi
done
exit $missing
