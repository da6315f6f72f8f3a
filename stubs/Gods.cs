// Stand-in for ElleLia.VF.Gods: gods, rituals and the scene's performed rituals.
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Gods.Data;
using UnityEngine;

namespace ElleLia.VF.Gods.Data
{
    public class GodDefinitionSO : ScriptableObject
    {
    }

    public class RituralConfigSO : DatabaseElementSO
    {
    }
}

namespace ElleLia.VF.Gods.Logic
{
    public interface IRitualsSceneManager
    {
        event Action<GodDefinitionSO, RituralConfigSO> OnRitualPerformed;
    }

    public class RitualsSceneManager : IRitualsSceneManager
    {
        public event Action<GodDefinitionSO, RituralConfigSO> OnRitualPerformed;

        public void PerformRitual(GodDefinitionSO p_god, RituralConfigSO p_ritual) => OnRitualPerformed?.Invoke(p_god, p_ritual);
    }
}
