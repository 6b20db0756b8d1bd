#!/usr/bin/env python3
"""Stand-in for the SQL Server database behind the proxy's load balancing (018 ProxyDataSource).

Speaks the part of TDS 7.4 that System.Data.SqlClient uses: a prelogin answered with encryption not
supported, a login of any account and database, RPC requests by procedure name with NVARCHAR, INT,
BIGINT, BIT and FLOAT parameters, SQL batches of SET statements and procedure names, and attention;
no transactions (Enlist=false: on Mono a net.tcp ServiceHost.Open leaves an ambient transaction on
its thread, in which SqlClient would enlist). It keeps the proxy tables (servers, their rules,
workers, clients) in memory for its run and answers the stored procedures ProxyDataSource calls.
ProxyServerGetServer picks, among the servers whose rules allow the device type (include rules: only
those types; exclude rules: all but those), the least loaded one running a worker of the same device
parameters, else the least loaded one; load is the weighted CPU and RAM each proxy last reported.
ProxyServerCleanup removes servers that have not reported for STALE_SECONDS, with their workers and
rules. Each call but the regular ProxyServerUpdate is printed as one line on stdout.

    python3 sql_server.py [port]     (default 1433, 0: a free port; the first line printed is it)
    connection string: Data Source=127.0.0.1,PORT;Initial Catalog=Proxy;User ID=proxy;Password=proxy;Enlist=false
"""
import datetime
import socketserver
import struct
import sys
import threading

STALE_SECONDS = 30
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # SQL_Latin1_General_CP1_CI_AS
SERVER_COLUMNS = [("ID", "bigint"), ("Host", "nvarchar"), ("Port", "int"), ("CPU", "int"), ("RAM", "int"),
                  ("Load", "int"), ("LastUpdated", "datetime")]
MATCHED = ["DeviceType", "Host", "Port", "Username", "Password", "ExtraValue", "Input1", "Input2", "CameraNumbers",
           "Quality", "Live", "StreamingResolution", "DeviceExtraValue", "DeviceExtraValues"]
LOCK = threading.Lock()
SERVERS, RULES, WORKERS, CLIENTS = {}, [], {}, {}
NEXT_ID = [1]


class SqlError(Exception):
    def __init__(self, number, message):
        Exception.__init__(self, message)
        self.number = number


def server_row(s):
    return [s[name] for name, _ in SERVER_COLUMNS]


def insert_server(host, port, cpu, ram, load):
    sid, NEXT_ID[0] = NEXT_ID[0], NEXT_ID[0] + 1
    SERVERS[sid] = {"ID": sid, "Host": host, "Port": port, "CPU": cpu, "RAM": ram, "Load": int(load or 0),
                    "LastUpdated": datetime.datetime.now()}
    return sid


def delete_servers(ids):
    for sid in ids:
        SERVERS.pop(sid, None)
    RULES[:] = [r for r in RULES if r[0] not in ids]
    for guid in [g for g, w in WORKERS.items() if w["ServerID"] in ids]:
        del WORKERS[guid]
    return len(ids)


def allowed(sid, device_type):
    include = [t for s, inc, t in RULES if s == sid and inc]
    exclude = [t for s, inc, t in RULES if s == sid and not inc]
    if include:
        return device_type in include
    return device_type not in exclude


def same_device(worker, p):
    # A parameter left out (NULL, or an empty list of cameras or extra values) matches any value.
    return all(p.get(k) is None or p[k] == "" and k in ("CameraNumbers", "DeviceExtraValues") or worker.get(k) == p[k]
               for k in MATCHED)


def get_server(p):
    candidates = sorted((s for s in SERVERS.values() if allowed(s["ID"], p.get("DeviceType"))),
                        key=lambda s: (s["Load"], s["ID"]))
    for s in candidates:
        for guid, w in WORKERS.items():
            if w["ServerID"] == s["ID"] and same_device(w, p):
                return [server_row(s) + [guid]]
    return [server_row(s) + [None] for s in candidates[:1]]


def update_server(p):
    s = SERVERS.get(p["ID"])
    if s is None:
        return insert_server(p["Host"], p["Port"], p["CPU"], p["RAM"], p["Load"])
    s.update(Host=p["Host"], Port=p["Port"], CPU=p["CPU"], RAM=p["RAM"], Load=int(p["Load"] or 0),
             LastUpdated=datetime.datetime.now())
    return s["ID"]


def cleanup():
    limit = datetime.datetime.now() - datetime.timedelta(seconds=STALE_SECONDS)
    return delete_servers([sid for sid, s in SERVERS.items() if s["LastUpdated"] < limit])


def insert_worker(p):
    WORKERS[p["Guid"]] = {k: p.get(k) for k in ["ServerID"] + MATCHED}
    return 1


def update_worker(p):
    w = WORKERS.get(p["Guid"])
    if w is None:
        return 0
    w.update({k: v for k, v in p.items() if k != "Guid"})
    return 1


def update_client(p):
    if p["Guid"] not in CLIENTS:
        return 0
    CLIENTS[p["Guid"]] = p["WorkerGuid"]
    return 1


def client_route(p):
    if p["ClientGuid"] not in CLIENTS:
        return []
    w = WORKERS.get(CLIENTS[p["ClientGuid"]])
    s = SERVERS.get(w["ServerID"]) if w else None
    return [[CLIENTS[p["ClientGuid"]] if s else None, s["Host"] if s else None, s["Port"] if s else None]]


# Each procedure answers a result set (columns, rows) or a count of rows affected.
PROCEDURES = {
    "ProxyServerGetServer": lambda p: (SERVER_COLUMNS + [("WorkerGuid", "nvarchar")], get_server(p)),
    "ProxyServerInsert": lambda p: ([("ID", "bigint")], [[insert_server(p["Host"], p["Port"], p["CPU"], p["RAM"], p["Load"])]]),
    "ProxyServerUpdate": lambda p: ([("ID", "bigint")], [[update_server(p)]]),
    "ProxyServerDelete": lambda p: delete_servers([p["ID"]] if p["ID"] in SERVERS else []),
    "ProxyServerCleanup": lambda p: cleanup(),
    "ProxyServerDuplicationCleanup": lambda p: delete_servers([sid for sid, s in SERVERS.items() if s["Host"] == p["Host"]]),
    "ProxyServerRuleInsert": lambda p: RULES.append((p["ServerID"], bool(p["Include"]), p["DeviceType"])) or 1,
    "ProxyServerSelectAll": lambda p: (SERVER_COLUMNS, [server_row(s) for s in sorted(SERVERS.values(), key=lambda s: s["ID"])]),
    "ProxyWorkerInsert": insert_worker,
    "ProxyWorkerUpdate": update_worker,
    "ProxyWorkerDelete": lambda p: 1 if WORKERS.pop(p["Guid"], None) else 0,
    "ProxyClientInsert": lambda p: CLIENTS.__setitem__(p["Guid"], p["WorkerGuid"]) or 1,
    "ProxyClientUpdate": update_client,
    "ProxyClientDelete": lambda p: 1 if CLIENTS.pop(p["Guid"], "-") != "-" else 0,
    "ProxyClientGetRoute": lambda p: ([("WorkerGuid", "nvarchar"), ("Host", "nvarchar"), ("Port", "int")], client_route(p)),
}


def call(name, params):
    procedure = PROCEDURES.get(name.split(".")[-1].strip("[]"))
    if procedure is None:
        raise SqlError(2812, "Could not find stored procedure '%s'." % name)
    with LOCK:
        try:
            answer = procedure(params)
        except KeyError as e:
            raise SqlError(201, "Procedure or function '%s' expects parameter '@%s', which was not supplied." % (name, e.args[0]))
        if name != "ProxyServerUpdate":
            rows = [[v for v in row if not isinstance(v, datetime.datetime)] for row in answer[1]] if isinstance(answer, tuple) else answer
            print(name, " ".join("%s=%r" % kv for kv in params.items() if kv[1] is not None), "->", rows, flush=True)
    return answer


# ---- TDS encoding ----

def us(text):
    return (text or "").encode("utf-16-le")


def b_varchar(text):
    return bytes([len(text or "")]) + us(text)


def column_type(kind):
    return {"bigint": b"\x26\x08", "int": b"\x26\x04", "datetime": b"\x6f\x08",
            "nvarchar": b"\xe7" + struct.pack("<H", 8000) + COLLATION}[kind]


def value(kind, v):
    if v is None:
        return b"\xff\xff" if kind == "nvarchar" else b"\x00"
    if kind == "nvarchar":
        data = us(str(v))
        return struct.pack("<H", len(data)) + data
    if kind == "datetime":
        delta = v - datetime.datetime(1900, 1, 1)
        return b"\x08" + struct.pack("<iI", delta.days, min(round((delta.seconds + delta.microseconds / 1e6) * 300), 25919999))
    return b"\x08" + struct.pack("<q", v) if kind == "bigint" else b"\x04" + struct.pack("<i", v)


def result_set(columns, rows):
    out = b"\x81" + struct.pack("<H", len(columns))
    for name, kind in columns:
        out += struct.pack("<IH", 0, 1) + column_type(kind) + b_varchar(name)
    for row in rows:
        out += b"\xd1" + b"".join(value(kind, v) for (_, kind), v in zip(columns, row))
    return out


def done(token, status, count=0, command=0xC1):
    return bytes([token]) + struct.pack("<HHQ", status | (0x10 if count is not None else 0), command, count or 0)


def error(number, message, proc=""):
    body = struct.pack("<iBB", number, 1, 16) + struct.pack("<H", len(message)) + us(message) + b_varchar("sql_server.py") \
        + b_varchar(proc) + struct.pack("<i", 1)
    return b"\xaa" + struct.pack("<H", len(body)) + body


def env_change(kind, new, old=b"\x00"):
    body = bytes([kind]) + new + old
    return b"\xe3" + struct.pack("<H", len(body)) + body


def answer_tokens(answer, token, status):
    """A procedure's answer: its result set and the DONE of a SELECT, or the DONE of a change of so many rows."""
    if isinstance(answer, tuple):
        return result_set(*answer) + done(token, status, len(answer[1]))
    return done(token, status, answer, 0xC5)


# ---- TDS decoding ----

def read_type_value(data, i):
    kind = data[i]
    i += 1
    if kind in (0x26, 0x68, 0x6D):  # INTN, BITN, FLTN
        i += 1
        size = data[i]
        raw = data[i + 1:i + 1 + size]
        i += 1 + size
        if size == 0:
            return None, i
        if kind == 0x6D:
            return struct.unpack("<d" if size == 8 else "<f", raw)[0], i
        if kind == 0x68:
            return raw[0] != 0, i
        return int.from_bytes(raw, "little", signed=True), i
    if kind in (0xE7, 0xEF, 0xA7, 0xAF):  # NVARCHAR, NCHAR, VARCHAR, CHAR
        maxlen = struct.unpack_from("<H", data, i)[0]
        i += 7
        encoding = "utf-16-le" if kind in (0xE7, 0xEF) else "latin-1"
        if maxlen == 0xFFFF:  # (max): partly length-prefixed chunks
            total = struct.unpack_from("<Q", data, i)[0]
            i += 8
            if total == 0xFFFFFFFFFFFFFFFF:
                return None, i
            raw = b""
            while True:
                size = struct.unpack_from("<I", data, i)[0]
                i += 4
                if size == 0:
                    return raw.decode(encoding), i
                raw += data[i:i + size]
                i += size
        size = struct.unpack_from("<H", data, i)[0]
        i += 2
        if size == 0xFFFF:
            return None, i
        return data[i:i + size].decode(encoding), i + size
    raise SqlError(8016, "Parameter type 0x%02x is not served by this stand-in." % kind)


def skip_headers(data):
    return struct.unpack_from("<I", data, 0)[0]  # ALL_HEADERS: its total length first


def parse_rpc(data):
    i = skip_headers(data)
    size = struct.unpack_from("<H", data, i)[0]
    i += 2
    if size == 0xFFFF:
        raise SqlError(2812, "Procedure id %d is not served by this stand-in." % struct.unpack_from("<H", data, i)[0])
    name = data[i:i + 2 * size].decode("utf-16-le")
    i += 2 * size + 2
    params = {}
    while i < len(data) and data[i] not in (0x80, 0xFF):
        size = data[i]
        pname = data[i + 1:i + 1 + 2 * size].decode("utf-16-le").lstrip("@")
        i += 2 + 2 * size  # name and status flags
        params[pname], i = read_type_value(data, i)
    return name, params


class Handler(socketserver.BaseRequestHandler):
    def setup(self):
        self.packet_size = 4096
        self.spid = 50 + threading.get_ident() % 1000

    def receive(self):
        message, kind = b"", None
        while True:
            header = self.read(8)
            if header is None:
                return None, None
            kind, status, length = header[0], header[1], struct.unpack(">H", header[2:4])[0]
            message += self.read(length - 8) or b""
            if status & 0x01:
                return kind, message

    def read(self, n):
        data = b""
        while len(data) < n:
            chunk = self.request.recv(n - len(data))
            if not chunk:
                return None
            data += chunk
        return data

    def send(self, payload, kind=0x04):
        step = self.packet_size - 8
        parts = [payload[i:i + step] for i in range(0, len(payload), step)] or [b""]
        for n, part in enumerate(parts):
            last = n == len(parts) - 1
            self.request.sendall(struct.pack(">BBHHBB", kind, 1 if last else 0, len(part) + 8, self.spid, (n + 1) % 256, 0) + part)

    def handle(self):
        while True:
            kind, data = self.receive()
            if kind is None:
                return
            if kind == 0x12:
                self.send(self.prelogin())
            elif kind == 0x10:
                self.send(self.login(data))
            elif kind == 0x03:
                self.send(self.rpc(data))
            elif kind == 0x01:
                self.send(self.batch(data))
            elif kind == 0x06:
                self.send(done(0xFD, 0x20, None))
            elif kind == 0x0E:  # a transaction manager request: SqlClient enlisting in an ambient transaction
                self.send(error(8501, "sql_server.py keeps no transactions: put Enlist=false in the connection string.")
                          + done(0xFD, 0x02, None))

    def prelogin(self):
        options = [(0, bytes([11, 0, 0x0C, 0x38, 0, 0])), (1, b"\x02"), (2, b"\x00"), (3, b""), (4, b"\x00")]
        offset, head, body = 5 * len(options) + 1, b"", b""
        for token, data in options:
            head += struct.pack(">BHH", token, offset + len(body), len(data))
            body += data
        return head + b"\xff" + body

    def login(self, data):
        requested = struct.unpack_from("<I", data, 8)[0]
        at, size = struct.unpack_from("<HH", data, 68)
        database = data[at:at + 2 * size].decode("utf-16-le") or "master"
        self.packet_size = max(512, min(requested or 4096, 32767))
        ack = b"\x01" + bytes([0x74, 0, 0, 0x04]) + b_varchar("sql_server.py") + bytes([11, 0, 0x0C, 0x38])
        return env_change(1, b_varchar(database), b_varchar("master")) \
            + env_change(7, bytes([len(COLLATION)]) + COLLATION) \
            + env_change(2, b_varchar("us_english")) \
            + b"\xad" + struct.pack("<H", len(ack)) + ack \
            + env_change(4, b_varchar(str(self.packet_size)), b_varchar("4096")) \
            + done(0xFD, 0, None)

    def rpc(self, data):
        name = ""
        try:
            name, params = parse_rpc(data)
            return answer_tokens(call(name, params), 0xFF, 0x01) + b"\x79" + struct.pack("<i", 0) + done(0xFE, 0, None, 0xE0)
        except SqlError as e:
            return error(e.number, str(e), name) + done(0xFE, 0x02, None, 0xE0)

    def batch(self, data):
        text = data[skip_headers(data):].decode("utf-16-le")
        parts = []
        for statement in [s.strip() for s in text.replace("\n", ";").split(";") if s.strip()]:
            words = statement.split()
            try:
                if words[0].upper() == "SET":
                    parts.append(lambda status: done(0xFD, status, None))
                elif len(words) == 1 or len(words) == 2 and words[0].upper() in ("EXEC", "EXECUTE"):
                    answer = call(words[-1], {})
                    parts.append(lambda status, answer=answer: answer_tokens(answer, 0xFD, status))
                else:
                    raise SqlError(102, "Incorrect syntax near '%s'." % words[0])
            except SqlError as e:
                parts.append(lambda status, e=e: error(e.number, str(e)) + done(0xFD, status | 0x02, None))
        parts = parts or [lambda status: done(0xFD, status, None)]
        return b"".join(part(0x01 if n < len(parts) - 1 else 0) for n, part in enumerate(parts))


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


if __name__ == "__main__":
    server = Server(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 1433), Handler)
    print(server.server_address[1], flush=True)
    server.serve_forever()
