#!/bin/sh
# Stand-in for Windows' regsvr32.exe on PATH: the build copies this script as regsvr32.exe into the
# program folder. Mono starts a .NET program that it finds on PATH by its bare name relative to the
# working directory, which fails; a script on PATH is run as it is. It runs the .NET stand-in
# (regsvr32/regsvr32.exe beside it, see Program.cs) with Mono.
exec mono "$(dirname "$0")/regsvr32/regsvr32.exe" "$@"
