/// <summary>
/// Two tiers of battle action; Normal is the default value.
/// </summary>
public enum BattleActionTier
{
    Normal,
    Special
}
