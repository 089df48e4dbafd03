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
mono "$runner" tests/bin/Tests.dll -parallel none -noshadow -xml tests/bin/results.xml "$@"
code=$?
set -e
if [ -f tests/bin/results.xml ]; then
	python3 - tests/bin/results.xml <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find('assembly')
print("%d passed, %d failed" % (int(a.get('passed')), int(a.get('failed')) + int(a.get('errors', '0'))))
PY
fi
exit $code
