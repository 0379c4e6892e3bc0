#!/bin/sh
# Starts the WiFi camera's service stand-in (WiFiCamera.exe beside this script, see Program.cs) in
# the background at ADDRESS:PORT and points the program at it: [AdsetForm] WiFiCamAddress in the
# product settings under the working directory (where the program's C:\Users\Public\Documents
# lands), so run it from the folder the program is started in.
#   sh WiFiCamera/start.sh 127.0.0.1:18196
at=${1:?address:port}
ini=C:/Users/Public/Documents/setting/app/GXCapture.ini
mkdir -p "${ini%/*}"
grep -qs '^\[AdsetForm\]' "$ini" || echo '[AdsetForm]' >> "$ini"
sed -i -e '/^WiFiCamAddress=/d' -e "/^\[AdsetForm\]/a WiFiCamAddress=$at" "$ini"
mono "$(dirname "$0")/WiFiCamera.exe" "$at" &
