#!/usr/bin/env python3
"""Stand-in for the three web services that belmerel's loggers call at fixed addresses: the WOEID
locator and the weather feed (Weatherman) and the feedback page (RunningCounterLogger). It is
reached as an HTTP proxy: http_proxy=http://127.0.0.1:PORT.

Usage: server.py PORT PLACES HITS
PLACES is a data file like places.txt beside this one, read again at every request; each hit of
the feedback page is appended to the file HITS.
"""
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

RSS = """<?xml version="1.0" encoding="UTF-8"?>
<rss version="2.0" xmlns:yweather="http://xml.weather.yahoo.com/ns/rss/1.0">
<channel><title>Weather</title><item><title>Conditions</title>%s</item></channel>
</rss>"""


def places():
    here, codes = None, {}
    with open(sys.argv[2], encoding="utf-8") as data:
        for line in data:
            words = line.split()
            if len(words) != 2 or words[0].startswith("#"):
                continue
            if words[0] == "here":
                here = words[1]
            else:
                codes[words[0]] = words[1]
    return here, codes


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        query = parse_qs(url.query)
        here, codes = places()
        if url.path.endswith("/woeid-locate-service.php"):
            self.answer((here if query.get("incantation") and here else "Error"), "text/plain")
        elif url.path.endswith("/forecastrss"):
            code = codes.get(query.get("w", [""])[0])
            condition = '<yweather:condition text="" code="%s"/>' % code if code else ""
            self.answer(RSS % condition, "application/rss+xml")
        elif url.path.endswith("/feedback/ec.php"):
            with open(sys.argv[3], "a", encoding="utf-8") as hits:
                hits.write(self.path + "\n")
            self.answer("", "text/plain")
        else:
            self.send_error(404)

    def answer(self, text, kind):
        body = text.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", kind + "; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
