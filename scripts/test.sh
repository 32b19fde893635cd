#!/usr/bin/env bash
# Setup (packages, the demo database built afresh: the tests expect the shipped rows, which they change), build, then
# run the tests under mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh --reset
dotnet build tests/Tests.csproj -c Release -nologo -v q
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
export DAP_ROOT="$PWD"
xml=tests/bin/Release/net48/TestResults.xml
run() {
  rm -f "$xml"
  # the shared lock keeps setup.sh from rebuilding the demo database under a running test
  flock -s "/tmp/${DAP_DB:-dap}-db.lock" timeout -k 30 1200 xvfb-run -a mono "$runner" tests/bin/Release/net48/Tests.dll -parallel none -noshadow -appdomains denied -xml "$xml"
}
# the runner's own totals: all passed, none failed
passed() {
  asm=$(grep -o '<assembly [^>]*>' "$xml" 2>/dev/null | head -n 1 || true)
  [ -n "$asm" ] && [[ "$asm" == *' failed="0"'* ]] && [[ "$asm" == *' errors="0"'* ]]
}
rc=0; run || rc=$?
# mono's native graphics code has been seen to crash or hang the runner itself (a signal, the time-out, or an exit 0
# with no results written), also after the last test: then the results the runner wrote count; without them the run is
# made once more. A failed test (exit 1) is never run again.
if [ "$rc" -eq 124 ] || [ "$rc" -gt 128 ] || { [ "$rc" -eq 0 ] && ! passed; }; then
  if passed; then
    echo "test.sh: the runner died (exit $rc) after writing its results: $(grep -o 'total="[0-9]*" passed="[0-9]*" failed="[0-9]*" skipped="[0-9]*"' <<< "$asm")"
    rc=0
  else
    echo "test.sh: the test runner died (exit $rc) without its results; running the tests once more, on the demo database afresh"
    bash scripts/setup.sh --reset
    rc=0; run || rc=$?
    [ "$rc" -eq 0 ] && ! passed && rc=1
  fi
fi
exit "$rc"
