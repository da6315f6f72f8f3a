/*
 * Holds designer-set data for an elevator lever, a localized display name and a fade duration in
 * seconds, exposed only through read-only properties.
 */
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Gates.Logic
{
    [CreateAssetMenu(menuName = "Configs/Gates/Elevator Lever Config")]
    internal class ElevatorLeverConfigSO : ScriptableObject
    {
        [SerializeField]
        private LocalizedString _name;

        [SerializeField]
        private float _realtimeFadeSeconds;

        public LocalizedString Name => _name;
        public float RealtimeFadeSeconds => _realtimeFadeSeconds;
    }
}
