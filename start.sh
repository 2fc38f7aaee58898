#!/bin/bash
# Starts PelsaRel the way its users run it, with what it needs on this machine (run as root):
# the hosts lines, the Seltatec server stand-in, the FTP server, the web server, then the program.
#   bash start.sh            first client (HOME as it is)
#   bash start.sh NAME       another client, with HOME=/tmp/pelsarel/NAME
set -e
cd "$(dirname "$0")"
run=/tmp/pelsarel
mkdir -p $run/ftp $run/web
grep -q "xmpp.messenger.example" /etc/hosts || cat >> /etc/hosts <<'HOSTS'
127.0.0.1 xmpp.messenger.example ftp.xmpp.messenger.example messenger.hotmail.com login.oscar.aol.com
127.0.0.2 talk.google.com
HOSTS
[ -f src/bin/Debug/net48/PelsaRel.exe ] || dotnet build PelsaRel.sln -v q -nologo
if [ ! -f $run/web/setup.exe ]; then
    mcs -nologo -out:$run/web/setup.exe stubs/Setup/Setup.cs
    (cd $run/web && md5sum setup.exe > setup.md5)
    [ -f $run/web/version.txt ] || echo 0.93 > $run/web/version.txt
fi
if ! pgrep -f SeltatecServer.exe > /dev/null; then
    mono stubs/Server/bin/Debug/net48/SeltatecServer.exe --data stubs/Server/users.txt --ftp-root $run/ftp --web-root $run/web > $run/server.log 2>&1 &
    /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 21 -w -d $run/ftp -u hosted -P '<FTP_PASSWORD>' > $run/ftp.log 2>&1 &
    /usr/bin/python3 -m http.server 80 --bind 127.0.0.1 --directory $run/web > $run/web.log 2>&1 &
    sleep 2
fi
# A second client runs the same exe (under Mono only the process itself counts as "PelsaRel")
# with its own HOME (registry) and working folder.
exe=$PWD/src/bin/Debug/net48/PelsaRel.exe
mkdir -p $run/${1:-main}
cd $run/${1:-main}
[ -z "$1" ] || export HOME=$run/$1
# Mono starts "C:\Program Files\Seltatec\setup.exe" (the file the upgrade saves in the working
# folder) as "/Program Files/Seltatec/setup.exe".
mkdir -p "/Program Files/Seltatec"
ln -sfn "$PWD/C:\Program Files\Seltatec\setup.exe" "/Program Files/Seltatec/setup.exe"
exec mono "$exe"
