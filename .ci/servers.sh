#!/usr/bin/env bash
# Starts the local servers that the tests and manual runs use, all on 127.0.0.1:
#   HTTP  8765  python3 http.server over /tmp/hta-http (update XML for the updater)
#   FTP/FTPS 2121 and SFTP 2222 for the test user (see below)
set -euo pipefail

# --- HTTP server for the updater ---
mkdir -p /tmp/hta-http
if ! (exec 3<>/dev/tcp/127.0.0.1/8765) 2>/dev/null; then
    nohup python3 -m http.server --bind 127.0.0.1 8765 --directory /tmp/hta-http >/tmp/hta-http.log 2>&1 &
fi

# --- FTP, FTPS and SFTP ---
# Test user htatest/htatest (FTP root = its home, chrooted by pure-ftpd; SFTP sees /home/htatest).
# Needs root; on Debian: apt-get install pure-ftpd openssh-server openssl ca-certificates-mono.
FTP_USER=htatest
if ! id "$FTP_USER" >/dev/null 2>&1; then
    useradd -m -s /bin/bash "$FTP_USER"
fi
echo "$FTP_USER:$FTP_USER" | chpasswd

# Test CA (trusted by the system and, through cert-sync, by Mono) and a server certificate
# for 127.0.0.1, used by pure-ftpd for FTPS (explicit TLS on the FTP port).
CA_DIR=/etc/hta-test-ca
CA_CRT=/usr/local/share/ca-certificates/hta-test-ca.crt
PEM=/etc/ssl/private/pure-ftpd.pem
if [ ! -f "$CA_DIR/ca.key" ] || [ ! -f "$CA_CRT" ] || [ ! -f "$PEM" ]; then
    mkdir -p "$CA_DIR" /usr/local/share/ca-certificates /etc/ssl/private
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=HtAccess Test CA" \
        -addext "basicConstraints=critical,CA:TRUE" -addext "keyUsage=critical,keyCertSign,cRLSign" \
        -keyout "$CA_DIR/ca.key" -out "$CA_DIR/ca.crt" 2>/dev/null
    openssl req -newkey rsa:2048 -nodes -subj "/CN=127.0.0.1" \
        -keyout "$CA_DIR/server.key" -out "$CA_DIR/server.csr" 2>/dev/null
    printf 'subjectAltName=IP:127.0.0.1,DNS:127.0.0.1,DNS:localhost\nextendedKeyUsage=serverAuth\nbasicConstraints=CA:FALSE\n' > "$CA_DIR/server.ext"
    openssl x509 -req -in "$CA_DIR/server.csr" -CA "$CA_DIR/ca.crt" -CAkey "$CA_DIR/ca.key" \
        -CAcreateserial -days 3650 -extfile "$CA_DIR/server.ext" -out "$CA_DIR/server.crt" 2>/dev/null
    cat "$CA_DIR/server.key" "$CA_DIR/server.crt" > "$PEM"
    chmod 600 "$PEM"
    cp "$CA_DIR/ca.crt" "$CA_CRT"
    update-ca-certificates >/dev/null
    cert-sync /etc/ssl/certs/ca-certificates.crt >/dev/null
fi

# pure-ftpd: FTP and FTPS (TLS optional) on 127.0.0.1:2121, passive ports 40000-40100.
if ! (exec 3<>/dev/tcp/127.0.0.1/2121) 2>/dev/null; then
    pure-ftpd -S 127.0.0.1,2121 -l unix -E -A -u 1 -p 40000:40100 -P 127.0.0.1 \
        -Y 1 -2 "$PEM" -B
fi

# OpenSSH sshd for SFTP on 127.0.0.1:2222 with password login, own config and host key.
SSHD_DIR=/etc/hta-sshd
if [ ! -f "$SSHD_DIR/sshd_config" ]; then
    mkdir -p "$SSHD_DIR"
    ssh-keygen -q -t ed25519 -N "" -f "$SSHD_DIR/host_ed25519_key"
    cat > "$SSHD_DIR/sshd_config" <<CONF
Port 2222
ListenAddress 127.0.0.1
HostKey $SSHD_DIR/host_ed25519_key
PidFile /run/hta-sshd.pid
PasswordAuthentication yes
KbdInteractiveAuthentication yes
UsePAM yes
AllowUsers $FTP_USER
Subsystem sftp internal-sftp
CONF
fi
mkdir -p /run/sshd
if ! (exec 3<>/dev/tcp/127.0.0.1/2222) 2>/dev/null; then
    /usr/sbin/sshd -f "$SSHD_DIR/sshd_config"
fi

# Wait until all three ports answer.
for port in 8765 2121 2222; do
    for _ in $(seq 50); do
        (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break
        sleep 0.1
    done
done
