#!/usr/bin/env bash
# Builds the whole solution and runs every test project under Mono; ends with one line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
# A native crash (libgdiplus freeing a font twice, seen once in a few runs) aborts at once instead of hanging in Mono's crash reporter.
export MONO_DEBUG=no-gdb-backtrace
dotnet build JalmeZo.sln -c Release -nologo -v:q -clp:ErrorsOnly || { echo "0 passed, 1 failed"; exit 1; }
runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
mkdir -p build/test-results
rm -f build/test-results/*
status=0
for project in $(dotnet sln JalmeZo.sln list | tr '\\' / | grep '^tests/.*\.Tests\.csproj$'); do
  name=$(basename "$project" .csproj)
  dll="build/$name/$name.dll"
  [ -f "$dll" ] || { echo "missing $dll" | tee "build/test-results/$name.log"; touch "build/test-results/$name.missing"; status=1; continue; }
  # Mono's WinForms finalizers may crash the runner after it has written its results; the results file is what counts
  # (an assembly stopped after 25 minutes has none). A runner that ends without results within two minutes (Xvfb or Mono
  # failing at its start) is run once more, and one that finished its tests but had its test domain's finalizers hang
  # before it wrote them (Mono's WinForms finalizers, about one run in two of the mail encryption plug-in's tests) up to five
  # times more, one that Mono aborted in native code (libgdiplus) once more; its output is kept for the summary. A runner
  # that still prints no summary five minutes after its tests finished hangs unloading its test domain without Mono's message
  # (seen once, 073's tests): it is stopped then and run again the same way.
  for attempt in 1 2 3 4 5 6; do
    started=$SECONDS
    timeout -k 10 1500 xvfb-run -a mono "$runner" "$dll" -nologo -xml "build/test-results/$name.xml" 2>&1 | tee "build/test-results/$name.log" &
    waited=0 hung=
    while jobs -r | grep -q .; do
      sleep 1
      grep -q "Finished: " "build/test-results/$name.log" && ! grep -q "TEST EXECUTION SUMMARY" "build/test-results/$name.log" && waited=$((waited + 1))
      [ $waited -ge 300 ] && [ -z "$hung" ] && { hung=1; pkill -f -- "-xml build/test-results/$name.xml"; }
    done
    wait
    [ -s "build/test-results/$name.xml" ] && break
    [ -n "$hung" ] && { echo "Stopped: no summary five minutes after its tests finished" | tee -a "build/test-results/$name.log"; continue; }
    grep -q "Finalization of domain .* timed out" "build/test-results/$name.log" && continue
    grep -q "Got a SIG[A-Z]* while executing native code" "build/test-results/$name.log" && [ $attempt -eq 1 ] && continue
    [ $((SECONDS - started)) -gt 120 ] || [ $attempt -eq 2 ] && break
  done
  [ -s "build/test-results/$name.xml" ] || { touch "build/test-results/$name.missing"; status=1; }
done
python3 - <<'PY'
import glob, xml.etree.ElementTree as ET
passed = failed = 0
for f in glob.glob('build/test-results/*.xml'):
    for a in ET.parse(f).getroot().iter('assembly'):
        passed += int(a.get('passed', 0)); failed += int(a.get('failed', 0)) + int(a.get('errors', 0))
    for t in ET.parse(f).getroot().iter('test'):
        if t.get('result') == 'Fail':
            print('FAILED', t.get('name'), (t.findtext('failure/message') or '').strip()[:500].replace('\n', ' '))
failed += len(glob.glob('build/test-results/*.missing'))
for m in glob.glob('build/test-results/*.missing'):
    print('MISSING', m, '; its output ends:', ' | '.join(open(m[:-8] + '.log', errors='replace').read().splitlines()[-8:])[-1500:])
# A test that timed out may have had Mono dump its threads (SIGQUIT): the top of each stack that runs the project's code.
for log in glob.glob('build/test-results/*.log'):
    for dump in open(log, errors='replace').read().split('Full thread dump:')[1:]:
        print('THREADS in', log)
        for thread in dump.split('\n"')[1:]:
            lines = [l.strip().split(' [0x')[0].split(' <0x')[0] for l in thread.splitlines() if 'wrapper' not in l]
            ours = [l for l in lines[6:] if 'Dravodor' in l][:5]
            if ours or any('Dravodor' in l for l in lines[1:6]):
                print('  "' + lines[0][:100], '|', ' | '.join(lines[1:6] + ['...'] + ours)[:1200])
print(f'{passed} passed, {failed} failed')
raise SystemExit(1 if failed else 0)
PY
[ $? -eq 0 ] && exit $status || exit 1
