/*
 * Drives the Gates feature through seven scenarios, each on a fresh Game: an elevator ride by
 * lever, the lever's prompt, and the Sector 3 blocker's zone, rituals, bridge check, save and
 * load, and a player added after the blocker. Each job reports named steps with a value through
 * the callback it is given; Main prints both, while the tests keep only the values. Jobs step time
 * themselves with game.Frame, so the order of Interact, Frame and snapshot calls fixes what each
 * reported state shows.
 */
using System;
using System.IO;
using System.Linq;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.UI.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.Core.UI.Presentation;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Gates.Logic;
using ElleLia.VF.Gates.Presentation;
using ElleLia.VF.Gods.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Movement.Logic;
using TMPro;
using UnityEngine;

// The start: runs each job of the Gates feature, printing what it sees step by step. The tests run them too.
internal static class GatesJobs
{
    private static readonly GodDefinitionSO _god = ScriptableObject.CreateInstance<GodDefinitionSO>();

    private static void Main()
    {
        foreach (Action<Action<string, object>> job in new Action<Action<string, object>>[] { Ride, Prompt, Zone, Rituals, Bridge, SaveAndLoad, LatePlayer })
        {
            Console.WriteLine($"== {job.Method.Name}");
            job((p_step, p_state) => Console.WriteLine($"{p_step}: {p_state}"));
        }
    }

    /// <summary>
    /// Builds an elevator panel whose visibility and alpha can be read, then pulls a lever and
    /// steps 0.25 s frames; the tests expect the panel shown at alpha 0 on the pull, half faded at
    /// +0.25 s, opaque with the player moved and turned at +0.5 s, and hidden with control back at
    /// +1 s.
    /// </summary>
    internal static void Ride(Action<string, object> p_see)
    {
        Game game = new();
        ObjectContainer player = game.AddPlayer();
        GameObject panel = new();
        panel.SetActive(false);
        UiElement screen = panel.AddComponent<UiElement>();
        CanvasGroup canvasGroup = panel.AddComponent<CanvasGroup>();
        // The CanvasGroup registered under "Canvas_Group" is the one whose alpha See reports.
        screen.References["Canvas_Group"] = canvasGroup;
        PanelReferences references = panel.AddComponent<PanelReferences>();
        references.PanelElements = new[] { panel.AddComponent<UiElement>(), screen };
        PanelControllerBaseData data = new() { SceneContainer = game.Scene, PanelReferences = references };
        ScriptableObject.CreateInstance<ElevatorUiPanelSchemeSO>().CreatePanelController(ref data).OnStart();

        ElevatorLeverObjectManager lever = game.AddLever();
        InteractionPlayerManager interaction = player.GetElement<InteractionPlayerManager>(true);
        MovementPlayerManager movement = player.GetElement<MovementPlayerManager>(true);
        Transform body = player.GameObject.transform;
        // Snapshot of position, yaw, panel visibility and alpha, freeze flag and the scene's input
        // switch, taken at the moment of each call.
        void See(string p_step) => p_see(p_step, new RideState(body.position, body.rotation.eulerAngles.y, panel.activeSelf, canvasGroup.alpha, movement.IsFrozen, game.Input.InputEnabled));

        See("before");
        // Interact gives false when the lever refuses to create an interaction, and true once the
        // interaction has been assigned and started.
        p_see("pull", interaction.Interact(lever, default));
        See("pulled");
        game.Frame(0.25f);
        See("+0.25 s");
        p_see("pull during the ride", interaction.Interact(lever, default));
        for (int frame = 2; frame <= 4; frame++)
        {
            game.Frame(0.25f);
            See($"+{frame * 0.25f} s");
        }

        // Both this lever and a second one accept pulls after the ride, and the expected final
        // state equals the one at +1 s.
        p_see("new pull", interaction.Interact(lever, default));
        game.Frame(0.25f);
        p_see("other lever pulled at +0.25 s", interaction.Interact(game.AddLever(), default));
        game.Frame(0.5f);
        game.Frame(0.5f);
        See("+1.25 s");
    }

    /// <summary>
    /// Fills the lever's prompt and joins its three texts with " | "; the tests expect "Elevator
    /// Lever | E | Pull", so the later Setup with no interactable leaves the lever's texts in
    /// place.
    /// </summary>
    internal static void Prompt(Action<string, object> p_see)
    {
        Game game = new();
        string[] names = { "Object Name", "Input Text", "Action Text" };
        UiElement prompt = new GameObject().AddComponent<UiElement>();
        foreach (string name in names)
        {
            prompt.References[name] = prompt.gameObject.AddComponent<TextMeshProUGUI>();
        }

        ElevatorUISubcontroller subcontroller = new();
        subcontroller.Initialize(prompt, game.Scene);
        subcontroller.Setup(game.AddLever(), default);
        subcontroller.Setup(null, default);
        p_see("set up with the lever, then with no interactable", string.Join(" | ", names.Select(p_name => prompt.GetReference<TextMeshProUGUI>(p_name).text)));
    }

    /// <summary>
    /// A collider without the player's tag changes nothing; with the player inside, the note shows
    /// and health drops from 100 to 92.5 over 0.5 s + 0.25 s, which fits 10 per second of frame
    /// time.
    /// </summary>
    internal static void Zone(Action<string, object> p_see)
    {
        Game game = new();
        game.AddPlayer();
        Blocker blocker = new(game);
        blocker.Zone.OnTriggerEnter(new GameObject().AddComponent<Collider>());
        game.Frame(0.5f);
        p_see("installed, untagged collider in, +0.5 s", blocker.State);
        blocker.Zone.OnTriggerEnter(game.Player);
        p_see("player in", blocker.State);
        game.Frame(0.5f);
        game.Frame(0.25f);
        p_see("+0.75 s", blocker.State);
        blocker.Zone.OnTriggerExit(game.Player);
        game.Frame(0.5f);
        p_see("player out, +0.5 s", blocker.State);
    }

    internal static void Rituals(Action<string, object> p_see)
    {
        Game game = new();
        game.AddPlayer();
        Blocker blocker = new(game);
        blocker.Zone.OnTriggerEnter(game.Player);
        // After the first of the two configured rituals the player still loses 5 in the 0.5 s
        // frame; after the second the wall, fog and note go away and health stays 95.
        foreach (RituralConfigSO ritual in game.Sector3.RitualsToPerformed)
        {
            game.Rituals.PerformRitual(_god, ritual);
            game.Frame(0.5f);
            // ToHex pads the ID to eight hex digits, so 2 prints as 00000002.
            p_see($"player in, ritual {ritual.ElementID.ToHex()} of 2, +0.5 s", blocker.State);
        }

        Blocker forced = new(game);
        forced.Manager.ForceUnlocked();
        p_see("new blocker, ForceUnlocked", forced.State);
    }

    /// <summary>
    /// A bridge in Blueprint state leaves the wall up; once it is in Construction, the wall is
    /// expected to drop on a load and for a blocker installed afterwards, while the fog stays on.
    /// </summary>
    internal static void Bridge(Action<string, object> p_see)
    {
        Game game = new();
        game.AddPlayer();
        PlacedConstruction bridge = new() { Blueprint = game.Sector3.BridgeBlueprint };
        game.Constructions.PlacedConstructions.Add(bridge);
        Blocker blocker = new(game);
        p_see($"bridge {bridge.State}", blocker.State);
        bridge.State = ConstructionState.Construction;
        // Load with no objects restores nothing and only raises OnSuccessGameplayLoad, so the wall
        // change here comes from that event.
        game.Saves.Load();
        p_see($"bridge {bridge.State}, game loaded", blocker.State);
        p_see("new blocker", new Blocker(game).State);
    }

    internal static void SaveAndLoad(Action<string, object> p_see)
    {
        Game game = new();
        game.AddPlayer();
        Blocker first = new(game);
        RituralConfigSO unknown = ScriptableObject.CreateInstance<RituralConfigSO>();
        unknown.ElementID = 0xFFu;
        game.Rituals.PerformRitual(_god, game.Sector3.RitualsToPerformed[0]);
        game.Rituals.PerformRitual(_god, unknown);
        // Save writes a new register under the manager's SaveRegisterID when CanSaveObject allows;
        // the second blocker reads it back, so both share that ID.
        game.Saves.Save(first.Manager);

        Blocker second = new(game);
        // Console.Error is swapped for a StringWriter only around Load, so the job can report what
        // the load wrote there and later output reaches the real stream.
        TextWriter standardError = Console.Error;
        StringWriter errors = new();
        Console.SetError(errors);
        game.Saves.Load(second.Manager);
        Console.SetError(standardError);
        p_see("saved rituals 1 and FF, loaded into a new blocker, Debug.LogError", errors.ToString().Trim());
        p_see("loaded", second.State);
        game.Rituals.PerformRitual(_god, game.Sector3.RitualsToPerformed[1]);
        p_see("ritual 00000002", second.State);

        game.Saves.Save(second.Manager);
        Blocker third = new(game);
        game.Saves.Load(third.Manager);
        p_see("saved unlocked, loaded into a new blocker", third.State);
    }

    /// <summary>
    /// The blocker exists before the game has a player; the test still expects 5 damage in the 0.5
    /// s frame and the note shown.
    /// </summary>
    internal static void LatePlayer(Action<string, object> p_see)
    {
        Game game = new();
        Blocker blocker = new(game);
        game.AddPlayer();
        blocker.Zone.OnTriggerEnter(game.Player);
        game.Frame(0.5f);
        p_see("player set after the blocker, in, +0.5 s", blocker.State);
    }

    internal record RideState(Vector3 Position, float FacingY, bool PanelShown, float Alpha, bool Frozen, bool InputEnabled);

    /// <summary>
    /// Health is the game's, Blocker and Fog tell whether the wall and fog objects are active, Note
    /// whether the config's unlock note is shown.
    /// </summary>
    internal record SectorState(float Health, bool Blocker, bool Fog, bool Note);

    private sealed class Blocker
    {
        internal readonly GameObject Wall = new();
        internal readonly GameObject Fog = new();
        internal readonly Sector3BlockerObjectInstaller Zone = new GameObject().AddComponent<Sector3BlockerObjectInstaller>();
        private readonly Game _game;

        internal Blocker(Game p_game)
        {
            _game = p_game;
            // Private fields are set by name before AddObject, so the installer already has its
            // config, wall and fog when the game takes it in.
            Game.Serialize(Zone, "_config", p_game.Sector3);
            Game.Serialize(Zone, "_blocker", Wall);
            Game.Serialize(Zone, "_fogVolumes", Fog);
            p_game.AddObject(Zone.gameObject);
        }

        internal Sector3BlockerObjectManager Manager => Zone.Container.GetElement<Sector3BlockerObjectManager>(true);
        /// <summary>
        /// Health and the note come from the game and its shared config, so every blocker of one
        /// game reports the same values for them.
        /// </summary>
        internal SectorState State => new(_game.Health, Wall.activeSelf, Fog.activeSelf, _game.Sector3.UnlockSectorNote.IsShown);
    }
}
