#!/usr/bin/env bash
# Builds the solution and runs the tests, the program or the pelvodexmeigetu example under Mono (see README.md).
#   ./run.sh test                  build, start the replacement server, run all tests
#   ./run.sh start [user] [pass]   build, start the replacement server, start the program
#   ./run.sh example               build, start the replacement server, start the pelvodexmeigetu example
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all

if ! command -v mono >/dev/null || ! command -v Xvfb >/dev/null || [ ! -e /usr/lib/libgdiplus.so ] \
   || ! fc-list 2>/dev/null | grep -qi ipa || [ ! -e /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd ]; then
  apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel xvfb libgdiplus fonts-ipafont \
    cups-daemon cups-client printer-driver-cups-pdf || exit 1
fi
# The printer: a CUPS queue that prints to PDF files in ~/PDF
if ! lpstat -d 2>/dev/null | grep -q ': PDF'; then
  pgrep -x cupsd >/dev/null || cupsd
  for _ in $(seq 50); do lpstat -r >/dev/null 2>&1 && break; sleep 0.1; done
  lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null && lpadmin -d PDF
fi
dotnet build waka.sln -nologo -v q || exit 1

pids=()
trap 'kill "${pids[@]}" 2>/dev/null' EXIT
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :77 -screen 0 1280x1024x24 >/dev/null 2>&1 & pids+=($!)
  export DISPLAY=:77
  for _ in $(seq 50); do [ -e /tmp/.X11-unix/X77 ] && break; sleep 0.1; done
fi
if [ -e stubs/bin/Debug/net48/WakaStubServer.exe ]; then
  mono stubs/bin/Debug/net48/WakaStubServer.exe >/tmp/waka-stub.log 2>&1 & pids+=($!)
  for _ in $(seq 50); do curl -s -o /dev/null http://127.0.0.1:7071/ && break; sleep 0.2; done
fi

case "${1:-test}" in
  test)
    timeout 1200 mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe \
      tests/bin/Debug/net48/waka.Tests.dll -noappdomain -parallel none ;;
  start) shift; mono wakastart/bin/Debug/net48/wakastart.exe "$@" ;;
  example) mono meigetu_example/bin/Debug/net48/MeigetuExample.exe ;;
  *) echo "usage: $0 test|start [user] [pass]|example" >&2; exit 2 ;;
esac
