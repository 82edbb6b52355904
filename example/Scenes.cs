// The stand-in host's scenes: the game's three scenes in build order, built as the Unity editor's
// scene files would hold them (objects, components, [SerializeField] fields). Art and sound are
// missing: every sprite, prefab and clip that the game names is a blank placeholder of that name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// Each Build method creates one scene's objects from scratch and fills their serialized fields by
/// name through Set, as the editor would.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The order decides the select grid: indices 0 to 3 form the top row and 4 to 7 the bottom
    /// row. Lowercased, each name gives a sprite name; for example, PlagueDoctor gives
    /// mask_plaguedoctor.
    /// </summary>
    public static readonly string[] MaskObjectNames = { "Hacker", "Luchador", "Ninja", "PlagueDoctor", "Pyromancer", "Slasher", "TheMask", "Tiki" };

    /// <summary>
    /// Each name becomes an AudioClip of that name in SoundManager's _clips list.
    /// </summary>
    private static readonly string[] Clips =
    {
        "bgm_title", "bgm_selection", "sfx_player_joined", "sfx_cursor_move", "sfx_cursor_select", "sfx_attack_1",
        "sfx_attack_2", "sfx_defend", "sfx_defend_success", "sfx_dodge", "sfx_grab", "sfx_grab_success", "sfx_jump",
        "sfx_move", "sfx_special", "sfx_hurt_1", "sfx_hurt_2", "sfx_status_poison", "sfx_status_bleed", "sfx_status_burn"
    };

    /// <summary>
    /// These become children of an inactive holder in BuildBattle. The melee weapon is added
    /// separately because it needs a sprite child.
    /// </summary>
    private static readonly string[] Prefabs =
    {
        "item_base", "item_ranged_weapon", "item_shield", "vfx_hitspark", "vfx_hitspark_light", "vfx_flamethrower",
        "vfx_poison", "vfx_bleed", "vfx_burn", "vfx_cyberworm", "vfx_invisible"
    };

    /// <summary>
    /// Each name becomes a child of every player's Controls object, with an Image on an icon child
    /// beneath it.
    /// </summary>
    private static readonly string[] ControlNames =
    {
        "ui_control_dodge", "ui_control_left", "ui_control_right", "ui_control_jump",
        "ui_control_attack", "ui_control_defend", "ui_control_grab", "ui_control_special"
    };

    public static void BuildTitle()
    {
        // GameManager.Awake finds SceneManager and SoundManager with GetComponentInChildren, so
        // both are created as children of this object.
        var tempGameManager = new GameObject("GameManager");
        tempGameManager.AddComponent<GameManager>();

        var tempSound = Child(tempGameManager, "SoundManager");
        var tempSoundManager = tempSound.AddComponent<SoundManager>();
        Set(tempSoundManager, "_clips", Clips.Select(item => new AudioClip(item)).ToList());
        // Both AudioSources sit on the same object: the first added is the music source and the
        // second is the effects source.
        Set(tempSoundManager, "_musicSource", tempSound.AddComponent<AudioSource>());
        Set(tempSoundManager, "_effectsSource", tempSound.AddComponent<AudioSource>());

        var tempTransition = Child(tempGameManager, "ScreenTransition");
        tempTransition.AddComponent<Image>().material = new Material();
        // The SceneManager gets the ScreenTransition that sits on the Image and Material built
        // just above.
        Set(Child(tempGameManager, "SceneManager").AddComponent<SceneManager>(), "_screenTransition", tempTransition.AddComponent<ScreenTransition>());

        new GameObject("TitleScreenLogic").AddComponent<TitleScreenLogic>();
        var tempVersion = new GameObject("VersionNumberText");
        tempVersion.AddComponent<TextMeshProUGUI>();
        tempVersion.AddComponent<VersionNumberText>();
    }

    public static void BuildSelect()
    {
        // The player template lives under an inactive holder. InputManager.Awake, which announces
        // a join, therefore runs only on the copies made for joining players.
        var tempPlayer = Child(Prefab(), "Player");
        // The action names match the cases in InputManager.OnActionTriggered. Move takes one
        // binding for each of the four directions.
        tempPlayer.AddComponent<PlayerInput>().actions = new[]
        {
            new InputAction("Move", binding: "up").AddBinding("down").AddBinding("left").AddBinding("right"),
            new InputAction("North", binding: "north"),
            new InputAction("South", binding: "south"),
            new InputAction("East", binding: "east"),
            new InputAction("West", binding: "west"),
            new InputAction("Shoulder", binding: "shoulder")
        };
        // InputManager must share this object with PlayerInput, since its Awake finds PlayerInput
        // with GetComponent.
        tempPlayer.AddComponent<InputManager>();

        var tempJoin = new GameObject("PlayerInputManager");
        var tempManager = tempJoin.AddComponent<PlayerInputManager>();
        tempManager.playerPrefab = tempPlayer;
        var tempWait = tempJoin.AddComponent<WaitForPlayersToJoin>();
        // Each join that PlayerInputManager reports is passed to WaitForPlayersToJoin.
        tempManager.onPlayerJoined += tempWait.OnPlayerJoined;

        // A single SelectMask serves both players' cursors.
        var tempSelectMask = new GameObject("SelectMask").AddComponent<SelectMask>();
        var tempMasks = new GameObject[MaskObjectNames.Length];
        for (var i = 0; i < tempMasks.Length; i++)
        {
            tempMasks[i] = new GameObject(MaskObjectNames[i]);
            tempMasks[i].AddComponent<Image>().sprite = new Sprite(MaskSpriteName(MaskObjectNames[i].ToLower()));
            // x is (i % 4 - 1.5) * 2. For example, i = 0 gives -3, i = 3 gives 3 and i = 5 gives
            // -1; y is 1 for the top row and -1 for the bottom row.
            tempMasks[i].transform.position = new Vector3((i % 4 - 1.5f) * 2f, i < 4 ? 1f : -1f);
        }

        // A single SpriteLibrary is shared by both hover texts.
        var tempLibrary = Library<SpriteLibrary>("_sprites", ActionSprites());
        for (var i = 0; i < Consts.NUM_PLAYERS; i++)
        {
            // Player 1 sits on the left and player 2 on the right: portrait and hover text go to x
            // = -7 and x = 7.
            var tempSide = i == 0 ? -1f : 1f;
            var tempJoinText = new GameObject($"Player{i + 1}JoinText");
            tempJoinText.AddComponent<TextMeshProUGUI>().text = $"Player {i + 1}: press a button to join";

            var tempUI = new GameObject($"Player{i + 1}MaskSelection");
            var tempPortrait = Child(tempUI, "Portrait", tempSide * 7f);
            var tempPortraitMask = Child(tempPortrait, "Mask").AddComponent<Image>();

            var tempHover = Child(tempUI, "HoverText", tempSide * 7f);
            var tempHoverText = tempHover.AddComponent<MaskHoverText>();
            Set(tempHoverText, "maskNameTextBox", Child(tempHover, "Name").AddComponent<TextMeshProUGUI>());
            Set(tempHoverText, "infoTextBox", Child(tempHover, "Info").AddComponent<TextMeshProUGUI>());
            Set(tempHoverText, "specialinfoTextBox", Child(tempHover, "Special").AddComponent<TextMeshProUGUI>());
            Set(tempHoverText, "maskSprite", Child(tempHover, "Icon").AddComponent<Image>());
            Set(tempHoverText, "_spriteLibrary", tempLibrary);

            var tempCursor = Child(tempUI, "Cursor");
            tempCursor.AddComponent<Image>();
            var tempCursorPlacement = tempCursor.AddComponent<CursorPlacement>();
            Set(tempCursorPlacement, "_playerIndex", i);
            // Player 1's cursor gets 1 and player 2's gets -1, so the two cursors are given
            // opposite vertical offsets.
            Set(tempCursorPlacement, "_offsetY", i == 0 ? 1 : -1);
            // Every cursor receives the same mask array, so indices mean the same thing for both
            // players.
            Set(tempCursorPlacement, "_masks", tempMasks);
            Set(tempCursorPlacement, "_maskHoverText", tempHoverText);
            Set(tempCursorPlacement, "_selectMask", tempSelectMask);
            Set(tempCursorPlacement, "_characterBobbing", tempPortrait.AddComponent<BobbingMotion>());
            Set(tempCursorPlacement, "_characterMask", tempPortraitMask);

            // Field names come from the index; for example, i = 1 gives player2JoinText. Set
            // throws ArgumentException if no such field exists.
            Set(tempWait, $"player{i + 1}JoinText", tempJoinText);
            Set(tempWait, $"player{i + 1}MaskSelectionUI", tempUI);
        }
    }

    public static void BuildBattle()
    {
        // Objects under this inactive holder serve only as templates for Instantiate, looked up by
        // name.
        var tempPrefabs = Prefab();
        var tempObjects = Prefabs.Select(item => Child(tempPrefabs, item)).ToList();
        tempObjects.ForEach(item => item.AddComponent<SpriteRenderer>());
        tempObjects.First(item => item.name == "item_ranged_weapon").AddComponent<RangedWeaponAttack>();
        // The melee weapon keeps its SpriteRenderer on a child named sprite. It joins the list
        // afterwards, so the library holds twelve objects.
        var tempMelee = Child(tempPrefabs, "item_melee_weapon");
        tempMelee.AddComponent<MeleeWeaponAttack>();
        Child(tempMelee, "sprite").AddComponent<SpriteRenderer>();
        tempObjects.Add(tempMelee);

        var tempGameObjects = Library<GameObjectLibrary>("_gameObjects", tempObjects);
        var tempSprites = Library<SpriteLibrary>("_sprites", ActionSprites());
        var tempCharacterSprites = ScriptableObject<CharacterSprites>();
        // One mask sprite is made per string constant on Masks, named through MaskSpriteName.
        Set(tempCharacterSprites, "_masks", Constants(typeof(Masks))
            .Select(item => new CharacterSprites.MaskSprite { Key = item, Sprite = new Sprite(MaskSpriteName(item)) }).ToList());
        // One body sprite is made per CharacterAnimations constant. Every pose places the mask at
        // offset (0, 0.5).
        Set(tempCharacterSprites, "_bodies", Constants(typeof(CharacterAnimations))
            .Select(item => new CharacterSprites.BodySprite { Key = item, Sprite = new Sprite("body_" + item), MaskOffset = new Vector2(0f, 0.5f) }).ToList());

        var tempPlatforms = new List<GameObject>();
        for (var i = 0; i < Consts.NUM_PLATFORMS; i++)
        {
            tempPlatforms.Add(new GameObject("Platform" + i));
            tempPlatforms[i].AddComponent<SpriteRenderer>();
            // x is (i - 2) * 2.5 for five platforms: -5, -2.5, 0, 2.5 and 5, all at y = -0.5.
            tempPlatforms[i].transform.position = new Vector3((i - (Consts.NUM_PLATFORMS - 1) / 2f) * Consts.PLATFORM_WIDTH, Consts.GROUND_YPOS);
        }

        var tempViews = new CharacterViews[Consts.NUM_PLAYERS];
        for (var i = 0; i < Consts.NUM_PLAYERS; i++)
        {
            var tempCharacter = new GameObject($"Character{i + 1}");
            // Characters get both libraries directly, while BattleManager receives the same
            // SpriteLibrary through Set.
            tempViews[i].Character = tempCharacter.AddComponent<Character>();
            tempViews[i].Character.GameObjectLibrary = tempGameObjects;
            tempViews[i].Character.SpriteLibrary = tempSprites;
            tempCharacter.AddComponent<StatusEffectHandler>();
            // Body and Mask are created as children of the Sprites object that holds the changer.
            var tempChanger = Child(tempCharacter, "Sprites").AddComponent<CharacterSpriteChanger>();
            Set(tempChanger, "_charSprites", tempCharacterSprites);
            Set(tempChanger, "_body", Child(tempChanger.gameObject, "Body").AddComponent<SpriteRenderer>());
            Set(tempChanger, "_mask", Child(tempChanger.gameObject, "Mask").AddComponent<SpriteRenderer>());

            var tempHealthBar = new GameObject($"HealthBar{i + 1}");
            tempViews[i].HealthBar = tempHealthBar.AddComponent<HealthBar>();
            // One pip is made per health point, five in all.
            for (var j = 0; j < Consts.NUM_HEALTH; j++)
            {
                var tempPip = Child(tempHealthBar, "Pip" + j);
                // Each pip's _healthBar field holds the pip's own Image.
                Set(tempPip.AddComponent<HealthBarPip>(), "_healthBar", tempPip.AddComponent<Image>());
            }

            var tempQueue = new GameObject($"ActionQueue{i + 1}");
            tempViews[i].ActionQueue = tempQueue.AddComponent<ActionQueue>();
            // One box is made per slot in a turn, three in all, each with an icon Image child.
            for (var j = 0; j < Consts.NUM_ACTIONS_PER_TURN; j++)
            {
                var tempBox = Child(tempQueue, "ActionBox" + j);
                tempBox.AddComponent<ActionBox>();
                Child(tempBox, "icon").AddComponent<Image>();
            }

            var tempControls = new GameObject($"Controls{i + 1}");
            tempViews[i].Controls = tempControls.AddComponent<Controls>();
            foreach (var tempName in ControlNames) Child(Child(tempControls, tempName), "icon").AddComponent<Image>();
            Child(tempControls, "ui_keyboard").AddComponent<TextMeshProUGUI>().text = "keyboard";
        }

        // The views, platforms and the sprite library shared with the characters go to
        // BattleManager.
        var tempBattleManager = new GameObject("BattleManager").AddComponent<BattleManager>();
        Set(tempBattleManager, "_characterViews", tempViews);
        Set(tempBattleManager, "_platforms", tempPlatforms);
        Set(tempBattleManager, "_spriteLibrary", tempSprites);
    }

    /// <summary>
    /// For example, ninja gives mask_ninja.
    /// </summary>
    private static string MaskSpriteName(string mask) => "mask_" + mask;

    /// <summary>Each action's icon for every mask, the queue's state icons and the second tombstone.</summary>
    private static List<Sprite> ActionSprites()
    {
        // Icon names from every mask's action map and every BattleActionIconNames constant are
        // merged; Distinct keeps one sprite per name.
        return Constants(typeof(Masks)).SelectMany(item => ActionFactory.GetActionMap(item).Values.Select(action => action.IconName))
            .Concat(Constants(typeof(BattleActionIconNames)))
            .Append("action_slasher_tombstone2")
            .Distinct().Select(item => new Sprite(item)).ToList();
    }

    private static IEnumerable<string> Constants(Type type)
    {
        // Every public static field is read, const fields included, and cast to string; a
        // non-string field would throw InvalidCastException.
        return type.GetFields(BindingFlags.Public | BindingFlags.Static).Select(item => (string)item.GetValue(null));
    }

    /// <summary>An inactive holder, so its prefabs are neither awake nor shown.</summary>
    private static GameObject Prefab()
    {
        var tempHolder = new GameObject("Prefabs");
        tempHolder.SetActive(false);
        return tempHolder;
    }

    private static GameObject Child(GameObject parent, string name, float x = 0f)
    {
        var tempChild = new GameObject(name);
        tempChild.transform.SetParent(parent.transform);
        // Only x is set, from the optional argument, so children line up on their parent's origin
        // unless an offset is given.
        tempChild.transform.localPosition = new Vector3(x, 0f);
        return tempChild;
    }

    /// <summary>
    /// The object is named after its type; for example, SpriteLibrary gives SpriteLibrary.
    /// </summary>
    private static T ScriptableObject<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };

    /// <summary>
    /// Creates the library and fills its one list field by name.
    /// </summary>
    private static T Library<T>(string field, object items) where T : ScriptableObject, new()
    {
        var tempLibrary = ScriptableObject<T>();
        Set(tempLibrary, field, items);
        return tempLibrary;
    }

    /// <summary>Sets a serialized field, private ones included, as the editor's inspector does.</summary>
    private static void Set(object target, string field, object value)
    {
        var tempType = target.GetType();
        FieldInfo tempField;
        // GetField does not return private fields declared on base types, so the lookup walks up
        // the hierarchy. Past object it throws ArgumentException naming the field.
        while ((tempField = tempType.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) == null)
            tempType = tempType.BaseType ?? throw new ArgumentException(field);
        tempField.SetValue(target, value);
    }
}
