#!/usr/bin/env bash
# Printer stand-in: starts CUPS with the cups-pdf queue "PDF" as the default printer; printed
# pages land as PDF files in ~/PDF, each job's file named with its job id (Mono sends CUPS no title).
set -euo pipefail
sed -i 's/^#\?Label .*/Label 2/' /etc/cups/cups-pdf.conf
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 1 100); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.2; done
lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_noopt.ppd
lpadmin -d PDF
