// Stand-in for ElleLia.VF.Construction: blueprints and the constructions placed in the scene.
using System.Collections.Generic;
using System.Linq;
using ElleLia.VF.Construction.Data;
using UnityEngine;

namespace ElleLia.VF.Construction.Data
{
    public enum ConstructionType
    {
        Bridge
    }

    public class ConstructionBlueprintSO : ScriptableObject
    {
        public ConstructionType ConstructionType { get; set; }
    }
}

namespace ElleLia.VF.Construction.Logic
{
    public enum ConstructionState
    {
        Blueprint,
        Construction
    }

    public interface IConstruction
    {
        ConstructionState State { get; }
        ConstructionBlueprintSO Blueprint { get; }
    }

    public interface IConstructionSceneManager
    {
        IConstruction[] GetAll(ConstructionType p_type);
    }

    public class PlacedConstruction : IConstruction
    {
        public ConstructionState State { get; set; }
        public ConstructionBlueprintSO Blueprint { get; set; }
    }

    public class ConstructionSceneManager : IConstructionSceneManager
    {
        public List<IConstruction> PlacedConstructions { get; } = new();

        public IConstruction[] GetAll(ConstructionType p_type) => PlacedConstructions.Where(p_construction => p_construction.Blueprint.ConstructionType == p_type).ToArray();
    }
}
