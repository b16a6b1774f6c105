/* Stand-in for the four crypt32.dll calls through which PrilaRen's WinUtils.AuthenticodeSignatureEx
 * reads a file's embedded Authenticode signature: CryptQueryObject, CryptMsgGetParam, CryptMsgClose
 * and CertCloseStore. Windows is not here. CryptQueryObject reads a PE file's certificate table (data
 * directory 4, whose address is a file offset) and hands out the first WIN_CERTIFICATE's PKCS #7
 * bytes as the message; the message and the store handed out with it share those bytes. Decoding
 * them is left to the caller (SignedCms). The test build compiles it with gcc to libcrypt32.so. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define CERT_QUERY_OBJECT_FILE 0x1
#define CERT_QUERY_CONTENT_FLAG_PKCS7_SIGNED_EMBED 0x400
#define CERT_QUERY_CONTENT_PKCS7_SIGNED_EMBED 10
#define CERT_QUERY_FORMAT_BINARY 1
#define X509_ASN_ENCODING 0x1
#define PKCS_7_ASN_ENCODING 0x10000
#define CMSG_ENCODED_MESSAGE 29
#define IMAGE_DIRECTORY_ENTRY_SECURITY 4
#define WIN_CERT_TYPE_PKCS_SIGNED_DATA 2

/* The bytes of one message, shared by the message and store handles until both are closed. */
typedef struct {
	int references;
	uint32_t size;
	uint8_t data[];
} Message;

static uint32_t read16(const uint8_t *p) { return p[0] | p[1] << 8; }
static uint32_t read32(const uint8_t *p) { return p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24; }

/* Reads the whole file named by a UTF-16 path; returns NULL when it cannot. */
static uint8_t *read_file(const uint16_t *path, long *size)
{
	char name[4096];
	size_t n = 0;
	for (; *path && n + 4 < sizeof name; path++) {
		uint32_t c = *path;
		if (c >= 0xD800 && c < 0xDC00 && path[1] >= 0xDC00 && path[1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (*++path - 0xDC00);
		if (c < 0x80) name[n++] = c;
		else if (c < 0x800) { name[n++] = 0xC0 | c >> 6; name[n++] = 0x80 | (c & 0x3F); }
		else if (c < 0x10000) { name[n++] = 0xE0 | c >> 12; name[n++] = 0x80 | (c >> 6 & 0x3F); name[n++] = 0x80 | (c & 0x3F); }
		else { name[n++] = 0xF0 | c >> 18; name[n++] = 0x80 | (c >> 12 & 0x3F); name[n++] = 0x80 | (c >> 6 & 0x3F); name[n++] = 0x80 | (c & 0x3F); }
	}
	name[n] = 0;
	FILE *file = fopen(name, "rb");
	if (!file) return NULL;
	uint8_t *bytes = NULL;
	if (fseek(file, 0, SEEK_END) == 0 && (*size = ftell(file)) > 0 && fseek(file, 0, SEEK_SET) == 0
	    && (bytes = malloc(*size)) && fread(bytes, 1, *size, file) != (size_t)*size) {
		free(bytes);
		bytes = NULL;
	}
	fclose(file);
	return bytes;
}

/* The PKCS #7 bytes of the PE file's first certificate-table entry, or NULL when it has none. */
static Message *embedded_signature(const uint8_t *pe, long size)
{
	if (size < 0x40 || pe[0] != 'M' || pe[1] != 'Z') return NULL;
	uint32_t header = read32(pe + 0x3C);
	if (header > (uint32_t)size - 24 - 2 || memcmp(pe + header, "PE\0\0", 4) != 0) return NULL;
	const uint8_t *optional = pe + header + 24;
	uint32_t magic = read16(optional);
	uint32_t directories = magic == 0x10B ? 96 : magic == 0x20B ? 112 : 0;
	if (!directories || header + 24 + directories + 8 * (IMAGE_DIRECTORY_ENTRY_SECURITY + 1) > (uint32_t)size
	    || read32(optional + directories - 4) <= IMAGE_DIRECTORY_ENTRY_SECURITY) return NULL;
	const uint8_t *security = optional + directories + 8 * IMAGE_DIRECTORY_ENTRY_SECURITY;
	uint32_t offset = read32(security), length = read32(security + 4);
	if (!offset || length < 8 || offset > (uint32_t)size || length > (uint32_t)size - offset) return NULL;
	const uint8_t *certificate = pe + offset;
	uint32_t certificateLength = read32(certificate);
	if (certificateLength <= 8 || certificateLength > length || read16(certificate + 6) != WIN_CERT_TYPE_PKCS_SIGNED_DATA)
		return NULL;
	Message *message = malloc(sizeof(Message) + certificateLength - 8);
	if (!message) return NULL;
	message->references = 0;
	message->size = certificateLength - 8;
	memcpy(message->data, certificate + 8, message->size);
	return message;
}

static void release(Message *message)
{
	if (--message->references == 0) free(message);
}

int32_t CryptQueryObject(int32_t objectType, const uint16_t *object, int32_t expectedContentTypeFlags,
	int32_t expectedFormatTypeFlags, int32_t flags, int32_t *msgAndCertEncodingType, int32_t *contentType,
	int32_t *formatType, void **certStore, void **msg, void **context)
{
	if (objectType != CERT_QUERY_OBJECT_FILE || !(expectedContentTypeFlags & CERT_QUERY_CONTENT_FLAG_PKCS7_SIGNED_EMBED))
		return 0;
	long size = 0;
	uint8_t *file = read_file(object, &size);
	if (!file) return 0;
	Message *message = embedded_signature(file, size);
	free(file);
	if (!message) return 0;
	if (msgAndCertEncodingType) *msgAndCertEncodingType = X509_ASN_ENCODING | PKCS_7_ASN_ENCODING;
	if (contentType) *contentType = CERT_QUERY_CONTENT_PKCS7_SIGNED_EMBED;
	if (formatType) *formatType = CERT_QUERY_FORMAT_BINARY;
	if (context) *context = NULL;
	if (msg) { *msg = message; message->references++; }
	if (certStore) { *certStore = message; message->references++; }
	if (message->references == 0) free(message);
	return 1;
}

int32_t CryptMsgGetParam(void *msg, int32_t paramType, int32_t index, uint8_t *data, int32_t *dataSize)
{
	Message *message = msg;
	if (!message || paramType != CMSG_ENCODED_MESSAGE || !dataSize) return 0;
	if (data && (uint32_t)*dataSize < message->size) {
		*dataSize = message->size;
		return 0;
	}
	if (data) memcpy(data, message->data, message->size);
	*dataSize = message->size;
	return 1;
}

int32_t CryptMsgClose(void *msg)
{
	if (msg) release(msg);
	return 1;
}

int32_t CertCloseStore(void *certStore, int32_t flags)
{
	if (certStore) release(certStore);
	return 1;
}
