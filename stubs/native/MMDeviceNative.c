/* Stand-in for MMDeviceNative.dll, the Windows audio-endpoint lister that wixca's
 * MMDeviceInteropNative calls. Windows' audio devices are not here, so the devices are the ones the
 * caller describes in the environment variable MMDEVICE_STUB_DEVICES, as
 * "Id:Name:State:DataFlow|..." (State and DataFlow are the last two fields of an entry).
 * GetAudioDevices returns, as UTF-16, the entries whose state is in stateMask and whose data flow
 * is dataFlow (2 = all). The buffer is static, like the real one it is never freed by the caller. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

static uint16_t result[65536];

static int keep(const char *entry, size_t length, unsigned int stateMask, int dataFlow)
{
	const char *colons[2] = { NULL, NULL };
	for (const char *p = entry; p < entry + length; p++)
		if (*p == ':') { colons[0] = colons[1]; colons[1] = p; }
	if (colons[0] == NULL) return 0;
	unsigned int state = (unsigned int)strtoul(colons[0] + 1, NULL, 10);
	int flow = (int)strtol(colons[1] + 1, NULL, 10);
	return (state & stateMask) != 0 && (dataFlow == 2 || flow == dataFlow);
}

const uint16_t *GetAudioDevices(unsigned int stateMask, int dataFlow)
{
	const char *devices = getenv("MMDEVICE_STUB_DEVICES");
	size_t used = 0;
	result[0] = 0;
	if (devices == NULL) return result;
	while (*devices) {
		size_t length = strcspn(devices, "|");
		if (keep(devices, length, stateMask, dataFlow) && used + length + 2 < sizeof result / sizeof result[0]) {
			if (used > 0) result[used++] = '|';
			for (size_t i = 0; i < length; i++) result[used++] = (unsigned char)devices[i];
			result[used] = 0;
		}
		devices += length;
		if (*devices == '|') devices++;
	}
	return result;
}
