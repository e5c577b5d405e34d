#!/usr/bin/env python3
"""Stand-in for SQL Server and the SQL Server Browser, which do not run on this machine.

It answers what the version check (MainForm.btnCheck_Click) asks of a local named instance,
on 127.0.0.1 only:
- SQL Server Browser (SSRP, UDP 1434): the TCP port of a named instance asked for by name.
  The instance MSSQLSERVER is the default one, reached on its own port (1433).
- TDS on each instance's port: PRELOGIN (no encryption), LOGIN7 (only sa with the instance's
  password gets in; anything else is a login failure), and the batch `select @@version`, answered
  with one nvarchar row in SQL Server's layout. Any other SQL gets an error.
The instances come from a JSON settings file: the first argument, else sqlserver.json beside
this file. Usage: python3 stubs/sqlserver.py [settings.json]
"""
import json
import os
import socket
import socketserver
import struct
import sys
import threading

HOST = "127.0.0.1"
MACHINE = socket.gethostname().upper()  # the server name both SSRP and TDS report
TDS_VERSION = b"\x74\x00\x00\x04"  # TDS 7.4, as LOGINACK carries it
JAPANESE_CI_AS = b"\x11\x04\xd0\x00\x00"  # collation: LCID 0x411, CI_AS, no sort id


def b_varchar(text):
    data = text.encode("utf-16-le")
    return bytes([len(text)]) + data


def us_varchar(text):
    return struct.pack("<H", len(text)) + text.encode("utf-16-le")


def token(kind, body):
    return bytes([kind]) + struct.pack("<H", len(body)) + body


def done(status=0, curcmd=0, rows=0):
    return b"\xfd" + struct.pack("<HHQ", status, curcmd, rows)


def error(number, klass, message, server):
    body = (struct.pack("<iBB", number, 1, klass) + us_varchar(message)
            + b_varchar(server) + b_varchar("") + struct.pack("<i", 1))
    return token(0xAA, body) + done(status=0x02)


def version_text(inst):
    """@@version in SQL Server's layout: its parts separated by newline and tab."""
    return "\n\t".join([
        "%s - %s (X64) " % (inst["product"], inst["version"]),
        inst["built"] + " ",
        inst["copyright"],
        "%s on %s\n" % (inst["edition"], inst["os"]),
    ])


class TdsHandler(socketserver.BaseRequestHandler):
    def read_message(self):
        """Reads packets up to the end-of-message one; gives its type and its data."""
        kind, data = None, b""
        while True:
            header = self.recv_exact(8)
            if header is None:
                return None, None
            kind, status, length = header[0], header[1], struct.unpack(">H", header[2:4])[0]
            data += self.recv_exact(length - 8) or b""
            if status & 0x01:
                return kind, data

    def recv_exact(self, count):
        data = b""
        while len(data) < count:
            chunk = self.request.recv(count - len(data))
            if not chunk:
                return None
            data += chunk
        return data

    def reply(self, data):
        self.request.sendall(struct.pack(">BBHHBB", 0x04, 0x01, len(data) + 8, 0, 1, 0) + data)

    def handle(self):
        inst = self.server.instance
        name = "%s\\%s" % (MACHINE, inst["name"])
        logged_in = False
        while True:
            kind, data = self.read_message()
            if kind is None:
                return
            if kind == 0x12:  # PRELOGIN
                self.reply(prelogin_reply(inst["version"]))
            elif kind == 0x10:  # LOGIN7
                user, password, packet_size = read_login7(data)
                if user.lower() == "sa" and password == inst["password"]:
                    logged_in = True
                    self.reply(login_ack(inst, name, packet_size))
                else:
                    self.reply(error(18456, 14, "Login failed for user '%s'." % user, name))
                    return
            elif kind == 0x01 and logged_in:  # SQL batch, after ALL_HEADERS
                skip = struct.unpack("<I", data[:4])[0]
                sql = data[skip:].decode("utf-16-le").strip()
                if sql.lower() == "select @@version":
                    self.reply(version_rows(version_text(inst)))
                else:
                    self.reply(error(40000, 16, "The SQL Server stand-in answers only 'select @@version'.", name))
            else:
                return


def version_parts(version):
    """Major, minor and build numbers of a version such as 14.0.1000.169."""
    return (int(part) for part in version.split(".")[:3])


def prelogin_reply(version):
    major, minor, build = version_parts(version)
    options = [(0x00, struct.pack(">BBHH", major, minor, build, 0)),  # VERSION
               (0x01, b"\x02"),  # ENCRYPTION: not supported
               (0x02, b"\x00"),  # INSTOPT
               (0x04, b"\x00")]  # MARS off
    offset = len(options) * 5 + 1
    head, body = b"", b""
    for kind, value in options:
        head += struct.pack(">BHH", kind, offset + len(body), len(value))
        body += value
    return head + b"\xff" + body


def read_login7(data):
    """User name, decoded password and packet size of a LOGIN7 message."""
    packet_size = struct.unpack("<I", data[8:12])[0]
    user_at, user_len, pass_at, pass_len = struct.unpack("<HHHH", data[40:48])
    user = data[user_at:user_at + user_len * 2].decode("utf-16-le")
    scrambled = data[pass_at:pass_at + pass_len * 2]
    plain = bytes((((b ^ 0xA5) & 0x0F) << 4) | ((b ^ 0xA5) >> 4) for b in scrambled)
    return user, plain.decode("utf-16-le"), packet_size


def login_ack(inst, name, packet_size):
    major, minor, build = version_parts(inst["version"])
    envchanges = (token(0xE3, b"\x01" + b_varchar("master") + b_varchar("master"))
                  + token(0xE3, b"\x07\x05" + JAPANESE_CI_AS + b"\x00")
                  + token(0xE3, b"\x04" + b_varchar(str(packet_size)) + b_varchar(str(packet_size))))
    ack = token(0xAD, b"\x01" + TDS_VERSION + b_varchar("Microsoft SQL Server")
                + struct.pack(">BBH", major, minor, build))
    return envchanges + ack + done()


def version_rows(text):
    value = text.encode("utf-16-le")
    meta = (b"\x81" + struct.pack("<H", 1)  # COLMETADATA, one column
            + struct.pack("<IH", 0, 0) + b"\xe7" + struct.pack("<H", 600) + JAPANESE_CI_AS
            + b_varchar(""))
    row = b"\xd1" + struct.pack("<H", len(value)) + value
    return meta + row + done(status=0x10, curcmd=0xC1, rows=1)


def browser(instances):
    """SSRP: answers CLNT_UCAST_INST (0x04, then the instance name) with that instance's port."""
    sock = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    sock.bind((HOST, 1434))
    while True:
        data, peer = sock.recvfrom(1024)
        if not data or data[0] != 0x04:
            continue
        wanted = data[1:].split(b"\x00")[0].decode("ascii", "replace").lower()
        for inst in instances:
            # The default instance (MSSQLSERVER) is reached on its port alone: the Browser names none.
            if inst["name"].lower() == wanted and wanted != "mssqlserver":
                text = "ServerName;%s;InstanceName;%s;IsClustered;No;Version;%s;tcp;%d;;" % (
                    MACHINE, inst["name"], inst["version"], inst["port"])
                sock.sendto(b"\x05" + struct.pack("<H", len(text)) + text.encode("ascii"), peer)


def main():
    path = sys.argv[1] if len(sys.argv) > 1 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "sqlserver.json")
    with open(path, encoding="utf-8") as f:
        instances = json.load(f)["instances"]
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer.daemon_threads = True
    for inst in instances:
        server = socketserver.ThreadingTCPServer((HOST, inst["port"]), TdsHandler)
        server.instance = inst
        threading.Thread(target=server.serve_forever, daemon=True).start()
    print("SQL Server stand-in: %s" % ", ".join("%s on %d" % (i["name"], i["port"]) for i in instances), flush=True)
    browser(instances)


if __name__ == "__main__":
    main()
