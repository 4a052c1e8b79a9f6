#!/usr/bin/env python3
"""Stand-in for the product's update server, for runs and tests on this machine.

It serves the files of one folder (the update list Upgrade.json, the package zip it names,
images) with their Content-Length. A JSON POST is kept under its path and answered with what
was stored, so a later GET of that path returns it. A multipart upload (UpgradeDll's
HttpsRequest.UploadFile) stores the file in the folder under its file name and answers
{"result": 1}; a failed upload answers {"result": 0}.

    python3 stubs/update_server.py FOLDER [PORT]     (binds 127.0.0.1, port 8765 by default)
"""
import json
import os
import re
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

FOLDER = os.path.abspath(sys.argv[1] if len(sys.argv) > 1 else ".")
PORT = int(sys.argv[2]) if len(sys.argv) > 2 else 8765
posted = {}


class Handler(BaseHTTPRequestHandler):
    def answer(self, code, body, kind="application/octet-stream"):
        self.send_response(code)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def file_path(self, name):
        path = os.path.normpath(os.path.join(FOLDER, name.lstrip("/")))
        return path if path.startswith(FOLDER) else None

    def do_GET(self):
        path = self.path.split("?")[0]
        if path in posted:
            return self.answer(200, posted[path], "application/json")
        local = self.file_path(path)
        if local and os.path.isfile(local):
            with open(local, "rb") as f:
                return self.answer(200, f.read())
        self.answer(404, b"not found", "text/plain")

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        kind = self.headers.get("Content-Type", "")
        if kind.startswith("multipart/form-data"):
            return self.answer(200, json.dumps({"result": 1 if self.store_upload(kind, body) else 0}).encode(), "application/json")
        posted[self.path.split("?")[0]] = body
        self.answer(200, body, "application/json")

    def store_upload(self, kind, body):
        # UploadFile sends one part: its header, the file, then the close delimiter
        # "\r\n--boundary--\r\n"; a body without it is not a whole upload.
        match = re.search(r"boundary=(\S+)", kind)
        head_end = body.find(b"\r\n\r\n")
        name = re.search(rb'filename="([^"]+)"', body[:head_end]) if head_end > 0 else None
        if not match or not name:
            return False
        end = body.rfind(b"\r\n--" + match.group(1).encode() + b"--")
        local = self.file_path(os.path.basename(name.group(1).decode("utf-8")))
        if end < head_end or not local:
            return False
        with open(local, "wb") as f:
            f.write(body[head_end + 4:end])
        return True

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
