using Xunit;

public class SmokeTests
{
    [Fact]
    public void LogoLoadsTheGameScene()
    {
        Game.Session s = Game.Play(null, "look", "wait 3", "look");
        Assert.Contains("Logo: STUDIO LOGO", s.Screen);
        Assert.Contains("StartPanel/TapText: TAP   TO   PLAY", s.Screen);
    }
}
