/*
 * Keeps a row of pip children in step with a character's health: on each hurt event, the first
 * health pips are shown and the rest are hidden.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{
    private Character _character;
    private HealthBarPip[] _healthBarPips;

    public void Initialize(Character character)
    {
        _character = character;
        _character.OnCharacterHurt += OnCharacterHurt;

        _healthBarPips = gameObject.GetComponentsInChildren<HealthBarPip>();
    }

    private void OnCharacterHurt(int health)
    {
        for(int i = 0; i < _healthBarPips.Length; i++)
        {
            // For example, health 3 with five pips enables pips 0 to 2 and disables 3 and 4.
            // Health at or below 0 hides all pips, and health above the pip count shows them all.
            if (i < health)
            {
                _healthBarPips[i].Enable();
            }
            else
            {
                _healthBarPips[i].Disable();
            }
        }
    }

    public void OnDestroy()
    {
        _character.OnCharacterHurt -= OnCharacterHurt;
    }
}
