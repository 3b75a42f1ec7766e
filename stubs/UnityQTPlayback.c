/* Plain stand-in of the native QuickTime movie playback plug-in: it plays a raw RGB24 file, width by
   height by 3 bytes a frame, reading one frame per UpdateTexture. No texture is written. */
#include <stdio.h>
#include <stdlib.h>

static FILE *movie;
static unsigned char *frame;
static long frameSize, frames, current = -1;

int SetMovie(const char *path, int width, int height, int textureID)
{
	FILE *f = fopen(path, "rb");
	if (!f) return 2;
	if (movie) fclose(movie);
	movie = f;
	frameSize = (long)width * height * 3;
	fseek(movie, 0, SEEK_END);
	frames = frameSize > 0 ? ftell(movie) / frameSize : 0;
	if (frames < 1) frames = 1;
	free(frame);
	frame = malloc(frameSize > 0 ? frameSize : 1);
	current = -1;
	return 0;
}

void StartMoviePlaying(void) { if (movie) { current = 0; fseek(movie, 0, SEEK_SET); } }

void UpdateTexture(int textureID)
{
	if (!movie || current < 0 || current >= frames) return;
	fread(frame, 1, frameSize, movie);
	current++;
}

int IsMovieDonePlaying(void) { return !movie || current < 0 || current >= frames; }

void StopMoviePlaying(void) { current = -1; }

void DisposeResources(void)
{
	if (movie) fclose(movie);
	movie = NULL;
	free(frame);
	frame = NULL;
	current = -1;
}
