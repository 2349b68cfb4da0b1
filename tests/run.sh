#!/usr/bin/env bash
# Builds the module, its stand-ins and the tests, then runs the tests under Mono's xunit console runner.
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/Unity.Jobs.Tests -o out/tests -nologo -v q || exit 1
packages="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')"
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" out/tests/Unity.Jobs.Tests.dll -parallel none | tee out/tests/result.txt
status=${PIPESTATUS[0]}
summary="$(grep -E 'Total: [0-9]+' out/tests/result.txt | tail -1)"
total="$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")"
failed="$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")"
errors="$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")"
echo "$((total - failed)) passed, $((failed + errors)) failed"
exit "$status"
