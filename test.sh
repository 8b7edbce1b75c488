#!/usr/bin/env bash
# Builds the library, its example, the program and the tests (NuGet restore included), then runs
# all tests under Mono inside a virtual X display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Scalper.sln -c Release -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net452/xunit.console.exe"
MONO_IOMAP=all xvfb-run -a mono "$runner" tests/bin/Release/net48/Tests.dll -noshadow
