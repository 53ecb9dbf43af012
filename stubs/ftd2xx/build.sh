#!/bin/sh
# Builds libftd2xx.so, the stand-in for the FTDI D2XX driver FTD2XX.dll, beside this script.
cd "$(dirname "$0")" && gcc -shared -fPIC -O2 -o libftd2xx.so ftd2xx.c
