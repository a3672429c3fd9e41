#!/bin/sh
# Builds and starts the RenviRen application (RenviRen.App) under Mono.
cd "$(dirname "$0")" || exit 1
export MONO_IOMAP=all
dotnet build RenviRen.App/RenviRen.App.csproj -c Debug -nologo -v q -clp:ErrorsOnly || exit 1
cd RenviRen.App/bin/Debug/net48 || exit 1
exec mono RenviRen.App.exe "$@"
