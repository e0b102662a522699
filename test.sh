#!/usr/bin/env bash
# Builds every project and runs the tests under mono, inside xvfb-run for Windows Forms.
set -u
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -nologo -v q || exit 1
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
results=tests/bin/results.xml
rm -f "$results"
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/bin/Debug/Tests.dll -parallel none -noshadow -xml "$results"
code=$?
[ -f "$results" ] || { echo "0 passed, 1 failed"; exit 1; }
passed=$(grep -o 'passed="[0-9]*"' "$results" | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' "$results" | head -1 | tr -dc 0-9)
echo "$passed passed, $failed failed"
[ "$code" = 0 ] && [ "$failed" = 0 ]
