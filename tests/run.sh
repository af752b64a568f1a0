#!/usr/bin/env bash
# Builds everything, then runs the tests under Mono with the stand-ins for wininet.dll and the web
# services. Prints last a line "N passed, N failed"; exits non-zero when a test fails.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build belmerel.sln -nologo -v q
gcc -shared -fPIC -o bin/libwininet.so stubs/wininet/wininet.c
cp bin/libwininet.so bin/extensions/
cp stubs/web/places.txt bin/places.txt
port=${BELMEREL_WEB_PORT:-18765}
python3 stubs/web/server.py "$port" bin/places.txt bin/hits.log 2>bin/web.log &
server=$!
trap 'kill $server' EXIT
sleep 1
# The runner runs from the program's folder, which is then the tests' base directory as it is the program's.
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
cp "$packages"/xunit.runner.console/2.9.3/tools/net48/xunit.* bin/
set +e
http_proxy=http://127.0.0.1:$port HTTP_PROXY= no_proxy= NO_PROXY= mono bin/xunit.console.exe bin/belmerel.tests.dll -noappdomain | tee bin/tests.log
status=${PIPESTATUS[0]}
set -e
summary=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+" bin/tests.log | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<< "$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<< "$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<< "$summary")
echo "$((total - failed - skipped)) passed, $failed failed"
exit "$status"
