/*
 * STAND-IN for winmm.dll, the Windows sound card library. It is not the real library: it lets
 * MidaDex.Devices.WaveAudio and the proxy's AudioMixer run unchanged on Linux under Mono, which
 * loads this file (libwinmm.so, found beside the calling assembly) for DllImport("winmm.dll").
 *
 * One output and one input device (id 0, or WAVE_MAPPER):
 *  - waveOut plays into a WAVE file: WINMM_OUT_FILE (default $TMPDIR/winmm-out.wav), made anew
 *    by each waveOutOpen and valid after every buffer.
 *  - waveIn records from the data of the WAVE file WINMM_IN_FILE (looped; it must have the format
 *    that is opened), or else a sine tone of WINMM_IN_TONE Hz (default 440).
 *  - Buffers come back through the CALLBACK_FUNCTION (MM_WOM_DONE, MM_WIM_DATA) from the device's
 *    own thread at real-time pace: each buffer takes its length over the bytes per second. That
 *    thread gives the open notice (MM_WOM_OPEN, MM_WIM_OPEN) too, before the open returns, and it
 *    ends once it is idle while the runtime it calls is ending: Mono takes a thread that has called
 *    into it as one of its own, waits at the program's end for it to end, and lets no new thread in.
 *  - Only 8 and 16 bit PCM with 1 or 2 channels is taken; other formats answer WAVERR_BADFORMAT.
 * One mixer: "Speakers" (wave out) with a "Wave" source and "Recording Control" (wave in, with a
 * MUX) with "Microphone" and "Stereo Mix" sources, each with volume and mute. It keeps the
 * values it is given; they do not change what is played or recorded.
 * The structures follow the layouts that the callers declare.
 */
#include <dlfcn.h>
#include <errno.h>
#include <math.h>
#include <stddef.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef uint32_t DWORD;
typedef uint16_t WORD;
typedef int32_t LONG;
typedef uint32_t UINT;
typedef UINT MMRESULT;

#define MMSYSERR_NOERROR 0
#define MMSYSERR_BADDEVICEID 2
#define MMSYSERR_INVALHANDLE 5
#define MMSYSERR_NOMEM 7
#define MMSYSERR_NOTSUPPORTED 8
#define MMSYSERR_INVALFLAG 10
#define MMSYSERR_INVALPARAM 11
#define WAVERR_BADFORMAT 32
#define WAVERR_STILLPLAYING 33
#define WAVERR_UNPREPARED 34
#define MIXERR_INVALLINE 1024
#define MIXERR_INVALCONTROL 1025

#define WAVE_MAPPER 0xFFFFFFFFu
#define WAVE_FORMAT_PCM 1
#define WAVE_FORMAT_QUERY 0x0001
#define CALLBACK_TYPEMASK 0x00070000
#define CALLBACK_NULL 0x00000000
#define CALLBACK_FUNCTION 0x00030000
#define MM_WOM_OPEN 0x3BB
#define MM_WOM_CLOSE 0x3BC
#define MM_WOM_DONE 0x3BD
#define MM_WIM_OPEN 0x3BE
#define MM_WIM_CLOSE 0x3BF
#define MM_WIM_DATA 0x3C0
#define WHDR_DONE 0x01
#define WHDR_PREPARED 0x02
#define WHDR_INQUEUE 0x10

#pragma pack(push, 1)
typedef struct {
    WORD wFormatTag, nChannels;
    DWORD nSamplesPerSec, nAvgBytesPerSec;
    WORD nBlockAlign, wBitsPerSample, cbSize;
} WAVEFORMATEX;
#pragma pack(pop)

typedef struct wavehdr {
    char *lpData;
    DWORD dwBufferLength, dwBytesRecorded;
    uintptr_t dwUser;
    DWORD dwFlags, dwLoops;
    struct wavehdr *lpNext;
    uintptr_t reserved;
} WAVEHDR;

typedef struct {
    WORD wMid, wPid;
    UINT vDriverVersion;
    char szPname[32];
    DWORD dwFormats;
    WORD wChannels, wReserved1;
    DWORD dwSupport; /* output only */
} WAVECAPS;

typedef void (*WAVEPROC)(void *hwave, UINT msg, uintptr_t instance, uintptr_t param1, uintptr_t param2);

#define MAGIC_OUT 0x574F5554u
#define MAGIC_IN 0x5749494Eu

typedef struct {
    DWORD magic;
    WAVEFORMATEX fmt;
    WAVEPROC callback;
    uintptr_t instance;
    pthread_mutex_t lock;
    pthread_cond_t cond;
    pthread_t thread;
    WAVEHDR *head, *tail;
    int started, filling, quit, opened;
    FILE *file;          /* out: the WAVE written; in: the WAVE read, or NULL for the tone */
    long data_start, data_len, data_pos;
    DWORD written;
    double tone, phase;
} WAVEDEV;

static void add_seconds(struct timespec *t, double s)
{
    long ns = t->tv_nsec + (long)(s * 1e9);
    t->tv_sec += ns / 1000000000L;
    t->tv_nsec = ns % 1000000000L;
}

static int before(const struct timespec *a, const struct timespec *b)
{
    return a->tv_sec < b->tv_sec || (a->tv_sec == b->tv_sec && a->tv_nsec < b->tv_nsec);
}

static void put32(unsigned char *p, DWORD v) { p[0] = v; p[1] = v >> 8; p[2] = v >> 16; p[3] = v >> 24; }
static DWORD get32(const unsigned char *p) { return p[0] | p[1] << 8 | p[2] << 16 | (DWORD)p[3] << 24; }

/* Writes the 44-byte header of a PCM WAVE file holding `written` data bytes. */
static void write_wave_header(WAVEDEV *d)
{
    unsigned char h[44];
    memcpy(h, "RIFF", 4); put32(h + 4, 36 + d->written); memcpy(h + 8, "WAVEfmt ", 8);
    put32(h + 16, 16);
    memcpy(h + 20, &d->fmt, 16);
    memcpy(h + 36, "data", 4); put32(h + 40, d->written);
    fseek(d->file, 0, SEEK_SET);
    fwrite(h, 1, 44, d->file);
    fseek(d->file, 0, SEEK_END);
    fflush(d->file);
}

/* Finds the fmt and data chunks of a WAVE file; the format must equal the one opened. */
static MMRESULT open_wave_source(WAVEDEV *d, const char *path)
{
    unsigned char h[12], c[8], f[16];
    int have_fmt = 0;
    if (!(d->file = fopen(path, "rb")))
        return MMSYSERR_INVALPARAM;
    if (fread(h, 1, 12, d->file) != 12 || memcmp(h, "RIFF", 4) || memcmp(h + 8, "WAVE", 4))
        goto bad;
    while (fread(c, 1, 8, d->file) == 8) {
        DWORD size = get32(c + 4);
        if (!memcmp(c, "fmt ", 4)) {
            if (size < 16 || fread(f, 1, 16, d->file) != 16 || memcmp(f, &d->fmt, 16))
                goto bad;
            have_fmt = 1;
            size -= 16;
        } else if (!memcmp(c, "data", 4) && have_fmt) {
            d->data_start = ftell(d->file);
            d->data_len = size - size % d->fmt.nBlockAlign;
            d->data_pos = 0;
            return d->data_len > 0 ? MMSYSERR_NOERROR : WAVERR_BADFORMAT;
        }
        fseek(d->file, size + (size & 1), SEEK_CUR);
    }
bad:
    fprintf(stderr, "winmm stand-in: %s is not a PCM WAVE file in the format opened\n", path);
    fclose(d->file);
    d->file = NULL;
    return WAVERR_BADFORMAT;
}

/* Fills n bytes of input: the source file's data, looped, or the tone. */
static void fill_input(WAVEDEV *d, char *p, DWORD n)
{
    if (d->file) {
        while (n > 0) {
            long k = d->data_len - d->data_pos;
            if (k > (long)n) k = n;
            fseek(d->file, d->data_start + d->data_pos, SEEK_SET);
            k = fread(p, 1, k, d->file);
            if (k <= 0) { memset(p, d->fmt.wBitsPerSample == 8 ? 128 : 0, n); return; }
            p += k; n -= k;
            d->data_pos = (d->data_pos + k) % d->data_len;
        }
        return;
    }
    for (DWORD i = 0; i + d->fmt.nBlockAlign <= n; i += d->fmt.nBlockAlign) {
        double v = sin(d->phase);
        d->phase = fmod(d->phase + 2 * M_PI * d->tone / d->fmt.nSamplesPerSec, 2 * M_PI);
        for (int ch = 0; ch < d->fmt.nChannels; ch++) {
            if (d->fmt.wBitsPerSample == 8)
                p[i + ch] = (char)(unsigned char)(128 + (int)(v * 64));
            else {
                int16_t s = (int16_t)(v * 16384);
                memcpy(p + i + 2 * ch, &s, 2);
            }
        }
    }
}

static WAVEHDR *pop(WAVEDEV *d)
{
    WAVEHDR *h = d->head;
    d->head = h->lpNext;
    if (!d->head) d->tail = NULL;
    h->lpNext = NULL;
    h->dwFlags = (h->dwFlags & ~WHDR_INQUEUE) | WHDR_DONE;
    return h;
}

static void notify(WAVEDEV *d, UINT msg, WAVEHDR *h)
{
    if (d->callback)
        d->callback(d, msg, d->instance, (uintptr_t)h, 0);
}

/* The device's thread gives the open notice, then the open returns. */
static void notify_open(WAVEDEV *d, UINT msg)
{
    notify(d, msg, NULL);
    pthread_mutex_lock(&d->lock);
    d->opened = 1;
    pthread_cond_broadcast(&d->cond);
    pthread_mutex_unlock(&d->lock);
}

/* Waits up to 50 ms for a change; true when the runtime of the callback (Mono) is ending. */
static int idle_ends(WAVEDEV *d)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    add_seconds(&t, 0.05);
    pthread_cond_timedwait(&d->cond, &d->lock, &t);
    int (*ending)(void) = (int (*)(void))dlsym(RTLD_DEFAULT, "mono_runtime_is_shutting_down");
    return d->callback && ending && ending();
}

/* Playback: each queued buffer goes to the file, then returns when its play time is over. */
static void *out_thread(void *arg)
{
    WAVEDEV *d = arg;
    struct timespec due, now;
    notify_open(d, MM_WOM_OPEN);
    clock_gettime(CLOCK_MONOTONIC, &due);
    pthread_mutex_lock(&d->lock);
    for (;;) {
        while (!d->head && !d->quit && !idle_ends(d))
            ;
        if (!d->head)
            break;
        WAVEHDR *h = d->head;
        fwrite(h->lpData, 1, h->dwBufferLength, d->file);
        d->written += h->dwBufferLength;
        write_wave_header(d);
        clock_gettime(CLOCK_MONOTONIC, &now);
        if (before(&due, &now)) due = now; /* the queue ran dry: play starts again now */
        add_seconds(&due, (double)h->dwBufferLength / d->fmt.nAvgBytesPerSec);
        while (pthread_cond_timedwait(&d->cond, &d->lock, &due) != ETIMEDOUT)
            ;
        pop(d);
        pthread_mutex_unlock(&d->lock);
        notify(d, MM_WOM_DONE, h);
        pthread_mutex_lock(&d->lock);
    }
    pthread_mutex_unlock(&d->lock);
    return NULL;
}

/* Recording: while started, the first queued buffer fills in its play time and returns; a stop
   returns it with what was recorded so far. */
static void *in_thread(void *arg)
{
    WAVEDEV *d = arg;
    struct timespec start, due, now;
    notify_open(d, MM_WIM_OPEN);
    clock_gettime(CLOCK_MONOTONIC, &due);
    pthread_mutex_lock(&d->lock);
    for (;;) {
        while (!(d->started && d->head) && !d->quit && !idle_ends(d))
            ;
        if (d->quit || !(d->started && d->head))
            break;
        WAVEHDR *h = d->head;
        d->filling = 1;
        clock_gettime(CLOCK_MONOTONIC, &now);
        if (before(&due, &now)) due = now;
        start = due;
        add_seconds(&due, (double)h->dwBufferLength / d->fmt.nAvgBytesPerSec);
        DWORD n = h->dwBufferLength;
        while (pthread_cond_timedwait(&d->cond, &d->lock, &due) != ETIMEDOUT)
            if (!d->started || d->quit) {
                clock_gettime(CLOCK_MONOTONIC, &now);
                double s = (now.tv_sec - start.tv_sec) + (now.tv_nsec - start.tv_nsec) / 1e9;
                DWORD k = s > 0 ? (DWORD)(s * d->fmt.nAvgBytesPerSec) : 0;
                k -= k % d->fmt.nBlockAlign;
                if (k < n) n = k;
                break;
            }
        if (n == 0) { /* stopped before any sample: the buffer stays queued */
            d->filling = 0;
            pthread_cond_broadcast(&d->cond);
            continue;
        }
        fill_input(d, h->lpData, n);
        h->dwBytesRecorded = n;
        pop(d);
        pthread_mutex_unlock(&d->lock);
        notify(d, MM_WIM_DATA, h);
        pthread_mutex_lock(&d->lock);
        d->filling = 0;
        pthread_cond_broadcast(&d->cond);
    }
    pthread_mutex_unlock(&d->lock);
    return NULL;
}

static MMRESULT wave_open(WAVEDEV **ph, UINT id, const WAVEFORMATEX *f, WAVEPROC cb, uintptr_t inst,
    DWORD flags, int record)
{
    if (id != 0 && id != WAVE_MAPPER)
        return MMSYSERR_BADDEVICEID;
    if (!f)
        return MMSYSERR_INVALPARAM;
    if (f->wFormatTag != WAVE_FORMAT_PCM || (f->wBitsPerSample != 8 && f->wBitsPerSample != 16)
        || f->nChannels < 1 || f->nChannels > 2 || f->nSamplesPerSec == 0
        || f->nBlockAlign != f->nChannels * f->wBitsPerSample / 8
        || f->nAvgBytesPerSec != f->nSamplesPerSec * f->nBlockAlign)
        return WAVERR_BADFORMAT;
    if ((flags & CALLBACK_TYPEMASK) != CALLBACK_FUNCTION && (flags & CALLBACK_TYPEMASK) != CALLBACK_NULL)
        return MMSYSERR_INVALFLAG;
    if (flags & WAVE_FORMAT_QUERY)
        return MMSYSERR_NOERROR;
    if (!ph)
        return MMSYSERR_INVALPARAM;
    WAVEDEV *d = calloc(1, sizeof *d);
    if (!d)
        return MMSYSERR_NOMEM;
    d->fmt = *f;
    d->fmt.cbSize = 0;
    d->callback = (flags & CALLBACK_TYPEMASK) == CALLBACK_FUNCTION ? cb : NULL;
    d->instance = inst;
    const char *in = getenv("WINMM_IN_FILE"), *out = getenv("WINMM_OUT_FILE");
    char path[4096];
    if (record) {
        const char *tone = getenv("WINMM_IN_TONE");
        d->tone = tone && *tone ? atof(tone) : 440;
        if (in && *in) {
            MMRESULT r = open_wave_source(d, in);
            if (r != MMSYSERR_NOERROR) { free(d); return r; }
        }
    } else {
        if (!out || !*out) {
            const char *tmp = getenv("TMPDIR");
            snprintf(path, sizeof path, "%s/winmm-out.wav", tmp && *tmp ? tmp : "/tmp");
            out = path;
        }
        if (!(d->file = fopen(out, "w+b"))) {
            fprintf(stderr, "winmm stand-in: cannot write %s\n", out);
            free(d);
            return MMSYSERR_INVALPARAM;
        }
        write_wave_header(d);
    }
    pthread_condattr_t ca;
    pthread_condattr_init(&ca);
    pthread_condattr_setclock(&ca, CLOCK_MONOTONIC);
    pthread_cond_init(&d->cond, &ca);
    pthread_mutex_init(&d->lock, NULL);
    d->magic = record ? MAGIC_IN : MAGIC_OUT;
    pthread_create(&d->thread, NULL, record ? in_thread : out_thread, d);
    *ph = d;
    pthread_mutex_lock(&d->lock);
    while (!d->opened)
        pthread_cond_wait(&d->cond, &d->lock);
    pthread_mutex_unlock(&d->lock);
    return MMSYSERR_NOERROR;
}

static MMRESULT wave_close(WAVEDEV *d, DWORD magic)
{
    if (!d || d->magic != magic)
        return MMSYSERR_INVALHANDLE;
    pthread_mutex_lock(&d->lock);
    if (d->head) {
        pthread_mutex_unlock(&d->lock);
        return WAVERR_STILLPLAYING;
    }
    d->quit = 1;
    pthread_cond_broadcast(&d->cond);
    pthread_mutex_unlock(&d->lock);
    pthread_join(d->thread, NULL);
    if (d->file)
        fclose(d->file);
    d->magic = 0;
    notify(d, magic == MAGIC_IN ? MM_WIM_CLOSE : MM_WOM_CLOSE, NULL);
    pthread_cond_destroy(&d->cond);
    pthread_mutex_destroy(&d->lock);
    free(d);
    return MMSYSERR_NOERROR;
}

static MMRESULT wave_prepare(WAVEDEV *d, DWORD magic, WAVEHDR *h, UINT cb, int prepare)
{
    if (!d || d->magic != magic)
        return MMSYSERR_INVALHANDLE;
    if (!h || cb < sizeof(WAVEHDR))
        return MMSYSERR_INVALPARAM;
    if (h->dwFlags & WHDR_INQUEUE)
        return WAVERR_STILLPLAYING;
    if (prepare)
        h->dwFlags |= WHDR_PREPARED;
    else
        h->dwFlags &= ~WHDR_PREPARED;
    return MMSYSERR_NOERROR;
}

static MMRESULT wave_queue(WAVEDEV *d, DWORD magic, WAVEHDR *h, UINT cb)
{
    if (!d || d->magic != magic)
        return MMSYSERR_INVALHANDLE;
    if (!h || cb < sizeof(WAVEHDR) || !h->lpData)
        return MMSYSERR_INVALPARAM;
    if (!(h->dwFlags & WHDR_PREPARED))
        return WAVERR_UNPREPARED;
    if (h->dwFlags & WHDR_INQUEUE)
        return WAVERR_STILLPLAYING;
    pthread_mutex_lock(&d->lock);
    h->dwFlags = (h->dwFlags & ~WHDR_DONE) | WHDR_INQUEUE;
    h->lpNext = NULL;
    if (magic == MAGIC_IN)
        h->dwBytesRecorded = 0;
    if (d->tail) d->tail->lpNext = h; else d->head = h;
    d->tail = h;
    pthread_cond_broadcast(&d->cond);
    pthread_mutex_unlock(&d->lock);
    return MMSYSERR_NOERROR;
}

static MMRESULT get_caps(uintptr_t id, WAVECAPS *caps, UINT cb, int record)
{
    WAVECAPS c;
    UINT size = record ? offsetof(WAVECAPS, dwSupport) : sizeof c;
    WAVEDEV *d = (WAVEDEV *)id;
    if (id != 0 && (UINT)id != WAVE_MAPPER && id != (uintptr_t)-1
        && !(id > 0xFFFF && d->magic == (record ? MAGIC_IN : MAGIC_OUT)))
        return MMSYSERR_BADDEVICEID;
    if (!caps)
        return MMSYSERR_INVALPARAM;
    memset(&c, 0, sizeof c);
    c.wMid = 0xFFFF; /* unknown manufacturer */
    c.wPid = 0xFFFF;
    c.vDriverVersion = 0x0100;
    snprintf(c.szPname, sizeof c.szPname, record ? "Stand-in input (file)" : "Stand-in output (file)");
    c.dwFormats = 0x0FFF; /* 11.025, 22.05 and 44.1 kHz, mono and stereo, 8 and 16 bit */
    c.wChannels = 2;
    memcpy(caps, &c, cb < size ? cb : size);
    return MMSYSERR_NOERROR;
}

UINT waveOutGetNumDevs(void) { return 1; }
UINT waveInGetNumDevs(void) { return 1; }
MMRESULT waveOutGetDevCaps(uintptr_t id, WAVECAPS *caps, UINT cb) { return get_caps(id, caps, cb, 0); }
MMRESULT waveInGetDevCaps(uintptr_t id, WAVECAPS *caps, UINT cb) { return get_caps(id, caps, cb, 1); }

MMRESULT waveOutOpen(WAVEDEV **ph, UINT id, const WAVEFORMATEX *f, WAVEPROC cb, uintptr_t inst, DWORD flags)
{
    return wave_open(ph, id, f, cb, inst, flags, 0);
}

MMRESULT waveInOpen(WAVEDEV **ph, UINT id, const WAVEFORMATEX *f, WAVEPROC cb, uintptr_t inst, DWORD flags)
{
    return wave_open(ph, id, f, cb, inst, flags, 1);
}

MMRESULT waveOutClose(WAVEDEV *d) { return wave_close(d, MAGIC_OUT); }
MMRESULT waveInClose(WAVEDEV *d) { return wave_close(d, MAGIC_IN); }
MMRESULT waveOutPrepareHeader(WAVEDEV *d, WAVEHDR *h, UINT cb) { return wave_prepare(d, MAGIC_OUT, h, cb, 1); }
MMRESULT waveInPrepareHeader(WAVEDEV *d, WAVEHDR *h, UINT cb) { return wave_prepare(d, MAGIC_IN, h, cb, 1); }
MMRESULT waveOutUnprepareHeader(WAVEDEV *d, WAVEHDR *h, UINT cb) { return wave_prepare(d, MAGIC_OUT, h, cb, 0); }
MMRESULT waveInUnprepareHeader(WAVEDEV *d, WAVEHDR *h, UINT cb) { return wave_prepare(d, MAGIC_IN, h, cb, 0); }
MMRESULT waveOutWrite(WAVEDEV *d, WAVEHDR *h, UINT cb) { return wave_queue(d, MAGIC_OUT, h, cb); }
MMRESULT waveInAddBuffer(WAVEDEV *d, WAVEHDR *h, UINT cb) { return wave_queue(d, MAGIC_IN, h, cb); }

MMRESULT waveInStart(WAVEDEV *d)
{
    if (!d || d->magic != MAGIC_IN)
        return MMSYSERR_INVALHANDLE;
    pthread_mutex_lock(&d->lock);
    d->started = 1;
    pthread_cond_broadcast(&d->cond);
    pthread_mutex_unlock(&d->lock);
    return MMSYSERR_NOERROR;
}

/* Returns once the buffer being filled, if any, has come back. */
MMRESULT waveInStop(WAVEDEV *d)
{
    if (!d || d->magic != MAGIC_IN)
        return MMSYSERR_INVALHANDLE;
    pthread_mutex_lock(&d->lock);
    d->started = 0;
    pthread_cond_broadcast(&d->cond);
    if (!pthread_equal(pthread_self(), d->thread))
        while (d->filling)
            pthread_cond_wait(&d->cond, &d->lock);
    pthread_mutex_unlock(&d->lock);
    return MMSYSERR_NOERROR;
}

/* ---- mixer ---- */

#define MIXER_OBJECTF_TYPEMASK 0xF0000000u
#define MIXER_OBJECTF_WAVEOUT 0x10000000u
#define MIXER_OBJECTF_WAVEIN 0x20000000u
#define MIXER_OBJECTF_HANDLE 0x80000000u
#define MIXERLINE_LINEF_ACTIVE 0x00000001u
#define MIXERLINE_LINEF_SOURCE 0x80000000u
#define MIXERCONTROL_CONTROLF_UNIFORM 0x00000001u
#define MIXERCONTROL_CONTROLF_MULTIPLE 0x00000002u
#define CT_VOLUME 0x50030001u
#define CT_MUTE 0x20010002u
#define CT_MUX 0x70010001u

typedef struct {
    WORD wMid, wPid;
    UINT vDriverVersion;
    char szPname[32];
    DWORD fdwSupport, cDestinations;
} MIXERCAPS;

typedef struct {
    DWORD cbStruct, dwDestination, dwSource, dwLineID, fdwLine, dwUser, dwComponentType, cChannels,
        cConnections, cControls;
    char szShortName[16], szName[64];
    struct {
        DWORD dwType, dwDeviceID;
        WORD wMid, wPid;
        UINT vDriverVersion;
        char szPname[32];
    } Target;
} MIXERLINE;

typedef struct {
    DWORD cbStruct, dwControlID, dwControlType, fdwControl, cMultipleItems;
    char szShortName[16], szName[64];
    LONG lMinimum, lMaximum;
    DWORD dwReserved[4];
    DWORD cSteps;
    DWORD dwMetricsReserved[5];
} MIXERCONTROL;

typedef struct {
    DWORD cbStruct, dwLineID, dwControlIDOrType, cControls, cbmxctrl;
    MIXERCONTROL *pamxctrl;
} MIXERLINECONTROLS;

typedef struct {
    DWORD cbStruct, dwControlID, cChannels, cMultipleItems, cbDetails;
    void *paDetails;
} MIXERCONTROLDETAILS;

typedef struct {
    int dest, source; /* source -1: the destination itself */
    DWORD componentType, targetType, connections;
    const char *name;
} LINE;

static const LINE lines[] = {
    { 0, -1, 4 /* DST_SPEAKERS */, 1 /* WAVEOUT */, 1, "Speakers" },
    { 0, 0, 0x1008 /* SRC_WAVEOUT */, 1, 0, "Wave" },
    { 1, -1, 7 /* DST_WAVEIN */, 2 /* WAVEIN */, 2, "Recording Control" },
    { 1, 0, 0x1003 /* SRC_MICROPHONE */, 2, 0, "Microphone" },
    { 1, 1, 0x100A /* SRC_ANALOG */, 2, 0, "Stereo Mix" },
};
#define NLINES (int)(sizeof lines / sizeof lines[0])

typedef struct {
    int line;
    DWORD type, items;
    LONG min, max;
    const char *name;
    LONG value[2];
} CONTROL;

static CONTROL controls[] = {
    { 0, CT_VOLUME, 0, 0, 65535, "Volume", { 65535 } },
    { 0, CT_MUTE, 0, 0, 1, "Mute", { 0 } },
    { 1, CT_VOLUME, 0, 0, 65535, "Volume", { 65535 } },
    { 1, CT_MUTE, 0, 0, 1, "Mute", { 0 } },
    { 2, CT_MUX, 2, 0, 1, "Recording Source", { 0, 1 } },
    { 2, CT_VOLUME, 0, 0, 65535, "Volume", { 65535 } },
    { 3, CT_VOLUME, 0, 0, 65535, "Volume", { 65535 } },
    { 3, CT_MUTE, 0, 0, 1, "Mute", { 0 } },
    { 4, CT_VOLUME, 0, 0, 65535, "Volume", { 65535 } },
    { 4, CT_MUTE, 0, 0, 1, "Mute", { 1 } },
};
#define NCONTROLS (int)(sizeof controls / sizeof controls[0])

static pthread_mutex_t mixer_lock = PTHREAD_MUTEX_INITIALIZER;
static int next_mixer_handle = 0x100;

/* The line ID packs source + 1 above the destination index. */
static DWORD line_id(int i) { return (DWORD)(lines[i].source + 1) << 16 | (DWORD)lines[i].dest; }

/* Mixer 0, named by id or by an open handle (the callers hold handles as 32-bit ints). */
static int mixer_ok(UINT hmx)
{
    return hmx == 0 || (hmx >= 0x100 && (int)hmx < next_mixer_handle);
}

UINT mixerGetNumDevs(void) { return 1; }

MMRESULT mixerOpen(int32_t *phmx, UINT id, uintptr_t callback, uintptr_t instance, DWORD flags)
{
    DWORD kind = flags & MIXER_OBJECTF_TYPEMASK;
    if (kind != 0 && kind != MIXER_OBJECTF_WAVEOUT && kind != MIXER_OBJECTF_WAVEIN)
        return MMSYSERR_INVALFLAG;
    if (id != 0 && !(kind != 0 && id == WAVE_MAPPER))
        return MMSYSERR_BADDEVICEID;
    if (!phmx)
        return MMSYSERR_INVALPARAM;
    pthread_mutex_lock(&mixer_lock);
    *phmx = next_mixer_handle++; /* change notices to a window are not sent */
    pthread_mutex_unlock(&mixer_lock);
    return MMSYSERR_NOERROR;
}

MMRESULT mixerClose(UINT hmx) { return hmx >= 0x100 && mixer_ok(hmx) ? MMSYSERR_NOERROR : MMSYSERR_INVALHANDLE; }

MMRESULT mixerGetDevCaps(UINT id, MIXERCAPS *caps, UINT cb)
{
    MIXERCAPS c;
    if (!mixer_ok(id))
        return MMSYSERR_BADDEVICEID;
    if (!caps)
        return MMSYSERR_INVALPARAM;
    memset(&c, 0, sizeof c);
    c.wMid = 0xFFFF;
    c.wPid = 0xFFFF;
    c.vDriverVersion = 0x0100;
    snprintf(c.szPname, sizeof c.szPname, "Stand-in mixer");
    c.cDestinations = 2;
    memcpy(caps, &c, cb < sizeof c ? cb : sizeof c);
    return MMSYSERR_NOERROR;
}

MMRESULT mixerGetLineInfo(UINT hmx, MIXERLINE *ml, DWORD flags)
{
    if (!mixer_ok(hmx))
        return MMSYSERR_INVALHANDLE;
    if (!ml || ml->cbStruct < sizeof *ml)
        return MMSYSERR_INVALPARAM;
    for (int i = 0; i < NLINES; i++) {
        const LINE *l = &lines[i];
        int match;
        switch (flags & 0xF) {
        case 0: match = l->source < 0 && (DWORD)l->dest == ml->dwDestination; break;
        case 1: match = l->source >= 0 && (DWORD)l->dest == ml->dwDestination && (DWORD)l->source == ml->dwSource; break;
        case 2: match = line_id(i) == ml->dwLineID; break;
        case 3: match = l->componentType == ml->dwComponentType; break;
        case 4: match = l->targetType == ml->Target.dwType; break;
        default: return MMSYSERR_INVALFLAG;
        }
        if (!match)
            continue;
        DWORD n = 0;
        for (int c = 0; c < NCONTROLS; c++)
            n += controls[c].line == i;
        memset(ml, 0, sizeof *ml);
        ml->cbStruct = sizeof *ml;
        ml->dwDestination = l->dest;
        ml->dwSource = l->source < 0 ? 0 : l->source;
        ml->dwLineID = line_id(i);
        ml->fdwLine = MIXERLINE_LINEF_ACTIVE | (l->source < 0 ? 0 : MIXERLINE_LINEF_SOURCE);
        ml->dwComponentType = l->componentType;
        ml->cChannels = l->source == 0 && l->dest == 1 ? 1 : 2;
        ml->cConnections = l->connections;
        ml->cControls = n;
        snprintf(ml->szShortName, sizeof ml->szShortName, "%s", l->name);
        snprintf(ml->szName, sizeof ml->szName, "%s", l->name);
        ml->Target.dwType = l->targetType;
        ml->Target.wMid = 0xFFFF;
        ml->Target.wPid = 0xFFFF;
        ml->Target.vDriverVersion = 0x0100;
        snprintf(ml->Target.szPname, sizeof ml->Target.szPname,
            l->targetType == 1 ? "Stand-in output (file)" : "Stand-in input (file)");
        return MMSYSERR_NOERROR;
    }
    return MIXERR_INVALLINE;
}

static void describe(int c, MIXERCONTROL *mc)
{
    const CONTROL *k = &controls[c];
    memset(mc, 0, sizeof *mc);
    mc->cbStruct = sizeof *mc;
    mc->dwControlID = c + 1;
    mc->dwControlType = k->type;
    mc->fdwControl = MIXERCONTROL_CONTROLF_UNIFORM | (k->items ? MIXERCONTROL_CONTROLF_MULTIPLE : 0);
    mc->cMultipleItems = k->items;
    snprintf(mc->szShortName, sizeof mc->szShortName, "%s", k->name);
    snprintf(mc->szName, sizeof mc->szName, "%s", k->name);
    mc->lMinimum = k->min;
    mc->lMaximum = k->max;
    mc->cSteps = k->max - k->min;
}

MMRESULT mixerGetLineControls(UINT hmx, MIXERLINECONTROLS *mlc, DWORD flags)
{
    if (!mixer_ok(hmx))
        return MMSYSERR_INVALHANDLE;
    if (!mlc || mlc->cbStruct < sizeof *mlc || mlc->cbmxctrl < sizeof(MIXERCONTROL) || !mlc->pamxctrl)
        return MMSYSERR_INVALPARAM;
    int line = -1;
    for (int i = 0; i < NLINES; i++)
        if (line_id(i) == mlc->dwLineID)
            line = i;
    char *out = (char *)mlc->pamxctrl;
    DWORD n = 0;
    for (int c = 0; c < NCONTROLS; c++) {
        switch (flags & 0xF) {
        case 0: if (controls[c].line != line) continue; break;
        case 1: if ((DWORD)c + 1 != mlc->dwControlIDOrType) continue; break;
        case 2: if (controls[c].line != line || controls[c].type != mlc->dwControlIDOrType) continue; break;
        default: return MMSYSERR_INVALFLAG;
        }
        if (n == ((flags & 0xF) == 0 ? mlc->cControls : 1))
            return MMSYSERR_INVALPARAM;
        describe(c, (MIXERCONTROL *)(out + n++ * mlc->cbmxctrl));
    }
    if ((flags & 0xF) != 1 && line < 0)
        return MIXERR_INVALLINE;
    return n == 0 ? MIXERR_INVALCONTROL : MMSYSERR_NOERROR;
}

/* Values are one 32-bit number per item (MUX) or one per channel, all channels alike. */
static MMRESULT control_details(UINT hmx, MIXERCONTROLDETAILS *mcd, DWORD flags, int set)
{
    if (!mixer_ok(hmx))
        return MMSYSERR_INVALHANDLE;
    if ((flags & 0xF) != 0)
        return MMSYSERR_NOTSUPPORTED;
    if (!mcd || mcd->cbStruct < sizeof *mcd || mcd->cbDetails < 4 || !mcd->paDetails || mcd->cChannels == 0)
        return MMSYSERR_INVALPARAM;
    if (mcd->dwControlID == 0 || mcd->dwControlID > (DWORD)NCONTROLS)
        return MIXERR_INVALCONTROL;
    CONTROL *k = &controls[mcd->dwControlID - 1];
    DWORD items = k->items ? k->items : 1;
    if (k->items && mcd->cMultipleItems != k->items)
        return MMSYSERR_INVALPARAM;
    char *p = mcd->paDetails;
    pthread_mutex_lock(&mixer_lock);
    for (DWORD ch = 0; ch < (k->items ? 1 : mcd->cChannels); ch++)
        for (DWORD i = 0; i < items; i++, p += mcd->cbDetails) {
            LONG v;
            if (!set) {
                memcpy(p, &k->value[i], 4);
                continue;
            }
            memcpy(&v, p, 4);
            k->value[i] = v < k->min ? k->min : v > k->max ? k->max : v;
        }
    pthread_mutex_unlock(&mixer_lock);
    return MMSYSERR_NOERROR;
}

MMRESULT mixerGetControlDetails(UINT hmx, MIXERCONTROLDETAILS *mcd, DWORD flags) { return control_details(hmx, mcd, flags, 0); }
MMRESULT mixerSetControlDetails(UINT hmx, MIXERCONTROLDETAILS *mcd, DWORD flags) { return control_details(hmx, mcd, flags, 1); }
