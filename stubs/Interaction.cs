// Stand-in for ElleLia.VF.Interaction: definitions, interactions, the player's interacting and input bindings.
using System;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Interaction.Data;
using UnityEngine;

namespace ElleLia.VF.Interaction.Data
{
    public class InteractionDefinitionSO : DatabaseElementSO
    {
        public string Input { get; set; }
        public string[] InteractionTexts { get; set; }

        public string GetInteractionText(int p_index) => InteractionTexts[p_index];
    }

    public class InteractionsDatabaseSO : DatabaseSO<InteractionDefinitionSO>
    {
    }
}

namespace ElleLia.VF.Interaction.Logic
{
    public abstract class Interaction
    {
        protected Interaction(IInteractionObjectManager p_instigator, IInteractableObjectManager p_interactable)
        {
        }

        public event Action OnStartInteraction;
        public event Action OnFinishInteraction;

        public void StartInteraction() => OnStartInteraction?.Invoke();
        public void FinishInteraction() => OnFinishInteraction?.Invoke();
    }

    public interface IInteractableObjectManager
    {
        bool TryCreateInteraction(IInteractionObjectManager p_instigator, RaycastHit p_hitData, out Interaction p_interaction);
        void AssignToInteraction();
    }

    public interface IInteractionObjectManager
    {
        IObjectContainer Container { get; }
    }

    public interface IInteractionPlayerManager
    {
        event Action<IInteractableObjectManager, RaycastHit> OnStartInteraction;
    }

    public interface IInteractionSceneManager
    {
        string GetInputBindingString(string p_input);
    }

    public class InteractionPlayerManager(IObjectContainer p_container) : LogicManager<IObjectContainer>(p_container), IInteractionPlayerManager, IInteractionObjectManager
    {
        public event Action<IInteractableObjectManager, RaycastHit> OnStartInteraction;

        public bool Interact(IInteractableObjectManager p_interactable, RaycastHit p_hit)
        {
            if (!p_interactable.TryCreateInteraction(this, p_hit, out Interaction interaction))
            {
                return false;
            }

            p_interactable.AssignToInteraction();
            interaction.StartInteraction();
            OnStartInteraction?.Invoke(p_interactable, p_hit);
            return true;
        }
    }

    public class InteractionSceneManager : IInteractionSceneManager
    {
        public Dictionary<string, string> Bindings { get; } = new();

        public string GetInputBindingString(string p_input) => Bindings[p_input];
    }
}

namespace ElleLia.VF.Interaction.Presentation
{
    public interface IInteractionSubcontroller
    {
    }
}
