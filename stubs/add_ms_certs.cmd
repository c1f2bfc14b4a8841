#!/bin/sh
# Stand-in for Ranger Remote's add_ms_certs.cmd: the Windows certificate store is the folder
# C:\Windows\CertStore (/Windows/CertStore here). Copies this Certificates folder's .pem files
# into it.
mkdir -p /Windows/CertStore
cp "$(dirname "$0")"/*.pem /Windows/CertStore/
