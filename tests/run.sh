#!/bin/bash
# Builds everything and runs the tests under Mono and Xvfb. The runner's summary decides the
# result: under Mono the runner process sometimes hangs or crashes while it shuts down after the
# last test (threads and native libraries of the program it ran), so it is ended once its summary
# has been printed.
set -u
cd "$(dirname "$0")/.."
dotnet build tests/Veltetec.Tests || exit 1
OUT=$PWD/tests/Veltetec.Tests/bin/Debug/net48
LOG=$(mktemp)
MONO_IOMAP=all LD_PRELOAD=$OUT/libVeltetecWinPath.so PATH=$OUT:$PATH \
    xvfb-run -a mono $OUT/xunit.console.exe $OUT/Veltetec.Tests.dll -noshadow -noappdomain "$@" > "$LOG" 2>&1 &
pid=$!
tail -f "$LOG" --pid=$pid &
start=$SECONDS
while kill -0 $pid 2>/dev/null; do
    if grep -q "Total: .*Time:" "$LOG"; then sleep 5; pkill -P $pid; kill $pid 2>/dev/null; break; fi
    if [ $((SECONDS - start)) -gt 2400 ]; then echo "the tests did not finish in 40 minutes"; pkill -P $pid; kill $pid; break; fi
    sleep 2
done
wait $pid 2>/dev/null
sleep 1
line=$(grep -o "Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*" "$LOG" | tail -1)
rm -f "$LOG"
[ -n "$line" ] || { echo "no test summary"; exit 1; }
total=$(echo "$line" | sed 's/Total: \([0-9]*\).*/\1/')
errors=$(echo "$line" | sed 's/.*Errors: \([0-9]*\).*/\1/')
failed=$(echo "$line" | sed 's/.*Failed: \([0-9]*\).*/\1/')
skipped=$(echo "$line" | sed 's/.*Skipped: \([0-9]*\).*/\1/')
echo "$((total - failed - errors - skipped)) passed, $((failed + errors)) failed"
[ "$total" -gt 0 ] && [ "$failed" -eq 0 ] && [ "$errors" -eq 0 ]
