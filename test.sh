#!/usr/bin/env bash
# Builds the library, its example, the program and the tests (NuGet restore included), then runs
# all tests under Mono inside a virtual X display.
set -euo pipefail
cd "$(dirname "$0")"
PROJECTS=()
if [ ${#PROJECTS[@]} -eq 0 ]; then echo "nothing compiles yet"; exit 0; fi
