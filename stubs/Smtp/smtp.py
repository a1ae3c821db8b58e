# Stands in for the SMTP server mail.mailhost.example, on aiosmtpd: a mail is taken only after STARTTLS and an
# AUTH with the given login and password, and each one is kept in the Maildir. Mono's SmtpClient offers
# nothing newer than TLS 1.0, so the TLS context allows it.
# Usage: smtp.py HOST PORT MAILDIR CERT KEY LOGIN PASSWORD
import asyncio
import ssl
import sys

from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import SMTP, AuthResult

host, port, maildir, cert, key, login, password = sys.argv[1:]
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.minimum_version = ssl.TLSVersion.TLSv1
context.set_ciphers("DEFAULT:@SECLEVEL=0")
context.load_cert_chain(cert, key)


def authenticator(server, session, envelope, mechanism, data):
    accepted = (data.login, data.password) == (login.encode(), password.encode())
    return AuthResult(success=accepted, handled=False)


loop = asyncio.new_event_loop()
loop.run_until_complete(loop.create_server(
    lambda: SMTP(Mailbox(maildir), tls_context=context, require_starttls=True, auth_required=True,
                 authenticator=authenticator),
    host, int(port)))
loop.run_forever()
