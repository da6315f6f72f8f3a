/*
 * Marks the elevator lever as an interactable object manager, adding no members.
 */
using ElleLia.VF.Interaction.Logic;

namespace ElleLia.VF.Gates.Logic
{
    public interface IElevatorLeverObjectManager : IInteractableObjectManager
    {
    }
}
