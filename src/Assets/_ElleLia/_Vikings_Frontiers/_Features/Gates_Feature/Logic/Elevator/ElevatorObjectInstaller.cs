/*
 * When Install runs, builds an ElevatorLeverObjectManager from the inherited Container, the lever
 * config and a target point, and keeps no reference to it.
 */
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.VF.Gates.Logic
{
    public class ElevatorObjectInstaller : ObjectContainerInstaller
    {
        [SerializeField]
        private ElevatorLeverConfigSO _config;
        
        [SerializeField]
        private Transform _targetPoint;
        
        public override void Install()
        {
            new ElevatorLeverObjectManager(Container, _config, _targetPoint);
        }
    }
}
