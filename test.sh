#!/bin/sh
# Builds Velranex.sln and runs the xunit tests under Mono; ends with "N passed, N failed".
cd "$(dirname "$0")" || exit 1
export MONO_IOMAP=all
dotnet build Velranex.sln -c Debug -nologo -v q -clp:ErrorsOnly || { echo "build failed"; echo "0 passed, 1 failed"; exit 1; }
RUNNER=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
DLL=tests/Velranex.Tests/bin/Debug/net48/Velranex.Tests.dll
OUT=$(mktemp)
# Mono's file dialogs open on the user's desktop folder and refuse to save while it is missing.
mkdir -p "$HOME/Desktop"
# -noreset: GDI+ opens and closes a display connection at its start; a reset then can refuse the next one.
if [ -z "$DISPLAY" ]; then RUN="xvfb-run -a -s '-noreset -screen 0 1280x1024x24'"; else RUN=""; fi
# A test that hangs (a modal window nobody closes) ends the run after 10 minutes instead of the CI;
# -k kills a runner that outlives that, as Mono's crash report can hang after a native crash.
# A runner that dies without its summary (a native crash in Mono or libgdiplus) runs again, up to three times.
for TRY in 1 2 3; do
  eval $RUN timeout -k 30 600 mono "$RUNNER" "$DLL" -noappdomain -parallel none "$@" 2>&1 | tee "$OUT"
  grep -q 'TEST EXECUTION SUMMARY' "$OUT" && break
  echo "the test runner ended without its summary (run $TRY)"
done
RC=$?
TOTAL=$(grep -o 'Total: [0-9]*' "$OUT" | tail -1 | grep -o '[0-9]*')
FAILED=$(grep -o 'Failed: [0-9]*' "$OUT" | tail -1 | grep -o '[0-9]*')
ERRORS=$(grep -o 'Errors: [0-9]*' "$OUT" | tail -1 | grep -o '[0-9]*')
SKIPPED=$(grep -o 'Skipped: [0-9]*' "$OUT" | tail -1 | grep -o '[0-9]*')
rm -f "$OUT"
TOTAL=${TOTAL:-0}; FAILED=$(( ${FAILED:-1} + ${ERRORS:-0} )); SKIPPED=${SKIPPED:-0}
PASSED=$(( TOTAL - FAILED + ${ERRORS:-0} - SKIPPED ))
[ "$TOTAL" -eq 0 ] && PASSED=0
echo "$PASSED passed, $FAILED failed"
[ "$FAILED" -eq 0 ] && [ "$TOTAL" -gt 0 ]
