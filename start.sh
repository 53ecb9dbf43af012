#!/usr/bin/env bash
# Starts the program as README.md describes: builds if needed, prepares the device's folders,
# starts the sensor bus stand-in with two sensors and runs HydroView_IV.exe under Mono, on Xvfb
# when there is no display. Lines written to /tmp/hv-sensors reach the stand-in ("stop 2").
set -e
cd "$(dirname "$0")"
exe=HydroView_IV/bin/Debug/net48/HydroView_IV.exe
sim=stubs/SensorSim/bin/Debug/net48/SensorSim.exe
[ -f "$exe" ] && [ -f "$sim" ] || dotnet build HydroView.sln -nologo -v q
mkdir -p "/Hard Disk/HydroView_IV/"{LogFiles,BackupFiles,CalibrationFiles,EventLogFiles,FirmwareFiles} "/My Documents"
# The device's registry (Mono keeps it as files): its font link for Tahoma names no Chinese or
# Korean font until the language page rewrites it; kept from one start to the next.
reg="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software/microsoft/fontlink/systemlink"
[ -f "$reg/values.xml" ] || { mkdir -p "$reg" && echo '<values><value name="Tahoma" type="string">\Windows\arialuni.ttf,Arial Unicode MS</value></values>' > "$reg/values.xml"; }
export MONO_IOMAP=all PATH="$PWD/stubs/explorer:$PATH" HYDROVIEW_BUS=127.0.0.1:10001
rm -f /tmp/hv-sensors && mkfifo /tmp/hv-sensors
exec 3<>/tmp/hv-sensors
mono "$sim" --port 10001 --sensor 1:HP04:Probe --sensor 2:HM08:Mixer <&3 > /tmp/hv-sensorsim.log 2>&1 &
sim_pid=$!
sleep 1
# Run from the program's own folder, as on the device: files it unpacks land there.
cd "$(dirname "$exe")"
# Without a display: one the panel's size, with a window manager that shows each form at the
# screen's corner, as the device does; the message box keeps its own size there, as a dialog.
if [ -n "$DISPLAY" ]; then mono HydroView_IV.exe
else xvfb-run -a -s "-screen 0 480x272x24" sh -c 'matchbox-window-manager -use_titlebar no -force_dialogs CustomMessageBoxForm & mono HydroView_IV.exe'; fi
kill "$sim_pid"
