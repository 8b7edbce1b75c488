# Stands in for the update web service (the AuthService SOAP endpoint that answers CheckUpdate).
"""Answers the SOAP 1.1 call CheckUpdate that Scalper's AuthService makes.

python3 stubs/update-server/update_server.py --port N --version X --url U --description D

When the caller's version is older than X the reply carries X, base64(U), the modules and D;
otherwise the reply is an empty CheckUpdateResponse. Served at the path of the program's
AuthServiceUrl setting (/AuthService.asmx).
"""
import argparse
import base64
import sys
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

SOAP_ENV = "http://schemas.xmlsoap.org/soap/envelope/"
SERVICE_NS = "http://auth.example/bot/auth-soap"
SERVICE_PATH = "/AuthService.asmx"


def parse_version(text):
    """Parts of a System.Version string; raises ValueError on anything else."""
    parts = [int(p) for p in text.strip().split(".")]
    if not 2 <= len(parts) <= 4 or any(p < 0 for p in parts):
        raise ValueError("bad version: %r" % text)
    # System.Version leaves missing parts undefined (-1), so 1.0 is older than 1.0.0.
    return tuple(parts + [-1] * (4 - len(parts)))


def local_name(tag):
    return tag.rsplit("}", 1)[-1]


def namespace(tag):
    return tag[1:].split("}", 1)[0] if tag.startswith("{") else ""


def read_request(body):
    """Returns (version, namespace of the request's fields) from a CheckUpdate envelope."""
    root = ET.fromstring(body)
    if root.tag != "{%s}Envelope" % SOAP_ENV:
        raise ValueError("not a SOAP 1.1 envelope")
    soap_body = root.find("{%s}Body" % SOAP_ENV)
    if soap_body is None or len(soap_body) == 0:
        raise ValueError("empty SOAP body")
    request = soap_body[0]
    if local_name(request.tag) != "CheckUpdateRequest":
        raise ValueError("unknown operation %s" % local_name(request.tag))
    for child in request:
        if local_name(child.tag) == "version":
            return child.text or "", namespace(child.tag)
    raise ValueError("CheckUpdateRequest without version")


def envelope(content):
    return ('<?xml version="1.0" encoding="utf-8"?>'
            '<soap:Envelope xmlns:soap="%s" xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" '
            'xmlns:xsd="http://www.w3.org/2001/XMLSchema"><soap:Body>%s</soap:Body></soap:Envelope>'
            % (SOAP_ENV, content)).encode("utf-8")


def check_update(args, caller_version, field_ns):
    """The CheckUpdateResponse element for a caller of the given version."""
    if parse_version(caller_version) >= parse_version(args.version):
        return '<CheckUpdateResponse xmlns="%s" />' % SERVICE_NS
    # The fields are written in the namespace the caller used for its own request fields: the
    # client serialises request and response with the same rules.
    prefix, decl = ("f:", ' xmlns:f="%s"' % escape(field_ns)) if field_ns else ("", "")
    fields = [
        ("version", args.version),
        ("url", base64.b64encode(args.url.encode("utf-8")).decode("ascii")),
        ("modules", args.modules),
        ("description", args.description),
    ]
    inner = "".join("<{0}{1}>{2}</{0}{1}>".format(prefix, name, escape(value)) for name, value in fields)
    return '<CheckUpdateResponse xmlns="%s"%s>%s</CheckUpdateResponse>' % (SERVICE_NS, decl, inner)


def fault(text):
    return envelope("<soap:Fault><faultcode>soap:Client</faultcode><faultstring>%s</faultstring>"
                    "</soap:Fault>" % escape(text))


class Handler(BaseHTTPRequestHandler):
    args = None

    def send(self, code, payload):
        self.send_response(code)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(payload)))
        self.end_headers()
        self.wfile.write(payload)

    def do_POST(self):
        if self.path.split("?", 1)[0] != SERVICE_PATH:
            self.send(404, fault("no service at %s" % self.path))
            return
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        try:
            caller_version, field_ns = read_request(body)
            payload = envelope(check_update(self.args, caller_version, field_ns))
        except (ET.ParseError, ValueError) as e:
            self.send(500, fault(str(e)))
            return
        self.send(200, payload)

    def log_message(self, fmt, *a):
        sys.stderr.write("update_server: " + (fmt % a) + "\n")


def main(argv=None):
    p = argparse.ArgumentParser(description="Stand-in for the update web service (CheckUpdate).")
    p.add_argument("--port", type=int, required=True)
    p.add_argument("--version", required=True, help="the latest version, e.g. 1.2.0.0")
    p.add_argument("--url", required=True, help="where the latest version is downloaded from")
    p.add_argument("--description", default="", help="what the latest version brings")
    p.add_argument("--modules", default="", help="the modules of the latest version")
    p.add_argument("--host", default="127.0.0.1")
    args = p.parse_args(argv)
    parse_version(args.version)
    Handler.args = args
    server = ThreadingHTTPServer((args.host, args.port), Handler)
    sys.stderr.write("update_server: serving http://%s:%d%s\n" % (args.host, args.port, SERVICE_PATH))
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        server.server_close()


if __name__ == "__main__":
    main()
