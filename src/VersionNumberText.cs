/*
 * Writes the application version, prefixed with "v", into the TextMeshProUGUI on the same object.
 * It logs a warning when that component is missing.
 */
using TMPro;
using UnityEngine;

public class VersionNumberText : MonoBehaviour
{
    private void Start()
    {
        var tempVersionText = GetComponent<TextMeshProUGUI>();
        if (tempVersionText != null)
        {
            tempVersionText.text = "v" + Application.version;
        }
        else
        {
            Debug.LogWarning("Oops! A VersionNumberText doesn't have a TextMeshProUGUI field on it.");
        }
    }
}
