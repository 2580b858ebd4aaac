/* Stand-in for libpcxf, the native drawing, text and PCX library that SdlSimple P/Invokes: the
   entry points SdlSimple.cs declares, with the signatures its DllImports give. The work is handed
   to Debian's SDL 1.2 libraries: SDL_image loads PCX files, SDL_gfx draws, writes in its built-in
   font and rotates. Only the GIMP palette reader is its own. */
#include <stdio.h>
#include <string.h>
#include <SDL/SDL.h>
#include <SDL/SDL_image.h>
#include <SDL/SDL_gfxPrimitives.h>
#include <SDL/SDL_rotozoom.h>

/* The screen's pixels as a surface: every drawing call draws there. */
static SDL_Surface *screen;
static unsigned char palette[256 * 3];

void setScreen(void *buffer, int width, int height, int depth)
{
    SDL_Surface *video = SDL_GetVideoSurface();
    SDL_FreeSurface(screen);
    screen = SDL_CreateRGBSurfaceFrom(buffer, width, height, depth, width * ((depth + 7) / 8), 0, 0, 0, 0);
    /* At depth 8 the palette in use starts as the one SDL gave the window. */
    if (screen->format->palette && video && video->format->palette)
        SDL_SetColors(screen, video->format->palette->colors, 0, video->format->palette->ncolors);
}

/* The value that shows r, g, b on the screen: at depth 8 the nearest colour of the palette. */
int colour(unsigned char r, unsigned char g, unsigned char b)
{
    return SDL_MapRGB(screen->format, r, g, b);
}

/* SDL_gfx takes colours as 0xRRGGBBAA. */
static Uint32 rgba(int c)
{
    Uint8 r, g, b;
    SDL_GetRGB(c, screen->format, &r, &g, &b);
    return (Uint32)r << 24 | (Uint32)g << 16 | (Uint32)b << 8 | 0xFF;
}

void pixel(int x, int y, int c)
{
    pixelColor(screen, x, y, rgba(c));
}

void line(int x1, int y1, int x2, int y2, int c)
{
    lineColor(screen, x1, y1, x2, y2, rgba(c));
}

void rectangle(int x1, int y1, int x2, int y2, int c)
{
    rectangleColor(screen, x1, y1, x2, y2, rgba(c));
}

/* SDL_gfx's built-in 8x8 font; setting it again frees the glyphs it has drawn. */
void loadFonts(void)
{
    gfxPrimitivesSetFont(NULL, 8, 8);
}

void unloadFonts(void)
{
    gfxPrimitivesSetFont(NULL, 8, 8);
}

void writeString(int x, int y, const char *text, int c)
{
    stringColor(screen, x, y, text, rgba(c));
}

void writeInt(int x, int y, int value, int c)
{
    char text[16];
    snprintf(text, sizeof text, "%d", value);
    writeString(x, y, text, c);
}

void writeDouble(int x, int y, double value, int c)
{
    char text[32];
    snprintf(text, sizeof text, "%g", value);
    writeString(x, y, text, c);
}

/* The 16-byte block holds the image's 32-bit surface first; NULL when the file can't be read. */
void pcxStore32(const char *file, SDL_Surface **block)
{
    SDL_Surface *loaded = IMG_Load(file);
    block[0] = NULL;
    if (!loaded)
        return;
    block[0] = SDL_CreateRGBSurface(SDL_SWSURFACE, loaded->w, loaded->h, 32, 0xFF0000, 0xFF00, 0xFF, 0);
    SDL_BlitSurface(loaded, NULL, block[0], NULL);
    SDL_FreeSurface(loaded);
}

void pcxDisplay32(int x, int y, SDL_Surface **block, int flags)
{
    SDL_Rect where = { x, y, 0, 0 };
    SDL_BlitSurface(block[0], NULL, screen, &where);
}

/* newBlock gets a copy of block's image turned by angle degrees, anticlockwise. */
void pcxRestore32(SDL_Surface **block, int angle, SDL_Surface **newBlock)
{
    newBlock[0] = rotozoomSurface(block[0], angle, 1.0, SMOOTHING_OFF);
}

/* Reads a GIMP palette: 256 red, green, blue triples, entries past the file's end black. It
   becomes the palette in use, which colour matches at depth 8. */
unsigned char *getPalette(const char *file)
{
    FILE *in = fopen(file, "r");
    char text[256];
    int count = 0, r, g, b;
    SDL_Color colors[256] = { { 0 } };
    memset(palette, 0, sizeof palette);
    while (in && count < 256 && fgets(text, sizeof text, in))
        if (sscanf(text, "%d %d %d", &r, &g, &b) == 3) {
            colors[count].r = palette[3 * count] = r;
            colors[count].g = palette[3 * count + 1] = g;
            colors[count].b = palette[3 * count + 2] = b;
            count++;
        }
    if (in)
        fclose(in);
    if (screen)
        SDL_SetColors(screen, colors, 0, 256);
    return palette;
}
