/*
 * Lets an instigator interact with an elevator lever. The manager holds at most one interaction at
 * a time: TryCreateInteraction creates it, and it is cleared when it finishes. After creating one,
 * AssignToInteraction must be called to hook its start and finish events. Starting freezes the
 * instigator's movement and disables scene input, and finishing restores both.
 * MoveInstigatorToTarget moves the instigator onto the target point while an interaction is held.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Input.Logic;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Movement.Logic;
using UnityEngine;

namespace ElleLia.VF.Gates.Logic
{
    using Interaction = ElleLia.VF.Interaction.Logic.Interaction;
    internal class ElevatorLeverObjectManager : LogicManager<IObjectContainer>, IElevatorLeverObjectManager
    {
        public event Action OnInteractableUpdate;
        
        private readonly ElevatorLeverConfigSO _config;
        private readonly Transform _targetPoint;
        private readonly IInputSceneManager _inputSceneManager;
        
        /// <summary>
        /// Null while idle; a non-null value blocks new interactions until InteractionFinishHandler
        /// clears it.
        /// </summary>
        private ElevatorInteraction _interaction;
        
        public ElevatorLeverConfigSO Config => _config;
        public ElevatorInteraction Interaction => _interaction;
        public Transform DetectableTransform => Container.GameObject.transform;
        public string InteractableName => _config.Name.GetLocalizedString();
        public bool CanBeSelected => true;
        public InteractionDefinitionSO InteractionDefinition { get; }

        public ElevatorLeverObjectManager(IObjectContainer p_container, ElevatorLeverConfigSO p_config, Transform p_targetPoint) : base(p_container)
        {
            _config = p_config;
            _targetPoint = p_targetPoint;
            _inputSceneManager = Container.Scene.GetElement<IInputSceneManager>(true);
            InteractionDefinition = Container.Scene.Project.Databases.GetDatabaseElement<InteractionDefinitionSO>(458787u, true);
        }

        public bool TryCreateInteraction(IInteractionObjectManager p_instigator, RaycastHit p_hitData, out Interaction p_interaction)
        {
            // A request made while an interaction is active is refused with a null out value, so
            // only one instigator uses the lever at a time.
            if (_interaction != null)
            {
                p_interaction = null;
                return false;   
            }
            
            _interaction = new ElevatorInteraction(p_instigator, this);
            p_interaction = _interaction;
            return true;
        }

        /// <summary>
        /// Call only after a successful TryCreateInteraction, because _interaction is dereferenced
        /// without a null check.
        /// </summary>
        public void AssignToInteraction()
        {
            _interaction.OnStartInteraction += InteractionStartHandler;
            _interaction.OnFinishInteraction += InteractionFinishHandler;
        }
        
        private void InteractionStartHandler()
        {
            _interaction.Movement.ToggleFreeze(true);
            _inputSceneManager.DisableInput();
        }

        private void InteractionFinishHandler()
        {
            _interaction.Movement.ToggleFreeze(false);
            _inputSceneManager.EnableInput();
            // Clearing the field lets TryCreateInteraction succeed again for the next request.
            _interaction = null;
        }

        /// <summary>
        /// Needs an active interaction. Only the target's yaw is applied, so its pitch and roll
        /// have no effect.
        /// </summary>
        internal void MoveInstigatorToTarget()
        {
            _interaction.Movement.SetFootPosition(_targetPoint.position);
            _interaction.Movement.OverrideRotationY(_targetPoint.rotation.eulerAngles.y);
        }
    }

    internal sealed class ElevatorInteraction : Interaction
    {
        public IMovementPlayerManager Movement { get; }

        public ElevatorInteraction(IInteractionObjectManager p_instigator, IInteractableObjectManager p_interactable) : base(p_instigator, p_interactable)
        {
            // The movement manager is looked up once per interaction, when the interaction is
            // created.
            Movement = p_instigator.Container.GetElement<IMovementPlayerManager>(true);
        }
    }
}
