/*
 * Checks that sdlevent values behave as values: equality needs the same case and equal fields,
 * ordering ranks case before fields, and hashing agrees with equality.
 */
using System.Collections.Generic;
using Xunit;

// The rules onevent rests on: an event matches only an equal one.
public class SdleventTests {
    [Fact]
    public void EqualityComparisonAndHashingFollowCaseThenFields() {
      SdlSimple.sdlevent space = SdlSimple.sdlevent.KeyDown(32);
      Assert.True(space.Equals(SdlSimple.sdlevent.KeyDown(32)));
      Assert.False(space.Equals(SdlSimple.sdlevent.KeyDown(33)));
      // The same key code under a different case still differs.
      Assert.False(space.Equals(SdlSimple.sdlevent.KeyUp(32)));
      Assert.False(SdlSimple.sdlevent.JoyButtonDown1(2).Equals(SdlSimple.sdlevent.JoyButtonDown2(2)));
      Assert.False(SdlSimple.sdlevent.MouseMove(1, 2).Equals(SdlSimple.sdlevent.MouseMove(1, 3)));
      Assert.False(space.Equals((object)"space"));

      Assert.Equal(0, space.CompareTo(SdlSimple.sdlevent.KeyDown(32)));
      // KeyUp sorts before KeyDown even though 99 exceeds 32, so the case decides before any
      // field.
      Assert.True(SdlSimple.sdlevent.KeyUp(99).CompareTo(space) < 0);
      // Fields compare left to right: 1 against 2 decides here, while the next line ties on 1 and
      // falls to 5 against 4.
      Assert.True(SdlSimple.sdlevent.MouseMove(1, 5).CompareTo(SdlSimple.sdlevent.MouseMove(2, 0)) < 0);
      Assert.True(SdlSimple.sdlevent.MouseMove(1, 5).CompareTo(SdlSimple.sdlevent.MouseMove(1, 4)) > 0);
      // Any event ranks above null.
      Assert.True(SdlSimple.sdlevent.JoyAxis2(0, 7).CompareTo(null) > 0);

      Assert.Equal(SdlSimple.sdlevent.JoyAxis1(1, -300).GetHashCode(), SdlSimple.sdlevent.JoyAxis1(1, -300).GetHashCode());
      HashSet<SdlSimple.sdlevent> seen = new HashSet<SdlSimple.sdlevent> { space, SdlSimple.sdlevent.MouseMove(1, 2), SdlSimple.sdlevent.MouseMove(2, 1) };
      // A freshly built KeyDown(32) is found only because its hash and equality match the stored
      // one.
      Assert.Contains(SdlSimple.sdlevent.KeyDown(32), seen);
      Assert.Contains(SdlSimple.sdlevent.MouseMove(2, 1), seen);
      Assert.DoesNotContain(SdlSimple.sdlevent.KeyUp(32), seen);
      Assert.Equal(3, seen.Count);
    }
}
