#!/usr/bin/env bash
# Builds, registers the add-in, starts the SMS gateway stand-in on localhost:8085 (user demo, password
# secret, 100 credits; what it delivers is printed here) and opens the Excel stand-in.
# Arguments go to the Excel stand-in, e.g. ./start.sh /version 11
set -e
cd "$(dirname "$0")"
dotnet build -v q -nologo ExcelSMS2015.slnx
mono stubs/ExcelHost/bin/Debug/net48/ExcelHost.exe /register "$PWD/src/bin/Debug/net48/ExcelSMS2015.dll"
mono stubs/SmsGateway/bin/Debug/net48/SmsGateway.exe 8085 demo secret 100 &
trap 'kill $!' EXIT
# Mono's shell looks a web address up on PATH as a program: this one stands in for the browser (Support).
shell=$(mktemp -d)
mkdir "$shell/http:"
printf '#!/bin/sh\necho "Support opens http://www.textgateway.example"\n' > "$shell/http:/www.textgateway.example"
chmod +x "$shell/http:/www.textgateway.example"
PATH="$shell:$PATH"
mono stubs/ExcelHost/bin/Debug/net48/ExcelHost.exe "$@"
