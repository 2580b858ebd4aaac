// Stand-in for the Tao framework's SDL binding (Tao.Sdl.Sdl): only the members that SdlSimple
// (and its tests) call, P/Invoking Debian's real SDL 1.2. Structs hold the fields read, laid
// out at SDL 1.2's offsets.
using System;
using System.Runtime.InteropServices;

namespace Tao.Sdl {
  public static class Sdl {
    private const string Library = "libSDL-1.2.so.0";

    [StructLayout(LayoutKind.Sequential)]
    public struct SDL_Surface {
      public int flags;
      public IntPtr format;
      public int w;
      public int h;
      public short pitch;
      public IntPtr pixels;
      public int offset;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SDL_Color {
      public byte r;
      public byte g;
      public byte b;
      public byte unused;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SDL_keysym {
      public byte scancode;
      public int sym;
      public int mod;
      public short unicode;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SDL_KeyboardEvent {
      public byte type;
      public byte which;
      public byte state;
      public SDL_keysym keysym;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SDL_MouseMotionEvent {
      public byte type;
      public byte which;
      public byte state;
      public short x;
      public short y;
      public short xrel;
      public short yrel;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SDL_MouseButtonEvent {
      public byte type;
      public byte which;
      public byte button;
      public byte state;
      public short x;
      public short y;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SDL_JoyAxisEvent {
      public byte type;
      public byte which;
      public byte axis;
      public short val;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SDL_JoyButtonEvent {
      public byte type;
      public byte which;
      public byte button;
      public byte state;
    }

    // SDL 1.2's event union: 24 bytes on a 64-bit machine, as SDL_PollEvent writes all of it.
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public struct SDL_Event {
      [FieldOffset(0)] public byte type;
      [FieldOffset(0)] public SDL_KeyboardEvent key;
      [FieldOffset(0)] public SDL_MouseMotionEvent motion;
      [FieldOffset(0)] public SDL_MouseButtonEvent button;
      [FieldOffset(0)] public SDL_JoyAxisEvent jaxis;
      [FieldOffset(0)] public SDL_JoyButtonEvent jbutton;
    }

    [DllImport(Library)]
    public static extern int SDL_Init(int flags);

    [DllImport(Library)]
    public static extern int SDL_WasInit(int flags);

    [DllImport(Library)]
    public static extern IntPtr SDL_SetVideoMode(int width, int height, int bpp, int flags);

    [DllImport(Library)]
    public static extern void SDL_Quit();

    [DllImport(Library)]
    public static extern int SDL_PollEvent(out SDL_Event sdlEvent);

    [DllImport(Library)]
    public static extern int SDL_PushEvent(ref SDL_Event sdlEvent);

    [DllImport(Library)]
    public static extern int SDL_LockSurface(IntPtr surface);

    [DllImport(Library, EntryPoint = "SDL_UnlockSurface")]
    private static extern void UnlockSurface(IntPtr surface);

    // SDL_UnlockSurface returns nothing in C; callers here take an int.
    public static int SDL_UnlockSurface(IntPtr surface) {
      UnlockSurface(surface);
      return 0;
    }

    // A C macro in SDL: a surface must be locked when it has an offset or is a hardware,
    // asynchronously blitted or RLE-accelerated one.
    public static int SDL_MUSTLOCK(IntPtr surface) {
      SDL_Surface fields = Marshal.PtrToStructure<SDL_Surface>(surface);
      const int mustLockFlags = 0x00000001 | 0x00000004 | 0x00004000;
      return (fields.offset != 0 || (fields.flags & mustLockFlags) != 0) ? 1 : 0;
    }

    [DllImport(Library)]
    public static extern int SDL_Flip(IntPtr screen);

    [DllImport(Library, EntryPoint = "SDL_GetKeyName")]
    private static extern IntPtr GetKeyName(int key);

    // The name belongs to SDL: read, never freed.
    public static string SDL_GetKeyName(int key) {
      return Marshal.PtrToStringAnsi(GetKeyName(key));
    }

    [DllImport(Library)]
    public static extern int SDL_JoystickEventState(int state);

    [DllImport(Library)]
    public static extern int SDL_NumJoysticks();

    [DllImport(Library)]
    public static extern IntPtr SDL_JoystickOpen(int index);

    [DllImport(Library)]
    public static extern int SDL_SetColors(IntPtr surface, [In] SDL_Color[] colors, int firstcolor, int ncolors);
  }
}
