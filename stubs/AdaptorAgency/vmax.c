/* Stand-in for the recorder SDK AdaptorAgency.dll (built as libAdaptorAgency.so): the recorder
 * exports used by the DevDwVmaxP plug-in. The stand-in is the recorder itself: it has 4 cameras
 * and 4 relays and one account, user "admin" with password "admin". connectAdaptor answers
 * through the reply callback from the adaptor's thread: 16 (failed to connect) when the address
 * does not resolve, 18 (failed to login) for any other account, else 0.
 * While connected the thread ticks ten times a second: live and playback send a generated YUV420
 * frame for every channel of the mask (352x240, or 704x480 for resolution 1), and 8 kHz 16-bit
 * mono PCM goes out while audio is requested. Each frame shows the camera's view (a checkerboard
 * moved by pan and tilt, scaled by zoom, tinted by channel) under an on-screen display of five
 * rows of 32 blocks of 8x8 pixels, white for 1, most significant bit first: the recording time
 * in seconds since 1970 (for playback the start time plus the time played), pan, tilt, zoom in
 * percent, and the relay outputs (bit n = relay n). PTZControl moves by speed per tick in the
 * Direction of the plug-in (1 up .. 8 down-right, 20 zoom in, 21 zoom out) until PTZStop;
 * preset n is pan 10*n, tilt 0, zoom 100. */
#include <netdb.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <math.h>
#include "agency.h"

#define CHANNELS 4
#define RELAYS 4
#define TICK_MS 100
#define AUDIO_RATE 8000
#define USER "admin"
#define PASSWORD "admin"

enum { CMD_CONNECT = 16, CMD_RELAY = 51 };
enum { OK = 0, FAILED_TO_CONNECT = 16, FAILED_TO_LOGIN = 18 };

typedef void (*reply_fn)(const char *handleIndex, int cmd, int error, const char *errorMessage);
typedef void (*video_fn)(const char *handleIndex, int channel, int size, int width, int height, unsigned char *frame);
typedef void (*audio_fn)(const char *handleIndex, int channel, int size, unsigned char *frame);

struct ptz { int pan, tilt, zoom, dx, dy, dz; };

struct vmax {
	pthread_mutex_t lock;
	pthread_t thread;
	volatile int running;
	reply_fn reply;
	video_fn video;
	audio_fn audio;
	char address[256], user[64], password[64];
	int connected, mask, resolution, playback, audioChannel, audioOn, relays;
	time_t playFrom;
	struct timespec playStarted;
	struct ptz ptz[CHANNELS];
};

static struct vmax *vm(struct agency *a)
{
	struct vmax *v = a->product;
	int i;
	if (v)
		return v;
	v = calloc(1, sizeof *v);
	pthread_mutex_init(&v->lock, NULL);
	for (i = 0; i < CHANNELS; i++)
		v->ptz[i].zoom = 100;
	return a->product = v;
}

static void reply(struct agency *a, int cmd, int error, const char *message)
{
	struct vmax *v = vm(a);
	if (v->reply)
		v->reply(a->handleIndex, cmd, error, message);
}

static void osd_word(unsigned char *y, int w, int row, unsigned int word)
{
	int bit, i, j;
	for (bit = 0; bit < 32; bit++)
		for (j = 0; j < 8; j++)
			for (i = 0; i < 8; i++)
				y[(row * 8 + j) * w + bit * 8 + i] = (word >> (31 - bit)) & 1 ? 235 : 16;
}

static void draw(unsigned char *yuv, int w, int h, int channel, const struct ptz *p, unsigned int when, int relays)
{
	static const unsigned char tint[CHANNELS][2] = { { 90, 240 }, { 54, 34 }, { 240, 110 }, { 16, 146 } };
	int x, y, square = 16 * p->zoom / 100;
	for (y = 0; y < h; y++)
		for (x = 0; x < w; x++)
			yuv[y * w + x] = ((x + p->pan) / square + (y + p->tilt) / square) & 1 ? 180 : 60;
	memset(yuv + w * h, tint[channel][0], w * h / 4);
	memset(yuv + w * h * 5 / 4, tint[channel][1], w * h / 4);
	osd_word(yuv, w, 0, when);
	osd_word(yuv, w, 1, (unsigned int)p->pan);
	osd_word(yuv, w, 2, (unsigned int)p->tilt);
	osd_word(yuv, w, 3, (unsigned int)p->zoom);
	osd_word(yuv, w, 4, (unsigned int)relays);
}

static int resolves(const char *address)
{
	struct addrinfo hints = { .ai_socktype = SOCK_STREAM }, *res;
	if (getaddrinfo(address, NULL, &hints, &res) != 0)
		return 0;
	freeaddrinfo(res);
	return 1;
}

static void *run(void *arg)
{
	struct agency *a = arg;
	struct vmax *v = vm(a);
	struct timespec next, now;
	unsigned char *yuv = malloc(704 * 480 * 3 / 2);
	short pcm[AUDIO_RATE * TICK_MS / 1000];
	struct ptz ptz[CHANNELS];
	int c, i, mask, resolution, audioOn, audioChannel, relays, n = 0;
	unsigned int when;

	/* The login round trip. */
	clock_gettime(CLOCK_MONOTONIC, &next);
	next.tv_nsec += TICK_MS * 1000000L;
	clock_nanosleep(CLOCK_MONOTONIC, TIMER_ABSTIME, &next, NULL);
	if (!resolves(v->address)) {
		reply(a, CMD_CONNECT, FAILED_TO_CONNECT, "Failed to connect to the recorder.");
		v->running = 0;
	} else if (strcmp(v->user, USER) != 0 || strcmp(v->password, PASSWORD) != 0) {
		reply(a, CMD_CONNECT, FAILED_TO_LOGIN, "Login failed: wrong user or password.");
		v->running = 0;
	} else {
		v->connected = 1;
		reply(a, CMD_CONNECT, OK, "");
	}

	while (v->running) {
		pthread_mutex_lock(&v->lock);
		for (c = 0; c < CHANNELS; c++) {
			struct ptz *p = &v->ptz[c];
			p->pan += p->dx;
			p->tilt += p->dy;
			p->zoom += p->dz;
			if (p->zoom < 100)
				p->zoom = 100;
			if (p->zoom > 3000)
				p->zoom = 3000;
			ptz[c] = *p;
		}
		mask = v->mask;
		resolution = v->resolution;
		audioOn = v->audioOn;
		audioChannel = v->audioChannel;
		relays = v->relays;
		clock_gettime(CLOCK_MONOTONIC, &now);
		when = v->playback ? (unsigned int)(v->playFrom + (now.tv_sec - v->playStarted.tv_sec)) : (unsigned int)time(NULL);
		pthread_mutex_unlock(&v->lock);

		for (c = 0; c < CHANNELS; c++) {
			int w = resolution ? 704 : 352, h = resolution ? 480 : 240;
			if (!(mask & (1 << c)) || !v->video)
				continue;
			draw(yuv, w, h, c, &ptz[c], when, relays);
			v->video(a->handleIndex, c, w * h * 3 / 2, w, h, yuv);
		}
		if (audioOn && v->audio) {
			int samples = sizeof pcm / sizeof *pcm;
			for (i = 0; i < samples; i++)
				pcm[i] = (short)(6000 * sin(2 * M_PI * (440 + 110 * audioChannel) * (n * samples + i) / AUDIO_RATE));
			v->audio(a->handleIndex, audioChannel, (int)sizeof pcm, (unsigned char *)pcm);
		}
		n++;
		next.tv_nsec += TICK_MS * 1000000L;
		if (next.tv_nsec >= 1000000000L) {
			next.tv_sec++;
			next.tv_nsec -= 1000000000L;
		}
		clock_nanosleep(CLOCK_MONOTONIC, TIMER_ABSTIME, &next, NULL);
	}
	v->connected = 0;
	free(yuv);
	return NULL;
}

static void stop(struct vmax *v)
{
	if (!v->running && !v->thread)
		return;
	v->running = 0;
	if (pthread_equal(v->thread, pthread_self()))
		pthread_detach(v->thread);
	else
		pthread_join(v->thread, NULL);
	v->thread = 0;
	v->connected = v->mask = v->audioOn = 0;
}

void setReplyDelegate(struct agency *a, void *fn, const char *handleIndex)
{
	vm(a)->reply = (reply_fn)fn;
	snprintf(a->handleIndex, sizeof a->handleIndex, "%s", handleIndex ? handleIndex : "");
}

void setReplyVideoDelegate(struct agency *a, void *fn)
{
	vm(a)->video = (video_fn)fn;
}

void setReplyAudioDelegate(struct agency *a, void *fn)
{
	vm(a)->audio = (audio_fn)fn;
}

unsigned char connectAdaptor(struct agency *a, const char *address, int port, const char *userId, const char *password)
{
	struct vmax *v;
	if (!a || !address || !*address || port <= 0 || port > 65535)
		return 0;
	v = vm(a);
	stop(v);
	snprintf(v->address, sizeof v->address, "%s", address);
	snprintf(v->user, sizeof v->user, "%s", userId ? userId : "");
	snprintf(v->password, sizeof v->password, "%s", password ? password : "");
	v->running = 1;
	if (pthread_create(&v->thread, NULL, run, a) != 0) {
		v->running = 0;
		v->thread = 0;
		return 0;
	}
	return 1;
}

void disconnectAdaptor(struct agency *a)
{
	if (a)
		stop(vm(a));
}

int totalChannel(struct agency *a)
{
	return a && vm(a)->connected ? CHANNELS : 0;
}

int totalRelay(struct agency *a)
{
	return a && vm(a)->connected ? RELAYS : 0;
}

static void stream(struct agency *a, int channelMask, int resolution, int playback, int from)
{
	struct vmax *v = vm(a);
	pthread_mutex_lock(&v->lock);
	v->mask = v->connected ? channelMask & ((1 << CHANNELS) - 1) : 0;
	v->resolution = resolution == 1;
	v->playback = playback;
	v->playFrom = from;
	clock_gettime(CLOCK_MONOTONIC, &v->playStarted);
	pthread_mutex_unlock(&v->lock);
}

void startLive(struct agency *a, int channelMask, int resolution)
{
	stream(a, channelMask, resolution, 0, 0);
}

void stopLive(struct agency *a)
{
	if (!vm(a)->playback)
		stream(a, 0, 0, 0, 0);
}

void startPlayback(struct agency *a, int channelMask, int resolution, int time)
{
	stream(a, channelMask, resolution, 1, time);
}

void stopPlayback(struct agency *a)
{
	if (vm(a)->playback)
		stream(a, 0, 0, 0, 0);
}

int setRelay(struct agency *a, int number, int enabled)
{
	struct vmax *v = vm(a);
	if (!v->connected || number < 0 || number >= RELAYS) {
		reply(a, CMD_RELAY, 1, "Relay does not exist.");
		return 0;
	}
	pthread_mutex_lock(&v->lock);
	v->relays = enabled ? v->relays | 1 << number : v->relays & ~(1 << number);
	pthread_mutex_unlock(&v->lock);
	reply(a, CMD_RELAY, OK, "");
	return 1;
}

static struct ptz *camera(struct agency *a, int channel)
{
	return channel >= 0 && channel < CHANNELS ? &vm(a)->ptz[channel] : NULL;
}

void PTZControl(struct agency *a, int channel, int speed, int control)
{
	static const int dir[9][2] = { { 0, 0 }, { 0, -1 }, { 0, 1 }, { -1, 0 }, { 1, 0 }, { -1, -1 }, { 1, -1 }, { -1, 1 }, { 1, 1 } };
	struct ptz *p = camera(a, channel);
	if (!p)
		return;
	pthread_mutex_lock(&vm(a)->lock);
	if (control >= 0 && control < 9) {
		p->dx = dir[control][0] * speed;
		p->dy = dir[control][1] * speed;
	} else if (control == 20 || control == 21) {
		p->dz = (control == 20 ? 10 : -10) * speed;
	}
	pthread_mutex_unlock(&vm(a)->lock);
}

void PTZStop(struct agency *a, int channel, int speed)
{
	struct ptz *p = camera(a, channel);
	if (!p)
		return;
	pthread_mutex_lock(&vm(a)->lock);
	p->dx = p->dy = p->dz = 0;
	pthread_mutex_unlock(&vm(a)->lock);
}

void PTZPreset(struct agency *a, int channel, int speed, int preset)
{
	struct ptz *p = camera(a, channel);
	if (!p)
		return;
	pthread_mutex_lock(&vm(a)->lock);
	*p = (struct ptz){ .pan = 10 * preset, .zoom = 100 };
	pthread_mutex_unlock(&vm(a)->lock);
}

int audioSampleRate(struct agency *a)
{
	return AUDIO_RATE;
}

int audioSampleSize(struct agency *a)
{
	return 16;
}

void requestAudio(struct agency *a, int channel, int enabled)
{
	struct vmax *v = vm(a);
	pthread_mutex_lock(&v->lock);
	v->audioOn = enabled && channel >= 0 && channel < CHANNELS;
	v->audioChannel = channel;
	pthread_mutex_unlock(&v->lock);
}

void product_destroy(struct agency *a)
{
	struct vmax *v = a->product;
	if (!v)
		return;
	stop(v);
	pthread_mutex_destroy(&v->lock);
	free(v);
	a->product = NULL;
}
