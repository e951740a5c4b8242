#!/usr/bin/python3
"""Stand-in for the game console's FTP server: serves a folder as the console's drive tree on
127.0.0.1 port 21 for one user, and answers the console's SITE REBOOT and SITE SHUTDOWN.

Usage: /usr/bin/python3 xbox_ftp.py FOLDER USER PASSWORD
Each SITE REBOOT or SITE SHUTDOWN prints one line, "SITE REBOOT" or "SITE SHUTDOWN".
"""
import sys

from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer


class XboxHandler(FTPHandler):
    proto_cmds = dict(FTPHandler.proto_cmds)
    for command in ("SITE REBOOT", "SITE SHUTDOWN"):
        proto_cmds[command] = dict(perm=None, auth=True, arg=False, help="Syntax: SITE %s" % command.split()[1])

    def _site(self, command):
        print(command, flush=True)
        self.respond("200 %s accepted." % command)

    def ftp_SITE_REBOOT(self, line):
        self._site("SITE REBOOT")

    def ftp_SITE_SHUTDOWN(self, line):
        self._site("SITE SHUTDOWN")


def main():
    folder, user, password = sys.argv[1:4]
    authorizer = DummyAuthorizer()
    authorizer.add_user(user, password, folder, perm="elradfmw")
    XboxHandler.authorizer = authorizer
    server = FTPServer(("127.0.0.1", 21), XboxHandler)
    print("serving %s on 127.0.0.1:21" % folder, flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
