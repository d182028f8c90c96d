using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    [Fact]
    public void MenuLoads()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Host.Load("MainMenu");
        Host.Step(Host.FrameSeconds);
        Assert.Equal("Battle", GameObject.Find("battleTitle").GetComponent<UnityEngine.UI.Text>().text);
    }
}
