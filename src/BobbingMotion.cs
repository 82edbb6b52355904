/*
 * Moves its object up and down along a sine of a growing phase, centred on the local position it
 * starts at. IncreaseSpeed raises the rate, for example from 2 to 4 radians per second.
 */
using UnityEngine;

public class BobbingMotion : MonoBehaviour
{
    [SerializeField] private float _amplitude = 0.1f;
    [SerializeField] private float _speed = 2f;
    [SerializeField] private float _speedIncrease = 2f;

    private Vector3 _startPosition;
    private float _phase;

    private void Start()
    {
        _startPosition = transform.localPosition;
    }

    private void Update()
    {
        _phase += Time.deltaTime * _speed;
        transform.localPosition = _startPosition + new Vector3(0f, Mathf.Sin(_phase) * _amplitude);
    }

    public void IncreaseSpeed()
    {
        _speed += _speedIncrease;
    }
}
