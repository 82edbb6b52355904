/*
 * Fills the selection screen's info panel for the hovered mask. It shows the display name, a
 * tagline, the special's description in TextMeshPro rich text, and the special's action icon from
 * the sprite library.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MaskHoverText : MonoBehaviour
{
    [SerializeField] private TMP_Text infoTextBox;
    [SerializeField] private TMP_Text maskNameTextBox;
    [SerializeField] private TMP_Text specialinfoTextBox;
    [SerializeField] private Image maskSprite;
    [SerializeField] private SpriteLibrary _spriteLibrary;

    /// <summary>
    /// Called on every cursor move and once when the cursor starts, with the starting mask.
    /// </summary>
    public void UpdateText(string maskName)
    {
        // Keys are lower-case because CursorPlacement lower-cases the icon object's name before
        // calling. A name that matches no case leaves the panel showing the previous mask.
        switch(maskName) {
            case "hacker":
                maskNameTextBox.text = "Hacker";
                infoTextBox.text = "The Disruptive Runner";
                specialinfoTextBox.text = "<b><u>Special</u></b>: Deploy a cyberworm to debilitate the opponent's next turn.";
                maskSprite.sprite = _spriteLibrary.GetByName("action_hacker_worm");
                break;
            case "luchador":
                maskNameTextBox.text = "Luchador";
                infoTextBox.text = "The High-Flying Grappler";
                specialinfoTextBox.text = "<b><u>Special</u></b>: Throw the opponent behind you.";
                maskSprite.sprite = _spriteLibrary.GetByName("action_luchador_suplex");
                break;
            case "ninja":
                maskNameTextBox.text = "Ninja";
                infoTextBox.text = "The Stealthy Assassin";
                specialinfoTextBox.text = "<b><u>Special</u></b>: Detonate a smoke bomb to become invisible, making your attacks and grabs undodgeable.";
                maskSprite.sprite = _spriteLibrary.GetByName("action_ninja_smokebomb");
                break;
            case "plaguedoctor":
                maskNameTextBox.text = "Plague Doctor";
                infoTextBox.text = "The Poisonous Tactician";
                specialinfoTextBox.text = "<b><u>Special</u></b>: Toss a poison bottle to deal damage over time.";
                maskSprite.sprite = _spriteLibrary.GetByName("action_plaguedoctor_potion");
                break;
            case "pyromancer":
                maskNameTextBox.text = "Pyromancer";
                infoTextBox.text = "The Third-Degree Burner";
                specialinfoTextBox.text = "<b><u>Special</u></b>: Unleash the flamethrower to burn the opponent, dealing damage on offensive actions.";
                maskSprite.sprite = _spriteLibrary.GetByName("action_pyromancer_flamethrower");
                break;
            case "slasher":
                maskNameTextBox.text = "Slasher";
                infoTextBox.text = "The Unescapable Monster";
                specialinfoTextBox.text = "<b><u>Special</u></b>: Teleport behind the opponent.";
                maskSprite.sprite = _spriteLibrary.GetByName("action_slasher_teleport");
                break;
            case "themask":
                maskNameTextBox.text = "The Mask";
                infoTextBox.text = "The Goofy Zoner";
                specialinfoTextBox.text = "<b><u>Special</u></b>: Drop a heavy anvil from the sky.";
                maskSprite.sprite = _spriteLibrary.GetByName("action_themask_anvil");
                break;
            case "tiki":
                maskNameTextBox.text = "Tiki";
                infoTextBox.text = "The Eclectic Debuffer";
                specialinfoTextBox.text = "<b><u>Special</u></b>: Shoot a blowdart to inflict poison.";
                maskSprite.sprite = _spriteLibrary.GetByName("action_tiki_blowdart");
                break;
        }
    }
}
