"""Stand-in for the Wolfram|Alpha query API, for WrapperCore on this machine.

Answers GET ?input=...&appid=... on 127.0.0.1 (port: first argument) with a queryresult XML document
that SymPy computes: an "Input" pod with the input as parsed and a "Result" pod. An equation is solved
for y, else x, else its first symbol; one with y' or y'' is solved as a differential equation in y(x);
anything else is simplified. Input it can't parse gets no pods. Images are a blank placeholder,
as no renderer is rebuilt here.
"""
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit
from xml.sax.saxutils import escape, quoteattr

import sympy
from sympy.parsing.sympy_parser import (convert_xor, implicit_multiplication_application,
                                        parse_expr, standard_transformations)

BLANK = 'data:image/gif;base64,R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7'
TRANSFORMATIONS = standard_transformations + (implicit_multiplication_application, convert_xor)
x = sympy.Symbol('x')
y = sympy.Function('y')


def show(lhs, rhs=None):
    return str(lhs if rhs is None else f'{lhs} = {rhs}').replace('**', '^')


def compute(text):
    """Returns the pods as (title, [plaintext, ...]) pairs."""
    ode = "y'" in text
    names = {'D2': y(x).diff(x, 2), 'D1': y(x).diff(x), 'y': y(x)} if ode else {}
    sides = [parse_expr(side, local_dict=names, transformations=TRANSFORMATIONS)
             for side in text.replace("y''", 'D2').replace("y'", 'D1').split('=')]
    if len(sides) == 1:
        return [('Input', [show(sides[0])]), ('Result', [show(sympy.simplify(sides[0]))])]
    lhs, rhs = sides
    if ode:
        solutions = sympy.dsolve(sympy.Eq(lhs, rhs), y(x))
        solutions = solutions if isinstance(solutions, list) else [solutions]
        results = [show(s.lhs, s.rhs) for s in solutions]
    else:
        unknown = min((lhs - rhs).free_symbols, key=lambda s: (s.name != 'y', s.name != 'x', s.name))
        results = [show(unknown, s) for s in sympy.solve(sympy.Eq(lhs, rhs), unknown)]
    return [('Input', [show(lhs, rhs)]), ('Result', results)]


def query_result(text):
    try:
        pods = compute(text)
    except Exception:
        return "<queryresult success='false' error='false' numpods='0'></queryresult>"
    xml = [f"<queryresult success='true' error='false' numpods='{len(pods)}'>"]
    for title, texts in pods:
        xml.append(f'<pod title={quoteattr(title)} numsubpods="{len(texts)}">')
        for plaintext in texts:
            xml.append(f'<subpod title=""><img src="{BLANK}" alt={quoteattr(plaintext)} width="1" height="1"/>'
                       f'<plaintext>{escape(plaintext)}</plaintext></subpod>')
        xml.append('</pod>')
    return ''.join(xml + ['</queryresult>'])


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        body = query_result(parse_qs(urlsplit(self.path).query).get('input', [''])[0]).encode()
        self.send_response(200)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == '__main__':
    ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
