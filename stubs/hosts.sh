#!/usr/bin/env bash
# Points the hosts that the game names at this machine, where the server stand-ins listen.
line="127.0.0.1 www.game-data.example dreamlo.com smtp.qq.com"
grep -qxF "$line" /etc/hosts || echo "$line" >> /etc/hosts
