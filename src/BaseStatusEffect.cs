using DG.Tweening;
using UnityEngine;

public abstract class BaseStatusEffect
{
    private const float SHAKE_DURATION = 0.25f;
    private const float SHAKE_STRENGTH = 0.25f;

    protected Character _character;
    protected int _damage;
    protected int _timerStart;

    private GameObjectLibrary _gameObjectLibrary;
    private GameObject _vfx;

    public StatusEffectType Type { get; protected set; }
    public int Timer { get; protected set; }

    protected BaseStatusEffect(Character character, GameObjectLibrary gameObjectLibrary)
    {
        _character = character;
        _gameObjectLibrary = gameObjectLibrary;
    }

    /// <summary>
    /// Restarts the timer as a new effect's: the tick on which the effect is applied counts as
    /// the first.
    /// </summary>
    public void ResetTimer()
    {
        Timer = _timerStart + 1;
    }

    public virtual void ProcessFromAction(BattleActionType type) { }
    public virtual void ProcessFromTurnStart() { }

    /// <summary>
    /// StatusEffectHandler drops the effect once Timer reaches 0.
    /// </summary>
    public virtual void ProcessFromTick()
    {
        Timer--;

        if (Timer == 0) RemoveVfx();
    }

    public virtual void RemoveVfx()
    {
        if (_vfx) Object.Destroy(_vfx);
    }

    /// <summary>
    /// original keeps the prefab's own local offset and scale under the character; otherwise the
    /// vfx sits at the character's origin.
    /// </summary>
    protected void AddVfx(string name, bool original)
    {
        var tempPrefab = _gameObjectLibrary.GetByName(name);
        if (tempPrefab == null) return;

        _vfx = original
            ? Object.Instantiate(tempPrefab, _character.transform)
            : Object.Instantiate(tempPrefab, _character.transform.position, Quaternion.identity, _character.transform);
    }

    protected void AnimateTemporarilyShake()
    {
        _character.transform.DOShakePosition(SHAKE_DURATION, SHAKE_STRENGTH);
    }
}
