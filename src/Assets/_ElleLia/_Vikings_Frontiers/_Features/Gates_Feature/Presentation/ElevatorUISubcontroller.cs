/*
 * Fills the interaction prompt UI for elevator levers. Initialize must run first: it looks up the
 * interaction definition with a fixed ID in the project's interaction database, gets the
 * interaction scene manager, and caches three text fields from the UI element by their reference
 * names. Setup then writes the lever's name, the input binding string and the first interaction
 * text into those fields.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Data;
using ElleLia.VF.Gates.Logic;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Interaction.Presentation;
using TMPro;
using UnityEngine;

namespace ElleLia.VF.Gates.Presentation
{
    public class ElevatorUISubcontroller : IInteractionSubcontroller
    {
        public uint InteractionUIPanelIndex => 0u;
        public uint InteractionDefinitionID => 458787u;

        private IInteractionSceneManager _interactionSceneManager;
        private InteractionDefinitionSO _interactionDefinition;

        private TextMeshProUGUI _objName;
        private TextMeshProUGUI _inputText;
        private TextMeshProUGUI _interactionText;
        
        public void Initialize(UiElement p_uiElement, ISceneContainer p_container)
        {
            InteractionsDatabaseSO interactions = p_container.Project.Databases.GetElement<InteractionsDatabaseSO>(true);
            _interactionDefinition = interactions.GetElementByID(InteractionDefinitionID, true);
            _interactionSceneManager = p_container.GetElement<IInteractionSceneManager>(true);
            
            _objName = p_uiElement.GetReference<TextMeshProUGUI>("Object Name");
            _inputText = p_uiElement.GetReference<TextMeshProUGUI>("Input Text");
            _interactionText = p_uiElement.GetReference<TextMeshProUGUI>("Action Text");
        }

        public void Setup(IInteractableObjectManager p_interactable, RaycastHit p_raycastHit)
        {
            // Any interactable that is not an ElevatorLeverObjectManager leaves the texts as they
            // are, so they keep whatever the last lever wrote.
            if (p_interactable is not ElevatorLeverObjectManager mgr)
            {
                return;
            }

            _objName.text = mgr.InteractableName;
            _inputText.text = _interactionSceneManager.GetInputBindingString(_interactionDefinition.Input);
            _interactionText.text = _interactionDefinition.GetInteractionText(0);
        }

        /// <summary>
        /// Nothing to undo here: this class holds no subscriptions, and the next Setup overwrites
        /// the texts.
        /// </summary>
        public void Disable()
        {
            
        }
    }
}
