#!/bin/bash
# Builds everything, starts the program (start.sh) on a fresh database, runs all tests, and stops the program again.
set -e
ROOT=$(cd "$(dirname "$0")" && pwd)
cd "$ROOT"
trap "$ROOT/stop.sh" EXIT
./stop.sh
rm -rf .run/pg
./start.sh
dotnet build -nologo -v q src/FloatingBrowser/FloatingBrowser.csproj
dotnet test tests/HrWeb.Tests/HrWeb.Tests.csproj -nologo
