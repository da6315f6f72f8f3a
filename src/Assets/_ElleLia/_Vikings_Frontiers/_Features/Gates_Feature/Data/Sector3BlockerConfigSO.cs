/*
 * Asset of designer-set data for the Sector III blocker: a zone damage amount, a list of
 * RituralConfigSO rituals, a tutorial note and a bridge blueprint. All four are set in the
 * inspector and exposed only through read-only properties.
 */
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Gods.Data;
using ElleLia.VF.Tutorial.Notes.Logic;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Gates.Logic
{
    [CreateAssetMenu(menuName = "Configs/Gates/Sector III Blocker Config")]
    public class Sector3BlockerConfigSO : ScriptableObject
    {
        [SerializeField]
        private float _damageInZone;

        [SerializeField]
        private RituralConfigSO[] _ritualsToPerformed;

        [SerializeField]
        private TutorialNoteSO _unlockSectorNote;

        [SerializeField]
        private ConstructionBlueprintSO _bridgeBlueprint;

        public float DamageInZone => _damageInZone;
        /// <summary>
        /// Returns the serialized array itself, so a caller that changes its elements changes the
        /// asset's data.
        /// </summary>
        public RituralConfigSO[] RitualsToPerformed => _ritualsToPerformed;
        public TutorialNoteSO UnlockSectorNote => _unlockSectorNote;
        public ConstructionBlueprintSO BridgeBlueprint => _bridgeBlueprint;
    }
}
