/*
 * Keeps a sector closed behind a blocker object and a fog object. While the blocker is locked, a
 * player standing inside its trigger takes damage every tick and is shown a tutorial note. Unlock
 * happens when every ritual listed in the config has been reported by the rituals scene manager,
 * when loaded state says the blocker was unlocked, or through ForceUnlocked; it sets the flag and
 * deactivates both objects. Separately, finding the configured bridge blueprint among the scene's
 * constructions deactivates only the blocker object; this is checked at initialization and after
 * each successful gameplay load. Performed rituals and the unlocked flag are saved under register
 * keys 0 and 1.
 */
namespace ElleLia.VF.Gates.Logic
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ElleLia.Core.Architecture.Data;
    using ElleLia.Core.Architecture.Logic;
    using ElleLia.Core.Save.Logic;
    using ElleLia.VF.Combat.Data;
    using ElleLia.VF.Combat.Logic;
    using ElleLia.VF.Construction.Logic;
    using ElleLia.VF.Gods.Data;
    using ElleLia.VF.Gods.Logic;
    using ElleLia.VF.Save.Logic;
    using ElleLia.VF.Tutorial.Notes.Logic;
    using UnityEngine;

    public class Sector3BlockerObjectManager : LogicManager<IObjectContainer>, IInitializeElement, IDisposeElement,
                                               ITickElement, ISavableObjectManager
    {
        private readonly IConstructionSceneManager               _constructionSceneManager;
        private readonly GameObject                              _blocker;
        private readonly GameObject                              _fogVolumes;
        private readonly Sector3BlockerConfigSO                  _config;
        private readonly IRitualsSceneManager                    _ritualsSceneManager;
        private readonly ITutorialNotesSceneManager              _notesSceneManager;
        /// <summary>
        /// Rituals reported since creation or restored by Load; RitualPerformedHandler appends
        /// without checking, so duplicates and rituals not in the config can be stored, and neither
        /// affects the unlock check.
        /// </summary>
        private readonly List<RituralConfigSO>                   _performedRituals = new List<RituralConfigSO>();
        private readonly ISaveProjectManager                     _saveProjectManager;
        /// <summary>
        /// Set only once the player container is initialized, which can happen after
        /// InitializeElement returns.
        /// </summary>
        private          ITarget                                 _playerTargetManager;
        /// <summary>
        /// Set only by Unlock; it stops the damage and the note creation, and it is saved.
        /// </summary>
        private          bool                                    _blockerUnlocked;
        private          bool                                    _isPlayerInsideBlocker;

        public Sector3BlockerObjectManager(IObjectContainer p_container, Sector3BlockerConfigSO p_config, GameObject p_blocker,
                                  GameObject p_fogVolumes) : base(p_container)
        {
            _config = p_config;
            _blocker = p_blocker;
            _fogVolumes = p_fogVolumes;

            // Both objects start active and are turned off only by Unlock, or, for the blocker
            // alone, by the bridge check.
            _blocker.SetActive(true);
            _fogVolumes.SetActive(true);
            _constructionSceneManager =
                Container.Scene.GetElement<IConstructionSceneManager>(true);
            _ritualsSceneManager = Container.Scene.GetElement<IRitualsSceneManager>(true);
            _notesSceneManager = Container.Scene.GetElement<ITutorialNotesSceneManager>(true);
            _saveProjectManager = Container.Scene.Project.GetElement<ISaveProjectManager>(true);

            // Subscribed here and removed in DisposeElement.
            _ritualsSceneManager.OnRitualPerformed += RitualPerformedHandler;
        }

        #region ISavableObjectManager Members

        public string SaveRegisterID { get; } = "23401c98-f326-4929-ac7b-34f69db44640";
        public bool CanSaveObject => true;

        public void Save(ISaveRegisterController p_register)
        {
            // Only the ElementIDs are stored; Load resolves them back through the project
            // databases.
            UintID[] ritualIds = this._performedRituals.Select(config => config.ElementID).ToArray();
            
            // Load must read the same keys with the same types: 0 holds the ritual id array and 1
            // holds the unlocked flag.
            p_register.SetValue(0u, ritualIds, p_debug:true);
            p_register.SetValue(1u, this._blockerUnlocked, p_debug:true);
        }

        public void Load(ILoadRegisterController p_register)
        {
            UintID[] ritualIds = p_register.GetValue<UintID[]>(0u, p_debug:true);
            this._blockerUnlocked = p_register.GetValue<bool>(1u, p_debug:true);

            // Calls Unlock instead of only restoring the flag, so the blocker and fog are also
            // deactivated.
            if (this._blockerUnlocked)
            {
                Unlock();
            }

            // Clearing first means a load replaces, rather than adds to, rituals recorded before
            // it.
            this._performedRituals.Clear();
            foreach (UintID ritualId in ritualIds)
            {
                RituralConfigSO ritualConfigSO =
                    this.Container.Scene.Project.Databases.GetDatabaseElement<RituralConfigSO>(ritualId);

                // IDs that no longer resolve are logged and skipped, so the restored list can be
                // shorter than the saved one.
                if (ritualConfigSO != null)
                {
                    this._performedRituals.Add(ritualConfigSO);
                }
                else
                {
                    Debug.LogError($"Failed to find RitualConfigSO \"{ritualId.ToHex()}\"");
                }
            }
        }

        #endregion

        #region IInitializeElement Members

        public void InitializeElement()
        {
            // If no player exists yet, the lookup waits for OnSetPlayer.
            if (this.Container.Scene.Project.Player != null)
            {
                GetPlayerManager();
            }
            else
            {
                this.Container.Scene.Project.OnSetPlayer += GetPlayerManager;
            }

            CheckBridgeOnScene();

            // The bridge check is repeated after each load because the loaded game may contain a
            // bridge that was not present at initialization.
            this._saveProjectManager.OnSuccessGameplayLoad += GameLoadedHandler;
        }

        #endregion

        #region IDisposeElement Members

        public void DisposeElement()
        {
            this._ritualsSceneManager.OnRitualPerformed -= RitualPerformedHandler;
            this._saveProjectManager.OnSuccessGameplayLoad -= GameLoadedHandler;
        }

        #endregion

        private void GetPlayerManager()
        {
            // Cast to the concrete ObjectContainer to reach IsInitialized and
            // OnInitializedElement.
            ObjectContainer playerContainer = (ObjectContainer)Container.Scene.Project.Player;

            if (playerContainer.IsInitialized)
            {
                this._playerTargetManager = playerContainer.GetElement<ITarget>(true);
            }
            else
            {
                playerContainer.OnInitializedElement += () =>
                {
                    this._playerTargetManager = playerContainer.GetElement<ITarget>(true);
                };
            }
        }

        #region ITickElement Members

        public void TickElement()
        {
            // Damage is scaled by frame time: DamageInZone 10 with deltaTime 0.02 gives 0.2 per
            // tick, which is about 10 per second at any frame rate.
            if (this._isPlayerInsideBlocker && !this._blockerUnlocked && !this._playerTargetManager.IsDead)
            {
                HitArgs hitArgs = new HitArgs(this.Container, this._config.DamageInZone * Time.deltaTime);

                _playerTargetManager.Hit(hitArgs, false);
            }
            else
            {
                // In every other case the unlock note is destroyed, so the note only lasts while a
                // living player stays inside the locked zone.
                this._config.UnlockSectorNote.Destroy();
            }
        }

        #endregion

        #region ICollision Methods

        internal void OnTriggerEnter(Collider p_collider)
        {
            // Only colliders tagged "Player" change the inside flag.
            if (p_collider.CompareTag("Player"))
            {
                this._isPlayerInsideBlocker = true;
                if (!this._blockerUnlocked)
                {
                    // The note is created again on each entry while the blocker is locked.
                    this._notesSceneManager.CreateNote(this._config.UnlockSectorNote);
                }
            }
        }

        internal void OnTriggerExit(Collider p_collider)
        {
            if (p_collider.CompareTag("Player"))
            {
                this._isPlayerInsideBlocker = false;
            }
        }

        #endregion

        public void ForceUnlocked()
        {
            Unlock();
        }

        /// <summary>
        /// Example: the config lists A and B. Performing A returns early when B is missing, and
        /// performing B later finds both and unlocks.
        /// </summary>
        private void RitualPerformedHandler(GodDefinitionSO p_god, RituralConfigSO p_ritualConfig)
        {
            this._performedRituals.Add(p_ritualConfig);

            foreach (RituralConfigSO ritualSO in this._config.RitualsToPerformed)
            {
                if (!this._performedRituals.Contains(ritualSO))
                {
                    return;
                }
            }

            Unlock();
        }

        /// <summary>
        /// Reached from load, force and ritual paths. Repeating it only reapplies the same state.
        /// </summary>
        private void Unlock()
        {
            this._blockerUnlocked = true;
            this.ToggleCollider(false);
            this.ToggleFog(false);
        }

        private void ToggleCollider(bool p_enabled)
        {
            this._blocker.SetActive(p_enabled);
        }

        /// <summary>
        /// Hiding the fog also destroys the note, so unlocking while the player is inside removes
        /// it at once.
        /// </summary>
        private void ToggleFog(bool p_enabled)
        {
            this._fogVolumes.SetActive(p_enabled);
            if (!p_enabled)
            {
                this._config.UnlockSectorNote.Destroy();
            }
        }

        //Handler para chequear que el puente esta construido en la escena cuando se instancia este objeto.
        //Sucede en caso de que se cargue una partida sin haber completado esta seccion, al instanciar el blocker, el puente ya estaria hecho.
        private void CheckBridgeOnScene()
        {
            // Narrows the scene's constructions to the bridge's construction type before matching
            // the exact blueprint below.
            IConstruction[] constructions = this._constructionSceneManager.GetAll(this._config.BridgeBlueprint.ConstructionType);

            if (constructions == null || constructions.Length == 0)
            {
                return;
            }

            foreach (IConstruction construction in constructions)
            {
                // A match requires state Construction and the same blueprint. Only the blocker
                // object is deactivated; fog and _blockerUnlocked are left unchanged, so this
                // result is not saved as an unlock.
                if (construction.State == ConstructionState.Construction &&
                    construction.Blueprint == this._config.BridgeBlueprint)
                {
                    this.ToggleCollider(false);
                    return;
                }
            }
        }

        private void GameLoadedHandler()
        {
            this.CheckBridgeOnScene();
        }
    }
}
