/* Stand-in for the recorder SDK AdaptorAgency.dll (built as libAdaptorAgency.so): shared part.
 * One adaptor handle serves every product; each product's exports live in their own .c file of
 * this folder and keep their state in their own slot of struct agency. */
#ifndef AGENCY_H
#define AGENCY_H
#include <pthread.h>

struct spectrum_client;

struct agency {
	int productType;
	pthread_mutex_t lock;
	char handleIndex[128];
	/* spectrum.c: clients opened with openClient and their callbacks */
	struct spectrum_client *clients;
	void *replyClient, *replyClientVideo, *replyClientAudio;
	/* free slot for another product's file */
	void *product;
};

/* Called by destroyAdaptor; a product file defines its own to release its state. */
void spectrum_destroy(struct agency *a);
void product_destroy(struct agency *a) __attribute__((weak));

#endif
