#!/bin/bash
# Builds everything and runs the tests under Mono and Xvfb, one runner process per test class
# (each job test starts the program, and libgdiplus and the camera stand-in do not stand many
# program starts in one process). The runner's summary decides the result: under Mono the runner
# process sometimes hangs or crashes while it shuts down after the last test (threads and native
# libraries of the program it ran), so it is ended once its summary has been printed.
set -u
cd "$(dirname "$0")/.."
dotnet build tests/Veltetec.Tests || exit 1
# the Windows registry keys the program reads (Internet Explorer's version) into Mono's registry, as the start does
cp -r stubs/Win32/registry/. "${MONO_REGISTRY_PATH:-/etc/mono/registry}"
OUT=$PWD/tests/Veltetec.Tests/bin/Debug/net48
passed=0; failed=0; status=0
for file in tests/Veltetec.Tests/*Tests.cs; do
    class=Veltetec.Tests.$(basename "$file" .cs)
    LOG=$(mktemp)
    # a runner that dies before its summary (a crash in Mono or libgdiplus) gets one more try
    for attempt in 1 2; do
        MONO_IOMAP=all LD_PRELOAD=$OUT/libVeltetecWinPath.so PATH=$OUT:$PATH \
            xvfb-run -a mono $OUT/xunit.console.exe $OUT/Veltetec.Tests.dll -noshadow -noappdomain -class "$class" > "$LOG" 2>&1 &
        pid=$!
        tail -f "$LOG" --pid=$pid &
        start=$SECONDS
        while kill -0 $pid 2>/dev/null; do
            if grep -q "Total: .*Time:" "$LOG"; then sleep 5; pkill -P $pid; kill $pid 2>/dev/null; break; fi
            if [ $((SECONDS - start)) -gt 900 ]; then echo "$class did not finish in 15 minutes"; pkill -P $pid; kill $pid; break; fi
            sleep 2
        done
        wait $pid 2>/dev/null
        sleep 1
        line=$(grep -o "Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*" "$LOG" | tail -1)
        [ -n "$line" ] && break
        echo "$class: the runner ended without a summary"
    done
    rm -f "$LOG"
    if [ -z "$line" ]; then echo "$class: no test summary"; status=1; continue; fi
    set -- $(echo "$line" | tr -dc '0-9 ')
    passed=$((passed + $1 - $2 - $3 - $4)); failed=$((failed + $2 + $3))
    [ "$1" -gt 0 ] && [ "$2" -eq 0 ] && [ "$3" -eq 0 ] || status=1
done
echo "$passed passed, $failed failed"
exit $status
