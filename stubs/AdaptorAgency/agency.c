/* Stand-in for the recorder SDK AdaptorAgency.dll (built as libAdaptorAgency.so): the exports
 * every product shares (version, createAdaptor, destroyAdaptor). */
#include <stdlib.h>
#include "agency.h"

const char *version(void)
{
	return "1.0 (stand-in)";
}

struct agency *createAdaptor(int productType)
{
	struct agency *a = calloc(1, sizeof *a);
	a->productType = productType;
	pthread_mutex_init(&a->lock, NULL);
	return a;
}

void destroyAdaptor(struct agency *a)
{
	if (!a)
		return;
	spectrum_destroy(a);
	if (product_destroy)
		product_destroy(a);
	pthread_mutex_destroy(&a->lock);
	free(a);
}
