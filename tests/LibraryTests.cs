/*
 * Checks the library's two-key dictionary, whose indexer creates a missing inner dictionary while
 * ContainsKey does not, and the room-transition example's log lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LibraryTests : GameTest
{
    [Fact]
    public void MultiKeyDictionaryAddsAnInnerDictionaryOnReadOnly()
    {
        var rooms = new MultiKeyDictionary<string, int, string>();
        Assert.False(rooms.ContainsKey("a", 1));
        Assert.False(rooms.ContainsKey("a"));

        rooms["a"][1] = "one";
        Assert.True(rooms.ContainsKey("a", 1));
        Assert.False(rooms.ContainsKey("a", 2));
        Assert.Empty(rooms["b"]);
        // Reading rooms["b"] added a second, empty inner dictionary, so the outer count is 2: "a"
        // and "b".
        Assert.Equal(2, rooms.Count);
    }

    [Fact]
    public void RoomsEventsExampleLogsBothRooms()
    {
        RoomsEventsExample rooms = Scenes.Make("Rooms").AddComponent<RoomsEventsExample>();
        rooms.StartedRoomTransition(2, 1);
        rooms.FinishedRoomTransition(2, 1);
        Assert.Equal(new[]
        {
            "Started Room Transition - Current Room:2 - Previous Room:1",
            "Finished Room Transition - Current Room:2 - Previous Room:1",
        }, Host.Logs.TakeLast(2));
    }
}
