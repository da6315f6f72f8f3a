/*
 * Fades a canvas group to opaque and back around an elevator lever interaction, moving the player
 * while the screen is covered. When the player starts interacting with an elevator lever, the
 * lever is recorded and the alpha fades from 0 to 1 over half the lever's RealtimeFadeSeconds.
 * MoveInstigatorToTarget is then called, the alpha fades back to 0 over the other half, and
 * finally the lever's interaction is finished and the panel hidden. Interactions with anything
 * other than an elevator lever are ignored.
 */
namespace ElleLia.VF.Gates.Presentation
{
    using ElleLia.Core.UI.Logic;
    using ElleLia.Core.UI.Presentation;
    using ElleLia.VF.Gates.Logic;
    using ElleLia.VF.Interaction.Logic;
    using DG.Tweening;
    using UnityEngine;

    /// <summary>
    /// Panel for handler black screen fadeIn/out on elevator transport.
    /// </summary>
    public class ElevatorUiPanel : PanelController
    {
        private IInteractionPlayerManager _interactionPlayerManager;
        private ElevatorLeverObjectManager _currentElevatorLever;
        private CanvasGroup _canvasGroup;

        public ElevatorUiPanel(ref PanelControllerBaseData p_baseData) : base(ref p_baseData)
        {
            this._interactionPlayerManager =
                SceneContainer.Project.Player.GetElement<IInteractionPlayerManager>(true);
            
            this._interactionPlayerManager.OnStartInteraction += this.PlayerStartInteractionHandler;
        }

        public override void OnStart()
        {
            // The canvas group comes from the second panel element. OnStart must run before any
            // lever interaction, or _canvasGroup is still null when the fade starts.
            this._canvasGroup = this.PanelReferences.PanelElements[1].GetReference<CanvasGroup>("Canvas_Group");
        }
        
        public override void OnDispose()
        {
            this._interactionPlayerManager.OnStartInteraction -= this.PlayerStartInteractionHandler;
        }

        private void PlayerStartInteractionHandler(IInteractableObjectManager p_interactable, RaycastHit p_hit)
        {
            if (p_interactable is not ElevatorLeverObjectManager elevatorLever)
            {
                return;
            }

            // If a previous lever's transition is still running, its interaction is ended before
            // the new lever takes over.
            if (this._currentElevatorLever != null)
            {
                this._currentElevatorLever.Interaction?.FinishInteraction();
            }

            this._currentElevatorLever = elevatorLever;
            // Killing running tweens keeps a previous fade's OnComplete from firing for the new
            // lever.
            this._canvasGroup.DOKill();
            this._canvasGroup.alpha = 0;
            // Example: RealtimeFadeSeconds 2 gives 1 second to opaque, then 1 second back.
            this._canvasGroup.DOFade(1, this._currentElevatorLever.Config.RealtimeFadeSeconds / 2)
                .SetEase(Ease.Linear).OnComplete(this.FinishFadeOutHandler);

            this.ShowHidePanel(true, false);
        }

        private void FinishFadeOutHandler()
        {
            // The move happens while the canvas is fully opaque.
            this._currentElevatorLever.MoveInstigatorToTarget();
            this._canvasGroup.DOFade(0, this._currentElevatorLever.Config.RealtimeFadeSeconds / 2)
                .SetEase(Ease.Linear).OnComplete(this.FinishFadeInHandler);
        }

        private void FinishFadeInHandler()
        {
            this._currentElevatorLever.Interaction.FinishInteraction();
            // Clearing the field keeps the next interaction from finishing this lever's
            // interaction again.
            this._currentElevatorLever = null;
            this.ShowHidePanel(false, false);
        }
    }
}
