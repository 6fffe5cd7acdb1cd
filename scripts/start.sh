#!/usr/bin/env bash
# Starts the report module with its stand-ins: the SQL Server stand-in on port 14330 and an SMTP
# server on port 2525 (mail lands in /tmp/pop-mail), then the program under Mono.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build MELDADEX.POP.RP.slnx -v q -nologo
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll 14330 &
sql=$!
/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox /tmp/pop-mail &
smtp=$!
trap 'kill $sql $smtp 2>/dev/null' EXIT
sleep 2
mono src/bin/Debug/net48/MELDADEX.POP.RP.exe
