#!/bin/bash
# Builds every part and the tests, then runs the tests under Mono inside a virtual X display.
# Last line: "N passed, N failed"; the exit code is non-zero when a test fails.
set -o pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build All.sln -nologo -v q -clp:ErrorsOnly || exit 1
dotnet build tests/Tests.csproj -nologo -v q -clp:ErrorsOnly || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net481/xunit.console.exe)
log=$(mktemp)
# A temporary folder and a Mono registry of this run's own, so that programs traced by a test (the
# event server's sockets live in the temporary folder) reach only this run's monitor, and the driver
# folders that tests register point into this run.
export TMPDIR=$(mktemp -d)
export MONO_REGISTRY_PATH=$TMPDIR/registry
trap 'rm -rf "$TMPDIR"' EXIT
cd tests/bin
xvfb-run -a mono "$runner" Tests.dll -noshadow -parallel none "$@" | tee "$log"
python3 - "$log" <<'PY'
import re, sys
text = open(sys.argv[1]).read()
m = re.findall(r"Total: (\d+), Errors: (\d+), Failed: (\d+), Skipped: (\d+)", text)
total, errors, failed, skipped = map(int, m[-1]) if m else (0, 1, 0, 0)
print(f"{total - failed - skipped} passed, {failed + errors} failed")
sys.exit(1 if failed or errors or not m else 0)
PY
