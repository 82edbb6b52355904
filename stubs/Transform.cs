// Stand-in for Unity's Transform, so that the game's scripts run outside the engine. World position
// follows the parents' positions and scales; rotation is kept as Euler angles and does not move children.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [SerializeField] private Vector3 _localPosition;
        [SerializeField] private Vector3 _localScale = Vector3.one;
        [SerializeField] private Quaternion _localRotation = Quaternion.identity;
        private Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Transform parent => _parent;
        public int childCount => _children.Count;
        public Transform GetChild(int index) => _children[index];

        public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
        public Vector3 localScale { get => _localScale; set => _localScale = value; }

        public Vector3 lossyScale => _parent ? Vector3.Scale(_parent.lossyScale, _localScale) : _localScale;

        public Vector3 position
        {
            // World position here uses only the parents' positions and scales, never their
            // rotation. In Unity a rotated parent also turns its children's offsets.
            get => _parent ? _parent.position + Vector3.Scale(_parent.lossyScale, _localPosition) : _localPosition;
            set
            {
                if (!_parent)
                {
                    _localPosition = value;
                    return;
                }

                var tempScale = _parent.lossyScale;
                var tempOffset = value - _parent.position;
                _localPosition = new Vector3(Divide(tempOffset.x, tempScale.x), Divide(tempOffset.y, tempScale.y), Divide(tempOffset.z, tempScale.z));
            }
        }

        public Quaternion rotation
        {
            // Rotations combine by adding Euler angles, unlike Unity, which multiplies
            // quaternions.
            get => _parent ? new Quaternion(_parent.rotation.eulerAngles + _localRotation.eulerAngles) : _localRotation;
            set => _localRotation = _parent ? new Quaternion(value.eulerAngles - _parent.rotation.eulerAngles) : value;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            _localRotation = new Quaternion(_localRotation.eulerAngles + new Vector3(xAngle, yAngle, zAngle));
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            var tempPosition = position;
            Attach(parent);
            if (worldPositionStays) position = tempPosition;
            Engine.Refresh(gameObject, true);
        }

        internal void Attach(Transform parent)
        {
            _parent?._children.Remove(this);
            _parent = parent;
            _parent?._children.Add(this);
        }

        private static float Divide(float value, float scale) => scale == 0f ? value : value / scale;
    }
}
