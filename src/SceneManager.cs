using UnityEngine;

/// <summary>
/// Moves to the next scene in build order behind the screen transition.
/// </summary>
public class SceneManager : MonoBehaviour
{
    [SerializeField] private ScreenTransition _screenTransition;

    private bool _isTransitioning;

    /// <summary>
    /// A call while a transition runs is ignored, so a second press cannot skip a scene.
    /// </summary>
    public void LoadNextScene()
    {
        if (_isTransitioning) return;
        _isTransitioning = true;

        _screenTransition.TransitionOutTo(() =>
        {
            var tempNextIndex = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1;
            UnityEngine.SceneManagement.SceneManager.LoadScene(tempNextIndex);
            _screenTransition.TransitionIn();
            _isTransitioning = false;
        });
    }
}
