#!/usr/bin/env bash
# Builds the solution and runs every test assembly under mono (Xvfb when there is no display).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build WELDAZA.slnx -c Debug -nologo -v q
export MONO_IOMAP=all
# The runner runs from a copy whose config keeps an exception thrown by a finalizer from ending the
# run: Mono's WinForms can throw one when a test assembly's domain is unloaded (DoubleBuffer.Finalize).
tools="$(mktemp -d)"
cp "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/* "$tools"
sed -i 's#<runtime>#<runtime><legacyUnhandledExceptionPolicy enabled="1" />#' "$tools/xunit.console.exe.config"
runner="$tools/xunit.console.exe"
mapfile -t dlls < <(ls tests/*/bin/Debug/*.Tests.dll 2>/dev/null)
[ ${#dlls[@]} -gt 0 ] || { echo "no test assemblies built"; exit 1; }
# A test left waiting on a window fails the run after 30 minutes instead of hanging it.
run=(timeout 1800 mono "$runner" "${dlls[@]}" -parallel none -noshadow)
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a -s "-screen 0 1280x1024x24" "${run[@]}")
log=$(mktemp)
rc=0
"${run[@]}" 2>&1 | tee "$log" || rc=$?
# The plain closing line: totals over every assembly.
grep -oE "Total: *[0-9]+, Errors: *[0-9]+, Failed: *[0-9]+, Skipped: *[0-9]+" "$log" | tr -dc '0-9,\n' |
  awk -F, '{t+=$1; e+=$2; f+=$3; s+=$4} END {printf "%d passed, %d failed, %d skipped\n", t-e-f-s, f+e, s}'
rm -rf "$log" "$tools"
exit $rc
