#!/bin/sh
# Builds everything into bin/ and runs the tests under a virtual X display.
set -e
cd "$(dirname "$0")"
mkdir -p bin
gcc -shared -fPIC -O2 -DKERNEL32 -o bin/libKERNEL32.so stubs/win32/win32.c
gcc -shared -fPIC -O2 -o bin/libuser32.so stubs/win32/win32.c -lX11 -lXss -lXRes
dotnet build WorkdayTimeline.slnx -nologo -v q
xvfb-run -a mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    bin/tests.dll -noshadow -noappdomain | tee bin/test.log
# The plain closing line: N passed, N failed
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' bin/test.log |
    tail -n 1 | { read total errors failed skipped; [ -n "$total" ] || exit 1
    echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"
    [ "$((errors + failed))" -eq 0 ]; }
