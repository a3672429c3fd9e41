#!/bin/sh
# Builds VELRANEX (004_Velranex) and starts it under Mono; under xvfb-run when there is no display.
# The program first checks its licence: without one (the licence stand-ins always refuse) the
# licence dialog says so and the program ends when it is closed.
cd "$(dirname "$0")" || exit 1
export MONO_IOMAP=all
dotnet build 004_Velranex/004_Velranex.csproj -c Debug -nologo -v q -clp:ErrorsOnly || exit 1
if [ -z "$DISPLAY" ]; then RUN="xvfb-run -a -s '-screen 0 1280x1024x24'"; else RUN=""; fi
eval $RUN mono 004_Velranex/bin/Debug/net48/Velranex.exe "$@"
