#!/usr/bin/env python3
"""Stand-in for the FileTransfer SOAP web service, which can't be had here.

A small working replacement written from what src/FTWS/Reference.cs and src/FileTransfer.cs
call: SOAP 1.1, document/literal wrapped, on 127.0.0.1 only. It checks the shared key, hands out
tokens and transfer ids, checks each segment's SHA-1 and the combined hash, and writes the bytes it
received to the store folder. With --proxy-user it also acts as an HTTP proxy with Basic
credentials that answers proxied requests itself.

    python3 stubs/ftws_stub.py --port P --key K --segment N --store DIR
"""
import argparse
import base64
import hashlib
import os
import threading
import uuid
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

NS = "https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx"
SOAP = "http://schemas.xmlsoap.org/soap/envelope/"


class Service:
    def __init__(self, key, segment, store):
        self.key, self.segment, self.store = key, segment, store
        self.tokens, self.transfers = {}, {}
        self.lock = threading.Lock()

    def Authenticate(self, authType, authInfo, typeId, referenceId1="", referenceId2="", referenceId3=""):
        if authType != "SharedKey" or authInfo != self.key:
            return ""
        token = uuid.uuid4().hex
        self.tokens[token] = (typeId, referenceId1, referenceId2, referenceId3)
        return token

    def GetConfiguration(self, token):
        return self.segment

    def InitTransfer(self, token, encodingType, name, size):
        if token not in self.tokens:
            return ""
        trans_id = uuid.uuid4().hex
        self.transfers[trans_id] = {"name": name, "size": int(size), "data": []}
        return trans_id

    def SendData(self, transId, data, sequenceNum, hash):
        transfer = self.transfers.get(transId)
        data, hash = base64.b64decode(data), base64.b64decode(hash)
        if transfer is None or hashlib.sha1(data).digest() != hash \
                or int(sequenceNum) != len(transfer["data"]) + 1:
            return False
        transfer["data"].append(data)
        return True

    def FinishTransfer(self, transId, totalSegmentCount, combinedHash):
        transfer = self.transfers.get(transId)
        if transfer is None or int(totalSegmentCount) != len(transfer["data"]):
            return False
        data = b"".join(transfer["data"])
        if len(data) != transfer["size"] or \
                hashlib.sha1(b"".join(hashlib.sha1(d).digest() for d in transfer["data"])).digest() != base64.b64decode(combinedHash):
            return False
        with open(os.path.join(self.store, transfer["name"]), "wb") as f:
            f.write(data)
        del self.transfers[transId]
        return True


def answer(value):
    if isinstance(value, bool):
        return "true" if value else "false"
    return escape(str(value))


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"  # also answers the client's Expect: 100-continue

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        if self.path.startswith("http://") and self.server.proxy_auth and \
                self.headers.get("Proxy-Authorization") != self.server.proxy_auth:
            print("proxy: 407 for", self.path, flush=True)
            self.send(407, b"", "text/plain", [("Proxy-Authenticate", 'Basic realm="stub"')])
            return
        try:
            op = ET.fromstring(body).find("{%s}Body" % SOAP)[0]
            name = op.tag.split("}")[-1]
            args = {child.tag.split("}")[-1]: child.text or "" for child in op}
            with self.server.service.lock:
                result = getattr(Service, name)(self.server.service, **args)
        except Exception as e:
            print("fault:", e, flush=True)
            fault = "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>%s</faultstring></soap:Fault>"
            self.send(500, envelope(fault % escape(str(e) or type(e).__name__)))
            return
        shown = {k: v for k, v in args.items() if k != "data"}
        print(name, shown, "->", repr(result), flush=True)
        self.send(200, envelope('<%sResponse xmlns="%s"><%sResult>%s</%sResult></%sResponse>'
                                % (name, NS, name, answer(result), name, name)))

    def send(self, code, payload, content_type="text/xml; charset=utf-8", headers=()):
        self.send_response(code)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(payload)))
        for header in headers:
            self.send_header(*header)
        self.end_headers()
        self.wfile.write(payload)

    def log_message(self, format, *args):
        pass


def envelope(inner):
    return ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="%s"><soap:Body>%s'
            '</soap:Body></soap:Envelope>' % (SOAP, inner)).encode("utf-8")


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, required=True)
    parser.add_argument("--key", required=True)
    parser.add_argument("--segment", type=int, default=16384)
    parser.add_argument("--store", required=True)
    parser.add_argument("--proxy-user")
    parser.add_argument("--proxy-password", default="")
    opts = parser.parse_args()
    server = ThreadingHTTPServer(("127.0.0.1", opts.port), Handler)
    server.service = Service(opts.key, opts.segment, opts.store)
    server.proxy_auth = None
    if opts.proxy_user:
        credentials = ("%s:%s" % (opts.proxy_user, opts.proxy_password)).encode("utf-8")
        server.proxy_auth = "Basic " + base64.b64encode(credentials).decode("ascii")
    print("listening on 127.0.0.1:%d" % opts.port, flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
