#!/usr/bin/env bash
# Builds everything that is in the build and runs all tests under Mono, one at a time.
# Ends with a line "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Game.slnx -nologo -v q -clp:ErrorsOnly
runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export MONO_IOMAP=all
rm -f tests/bin/results.xml
set +e
# Mono can hang at shutdown after the runner has written its results, so the run is bounded and the
# results file, when written, decides the outcome.
timeout -k 10 1800 mono "$runner" tests/bin/Tests.dll -parallel none -noshadow -xml tests/bin/results.xml "$@"
code=$?
set -e
if [ -f tests/bin/results.xml ]; then
	python3 - tests/bin/results.xml <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find('assembly')
failed = int(a.get('failed')) + int(a.get('errors', '0'))
print("%d passed, %d failed" % (int(a.get('passed')), failed))
sys.exit(1 if failed else 0)
PY
	exit $?
fi
exit $code
