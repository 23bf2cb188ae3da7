/* Windows API stand-in for kernel32.dll: CreateFile for the HID devices and serial ports of the
   folder, CancelIo, the serial-port calls of ComBase, and the few other calls NorroRa makes.

   Serial ports are the folders WINDOWS_STANDIN_DIR/com/<PORT>/ (CreateFile("\\.\COM3") or
   "COM3:" opens com/COM3/):
   com/<PORT>/input    FIFO of modem-line changes, one line each of NAME=0|1 words separated by
                       blanks, NAME one of CTS DSR RING RLSD ("CTS=1 DSR=1"); unnamed lines stay.
   com/<PORT>/output   file: after every EscapeCommFunction the output lines are appended as
                       one line "DTR=d RTS=r BREAK=b". */
#define _GNU_SOURCE
#include "winstandin.h"
#include <fcntl.h>
#include <poll.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

EXPORT HANDLE CreateFile(const char *name, DWORD access, DWORD share, void *security, DWORD disposition, DWORD flags, HANDLE tmpl)
{
    int fd = -1;
    if (!strncmp(name, "\\\\?\\hid#", 8)) {
        char dev[300];
        snprintf(dev, sizeof dev, "%.*s", (int)strcspn(name + 8, "#"), name + 8);
        fd = hid_open(dev, access);
    } else {
        char port[64];
        if (!strncmp(name, "\\\\.\\", 4)) name += 4;
        snprintf(port, sizeof port, "%.*s", (int)strcspn(name, ":"), name);
        fd = strncasecmp(port, "COM", 3) ? (errno = ERROR_FILE_NOT_FOUND, -1) : com_open(port);
    }
    if (fd < 0) return INVALID_HANDLE_VALUE;
    ok();
    return fd;
}

/* A pending read on a HID handle (a socket) ends with 0 bytes; the handle is then at its end,
   which suits the one caller: it cancels just before closing. */
EXPORT BOOL CancelIo(HANDLE h)
{
    shutdown(h, SHUT_RD);
    return ok();
}

/* ---- serial ports ---- */
enum { MS_CTS_ON = 0x10, MS_DSR_ON = 0x20, MS_RING_ON = 0x40, MS_RLSD_ON = 0x80 };
static const struct { const char *name; unsigned ms, ev; } lines[] = {
    { "CTS", MS_CTS_ON, 0x8 }, { "DSR", MS_DSR_ON, 0x10 }, { "RING", MS_RING_ON, 0x100 }, { "RLSD", MS_RLSD_ON, 0x20 } };
struct port {
    int fd, in, wake[2];
    unsigned status, mask, events, gen, out;
    size_t len;
    char name[64], line[256];
    struct port *next;
};
static struct port *ports;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

int com_open(const char *name)
{
    char path[4096];
    struct stat st;
    if (!standin_path(path, sizeof path, "com/%s", name) || stat(path, &st) || !S_ISDIR(st.st_mode))
        return errno = ERROR_FILE_NOT_FOUND, -1;
    strcat(path, "/input");
    int in = !stat(path, &st) && S_ISFIFO(st.st_mode) ? open(path, O_RDWR | O_NONBLOCK | O_CLOEXEC) : -1;
    int fd = mono_fd(open("/dev/null", O_RDWR | O_CLOEXEC), NULL);
    if (fd < 0) return close(in), -1;
    pthread_mutex_lock(&lock);
    struct port *p;
    for (p = ports; p && p->fd != fd; p = p->next) {}
    if (p) { /* the number was freed by Mono and reused */
        close(p->in);
        close(p->wake[0]);
        close(p->wake[1]);
    } else {
        p = malloc(sizeof *p);
        p->next = ports;
        ports = p;
    }
    struct port *next = p->next;
    memset(p, 0, sizeof *p);
    p->next = next;
    p->fd = fd;
    p->in = in;
    pipe2(p->wake, O_CLOEXEC | O_NONBLOCK);
    snprintf(p->name, sizeof p->name, "%s", name);
    pthread_mutex_unlock(&lock);
    return fd;
}

static struct port *port(HANDLE h)
{
    pthread_mutex_lock(&lock);
    struct port *p = ports;
    while (p && p->fd != h) p = p->next;
    if (!p) pthread_mutex_unlock(&lock), errno = ERROR_INVALID_HANDLE;
    return p; /* locked */
}

/* One line of modem-line changes; watched lines that change become events. */
static void apply_line(void *arg, char *text)
{
    struct port *p = arg;
    char *tok, *save;
    unsigned old = p->status;
    for (tok = strtok_r(text, " \t\r,", &save); tok; tok = strtok_r(NULL, " \t\r,", &save))
        for (size_t i = 0; i < sizeof lines / sizeof *lines; i++)
            if (!strncasecmp(tok, lines[i].name, strlen(lines[i].name)) && tok[strlen(lines[i].name)] == '=')
                p->status = atoi(tok + strlen(lines[i].name) + 1) ? p->status | lines[i].ms : p->status & ~lines[i].ms;
    for (size_t i = 0; i < sizeof lines / sizeof *lines; i++)
        if ((old ^ p->status) & lines[i].ms) p->events |= lines[i].ev & p->mask;
}

/* Applies the complete lines waiting in the FIFO. */
static void drain(struct port *p)
{
    take_lines(p->in, p->line, sizeof p->line, &p->len, apply_line, p);
}

/* Any call ends a WaitCommEvent pending on another thread (FALSE, event mask 0). */
EXPORT BOOL SetCommMask(HANDLE h, DWORD mask)
{
    struct port *p = port(h);
    if (!p) return 0;
    p->mask = mask;
    p->events = 0;
    p->gen++;
    pthread_mutex_unlock(&lock);
    if (write(p->wake[1], "", 1) < 0) {}
    return ok();
}

EXPORT BOOL WaitCommEvent(HANDLE h, DWORD *events, void *overlapped)
{
    struct port *p = port(h);
    if (!p) return 0;
    unsigned gen = p->gen;
    char buf[64];
    for (;;) {
        drain(p);
        if (p->gen != gen || !p->mask) {
            *events = 0;
            pthread_mutex_unlock(&lock);
            return fail(ERROR_OPERATION_ABORTED);
        }
        if (p->events) {
            *events = p->events;
            p->events = 0;
            pthread_mutex_unlock(&lock);
            return ok();
        }
        struct pollfd pf[2] = { { p->wake[0], POLLIN, 0 }, { p->in, POLLIN, 0 } };
        pthread_mutex_unlock(&lock);
        poll(pf, 2, -1);
        pthread_mutex_lock(&lock);
        if (pf[0].revents && read(p->wake[0], buf, sizeof buf) < 0) {}
    }
}

EXPORT BOOL GetCommModemStatus(HANDLE h, DWORD *status)
{
    struct port *p = port(h);
    if (!p) return 0;
    drain(p);
    *status = p->status;
    pthread_mutex_unlock(&lock);
    return ok();
}

EXPORT BOOL EscapeCommFunction(HANDLE h, DWORD func)
{
    enum { RTS = 1, DTR = 2, BRK = 4 };
    static const unsigned set[10] = { [3] = RTS, [5] = DTR, [8] = BRK }, clr[10] = { [4] = RTS, [6] = DTR, [9] = BRK };
    char path[4096];
    struct port *p = port(h);
    if (!p) return 0;
    if (func > 9 || !(set[func] | clr[func] || func == 1 || func == 2)) /* 1, 2: SETXOFF, SETXON */
        return pthread_mutex_unlock(&lock), fail(ERROR_INVALID_PARAMETER);
    p->out = (p->out | set[func]) & ~clr[func];
    FILE *f = standin_path(path, sizeof path, "com/%s/output", p->name) ? fopen(path, "a") : NULL;
    if (f) {
        fprintf(f, "DTR=%d RTS=%d BREAK=%d\n", !!(p->out & DTR), !!(p->out & RTS), !!(p->out & BRK));
        fclose(f);
    }
    pthread_mutex_unlock(&lock);
    return ok();
}

/* ---- the rest ---- */
/* LoadLibraryA, GetProcAddress and FreeLibrary: lib.c. */

EXPORT BOOL QueryPerformanceFrequency(int64_t *freq) { *freq = 1000000000; return ok(); }
EXPORT BOOL QueryPerformanceCounter(int64_t *count)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    *count = ts.tv_sec * 1000000000LL + ts.tv_nsec;
    return ok();
}

/* LOCALE_SLANGUAGE (2) of a few locales, ANSI. */
EXPORT int GetLocaleInfo(DWORD lcid, DWORD type, char *buf, int size)
{
    static const struct { DWORD id; const char *name; } names[] = { { 0x0407, "German (Germany)" },
        { 0x0409, "English (United States)" }, { 0x0410, "Italian (Italy)" }, { 0x0809, "English (United Kingdom)" },
        { 0x040C, "French (France)" }, { 0x0C0A, "Spanish (Spain)" } };
    if (type != 2) return fail(ERROR_INVALID_FLAGS);
    for (size_t i = 0; i < sizeof names / sizeof *names; i++) {
        int len = strlen(names[i].name) + 1;
        if (names[i].id != (lcid & 0xFFFF)) continue;
        if (!size) return ok(), len;
        if (size < len) return fail(ERROR_INSUFFICIENT_BUFFER);
        memcpy(buf, names[i].name, len);
        return ok(), len;
    }
    return fail(ERROR_INVALID_PARAMETER);
}

/* No APC is ever queued, so this only sleeps. */
EXPORT DWORD SleepEx(DWORD ms, BOOL alertable)
{
    struct timespec ts = { ms / 1000, ms % 1000 * 1000000L };
    while (ms == 0xFFFFFFFF) pause();
    while (nanosleep(&ts, &ts) && errno == EINTR) {}
    return 0;
}
