/// <summary>
/// Builds the status effect object for a type, passing the character and object library to its
/// constructor. None and any unlisted type return null, so callers must filter them, as
/// StatusEffectHandler.Add does for None.
/// </summary>
public class StatusEffectFactory
{
    public static BaseStatusEffect GetStatusEffect(StatusEffectType type, Character character, GameObjectLibrary gameObjectLibrary)
    {
        switch (type)
        {
            case StatusEffectType.Bleed:
                return new BleedStatusEffect(character, gameObjectLibrary);

            case StatusEffectType.Burn:
                return new BurnStatusEffect(character, gameObjectLibrary);

            case StatusEffectType.CyberWorm:
                return new CyberWormStatusEffect(character, gameObjectLibrary);

            case StatusEffectType.Invisible:
                return new InvisibleStatusEffect(character, gameObjectLibrary);

            case StatusEffectType.Poison:
                return new PoisonStatusEffect(character, gameObjectLibrary);

            case StatusEffectType.None:
            default:
                return null;
        }
    }
}
