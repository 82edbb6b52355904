/*
 * Shows or hides one health pip by toggling an Image assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarPip : MonoBehaviour
{
    [SerializeField] private Image _healthBar;

    public void Enable()
    {
        _healthBar.enabled = true;
    }

    public void Disable()
    {
        _healthBar.enabled = false;
    }
}
