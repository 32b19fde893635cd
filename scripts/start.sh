#!/usr/bin/env bash
# Setup (packages, database), build, then start DaP under mono (on the user's display, else under Xvfb).
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh
dotnet build DANZNEH.csproj -c Release -nologo -v q
export DAP_ROOT="$PWD"
cd bin/Release/net48
if [ -n "${DISPLAY:-}" ]; then exec mono DANZNEH.exe "$@"; else exec xvfb-run -a mono DANZNEH.exe "$@"; fi
