/* Windows API stand-in for wtsapi32.dll (the static virtual channel calls) and user32.dll
   (GetSystemMetrics). The channel <name> is the Unix SOCK_SEQPACKET socket
   WINDOWS_STANDIN_DIR/rds/<name> that its peer listens on; one packet is one channel message.
   The session counts as remote when WINDOWS_STANDIN_DIR/rds/ exists.
   Under Mono a FileStream over a handle has no buffer, so each Read is one read(2), and a
   packet longer than that read loses its rest: the peer sends what the server reads in one go
   as one packet (with SHOW_PROTOCOL: the CHANNEL_PDU_HEADER, then the chunk's data). A write
   is one packet, so the send buffer is raised as far as the system allows (net.core.wmem_max,
   or any size with CAP_NET_ADMIN) for large messages. */
#define _GNU_SOURCE
#include "winstandin.h"
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/un.h>
#include <unistd.h>

typedef struct { char magic[4]; int fd; uint32_t keep; } channel;

EXPORT channel *WTSVirtualChannelOpenEx(DWORD session, const char *name, DWORD flags)
{
    struct sockaddr_un addr = { AF_UNIX };
    uint32_t keep;
    if (!name || !standin_path(addr.sun_path, sizeof addr.sun_path, "rds/%s", name)) return fail(ERROR_FILE_NOT_FOUND), NULL;
    int s = socket(AF_UNIX, SOCK_SEQPACKET | SOCK_CLOEXEC, 0), size = 64 << 20;
    if (setsockopt(s, SOL_SOCKET, SO_SNDBUFFORCE, &size, sizeof size))
        setsockopt(s, SOL_SOCKET, SO_SNDBUF, &size, sizeof size);
    if (connect(s, (struct sockaddr *)&addr, sizeof addr)) /* no socket, or nobody listening */
        return close(s), fail(ERROR_FILE_NOT_FOUND), NULL;
    int fd = mono_fd(s, &keep);
    if (fd < 0) return NULL;
    channel *c = malloc(sizeof *c);
    memcpy(c->magic, "WTSC", 4);
    c->fd = fd;
    c->keep = keep;
    ok();
    return c;
}

static int valid(const channel *c) { return c && c != (void *)-1 && !memcmp(c->magic, "WTSC", 4); }

/* WTSVirtualFileHandle (1) gives a buffer holding the channel's file handle, which stays the
   channel's: WTSVirtualChannelClose closes it. */
EXPORT BOOL WTSVirtualChannelQuery(channel *c, int cls, void **buf, DWORD *len)
{
    if (!valid(c)) return fail(ERROR_INVALID_HANDLE);
    if (cls != 1) return fail(ERROR_INVALID_PARAMETER);
    *buf = malloc(sizeof(HANDLE));
    *(HANDLE *)*buf = c->fd;
    *len = sizeof(HANDLE);
    return ok();
}

EXPORT void WTSFreeMemory(void *p) { free(p); }

/* A read pending on the channel ends with 0 bytes; the handle is closed through Mono. */
EXPORT BOOL WTSVirtualChannelClose(channel *c)
{
    if (!valid(c)) return fail(ERROR_INVALID_HANDLE);
    shutdown(c->fd, SHUT_RDWR);
    if (c->keep) mono_close(c->keep);
    else close(c->fd);
    memset(c->magic, 0, 4);
    free(c);
    return ok();
}

EXPORT int GetSystemMetrics(int index)
{
    char path[4096];
    struct stat st;
    return index == 0x1000 /* SM_REMOTESESSION */ && standin_path(path, sizeof path, "rds")
        && !stat(path, &st) && S_ISDIR(st.st_mode);
}
