#!/bin/bash
# Builds the program and its tests and runs them under Mono on an Xvfb display, with the
# CUPS PDF printer that the print test prints on. Ends with "N passed, N failed".
set -eu
cd "$(dirname "$0")/.."
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 20); do lpstat -r 2>/dev/null | grep -qx "scheduler is running" && break; sleep 0.5; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_noopt.ppd -E
lpadmin -d PDF
dotnet build tests/toScrapBook.Tests.csproj
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
status=0
MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/bin/Debug/net48/toScrapBook.Tests.dll \
	-noshadow -parallel none -xml tests/bin/results.xml || status=$?
passed=$(grep -o 'passed="[0-9]*"' tests/bin/results.xml | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' tests/bin/results.xml | head -1 | tr -dc 0-9)
echo "${passed:-0} passed, ${failed:-0} failed"
exit $status
