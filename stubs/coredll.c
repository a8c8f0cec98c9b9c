/*
 * Stand-in for the Pocket PC's core library (coredll), which can't be had here.
 * It holds only SendMessage, as Form1 declares it, and stands for the device delivering
 * the message: it reports the message on stderr and returns 1 (delivered) for the
 * broadcast handle 0xFFFF, 0 for any other handle.
 * The build compiles it into libcoredll.so beside the exe, where Mono finds it.
 */
#include <stdint.h>
#include <stdio.h>

intptr_t SendMessage(intptr_t hWnd, int32_t msg, int32_t wParam, int32_t lParam)
{
	fprintf(stderr, "coredll: SendMessage(0x%lx, %d, 0x%x, %d)\n", (long)hWnd, msg, wParam, lParam);
	return hWnd == 0xFFFF ? 1 : 0;
}
