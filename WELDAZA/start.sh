#!/usr/bin/env bash
# Starts the main program (WELDAZA.exe) under mono. Its app.config points it at the SQL Server
# stand-in on 127.0.0.1:14330, database "WELDAZA". Builds when needed, starts the stand-in when
# nothing listens on that port (serving both databases, as ROEditor/start.sh does), and Xvfb
# when there is no display. Arguments are handed on to the program (/DB=, /MODE=, /UF=, ...).
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
port=14330 # the port in app.config's connection strings
exe="$root/WELDAZA/bin/Debug/WELDAZA.exe"
sql="$root/stubs/SqlServer/bin/Debug/SqlServer.dll"
[ -f "$exe" ] || dotnet build "$root/WELDAZA/WELDAZA.csproj" -nologo -v q
[ -f "$sql" ] || dotnet build "$root/stubs/SqlServer/SqlServer.csproj" -nologo -v q
if ! (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
  mkdir -p "$root/.data"
  cd "$root"
  nohup dotnet "$sql" --port "$port" --data .data/sqlserver --db "WELDAZA=WELDAZA.CSLA.Library/database" \
    --db "WELDAZA RO=ROEditor/database" > .data/sqlserver.log 2>&1 &
  for i in $(seq 50); do grep -q listening .data/sqlserver.log 2>/dev/null && break; sleep 0.2; done
fi
export MONO_IOMAP=all
if [ -z "${DISPLAY:-}" ]; then
  exec xvfb-run -a -s "-screen 0 1280x1024x24" mono "$exe" "$@"
fi
exec mono "$exe" "$@"
