#!/bin/bash
# Builds the program and its tests, then runs the tests with NUnit's console runner under Mono and Xvfb.
set -e
cd "$(dirname "$0")/.."
dotnet build tests/CreaDbVersionChecker.Tests
python3 stubs/sqlserver.py &
server=$!
trap 'kill $server' EXIT
sleep 1
xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/nunit.consolerunner/3.22.0/tools/nunit3-console.exe" \
    tests/CreaDbVersionChecker.Tests/bin/Debug/net48/CreaDbVersionChecker.Tests.dll --inprocess --noresult
