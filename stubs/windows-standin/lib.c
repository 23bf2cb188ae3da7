/* Windows API stand-in for the vendor driver libraries NorroRa loads (kernel32's LoadLibraryA,
   GetProcAddress and FreeLibrary) and the devices behind them. A library loads only when its
   folder WINDOWS_STANDIN_DIR/lib/<DLL name>/ exists, and GetProcAddress gives this file's own
   function for each name the code looks up there:
   UACB.DLL        the I2C bridge of the Promic/SonicMic (_I2cWrite@20, _I2cRead@20).
                   ident: the text the identity read (command 18) answers; missing or empty: none.
                   input: FIFO of number lines (decimal or 0x-hex), each the device's new input
                   word, which the read after command 96 answers (3 bytes, low byte first).
                   output: every write but that request, one line of hex bytes ("91" PC mode on, "41 2").
   OdiAPI.DLL      the recorders' MCI strings (odiSendString, odiSendCommand, odiGetErrorString).
                   output: every MCI string, one a line. On "open ... notify ..." the number in
                   handle is put in the notification block and WM_DVR_MCI_DEVICECHANGE1 (1625)
                   is posted with lParam = its offset in the block; from then on each input line
                   "<message> <wParam> [<lParam>]" is posted to the window given with that string.
   OdiOlDVR.DLL    GetLong(offset): the 32-bit value at that offset of the notification block.
   USBFootSW.DLL   the RS24/RS26 foot switch (GetFootSWInfo, OpenUSBFootSW, CloseUSBFootSW): number
                   1; between open and close each input line is posted to the window, as above. */
#define _GNU_SOURCE
#include "winstandin.h"
#include <fcntl.h>
#include <poll.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <unistd.h>

struct proc { const char *name; void *fn; };
struct lib {
    const char *name;
    const struct proc *procs;
    int refs, in, wake[2], reading;
    pthread_t reader;
    void (*line)(void *lib, char *text);
    uint32_t hwnd;
};
enum { UACB, ODI_API, ODI_DVR, FOOT_SW, LIBS };
static struct lib libs[LIBS];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static char *lib_path(char *buf, size_t size, struct lib *l, const char *file)
{
    return standin_path(buf, size, "lib/%s/%s", l->name, file);
}

static void append(struct lib *l, const char *text)
{
    char path[4096];
    FILE *f = lib_path(path, sizeof path, l, "output") ? fopen(path, "a") : NULL;
    if (f) fprintf(f, "%s\n", text), fclose(f);
}

/* The library's input FIFO, read on a thread of its own; each complete line goes to l->line. */
static void *read_lines(void *arg)
{
    struct lib *l = arg;
    char buf[256];
    size_t len = 0;
    void *thread = reader_begin(), *stack, *cookie;
    for (;;) {
        struct pollfd pf[2] = { { l->wake[0], POLLIN, 0 }, { l->in, POLLIN, 0 } };
        cookie = wait_begin(&stack);
        poll(pf, 2, -1);
        wait_end(cookie, &stack);
        if (pf[0].revents) break;
        take_lines(l->in, buf, sizeof buf, &len, l->line, l);
    }
    reader_end(thread);
    return NULL;
}

static void start_reading(struct lib *l)
{
    char path[4096];
    struct stat st;
    if (l->reading || !lib_path(path, sizeof path, l, "input") || stat(path, &st) || !S_ISFIFO(st.st_mode)) return;
    l->in = open(path, O_RDWR | O_NONBLOCK | O_CLOEXEC);
    if (l->in < 0 || pipe2(l->wake, O_CLOEXEC)) return;
    l->reading = !pthread_create(&l->reader, NULL, read_lines, l);
}

static void stop_reading(struct lib *l)
{
    if (!l->reading) return;
    if (write(l->wake[1], "", 1) < 0) {}
    pthread_join(l->reader, NULL);
    close(l->in);
    close(l->wake[0]);
    close(l->wake[1]);
    l->reading = 0;
}

/* "<message> <wParam> [<lParam>]" becomes a window message to the window the code gave. */
static void post_line(void *lib, char *text)
{
    struct lib *l = lib;
    char *end;
    unsigned long msg = strtoul(text, &end, 0);
    long wparam = strtol(end, &end, 0), lparam = strtol(end, &end, 0);
    if (msg) post_message(l->hwnd, msg, wparam, lparam);
}

/* ---- UACB.DLL ---- */
enum { I2C_READ_IDENT = 18, I2C_READ_INPUTS = 96 };
static volatile int32_t input_word;
static int inputs_asked;

static void word_line(void *lib, char *text) { input_word = strtol(text, NULL, 0); }

static int I2cWrite(uint8_t chip, uint16_t adr_len, const uint8_t *adr, uint16_t len, const uint8_t *data)
{
    char text[3 * 256 + 1] = "";
    if (len == 1 && data[0] == I2C_READ_INPUTS) return inputs_asked = 1;
    for (int i = 0; i < len && i < 256; i++)
        sprintf(text + strlen(text), i ? " %X" : "%X", data[i]);
    append(&libs[UACB], text);
    return 1;
}

static int I2cRead(uint8_t chip, uint16_t adr_len, const uint8_t *adr, uint16_t len, uint8_t *data)
{
    if (adr_len && adr[0] == I2C_READ_IDENT) {
        char path[4096];
        FILE *f = lib_path(path, sizeof path, &libs[UACB], "ident") ? fopen(path, "r") : NULL;
        size_t n = f && len ? fread(data, 1, len - 1, f) : 0;
        if (f) fclose(f);
        if (len) data[n] = 0;
        return n > 0;
    }
    if (!inputs_asked) return 0;
    inputs_asked = 0;
    for (int i = 0; i < len && i < 4; i++) data[i] = (uint32_t)input_word >> (8 * i);
    return 1;
}

/* ---- OdiAPI.DLL, OdiOlDVR.DLL ---- */
enum { WM_DVR_MCI_DEVICECHANGE1 = 0x400 + 601 };
static int32_t block[26];

static int odiSendString(const char *command, void *ret, int ret_len, uint32_t hwnd)
{
    char path[4096];
    append(&libs[ODI_API], command);
    if (strncmp(command, "open ", 5) || !strstr(command, " notify")) return 0;
    FILE *f = lib_path(path, sizeof path, &libs[ODI_API], "handle") ? fopen(path, "r") : NULL;
    int handle = 0;
    if (f) {
        if (fscanf(f, "%i", &handle) != 1) handle = 0;
        fclose(f);
    }
    pthread_mutex_lock(&lock);
    libs[ODI_API].hwnd = hwnd;
    start_reading(&libs[ODI_API]);
    pthread_mutex_unlock(&lock);
    block[0] = handle; /* the first value of the block: lParam, its offset, is 0 */
    if (handle) post_message(hwnd, WM_DVR_MCI_DEVICECHANGE1, 0, 0);
    return 0;
}

/* Looked up by the code but never called. */
static int odiSendCommand(uint16_t id, uint32_t msg, int param1, int param2) { return 0; }

static int odiGetErrorString(int error, char *text, int size)
{
    return snprintf(text, size, "MCI error %d", error) < size;
}

static int32_t GetLong(int32_t offset)
{
    return offset >= 0 && offset % 4 == 0 && offset < (int)sizeof block ? block[offset / 4] : 0;
}

/* ---- the foot switch ---- */
static uint32_t GetFootSWInfo(uint32_t *number) { *number = 1; return 1; }

static uint32_t OpenUSBFootSW(uint32_t hwnd, uint32_t number)
{
    if (number != 1) return 0;
    pthread_mutex_lock(&lock);
    libs[FOOT_SW].hwnd = hwnd;
    start_reading(&libs[FOOT_SW]);
    pthread_mutex_unlock(&lock);
    return 1;
}

static uint32_t CloseUSBFootSW(uint32_t number)
{
    if (number != 1) return 0;
    pthread_mutex_lock(&lock);
    stop_reading(&libs[FOOT_SW]);
    pthread_mutex_unlock(&lock);
    return 1;
}

static const struct proc uacb[] = { { "_I2cWrite@20", I2cWrite }, { "_I2cRead@20", I2cRead }, { 0 } },
    odi_api[] = { { "odiSendString", odiSendString }, { "odiSendCommand", odiSendCommand },
        { "odiGetErrorString", odiGetErrorString }, { 0 } },
    odi_dvr[] = { { "GetLong", GetLong }, { 0 } },
    foot_sw[] = { { "GetFootSWInfo", GetFootSWInfo }, { "OpenUSBFootSW", OpenUSBFootSW },
        { "CloseUSBFootSW", CloseUSBFootSW }, { 0 } };
static struct lib libs[LIBS] = { [UACB] = { "UACB.DLL", uacb, .line = word_line },
    [ODI_API] = { "OdiAPI.DLL", odi_api, .line = post_line }, [ODI_DVR] = { "OdiOlDVR.DLL", odi_dvr },
    [FOOT_SW] = { "USBFootSW.DLL", foot_sw, .line = post_line } };

EXPORT void *LoadLibraryA(const char *name)
{
    char path[4096];
    struct stat st;
    for (int i = 0; i < LIBS; i++) {
        if (strcasecmp(name, libs[i].name)) continue;
        if (!lib_path(path, sizeof path, &libs[i], "") || stat(path, &st) || !S_ISDIR(st.st_mode)) break;
        pthread_mutex_lock(&lock);
        if (!libs[i].refs++ && i == UACB) start_reading(&libs[i]);
        pthread_mutex_unlock(&lock);
        ok();
        return &libs[i];
    }
    errno = ERROR_MOD_NOT_FOUND;
    return NULL;
}

EXPORT void *GetProcAddress(struct lib *l, const char *name)
{
    if (l < libs || l >= libs + LIBS || !l->refs) return errno = ERROR_INVALID_HANDLE, NULL;
    for (int i = 0; l->procs[i].name; i++)
        if (!strcmp(l->procs[i].name, name)) return ok(), l->procs[i].fn;
    errno = ERROR_PROC_NOT_FOUND;
    return NULL;
}

/* The last release of a library ends the events it was reading. */
EXPORT BOOL FreeLibrary(struct lib *l)
{
    if (l < libs || l >= libs + LIBS || !l->refs) return fail(ERROR_INVALID_HANDLE);
    pthread_mutex_lock(&lock);
    if (!--l->refs) stop_reading(l);
    pthread_mutex_unlock(&lock);
    return ok();
}
