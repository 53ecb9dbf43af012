#!/bin/sh
# Builds libcoredll.so, the stand-in for Windows CE's coredll.dll, beside this script.
cd "$(dirname "$0")" && gcc -shared -fPIC -O2 -o libcoredll.so coredll.c
