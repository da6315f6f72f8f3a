// The game around the feature: containers, stand-in managers, assets, player, frames, Unity's serializer.
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Combat.Logic;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Gates.Logic;
using ElleLia.VF.Gods.Data;
using ElleLia.VF.Gods.Logic;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Movement.Logic;
using ElleLia.VF.Tutorial.Notes.Logic;
using UnityEngine;
using UnityEngine.Localization;

/// <summary>
/// Drives the feature in a test setting: it builds the project and scene containers, registers the
/// managers and assets, adds objects and advances time frame by frame.
/// </summary>
internal class Game
{
    /// <summary>
    /// Every container passed through Start, in insertion order; Frame ticks them in that same
    /// order.
    /// </summary>
    private readonly List<ObjectContainer> _objects = new();

    // Assets: interaction 458787 and its binding, the lever's name, Sector III's config (10 damage a second, rituals 1 and 2).
    internal Game()
    {
        // Project and Scene are property initializers, so they already exist when the constructor
        // body runs. The save manager is registered on the project, and the other managers on the
        // scene.
        Scene.Project = Project;
        Project.AddElement(Saves);
        foreach (object manager in new object[] { Input, Interactions, Rituals, Constructions, new TutorialNotesSceneManager() })
        {
            Scene.AddElement(manager);
        }

        InteractionDefinitionSO pull = ScriptableObject.CreateInstance<InteractionDefinitionSO>();
        pull.ElementID = 458787u;
        pull.Input = "Interact";
        pull.InteractionTexts = new[] { "Pull" };
        InteractionsDatabaseSO interactions = ScriptableObject.CreateInstance<InteractionsDatabaseSO>();
        interactions.Elements.Add(pull);
        Interactions.Bindings["Interact"] = "E";
        LocalizedString.SelectedLocaleTable["lever"] = "Elevator Lever";

        DatabaseSO<RituralConfigSO> rituals = ScriptableObject.CreateInstance<DatabaseSO<RituralConfigSO>>();
        // Creates two ritual configs with ElementID 1 and 2. The [^1] index refers to the config
        // just added.
        for (uint id = 1; id <= 2; id++)
        {
            rituals.Elements.Add(ScriptableObject.CreateInstance<RituralConfigSO>());
            rituals.Elements[^1].ElementID = id;
        }

        Project.Databases.Add(interactions);
        Project.Databases.Add(rituals);
        ConstructionBlueprintSO bridge = ScriptableObject.CreateInstance<ConstructionBlueprintSO>();
        bridge.ConstructionType = ConstructionType.Bridge;
        // These values go into private fields through reflection, the way Unity's serializer would
        // fill them from an asset.
        Serialize(Sector3, "_damageInZone", 10f);
        Serialize(Sector3, "_ritualsToPerformed", rituals.Elements.ToArray());
        Serialize(Sector3, "_unlockSectorNote", ScriptableObject.CreateInstance<TutorialNoteSO>());
        Serialize(Sector3, "_bridgeBlueprint", bridge);
    }

    internal ProjectContainer Project { get; } = new GameObject().AddComponent<ProjectContainer>();
    internal SceneContainer Scene { get; } = new GameObject().AddComponent<SceneContainer>();
    internal SaveProjectManager Saves { get; } = new();
    internal InputSceneManager Input { get; } = new();
    internal InteractionSceneManager Interactions { get; } = new();
    internal RitualsSceneManager Rituals { get; } = new();
    internal ConstructionSceneManager Constructions { get; } = new();
    internal Sector3BlockerConfigSO Sector3 { get; } = ScriptableObject.CreateInstance<Sector3BlockerConfigSO>();
    /// <summary>
    /// Needs a player already set on the project, as AddPlayer does. It returns the first Collider
    /// on that player's GameObject.
    /// </summary>
    internal Collider Player => Project.Player.GameObject.GetComponents<Collider>()[0];
    internal float Health => Project.Player.GetElement<HealthObjectManager>(true).Health;

    /// <summary>
    /// The field must be an instance field that is not public and is declared on the target's
    /// runtime type. A misspelled name makes GetField return null, so SetValue then throws a
    /// NullReferenceException.
    /// </summary>
    internal static void Serialize(object p_target, string p_field, object p_value)
        => p_target.GetType().GetField(p_field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(p_target, p_value);

    /// <summary>
    /// Adds a new container to the GameObject, then registers and initializes it through Start.
    /// </summary>
    internal ObjectContainer AddObject(GameObject p_gameObject) => Start(p_gameObject.AddComponent<ObjectContainer>());

    // The lever: its target point is (0, 12, 5), facing 90; its fade takes 1 s.
    internal ElevatorLeverObjectManager AddLever()
    {
        // The config and target point are written into the installer before AddObject, so they are
        // already set when the container is initialized.
        ElevatorLeverConfigSO config = ScriptableObject.CreateInstance<ElevatorLeverConfigSO>();
        Serialize(config, "_name", new LocalizedString("lever"));
        Serialize(config, "_realtimeFadeSeconds", 1f);
        Transform target = new GameObject().transform;
        target.position = new Vector3(0, 12, 5);
        target.rotation = Quaternion.Euler(0, 90, 0);
        ElevatorObjectInstaller installer = new GameObject().AddComponent<ElevatorObjectInstaller>();
        Serialize(installer, "_config", config);
        Serialize(installer, "_targetPoint", target);
        return AddObject(installer.gameObject).GetElement<ElevatorLeverObjectManager>(true);
    }

    internal ObjectContainer AddPlayer()
    {
        GameObject player = new GameObject { tag = "Player" };
        player.AddComponent<Collider>();
        // The health, interaction and movement managers are built on the container before it
        // becomes the project's player. Start then initializes it with all three in place, with
        // health at 100.
        ObjectContainer container = player.AddComponent<ObjectContainer>();
        new HealthObjectManager(container, 100);
        new InteractionPlayerManager(container);
        new MovementPlayerManager(container);
        Project.SetPlayer(container);
        return Start(container);
    }

    internal void Frame(float p_deltaTime)
    {
        // Sets the stub's global delta time first, then advances DOTween with the same value for
        // both scaled and unscaled time, then ticks the containers. A tween driven by real time
        // therefore moves at the same rate as game time.
        Time.deltaTime = p_deltaTime;
        DOTween.ManualUpdate(p_deltaTime, p_deltaTime);
        _objects.ForEach(p_container => p_container.Tick());
    }

    private ObjectContainer Start(ObjectContainer p_container)
    {
        // The container is added to the tick list before Initialize, so it is ticked from the next
        // Frame call onward.
        _objects.Add(p_container);
        p_container.Initialize(Scene);
        return p_container;
    }
}
