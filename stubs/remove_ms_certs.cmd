#!/bin/sh
# Stand-in for Ranger Remote's remove_ms_certs.cmd: the Windows certificate store is the folder
# C:\Windows\CertStore (/Windows/CertStore here). Removes from it the .pem files that this
# Certificates folder holds.
for cert in "$(dirname "$0")"/*.pem; do
    [ -e "$cert" ] && rm -f "/Windows/CertStore/$(basename "$cert")"
done
exit 0
