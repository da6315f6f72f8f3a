/*
 * Unity asset, created from the UI/Gameplay/Gates menu, that builds an ElevatorUiPanel controller
 * from the base data passed by reference.
 */
using ElleLia.Core.UI.Logic;
using UnityEngine;

namespace ElleLia.VF.Gates.Presentation
{
    [CreateAssetMenu(menuName = "UI/Gameplay/Gates/Elevator UI Panel")]
    public class ElevatorUiPanelSchemeSO : PanelControllerSchemeSO
    {
        public override PanelController CreatePanelController(ref PanelControllerBaseData p_baseData)
        {
            return new ElevatorUiPanel(ref p_baseData);
        }
    }
}
