using Tao.Sdl;

public class GetEventType
{
    public static int Get(Tao.Sdl.Sdl.SDL_Event e)
    {
        // Every event type starts with this byte; it tells which of the union's members to read.
        return e.type;
    }
}
