/* Stand-in for the recorder SDK AdaptorAgency.dll (built as libAdaptorAgency.so): the client
 * exports used by the DevDwSpectrum plug-in. openClient checks that the server answers on its
 * port, then a thread per client sends generated YUV420 frames (WxH from "resolution=WxH" in the
 * parameter, else 640x480; planes Y, V, U) ten times a second, and 16 kHz 16-bit mono PCM while audio is enabled.
 * A server that cannot be reached is answered through the reply callback (16, failed to connect). */
#include <math.h>
#include <netdb.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <time.h>
#include <unistd.h>
#include "agency.h"

#define FRAME_MS 100
#define AUDIO_RATE 16000
#define FAILED_TO_CONNECT 16

typedef void (*reply_fn)(const char *handleIndex, const char *id, int errorCode, const char *errorMessage);
typedef void (*video_fn)(const char *handleIndex, const char *id, int channel, int size, int width, int height, unsigned char *frame);
typedef void (*audio_fn)(const char *handleIndex, const char *id, int channel, int size, unsigned char *frame);

struct spectrum_client {
	struct spectrum_client *next;
	struct agency *agency;
	pthread_t thread;
	volatile int running, audio;
	char uuid[128], host[256], port[16];
	int channel, width, height;
};

static int server_answers(const char *host, const char *port)
{
	struct addrinfo hints = { .ai_socktype = SOCK_STREAM }, *res, *r;
	int ok = 0;
	if (getaddrinfo(host, port, &hints, &res) != 0)
		return 0;
	for (r = res; r && !ok; r = r->ai_next) {
		int s = socket(r->ai_family, r->ai_socktype, r->ai_protocol);
		if (s < 0)
			continue;
		ok = connect(s, r->ai_addr, r->ai_addrlen) == 0;
		close(s);
	}
	freeaddrinfo(res);
	return ok;
}

/* A grey ramp that moves one step per frame, coloured by channel through U and V. The planes
 * follow Y in the order the plug-in reads them: V, then U. */
static void draw_frame(struct spectrum_client *c, unsigned char *yuv, int n)
{
	int w = c->width, h = c->height, x, y;
	unsigned char *v = yuv + w * h, *u = v + (w / 2) * (h / 2);
	static const unsigned char tint[][2] = { { 90, 240 }, { 54, 34 }, { 240, 110 }, { 16, 146 } };
	for (y = 0; y < h; y++)
		for (x = 0; x < w; x++)
			yuv[y * w + x] = (unsigned char)(64 + ((x + n * 8) % w) * 128 / w);
	memset(u, tint[c->channel % 4][0], (w / 2) * (h / 2));
	memset(v, tint[c->channel % 4][1], (w / 2) * (h / 2));
}

static void *client_run(void *arg)
{
	struct spectrum_client *c = arg;
	struct agency *a = c->agency;
	int size = c->width * c->height * 3 / 2, samples = AUDIO_RATE * FRAME_MS / 1000, n = 0, i;
	unsigned char *yuv;
	short *pcm;
	struct timespec next;

	if (!server_answers(c->host, c->port)) {
		if (a->replyClient)
			((reply_fn)a->replyClient)(a->handleIndex, c->uuid, FAILED_TO_CONNECT, "Failed to connect to server.");
		return NULL;
	}
	yuv = malloc(size);
	pcm = malloc(samples * sizeof *pcm);
	clock_gettime(CLOCK_MONOTONIC, &next);
	while (c->running) {
		draw_frame(c, yuv, n);
		if (a->replyClientVideo)
			((video_fn)a->replyClientVideo)(a->handleIndex, c->uuid, c->channel, size, c->width, c->height, yuv);
		if (c->audio && a->replyClientAudio) {
			for (i = 0; i < samples; i++)
				pcm[i] = (short)(8000 * sin(2 * M_PI * 440 * (n * samples + i) / AUDIO_RATE));
			((audio_fn)a->replyClientAudio)(a->handleIndex, c->uuid, c->channel, samples * (int)sizeof *pcm, (unsigned char *)pcm);
		}
		n++;
		next.tv_nsec += FRAME_MS * 1000000L;
		if (next.tv_nsec >= 1000000000L) {
			next.tv_sec++;
			next.tv_nsec -= 1000000000L;
		}
		clock_nanosleep(CLOCK_MONOTONIC, TIMER_ABSTIME, &next, NULL);
	}
	free(yuv);
	free(pcm);
	return NULL;
}

void setReplyClientDelegate(struct agency *a, void *callback, const char *handleIndex)
{
	a->replyClient = callback;
	snprintf(a->handleIndex, sizeof a->handleIndex, "%s", handleIndex ? handleIndex : "");
}

void setReplyClientVideoDelegate(struct agency *a, void *callback)
{
	a->replyClientVideo = callback;
}

void setReplyClientAudioDelegate(struct agency *a, void *callback)
{
	a->replyClientAudio = callback;
}

/* Unlinks the client with this uuid, or returns NULL. Called with the lock held. */
static struct spectrum_client *take_client(struct agency *a, const char *uuid)
{
	struct spectrum_client **p;
	for (p = &a->clients; *p; p = &(*p)->next)
		if (strcmp((*p)->uuid, uuid) == 0) {
			struct spectrum_client *c = *p;
			*p = c->next;
			return c;
		}
	return NULL;
}

static void stop_client(struct spectrum_client *c)
{
	c->running = 0;
	if (pthread_equal(c->thread, pthread_self()))
		pthread_detach(c->thread);
	else
		pthread_join(c->thread, NULL);
	free(c);
}

unsigned char openClient(struct agency *a, const char *uuid, const char *host, int port, const char *userId, const char *passwd, int channel, const char *parameter)
{
	struct spectrum_client *c;
	const char *res;
	if (!a || !uuid || !host)
		return 0;
	c = calloc(1, sizeof *c);
	c->agency = a;
	snprintf(c->uuid, sizeof c->uuid, "%s", uuid);
	snprintf(c->host, sizeof c->host, "%s", host);
	snprintf(c->port, sizeof c->port, "%d", port);
	c->channel = channel;
	c->width = 640;
	c->height = 480;
	res = parameter ? strstr(parameter, "resolution=") : NULL;
	if (res && sscanf(res, "resolution=%dx%d", &c->width, &c->height) != 2) {
		c->width = 640;
		c->height = 480;
	}
	c->width &= ~1;
	c->height &= ~1;
	c->running = 1;
	pthread_mutex_lock(&a->lock);
	if (pthread_create(&c->thread, NULL, client_run, c) != 0) {
		pthread_mutex_unlock(&a->lock);
		free(c);
		return 0;
	}
	c->next = a->clients;
	a->clients = c;
	pthread_mutex_unlock(&a->lock);
	return 1;
}

void closeClient(struct agency *a, const char *uuid)
{
	struct spectrum_client *c;
	if (!a || !uuid)
		return;
	pthread_mutex_lock(&a->lock);
	c = take_client(a, uuid);
	pthread_mutex_unlock(&a->lock);
	if (c)
		stop_client(c);
}

void setAudioEnabled(struct agency *a, const char *uuid, int enabled)
{
	struct spectrum_client *c;
	if (!a || !uuid)
		return;
	pthread_mutex_lock(&a->lock);
	for (c = a->clients; c; c = c->next)
		if (strcmp(c->uuid, uuid) == 0)
			c->audio = enabled;
	pthread_mutex_unlock(&a->lock);
}

void spectrum_destroy(struct agency *a)
{
	struct spectrum_client *c;
	pthread_mutex_lock(&a->lock);
	c = a->clients;
	a->clients = NULL;
	pthread_mutex_unlock(&a->lock);
	while (c) {
		struct spectrum_client *next = c->next;
		stop_client(c);
		c = next;
	}
}
