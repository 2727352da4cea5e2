/*
 * Starts the program, checks that home opens with "0" in thisText, then enters a match and waits
 * for the HP line and active enemies.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartOpensHomeAndAMatchSpawnsEnemies()
    {
        using var play = new Play();
        play.Do("wait 2", "screen");
        Assert.Contains("scene: home", play.Output());
        Assert.Equal("0", Play.Text("thisText"));
        // Ten seconds in the match leave time for the fade and the first wave before the screen is
        // printed.
        play.Do("call ClickControl.ClickHome 2", "wait 10", "screen");
        string screen = play.Output();
        Assert.Contains("scene: main", screen);
        Assert.Contains("Txt_HP: ", screen);
        Assert.True(Host.Objects().Count(o => o.activeInHierarchy && o.GetComponent<StickmanAI>() != null) > 0);
        Assert.Empty(Host.errors);
    }
}
