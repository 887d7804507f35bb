#!/usr/bin/env bash
# Starts the RO editor (ROEditor.exe) under mono on an RO folder of this machine (default ~/WELDAZA/RO).
# The folder's ROAPP.INI (written here when missing) points the editor at the SQL Server stand-in on
# 127.0.0.1:$RO_SQL_PORT through unixODBC and FreeTDS, database "WELDAZA RO". Builds when needed,
# starts the stand-in when nothing listens on that port, and Xvfb when there is no display.
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
rodir="$(mkdir -p "${1:-$HOME/WELDAZA/RO}" && cd "${1:-$HOME/WELDAZA/RO}" && pwd)"
port="${RO_SQL_PORT:-14330}"
exe="$root/ROEditor/bin/Debug/ROEditor.exe"
sql="$root/stubs/SqlServer/bin/Debug/SqlServer.dll"
[ -f "$exe" ] || dotnet build "$root/ROEditor/ROEditor.csproj" -nologo -v q
[ -f "$sql" ] || dotnet build "$root/stubs/SqlServer/SqlServer.csproj" -nologo -v q
[ -f "$rodir/ROAPP.INI" ] || printf '[Database Server]\r\nDriver=SQL SERVER\r\nODBC Driver=FreeTDS\r\nPath=127.0.0.1,%s\r\nUserID=sa\r\nPassword=ro\r\n' "$port" > "$rodir/ROAPP.INI"
if ! (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
  mkdir -p "$root/.data"
  cd "$root"
  nohup dotnet "$sql" --port "$port" --data .data/sqlserver --db "WELDAZA=WELDAZA.CSLA.Library/database" \
    --db "WELDAZA RO=ROEditor/database" > .data/sqlserver.log 2>&1 &
  for i in $(seq 50); do grep -q listening .data/sqlserver.log 2>/dev/null && break; sleep 0.2; done
fi
export MONO_IOMAP=all
if [ -z "${DISPLAY:-}" ]; then
  exec xvfb-run -a -s "-screen 0 1280x1024x24" mono "$exe" "$rodir"
fi
exec mono "$exe" "$rodir"
