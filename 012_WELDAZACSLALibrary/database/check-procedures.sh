#!/bin/bash
# Lists each stored procedure that the business library (012) calls and that has no file in database/procedures;
# exits non-zero when one lacks its file. Run from anywhere: bash 012_WELDAZACSLALibrary/database/check-procedures.sh
here="$(cd "$(dirname "$0")" && pwd)"
missing=0
for name in $(grep -ohE '(CommandText *= *|new SqlCommand\()"[A-Za-z_][A-Za-z0-9_]*"' "$here"/../src/*.cs | grep -oE '"[^"]+"' | tr -d '"' | sort -u); do
	if [ -z "$(find "$here/procedures" -maxdepth 1 -iname "$name.sql" -print -quit)" ]; then
		echo "no procedure file: $name"
		missing=1
	fi
done
exit $missing
