#!/bin/sh
# Makes a test PKI for the DsLib stand-in: a test CA (OUT/Certificates/trusted/ca.cer), a time-stamp
# and an OCSP-responder certificate (OUT/ca/), and software tokens OUT/AvSW1CryptokiD/user1, user2
# and user3, each with a signing and an encryption certificate (*.cer) and key (*.p12, password = PIN).
# user3's signing certificate is revoked: OUT/ca/revoked is the CA's list of revoked serials, a line
# "SERIAL-IN-HEX YYYYMMDDHHMMSSZ" (revocation time, UTC) each, read by the OCSP stand-in (stubs/MailServer).
# Usage: mkpki.sh OUT [PIN]   then   export DSLIB_TOKEN_DIR=OUT
set -e
out=$1; pin=${2:-12345}
[ -n "$out" ] || { echo "usage: $0 OUT [PIN]" >&2; exit 1; }
mkdir -p "$out/ca" "$out/Certificates/trusted" "$out/Certificates/other"
cd "$out/ca"
openssl req -x509 -newkey rsa:2048 -nodes -keyout ca.key -out ca.crt -days 3650 -subj "/CN=Test CA/O=DocExchange test" \
  -addext basicConstraints=critical,CA:TRUE -addext keyUsage=critical,keyCertSign,cRLSign 2>/dev/null
openssl x509 -in ca.crt -outform DER -out ../Certificates/trusted/ca.cer
n=1
# cert NAME SUBJECT EXTENSIONS
cert() {
  n=$((n + 1))
  openssl req -newkey rsa:2048 -nodes -keyout "$1.key" -out "$1.csr" -subj "$2" 2>/dev/null
  printf '%s\n' "$3" > "$1.ext"
  openssl x509 -req -in "$1.csr" -CA ca.crt -CAkey ca.key -set_serial $n -days 3650 -extfile "$1.ext" -out "$1.crt" 2>/dev/null
}
cert tsa "/CN=Test TSA" "extendedKeyUsage=critical,timeStamping"
cert ocsp "/CN=Test OCSP" "extendedKeyUsage=OCSPSigning"
for u in user1 user2 user3; do
  d="../AvSW1CryptokiD/$u"; mkdir -p "$d"
  for use in sign enc; do
    [ $use = sign ] && ku=digitalSignature,nonRepudiation || ku=keyEncipherment,dataEncipherment
    cert "$u-$use" "/CN=Test $u $use/OU=Test/serialNumber=$u" "keyUsage=critical,$ku"
    openssl x509 -in "$u-$use.crt" -outform DER -out "$d/$use.cer"
    openssl pkcs12 -export -in "$u-$use.crt" -inkey "$u-$use.key" -passout "pass:$pin" -out "$d/$use.p12"
  done
done
echo "$(openssl x509 -in user3-sign.crt -noout -serial | cut -d= -f2) $(date -u +%Y%m%d%H%M%SZ)" >> revoked
rm -f *.csr *.ext
