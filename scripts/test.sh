#!/usr/bin/env bash
# Setup (packages, database), build, then run the tests under mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh
dotnet build tests/Tests.csproj -c Release -nologo -v q
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
export DAP_ROOT="$PWD"
# the shared lock keeps setup.sh from rebuilding the demo database under a running test
flock -s /tmp/dap-db.lock timeout 2400 xvfb-run -a mono "$runner" tests/bin/Release/net48/Tests.dll -parallel none -noshadow
