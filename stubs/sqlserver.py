#!/usr/bin/python3
"""Stand-in for the SQL Server named instance SQL2008 on this machine; it is not SQL Server.

dataHandler (src/DataHandler.cs) connects to .\\SQL2008 with integrated security. This program
answers the SQL Server Browser on UDP 127.0.0.1:1434 with a TCP port of 127.0.0.1 where it speaks
enough TDS 7.4 for SqlClient: PRELOGIN without encryption, LOGIN7 with an SSPI (NTLM) handshake
checked by GSSAPI, SQL batches and sp_executesql calls. Each database is a SQLite file in DATA_DIR,
and every statement runs in SQLite as it is sent.

usage: NTLM_USER_FILE=stubs/ntlm_users /usr/bin/python3 stubs/sqlserver.py DATA_DIR
"""
import datetime
import os
import socket
import socketserver
import sqlite3
import struct
import sys
import threading

import gssapi

INSTANCE = "SQL2008"
# SQL_Latin1_General_CP1_CI_AS
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])
# PRELOGIN answer: VERSION 10.0.1600, ENCRYPTION not supported, INSTOPT ok, MARS off.
PRELOGIN = (struct.pack(">BHHBHHBHHBHH", 0, 21, 6, 1, 27, 1, 2, 28, 1, 4, 29, 1) + b"\xff" +
            bytes([10, 0, 6, 64, 0, 0, 2, 0, 0]))
# Row column types by Python value: bigint, float, nvarchar(max), varbinary(max).
COLUMN_TYPES = {int: b"\x26\x08", float: b"\x6d\x08", str: b"\xe7\xff\xff" + COLLATION,
                bytes: b"\xa5\xff\xff"}


def b_varchar(text):
    return bytes([len(text)]) + text.encode("utf-16-le")


def token(kind, body):
    return struct.pack("<BH", kind, len(body)) + body


def done(status, count=0):
    # status 0x10: count is valid, 0x02: error
    return struct.pack("<BHHQ", 0xFD, status, 0, count)


def error(message):
    return token(0xAA, struct.pack("<iBBH", 50000, 1, 16, len(message)) + message.encode("utf-16-le") +
                 b_varchar(INSTANCE) + b_varchar("") + struct.pack("<i", 1)) + done(0x02)


def plp(data):
    if data is None:
        return b"\xff" * 8
    return struct.pack("<Q", len(data)) + (struct.pack("<I", len(data)) + data if data else b"") + b"\0" * 4


class Reader:
    def __init__(self, data, pos):
        self.data, self.pos = data, pos

    def take(self, size):
        self.pos += size
        return self.data[self.pos - size:self.pos]

    def unpack(self, fmt):
        return struct.unpack(fmt, self.take(struct.calcsize(fmt)))[0]

    def plp(self):
        if self.unpack("<Q") == 0xFFFFFFFFFFFFFFFF:
            return None
        data = b""
        size = self.unpack("<I")
        while size:
            data += self.take(size)
            size = self.unpack("<I")
        return data

    def value(self):
        """Reads TYPE_INFO and a parameter value of the types SqlClient sends for AddWithValue."""
        kind = self.unpack("B")
        if kind in (0x26, 0x68, 0x6D, 0x6F):  # INTN, BITN, FLTN, DATETIMN
            self.take(1)
            raw = self.take(self.unpack("B"))
            if not raw:
                return None
            if kind == 0x6D:
                return struct.unpack("<d" if len(raw) == 8 else "<f", raw)[0]
            if kind == 0x6F:
                days, ticks = struct.unpack("<iI", raw)
                moment = datetime.datetime(1900, 1, 1) + datetime.timedelta(days, milliseconds=round(ticks * 10 / 3))
                return moment.isoformat(" ", "milliseconds")
            return int.from_bytes(raw, "little", signed=True)
        if kind in (0xE7, 0xA5):  # NVARCHAR, BIGVARBINARY
            size = self.unpack("<H")
            if kind == 0xE7:
                self.take(5)
            if size == 0xFFFF:
                raw = self.plp()
            else:
                size = self.unpack("<H")
                raw = None if size == 0xFFFF else self.take(size)
            return raw.decode("utf-16-le") if raw is not None and kind == 0xE7 else raw
        raise ValueError("parameter type 0x%02X is not served" % kind)


def column_type(values):
    kinds = {type(value) for value in values if value is not None}
    return next((kind for kind in (bytes, str, float, int) if kind in kinds), str)


def encode(kind, value):
    if kind in (int, float):
        return b"\0" if value is None else struct.pack("<Bq" if kind is int else "<Bd", 8, value)
    if value is None or isinstance(value, bytes):
        return plp(value)
    return plp(str(value).encode("utf-16-le" if kind is str else "utf-8"))


def rows(cursor):
    found = cursor.fetchall()
    names = [column[0] for column in cursor.description]
    kinds = [column_type([row[i] for row in found]) for i in range(len(names))]
    out = struct.pack("<BH", 0x81, len(names))
    for name, kind in zip(names, kinds):
        out += struct.pack("<IH", 0, 1) + COLUMN_TYPES[kind] + b_varchar(name)
    for row in found:
        out += b"\xd1" + b"".join(encode(kind, value) for kind, value in zip(kinds, row))
    return out + done(0x10, len(found))


class Connection(socketserver.StreamRequestHandler):
    def read_message(self):
        kind, payload = None, b""
        while True:
            header = self.rfile.read(8)
            if len(header) < 8:
                return None, None
            kind, status, length = struct.unpack(">BBH", header[:4])
            payload += self.rfile.read(length - 8)
            if status & 1:
                return kind, payload

    def send(self, payload):
        room = self.packet_size - 8
        for number, start in enumerate(range(0, len(payload), room)):
            part = payload[start:start + room]
            last = start + room >= len(payload)
            self.wfile.write(struct.pack(">BBHHBB", 4, last, len(part) + 8, 0, (number + 1) % 256, 0) + part)

    def handle(self):
        self.packet_size = 4096
        self.read_message()
        self.send(PRELOGIN)
        self.login(self.read_message()[1])
        while True:
            kind, payload = self.read_message()
            if kind is None:
                return
            # Both requests start with ALL_HEADERS, whose first 4 bytes give its length.
            start = struct.unpack_from("<I", payload)[0]
            if kind == 1:
                self.send(self.execute(payload[start:].decode("utf-16-le"), {}))
            elif kind == 3:
                self.send(self.rpc(Reader(payload, start)))
            else:
                self.send(error("message type %d is not served" % kind))

    def login(self, payload):
        self.packet_size = struct.unpack_from("<I", payload, 8)[0]
        offset, length = struct.unpack_from("<HH", payload, 68)
        database = payload[offset:offset + 2 * length].decode("utf-16-le") or "master"
        offset, length = struct.unpack_from("<HH", payload, 78)
        sspi = payload[offset:offset + length]
        context = gssapi.SecurityContext(usage="accept")
        answer = context.step(sspi)
        while not context.complete:
            self.send(token(0xED, answer))
            answer = context.step(self.read_message()[1])
        self.db = sqlite3.connect(os.path.join(DATA_DIR, database + ".sqlite"), isolation_level=None,
                                  check_same_thread=False, timeout=30)
        self.send(token(0xAD, b"\x01" + struct.pack(">I", 0x74000004) + b_varchar("SQL2008 stand-in") +
                        bytes([10, 0, 6, 64])) +
                  token(0xE3, b"\x01" + b_varchar(database) + b_varchar("master")) +
                  token(0xE3, b"\x07\x05" + COLLATION + b"\x00") + done(0))

    def rpc(self, reader):
        if reader.unpack("<H") != 0xFFFF or reader.unpack("<H") != 10:
            return error("only sp_executesql is served")
        reader.take(2)
        values = []
        while reader.pos < len(reader.data):
            name = reader.take(2 * reader.unpack("B")).decode("utf-16-le")
            reader.take(1)
            values.append((name, reader.value()))
        # sp_executesql: the statement, the parameter declarations, then the parameters.
        return self.execute(values[0][1], {name.lstrip("@"): value for name, value in values[2:]})

    def execute(self, sql, parameters):
        try:
            cursor = self.db.execute(sql, parameters)
        except sqlite3.Error as failure:
            return error(str(failure))
        if cursor.description:
            return rows(cursor)
        return done(0x10, cursor.rowcount) if cursor.rowcount >= 0 else done(0)


def browser(udp, port):
    answer = ("ServerName;%s;InstanceName;%s;IsClustered;No;Version;10.0.1600.22;tcp;%d;;" %
              (socket.gethostname(), INSTANCE, port)).encode("ascii")
    while True:
        request, client = udp.recvfrom(1024)
        if request[:1] == b"\x04" and request[1:].rstrip(b"\0").decode("latin-1").upper() == INSTANCE:
            udp.sendto(b"\x05" + struct.pack("<H", len(answer)) + answer, client)


if __name__ == "__main__":
    DATA_DIR = sys.argv[1]
    os.makedirs(DATA_DIR, exist_ok=True)
    socketserver.ThreadingTCPServer.daemon_threads = True
    server = socketserver.ThreadingTCPServer(("127.0.0.1", 0), Connection)
    udp = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    udp.bind(("127.0.0.1", 1434))
    threading.Thread(target=browser, args=(udp, server.server_address[1]), daemon=True).start()
    print("SQL2008 stand-in ready on 127.0.0.1:%d" % server.server_address[1], flush=True)
    server.serve_forever()
