/*
 * Runs each job with a callback that keeps the reported values and drops the step labels, then
 * compares the whole list in order; the records compare by value, so every alpha and health float
 * must match exactly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GatesJobs;

// Each test runs a job of the example and checks all it saw; one class, as jobs share Unity's time and DOTween.
public class GatesTests
{
    private static readonly Vector3 _target = new(0, 12, 5);

    /// <summary>
    /// The bools are Interact's results: the first pull true, the pull during the ride false, then
    /// the new pull and the other lever both true.
    /// </summary>
    [Fact]
    public void RideFadesOutMovesThePlayerFadesInAndGivesControlBack() => Assert.Equal(new object[]
    {
        new RideState(default, 0, false, 1, false, true), true,
        new RideState(default, 0, true, 0, true, false),
        new RideState(default, 0, true, 0.5f, true, false), false,
        new RideState(_target, 90, true, 1, true, false),
        new RideState(_target, 90, true, 0.5f, true, false),
        new RideState(_target, 90, false, 0, false, true), true, true,
        new RideState(_target, 90, false, 0, false, true),
    }, Run(Ride));

    [Fact]
    public void PromptShowsTheLeverNameInputAndActionAndIgnoresOtherInteractables()
        => Assert.Equal(new object[] { "Elevator Lever | E | Pull" }, Run(Prompt));

    [Fact]
    public void ZoneHurtsThePlayerInsideWhileLockedAndShowsTheNote() => Assert.Equal<object>(new SectorState[]
    {
        new(100, true, true, false), new(100, true, true, true), new(92.5f, true, true, true), new(92.5f, true, true, false),
    }, Run(Zone));

    [Fact]
    public void EveryRitualOrForceUnlockedOpensTheSector()
        => Assert.Equal<object>(new SectorState[] { new(95, true, true, true), new(95, false, false, false), new(95, false, false, false) }, Run(Rituals));

    [Fact]
    public void OnlyABuiltBridgeRemovesTheBlockerAtInstallAndOnLoad()
        => Assert.Equal<object>(new SectorState[] { new(100, true, true, false), new(100, false, true, false), new(100, false, true, false) }, Run(Bridge));

    [Fact]
    public void LoadRestoresRitualsAndUnlockAndReportsUnknownRituals() => Assert.Equal(new object[]
    {
        "Failed to find RitualConfigSO \"000000FF\"",
        new SectorState(100, true, true, false), new SectorState(100, false, false, false), new SectorState(100, false, false, false),
    }, Run(SaveAndLoad));

    [Fact]
    public void PlayerSetAfterTheBlockerIsStillHurt() => Assert.Equal(new object[] { new SectorState(95, true, true, true) }, Run(LatePlayer));

    private static List<object> Run(Action<Action<string, object>> p_job)
    {
        List<object> states = new();
        p_job((p_step, p_state) => states.Add(p_state));
        return states;
    }
}
