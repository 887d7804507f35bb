#!/usr/bin/env bash
# Builds the solution and runs every test assembly under mono (Xvfb when there is no display).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build WELDAZA.slnx -c Debug -nologo -v q
export MONO_IOMAP=all
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
mapfile -t dlls < <(ls tests/*/bin/Debug/*.Tests.dll 2>/dev/null)
[ ${#dlls[@]} -gt 0 ] || { echo "no test assemblies built"; exit 1; }
if [ -z "${DISPLAY:-}" ]; then
  exec xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" "${dlls[@]}" -parallel none -noshadow
fi
exec mono "$runner" "${dlls[@]}" -parallel none -noshadow
