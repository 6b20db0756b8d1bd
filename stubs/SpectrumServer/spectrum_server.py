#!/usr/bin/env python3
"""Stand-in for the video-management server that SpectrumAPI (013) talks to over HTTP.

Serves, from the small data below and behind Basic authentication (401 for an unknown account):
module information, users, layouts, cameras with their PTZ flag, and the PTZ commands (continuous
move, preset list, preset activation), also through /proxy/http/<server id>/ for cameras of the
second server. Each PTZ command is applied to the camera's state and printed as one line on stdout.

    python3 spectrum_server.py [port]     (port 0 or none: a free port; the first line printed is it)
"""
import base64
import json
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote, urlsplit

SERVER_ID = "{5a1e0c53-0000-4000-8000-000000000001}"
OTHER_SERVER_ID = "{5a1e0c53-0000-4000-8000-000000000002}"
MODULE = {"id": SERVER_ID, "name": "Stand-in server", "version": "4.2.0.1", "sslAllowed": False}
USERS = [
    {"id": "{0a000000-0000-4000-8000-000000000001}", "name": "admin", "password": "admin123", "isAdmin": True, "isEnabled": True},
    {"id": "{0a000000-0000-4000-8000-000000000002}", "name": "viewer", "password": "viewer123", "isAdmin": False, "isEnabled": True},
]
CAMERAS = [
    {"id": "{0c000000-0000-4000-8000-000000000001}", "parentId": SERVER_ID, "physicalId": "00-1C-B6-00-00-01", "name": "Entrance PTZ",
     "model": "DWC-PTZ", "vendor": "Stand-in", "url": "192.0.2.11", "audioEnabled": False, "hasPtz": True},
    {"id": "{0c000000-0000-4000-8000-000000000002}", "parentId": SERVER_ID, "physicalId": "00-1C-B6-00-00-02", "name": "Lobby",
     "model": "DWC-FIX", "vendor": "Stand-in", "url": "192.0.2.12", "audioEnabled": True, "hasPtz": False},
    {"id": "{0c000000-0000-4000-8000-000000000003}", "parentId": OTHER_SERVER_ID, "physicalId": "00-1C-B6-00-00-03", "name": "Yard PTZ",
     "model": "DWC-PTZ", "vendor": "Stand-in", "url": "192.0.2.13", "audioEnabled": False, "hasPtz": True},
]
LAYOUTS = [
    {"id": "{0e000000-0000-4000-8000-000000000001}", "parentId": USERS[1]["id"], "name": "Viewer layout",
     "items": [{"resourceId": CAMERAS[0]["id"]}, {"resourceId": CAMERAS[2]["id"]}]},
]
PRESETS = {CAMERAS[0]["physicalId"]: [{"id": "p-home", "name": "Home", "pan": 0.0, "tilt": 0.0, "zoom": 0.0},
                                      {"id": "p-door", "name": "Door", "pan": 0.4, "tilt": -0.1, "zoom": 0.5}],
           CAMERAS[2]["physicalId"]: [{"id": "p-gate", "name": "Gate", "pan": -0.3, "tilt": 0.0, "zoom": 0.2}]}
PTZ_STATE = {c["physicalId"]: {"speed": (0.0, 0.0, 0.0), "position": (0.0, 0.0, 0.0)} for c in CAMERAS if c["hasPtz"]}
LOCK = threading.Lock()


class Handler(BaseHTTPRequestHandler):
    def log_message(self, format, *args):
        pass

    def reply(self, status, body):
        data = json.dumps(body).encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def user(self):
        auth = self.headers.get("Authorization", "")
        if auth.startswith("Basic "):
            name, _, password = base64.b64decode(auth[6:]).decode("utf-8", "replace").partition(":")
            for u in USERS:
                if u["name"].lower() == name.lower() and u["password"] == password and u["isEnabled"]:
                    return u
        return None

    def do_GET(self):
        if self.user() is None:
            self.send_response(401)
            self.send_header("WWW-Authenticate", 'Basic realm="stand-in"')
            self.send_header("Content-Length", "0")
            self.end_headers()
            return
        url = urlsplit(self.path)
        path, query = unquote(url.path), {k: v[0] for k, v in parse_qs(url.query).items()}
        server = SERVER_ID
        if path.startswith("/proxy/http/"):
            server, _, rest = path[len("/proxy/http/"):].partition("/")
            path = "/" + rest
            if server != OTHER_SERVER_ID:
                return self.reply(404, {"error": "2", "errorString": "Unknown server " + server})
        if path == "/api/moduleInformation":
            return self.reply(200, {"error": "0", "reply": MODULE if server == SERVER_ID else dict(MODULE, id=server)})
        if path == "/api/getUsers":
            return self.reply(200, {"error": "0", "reply": [{k: v for k, v in u.items() if k != "password"} for u in USERS]})
        if path == "/api/getLayouts":
            return self.reply(200, {"error": "0", "reply": LAYOUTS})
        if path == "/api/getCamerasEx":
            return self.reply(200, {"error": "0", "reply": CAMERAS})
        if path == "/api/ptz":
            return self.ptz(server, query)
        self.reply(404, {"error": "2", "errorString": "Unknown call " + path})

    def ptz(self, server, query):
        command, resource = query.get("command", ""), query.get("resourceId", "")
        camera = next((c for c in CAMERAS if c["physicalId"] == resource and c["hasPtz"] and c["parentId"] == server), None)
        if camera is None:
            return self.reply(404, {"error": "2", "errorString": "No PTZ camera " + resource + " on server " + server})
        state = PTZ_STATE[resource]
        with LOCK:
            if command == "ContinuousMovePtzCommand":
                state["speed"] = tuple(float(query.get(k, "0")) for k in ("xSpeed", "ySpeed", "zSpeed"))
                line = "%s move %g %g %g" % ((resource,) + state["speed"])
                result = None
            elif command == "GetPresetsPtzCommand":
                result = [{"id": p["id"], "name": p["name"]} for p in PRESETS.get(resource, [])]
                line = "%s presets %d" % (resource, len(result))
            elif command == "ActivatePresetPtzCommand":
                preset = next((p for p in PRESETS.get(resource, []) if p["id"] == query.get("presetId")), None)
                if preset is None:
                    return self.reply(404, {"error": "2", "errorString": "Unknown preset"})
                state["speed"], state["position"] = (0.0, 0.0, 0.0), (preset["pan"], preset["tilt"], preset["zoom"])
                line = "%s preset %s %s" % (resource, preset["id"], query.get("speed", ""))
                result = None
            else:
                return self.reply(400, {"error": "1", "errorString": "Unknown command " + command})
        print("PTZ " + line, flush=True)
        self.reply(200, {"error": "0", "reply": result})


if __name__ == "__main__":
    httpd = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 0), Handler)
    print(httpd.server_address[1], flush=True)
    httpd.serve_forever()
