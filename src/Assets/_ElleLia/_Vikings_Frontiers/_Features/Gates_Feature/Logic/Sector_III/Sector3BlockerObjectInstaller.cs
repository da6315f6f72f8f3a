/*
 * Scene component that builds a Sector3BlockerObjectManager on Install from the inherited
 * Container, the config, the blocker object and the fog volumes. It keeps that manager and
 * forwards trigger enter and exit events to it.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Gods.Data;
using ElleLia.VF.Tutorial.Notes.Logic;
using UnityEngine;

namespace ElleLia.VF.Gates.Logic
{
    internal class Sector3BlockerObjectInstaller : ObjectContainerInstaller
    {
        [SerializeField]
        private Sector3BlockerConfigSO _config;

        [SerializeField]
        private GameObject _blocker;

        [SerializeField]
        private GameObject _fogVolumes;

        private Sector3BlockerObjectManager _manager;
        
        public override void Install()
        {
            _manager = new Sector3BlockerObjectManager(Container, _config, _blocker, _fogVolumes);
        }

        internal void OnTriggerEnter(Collider p_collider)
        {
            // The null-conditional call drops trigger events that arrive before Install has run,
            // instead of throwing.
            _manager?.OnTriggerEnter(p_collider);
        }
        
        internal void OnTriggerExit(Collider p_collider)
        {
            _manager?.OnTriggerExit(p_collider);
        }
    }
}
