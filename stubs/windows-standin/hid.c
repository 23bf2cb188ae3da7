/* Windows API stand-in for hid.dll (HidD_*, HidP_*) and setupapi.dll (SetupDi*): the HID devices
   are the folders WINDOWS_STANDIN_DIR/hid/<name>/ (see README.md), enumerated in name order.

   hid/<name>/device   text, one "key=value" a line, '#' starts a comment line; numbers are
                       decimal or 0x-hex:
     vendor_id, product_id, version, usage_page, usage,
     input_length, output_length, feature_length    (report lengths incl. the report ID byte)
     link_collection_nodes (default 1), input_button_caps, input_value_caps, input_data_indices,
     output_button_caps, output_value_caps, output_data_indices, feature_button_caps,
     feature_value_caps, feature_data_indices       (the HIDP_CAPS counters, default 0)
     manufacturer, product   strings (a missing one makes its HidD_Get...String fail)
     class                   setup class name (default HIDClass)
     languages               language IDs for string index 0, e.g. "0x0409 0x0407" (optional)
   hid/<name>/input    FIFO: the bytes written there are cut into input_length reports, and every
                       open read handle of the device gets each report (as on Windows, reports
                       arriving while no read handle is open are lost).
   hid/<name>/output   file: every report written to a handle of the device is appended.

   Device path: \\?\hid#<name>#{4d1e55b2-f16f-11cf-88cb-001111000030}. Strings of HidD_Get...String
   come in the platform's CharSet.Auto encoding (UTF-16 on Windows, UTF-8 under Mono on Linux),
   which is what Marshal.PtrToStringAuto reads back. */
#define _GNU_SOURCE
#include "winstandin.h"
#include <dirent.h>
#include <fcntl.h>
#include <poll.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <unistd.h>

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
static const GUID hid_guid = { 0x4d1e55b2, 0xf16f, 0x11cf, { 0x88, 0xcb, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30 } };
static const GUID hidclass_guid = { 0x745a17a0, 0x74d3, 0x11d0, { 0xb6, 0xfe, 0x00, 0xa0, 0xc9, 0x0f, 0x57, 0xda } };
#define GENERIC_READ 0x80000000u
#define GENERIC_WRITE 0x40000000u
#define HIDP_STATUS_SUCCESS 0x00110000
#define HIDP_STATUS_INVALID_PREPARSED_DATA 0xC0110001
#define HIDP_STATUS_BUFFER_TOO_SMALL 0xC0110007

/* ---- device files; a copy of one also serves as the preparsed data ---- */
enum { VID, PID, VER, UPAGE, USAGE, INLEN, OUTLEN, FEATLEN, NODES, NUMS = 18 };
static const char *numkeys[NUMS] = { "vendor_id", "product_id", "version", "usage_page", "usage",
    "input_length", "output_length", "feature_length", "link_collection_nodes",
    "input_button_caps", "input_value_caps", "input_data_indices", "output_button_caps",
    "output_value_caps", "output_data_indices", "feature_button_caps", "feature_value_caps",
    "feature_data_indices" };
typedef struct {
    char magic[8];
    unsigned num[NUMS], nlangs;
    uint16_t langs[32];
    int has_mfg, has_prod;
    char mfg[256], prod[256], cls[64];
} devinfo;

static int read_device(const char *name, devinfo *d)
{
    char path[4096], line[512], *v, *end;
    FILE *f = standin_path(path, sizeof path, "hid/%s/device", name) ? fopen(path, "r") : NULL;
    if (!f) return 0;
    memset(d, 0, sizeof *d);
    memcpy(d->magic, "HidP KDR", 8);
    d->num[NODES] = 1;
    strcpy(d->cls, "HIDClass");
    while (fgets(line, sizeof line, f)) {
        if (line[0] == '#' || !(v = strchr(line, '='))) continue;
        *v++ = 0;
        v[strcspn(v, "\r\n")] = 0;
        for (int i = 0; i < NUMS; i++)
            if (!strcmp(line, numkeys[i])) d->num[i] = strtoul(v, NULL, 0);
        if (!strcmp(line, "manufacturer")) d->has_mfg = snprintf(d->mfg, sizeof d->mfg, "%s", v) >= 0;
        if (!strcmp(line, "product")) d->has_prod = snprintf(d->prod, sizeof d->prod, "%s", v) >= 0;
        if (!strcmp(line, "class")) snprintf(d->cls, sizeof d->cls, "%s", v);
        if (!strcmp(line, "languages"))
            for (d->nlangs = 0; d->nlangs < 31; d->nlangs++, v = end)
                if (d->langs[d->nlangs] = strtoul(v, &end, 0), end == v) break;
    }
    fclose(f);
    return 1;
}

/* ---- SetupDi*: a device information set is a snapshot of the device names ---- */
typedef struct { DWORD cbSize; GUID InterfaceClassGuid; DWORD Flags; uintptr_t Reserved; } SP_DEVICE_INTERFACE_DATA;
typedef struct { DWORD cbSize; GUID ClassGuid; DWORD DevInst; uintptr_t Reserved; } SP_DEVINFO_DATA;
typedef struct { DWORD cbSize; char DevicePath[1]; } SP_DEVICE_INTERFACE_DETAIL_DATA_A;
typedef struct { char magic[4]; int count; char names[][256]; } devset;

static int has_device(const struct dirent *e)
{
    char path[4096];
    return e->d_name[0] != '.' && standin_path(path, sizeof path, "hid/%s/device", e->d_name)
        && access(path, R_OK) == 0;
}

EXPORT devset *SetupDiGetClassDevs(const GUID *guid, const char *enumerator, HANDLE parent, DWORD flags)
{
    char dir[4096];
    struct dirent **list = NULL;
    int n = standin_path(dir, sizeof dir, "hid") ? scandir(dir, &list, has_device, alphasort) : 0;
    if (n < 0) n = 0;
    devset *s = calloc(1, sizeof *s + n * sizeof s->names[0]);
    memcpy(s->magic, "DSET", 4);
    for (int i = 0; i < n; i++) {
        snprintf(s->names[i], sizeof s->names[i], "%s", list[i]->d_name);
        free(list[i]);
    }
    free(list);
    s->count = n;
    ok();
    return s;
}

static int valid_set(const devset *s) { return s && s != (void *)-1 && !memcmp(s->magic, "DSET", 4); }

EXPORT BOOL SetupDiDestroyDeviceInfoList(devset *s)
{
    if (!valid_set(s)) return fail(ERROR_INVALID_HANDLE);
    memset(s->magic, 0, 4);
    free(s);
    return ok();
}

EXPORT BOOL SetupDiEnumDeviceInterfaces(devset *s, void *devinfo, const GUID *guid, DWORD index, SP_DEVICE_INTERFACE_DATA *data)
{
    if (!valid_set(s)) return fail(ERROR_INVALID_HANDLE);
    if (!data || data->cbSize != sizeof *data) return fail(ERROR_INVALID_USER_BUFFER);
    if (memcmp(guid, &hid_guid, sizeof *guid) || index >= (DWORD)s->count) return fail(ERROR_NO_MORE_ITEMS);
    data->InterfaceClassGuid = *guid;
    data->Flags = 1; /* SPINT_ACTIVE */
    data->Reserved = index + 1;
    return ok();
}

EXPORT BOOL SetupDiGetDeviceInterfaceDetail(devset *s, const SP_DEVICE_INTERFACE_DATA *data,
    SP_DEVICE_INTERFACE_DETAIL_DATA_A *detail, DWORD size, DWORD *required, SP_DEVINFO_DATA *info)
{
    char path[600];
    if (!valid_set(s)) return fail(ERROR_INVALID_HANDLE);
    if (!data || data->cbSize != sizeof *data || (info && info->cbSize != sizeof *info)) return fail(ERROR_INVALID_USER_BUFFER);
    if (data->Reserved < 1 || data->Reserved > (uintptr_t)s->count) return fail(ERROR_INVALID_PARAMETER);
    DWORD need = offsetof(SP_DEVICE_INTERFACE_DETAIL_DATA_A, DevicePath) + 1 + snprintf(path, sizeof path,
        "\\\\?\\hid#%s#{4d1e55b2-f16f-11cf-88cb-001111000030}", s->names[data->Reserved - 1]);
    if (required) *required = need;
    if (info) {
        info->ClassGuid = hidclass_guid;
        info->DevInst = info->Reserved = data->Reserved;
    }
    if (!detail) return fail(size ? ERROR_INVALID_USER_BUFFER : ERROR_INSUFFICIENT_BUFFER);
    if (detail->cbSize != sizeof *detail) return fail(ERROR_INVALID_USER_BUFFER);
    if (size < need) return fail(ERROR_INSUFFICIENT_BUFFER);
    strcpy(detail->DevicePath, path);
    return ok();
}

/* Answers SPDRP_DEVICEDESC (the product string), SPDRP_HARDWAREID, SPDRP_CLASS, SPDRP_CLASSGUID,
   SPDRP_MFG (the manufacturer) and SPDRP_ENUMERATOR_NAME; other properties are absent
   (ERROR_INVALID_DATA, as Windows says for a property a device lacks). */
EXPORT BOOL SetupDiGetDeviceRegistryProperty(devset *s, const SP_DEVINFO_DATA *info, DWORD prop,
    DWORD *type, uint8_t *buf, DWORD size, DWORD *required)
{
    char val[600] = "";
    int len = -1;
    devinfo d;
    if (!valid_set(s)) return fail(ERROR_INVALID_HANDLE);
    if (!info || info->cbSize != sizeof *info) return fail(ERROR_INVALID_USER_BUFFER);
    if (info->DevInst < 1 || info->DevInst > (DWORD)s->count) return fail(ERROR_INVALID_PARAMETER);
    if (!read_device(s->names[info->DevInst - 1], &d)) return fail(ERROR_INVALID_DATA);
    if (type) *type = 1; /* REG_SZ */
    switch (prop) {
    case 0x00: if (d.has_prod) len = sprintf(val, "%s", d.prod); break;
    case 0x01:
        len = sprintf(val, "HID\\VID_%04X&PID_%04X&REV_%04X", d.num[VID], d.num[PID], d.num[VER]);
        len += 1 + sprintf(val + len + 1, "HID\\VID_%04X&PID_%04X", d.num[VID], d.num[PID]) + 1;
        if (type) *type = 7; /* REG_MULTI_SZ */
        break;
    case 0x07: len = sprintf(val, "%s", d.cls); break;
    case 0x08: len = sprintf(val, "{745a17a0-74d3-11d0-b6fe-00a0c90f57da}"); break;
    case 0x0B: if (d.has_mfg) len = sprintf(val, "%s", d.mfg); break;
    case 0x16: len = sprintf(val, "HID"); break;
    }
    if (len < 0) {
        if (buf) memset(buf, 0, size < 4 ? size : 4); /* leaves an empty string or a zero DWORD */
        return fail(ERROR_INVALID_DATA);
    }
    if (required) *required = len + 1;
    if (!buf || size < (DWORD)len + 1) return fail(ERROR_INSUFFICIENT_BUFFER);
    memcpy(buf, val, len + 1);
    return ok();
}

/* ---- HID handles: a socket pair per handle, one pump thread per device folder ---- */
struct handle { int fd; DWORD nbuf; char name[256]; struct handle *next; };
struct dev { char name[256], input[4096]; int wake[2], npeer; struct { int fd, rd; } peer[64]; struct dev *next; };
static struct handle *handles;
static struct dev *devs;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void append_output(const char *name, const void *buf, size_t len)
{
    char path[4096];
    int fd = standin_path(path, sizeof path, "hid/%s/output", name) ? open(path, O_WRONLY | O_APPEND | O_CREAT | O_CLOEXEC, 0644) : -1;
    if (fd < 0) return;
    if (write(fd, buf, len) < 0) {}
    close(fd);
}

/* Cuts the input FIFO into reports for the read handles, appends what the handles write to
   output, and drops the handles that were closed. */
static void *pump(void *arg)
{
    struct dev *d = arg;
    char buf[4096], out[4096];
    struct stat st;
    size_t have = 0;
    int fifo = !stat(d->input, &st) && S_ISFIFO(st.st_mode) ? open(d->input, O_RDWR | O_CLOEXEC) : -1;
    for (;;) {
        struct pollfd pf[66] = { { d->wake[0], POLLIN }, { fifo, POLLIN } };
        pthread_mutex_lock(&lock);
        int n = d->npeer;
        for (int i = 0; i < n; i++) pf[2 + i] = (struct pollfd){ d->peer[i].fd, POLLIN };
        pthread_mutex_unlock(&lock);
        if (poll(pf, 2 + n, -1) < 0) continue;
        if (pf[0].revents) read(d->wake[0], buf, sizeof buf);
        if (pf[1].revents & POLLIN) {
            devinfo di;
            size_t len = read_device(d->name, &di) && di.num[INLEN] && di.num[INLEN] <= sizeof buf ? di.num[INLEN] : 0;
            ssize_t r = read(fifo, buf + have, (len ? len : sizeof buf) - have);
            if (r > 0 && (have += r) >= len) {
                for (int i = 0; i < n; i++)
                    if (d->peer[i].rd && send(d->peer[i].fd, buf, have, MSG_DONTWAIT | MSG_NOSIGNAL) < 0 && errno != EAGAIN)
                        pf[2 + i].revents |= POLLHUP;
                have = 0;
            }
        }
        for (int i = 0; i < n; i++) {
            if (!pf[2 + i].revents) continue;
            ssize_t r = recv(d->peer[i].fd, out, sizeof out, MSG_DONTWAIT);
            if (r > 0) append_output(d->name, out, r);
            else if (r == 0 || errno != EAGAIN) { close(d->peer[i].fd); d->peer[i].fd = -1; }
        }
        pthread_mutex_lock(&lock);
        int k = 0;
        for (int i = 0; i < d->npeer; i++)
            if (d->peer[i].fd >= 0) d->peer[k++] = d->peer[i];
        d->npeer = k;
        pthread_mutex_unlock(&lock);
    }
    return NULL;
}

int hid_open(const char *name, DWORD access)
{
    char path[4096];
    devinfo di;
    int sv[2], fd;
    if (strlen(name) >= 256 || !read_device(name, &di)) return errno = ERROR_FILE_NOT_FOUND, -1;
    if ((access & (GENERIC_READ | GENERIC_WRITE)) == GENERIC_WRITE) {
        if (!standin_path(path, sizeof path, "hid/%s/output", name)) return errno = ERROR_FILE_NOT_FOUND, -1;
        if ((fd = open(path, O_WRONLY | O_APPEND | O_CREAT | O_CLOEXEC, 0644)) < 0) return errno = ERROR_GEN_FAILURE, -1;
    } else {
        struct dev *d;
        if (socketpair(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0, sv)) return errno = ERROR_GEN_FAILURE, -1;
        standin_path(path, sizeof path, "hid/%s/input", name); /* a pump per folder, as the folder may change */
        pthread_mutex_lock(&lock);
        for (d = devs; d && strcmp(d->input, path); d = d->next) {}
        if (!d) {
            pthread_t th;
            d = calloc(1, sizeof *d);
            strcpy(d->name, name);
            strcpy(d->input, path);
            pipe2(d->wake, O_CLOEXEC | O_NONBLOCK);
            d->next = devs;
            devs = d;
            pthread_create(&th, NULL, pump, d);
            pthread_detach(th);
        }
        if (d->npeer < 64) {
            d->peer[d->npeer].fd = sv[1];
            d->peer[d->npeer++].rd = !!(access & GENERIC_READ);
        } else
            close(sv[1]);
        pthread_mutex_unlock(&lock);
        write(d->wake[1], "", 1);
        fd = sv[0];
    }
    if ((fd = mono_fd(fd, NULL)) < 0) return -1;
    pthread_mutex_lock(&lock);
    struct handle *h;
    for (h = handles; h && h->fd != fd; h = h->next) {}
    if (!h) {
        h = calloc(1, sizeof *h);
        h->next = handles;
        handles = h;
    }
    h->fd = fd;
    h->nbuf = 32;
    strcpy(h->name, name);
    pthread_mutex_unlock(&lock);
    return fd;
}

static struct handle *find(HANDLE fd)
{
    pthread_mutex_lock(&lock);
    struct handle *h = handles;
    while (h && h->fd != fd) h = h->next;
    pthread_mutex_unlock(&lock);
    return h;
}

/* The device of a handle, read afresh from its folder. */
static int device_of(HANDLE fd, devinfo *d)
{
    struct handle *h = find(fd);
    return h && read_device(h->name, d) ? 1 : fail(h ? ERROR_GEN_FAILURE : ERROR_INVALID_HANDLE);
}

/* ---- hid.dll ---- */
EXPORT void HidD_GetHidGuid(GUID *guid) { *guid = hid_guid; }

EXPORT BOOL HidD_GetAttributes(HANDLE h, uint8_t *attr) /* ULONG Size; USHORT VendorID, ProductID, VersionNumber */
{
    devinfo d;
    if (!device_of(h, &d)) return 0;
    uint16_t v[3] = { d.num[VID], d.num[PID], d.num[VER] };
    memcpy(attr + 4, v, sizeof v);
    return ok();
}

EXPORT BOOL HidD_GetPreparsedData(HANDLE h, devinfo **pp)
{
    devinfo d;
    if (!device_of(h, &d)) return 0;
    *pp = malloc(sizeof d);
    **pp = d;
    return ok();
}

EXPORT BOOL HidD_FreePreparsedData(devinfo *p)
{
    if (!p || memcmp(p->magic, "HidP KDR", 8)) return fail(ERROR_INVALID_PARAMETER);
    memset(p->magic, 0, 8);
    free(p);
    return ok();
}

EXPORT int32_t HidP_GetCaps(const devinfo *p, uint16_t *caps) /* HIDP_CAPS: 32 USHORTs */
{
    if (!p || memcmp(p->magic, "HidP KDR", 8)) return HIDP_STATUS_INVALID_PREPARSED_DATA;
    memset(caps, 0, 64);
    caps[0] = p->num[USAGE];
    caps[1] = p->num[UPAGE];
    for (int i = 0; i < 3; i++) caps[2 + i] = p->num[INLEN + i];
    for (int i = 0; i < 10; i++) caps[22 + i] = p->num[NODES + i];
    return HIDP_STATUS_SUCCESS;
}

typedef struct { uint16_t LinkUsage, LinkUsagePage, Parent, NumberOfChildren, NextSibling, FirstChild;
    uint32_t CollectionType : 8, IsAlias : 1, Reserved : 23; void *UserContext; } HIDP_LINK_COLLECTION_NODE;

EXPORT int32_t HidP_GetLinkCollectionNodes(HIDP_LINK_COLLECTION_NODE *nodes, uint32_t *len, const devinfo *p)
{
    if (!p || memcmp(p->magic, "HidP KDR", 8)) return HIDP_STATUS_INVALID_PREPARSED_DATA;
    uint32_t need = p->num[NODES];
    if (*len < need) return *len = need, HIDP_STATUS_BUFFER_TOO_SMALL;
    memset(nodes, 0, need * sizeof *nodes);
    if (need) {
        nodes[0].LinkUsage = p->num[USAGE];
        nodes[0].LinkUsagePage = p->num[UPAGE];
        nodes[0].CollectionType = 1; /* application */
    }
    *len = need;
    return HIDP_STATUS_SUCCESS;
}

/* Index 0 gives the language IDs; the device folder knows no other string indices. */
EXPORT BOOL HidD_GetIndexedString(HANDLE h, DWORD index, uint16_t *buf, DWORD size)
{
    devinfo d;
    if (!device_of(h, &d)) return 0;
    if (index || !d.nlangs) return fail(ERROR_GEN_FAILURE);
    if (size < 2 * (d.nlangs + 1)) return fail(ERROR_INSUFFICIENT_BUFFER);
    memset(buf, 0, size & ~1u);
    memcpy(buf, d.langs, 2 * d.nlangs);
    return ok();
}

static BOOL get_string(HANDLE h, int prod, char *buf, DWORD size)
{
    devinfo d;
    if (!device_of(h, &d)) return 0;
    if (!(prod ? d.has_prod : d.has_mfg)) return fail(ERROR_GEN_FAILURE);
    const char *s = prod ? d.prod : d.mfg;
    if (size < strlen(s) + 1) return fail(ERROR_INSUFFICIENT_BUFFER);
    strcpy(buf, s);
    return ok();
}
EXPORT BOOL HidD_GetManufacturerString(HANDLE h, char *buf, DWORD size) { return get_string(h, 0, buf, size); }
EXPORT BOOL HidD_GetProductString(HANDLE h, char *buf, DWORD size) { return get_string(h, 1, buf, size); }

/* The devices have no physical descriptor, so this fails as it does on Windows for such devices. */
EXPORT BOOL HidD_GetPhysicalDescriptor(HANDLE h, void *buf, DWORD size)
{
    devinfo d;
    return device_of(h, &d) ? fail(ERROR_GEN_FAILURE) : 0;
}

EXPORT BOOL HidD_SetNumInputBuffers(HANDLE fd, DWORD n)
{
    struct handle *h = find(fd);
    if (!h) return fail(ERROR_INVALID_HANDLE);
    if (n < 2 || n > 512) return fail(ERROR_INVALID_PARAMETER);
    h->nbuf = n;
    return ok();
}

EXPORT BOOL HidD_GetNumInputBuffers(HANDLE fd, DWORD *n)
{
    struct handle *h = find(fd);
    if (!h) return fail(ERROR_INVALID_HANDLE);
    *n = h->nbuf;
    return ok();
}
