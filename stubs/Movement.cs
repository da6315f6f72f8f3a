// Stand-in for ElleLia.VF.Movement: the player's movement, which can be frozen.
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.VF.Movement.Logic
{
    public interface IMovementPlayerManager
    {
        void ToggleFreeze(bool p_freeze);
        void SetFootPosition(Vector3 p_position);
        void OverrideRotationY(float p_rotationY);
    }

    public class MovementPlayerManager(IObjectContainer p_container) : LogicManager<IObjectContainer>(p_container), IMovementPlayerManager
    {
        public bool IsFrozen { get; private set; }

        public void ToggleFreeze(bool p_freeze) => IsFrozen = p_freeze;
        public void SetFootPosition(Vector3 p_position) => Container.GameObject.transform.position = p_position;
        public void OverrideRotationY(float p_rotationY) => Container.GameObject.transform.rotation = Quaternion.Euler(0, p_rotationY, 0);
    }
}
