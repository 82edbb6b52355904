/*
 * Checks that after a key press on the title, build index 0 stays active until two seconds run,
 * then index 1 is active.
 */
using UnitySceneManager = UnityEngine.SceneManagement.SceneManager;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TitleTests
{
    [Fact]
    public void AnyButtonLoadsTheSelectSceneOnceTheTransitionEnds()
    {
        Host.Start();
        Host.Press("keyboard", "east");
        Assert.Equal(0, UnitySceneManager.GetActiveScene().buildIndex);
        Host.Run(2f);
        Assert.Equal(1, UnitySceneManager.GetActiveScene().buildIndex);
    }
}
