#!/bin/bash
# Installs what the program needs from Debian's packages, sets up a PDF printer queue in CUPS,
# builds the program and runs the tests under Mono and Xvfb.
set -e
cd "$(dirname "$0")"
PKGS="mono-complete xvfb xauth gcc libzint2.11 libzint-dev cups printer-driver-cups-pdf"
if ! dpkg -s $PKGS >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $PKGS >/dev/null
fi
pgrep -x cupsd >/dev/null || /usr/sbin/cupsd
for i in $(seq 20); do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
lpadmin -d PDF
rm -rf tests/LannoLia.Tests/TestResults
xvfb-run -a dotnet test tests/LannoLia.Tests --logger "trx;LogFileName=results.trx" "$@"
