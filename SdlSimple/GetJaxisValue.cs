/*
 * Returns the joystick axis value carried by an SDL event.
 */
using Tao.Sdl;

public class GetJaxisValue
{
    public static short Get(Tao.Sdl.Sdl.SDL_Event e)
    {
        // The event type is not checked, so only axis-motion events give meaningful values.
        return e.jaxis.val;
    }
}
