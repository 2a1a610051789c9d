"""Stand-in of the remote parse service, not part of the program: it resolves share links the way
the program's Apis endpoints answer, and serves made-up video bytes for downloads.

Usage: python3 stubs/parse_api.py [port]   (127.0.0.1:8600 by default)
"""
import json
import sys
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote, urlparse

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 8600


def crc32(text):
    # CRC32Cls hashes ASCII bytes, with '?' for any other character.
    return zlib.crc32(text.encode("ascii", "replace"))


class Handler(BaseHTTPRequestHandler):
    def answer(self, body, content_type):
        self.send_response(200)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_request(self, code="-", size="-"):
        print(f"{self.command} {self.path} Cookie: {self.headers.get('Cookie')}", flush=True)

    def do_GET(self):
        name = self.path.rsplit("/", 1)[-1]
        if not (self.path.startswith("/video/") and name.endswith(".mp4")):
            return self.send_error(404)
        self.answer(("video " + name + "\n").encode() * 64, "video/mp4")

    def do_POST(self):
        form = parse_qs(self.rfile.read(int(self.headers.get("Content-Length", 0))).decode())
        url, token, sign = (form.get(key, [""])[0] for key in ("url", "token", "sign"))
        segments = [s for s in urlparse(url).path.split("/") if s]
        if sign != str(crc32(url + "--token--" + token)):
            result = {"retCode": 403, "msg": "bad sign"}
        elif not segments:
            result = {"retCode": 404, "msg": "no video in link"}
        else:
            address = f"http://127.0.0.1:{PORT}/video/{crc32(url)}.mp4"
            field = self.path.strip("/")
            if field == "XG_TT":
                video = {"download": [{"url": address, "buttonText": "原始画质"}]}
            elif field == "HS_URL":
                video = [address]
            else:
                video = address
            result = {"retCode": 200, "data": {"text": unquote(segments[-1]), "video": video}}
        self.answer(json.dumps(result).encode(), "application/json")


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
