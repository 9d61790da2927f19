#!/usr/bin/python3
# Stand-in for Exchange Web Services (EWS): the HTTP endpoint to which Helper.SendmailViaEWS posts a SOAP
# CreateItem request. It asks for Basic credentials, answers CreateItem as Exchange does (an error for a
# message without recipients) and keeps each message it is given to send in a Maildir (DIR/new/), with
# the user that sent it in X-EWS-User. Other requests get a SOAP fault.
#   /usr/bin/python3 stubs/ews/server.py 127.0.0.1:8081 DIR
import base64, email.message, email.policy, mailbox, sys
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

S = 'http://schemas.xmlsoap.org/soap/envelope/'
T = '{http://schemas.microsoft.com/exchange/services/2006/types}'
M = '{http://schemas.microsoft.com/exchange/services/2006/messages}'


def addresses(item, name):
    return ', '.join(a.text or '' for a in item.iterfind('%s%s/%sMailbox/%sEmailAddress' % (T, name, T, T)))


class Handler(BaseHTTPRequestHandler):
    def reply(self, code, body, headers=()):
        data = ('<?xml version="1.0" encoding="utf-8"?><s:Envelope xmlns:s="%s"><s:Body>%s</s:Body></s:Envelope>'
                % (S, body)).encode()
        self.send_response(code)
        for h in headers: self.send_header(*h)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        req = self.rfile.read(int(self.headers.get('Content-Length', 0)))
        auth = self.headers.get('Authorization', '')
        if not auth.startswith('Basic '):
            return self.reply(401, '', [('WWW-Authenticate', 'Basic realm="EWS"')])
        user = base64.b64decode(auth[6:]).decode('utf-8', 'replace').split(':', 1)[0]
        try:
            create = ET.fromstring(req).find('{%s}Body/%sCreateItem' % (S, M))
        except ET.ParseError:
            create = None
        if create is None:
            return self.reply(500, '<s:Fault><faultcode>s:Client</faultcode><faultstring>The request is not a CreateItem request.</faultstring></s:Fault>')
        out = []
        for item in create.iterfind('%sItems/%sMessage' % (M, T)):
            to = addresses(item, 'ToRecipients')
            if not to:
                out.append('<m:CreateItemResponseMessage ResponseClass="Error"><m:MessageText>At least one recipient is required '
                           'but none were found.</m:MessageText><m:ResponseCode>ErrorInvalidRecipients</m:ResponseCode></m:CreateItemResponseMessage>')
                continue
            msg = email.message.EmailMessage(policy=email.policy.SMTPUTF8.clone(linesep='\n'))
            msg['X-EWS-User'] = user
            msg['From'] = addresses(item, 'From')
            msg['To'] = to
            msg['Subject'] = item.findtext(T + 'Subject', '')
            body = item.find(T + 'Body')
            msg.set_content(body.text or '' if body is not None else '', cte='8bit',
                            subtype='html' if body is not None and body.get('BodyType') == 'HTML' else 'plain')
            mailbox.Maildir(sys.argv[2]).add(msg.as_bytes())
            out.append('<m:CreateItemResponseMessage ResponseClass="Success"><m:ResponseCode>NoError</m:ResponseCode><m:Items />'
                       '</m:CreateItemResponseMessage>')
        self.reply(200, '<m:CreateItemResponse xmlns:m="%s" xmlns:t="%s"><m:ResponseMessages>%s</m:ResponseMessages></m:CreateItemResponse>'
                   % (M[1:-1], T[1:-1], ''.join(out)))


host, port = sys.argv[1].rsplit(':', 1)
ThreadingHTTPServer((host, int(port)), Handler).serve_forever()
