// Stand-in for ElleLia.Core.Architecture: containers, installers, logic managers, databases.
using System;
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.Core.Architecture.Data
{
    public interface IContainer
    {
        void AddElement(object p_element);
        T GetElement<T>(bool p_required);
    }

    public interface IObjectContainer : IContainer
    {
        GameObject GameObject { get; }
        ISceneContainer Scene { get; }
    }

    public interface ISceneContainer : IContainer
    {
        IProjectContainer Project { get; }
    }

    public interface IProjectContainer : IContainer
    {
        event Action OnSetPlayer;
        IObjectContainer Player { get; }
        Databases Databases { get; }
    }

    public readonly record struct UintID(uint Value)
    {
        public static implicit operator UintID(uint p_value) => new UintID(p_value);

        public string ToHex() => Value.ToString("X8");
    }

    public abstract class DatabaseElementSO : ScriptableObject
    {
        public UintID ElementID { get; set; }
    }

    public class DatabaseSO<T> : ScriptableObject where T : DatabaseElementSO
    {
        public List<T> Elements { get; } = new();

        public T GetElementByID(UintID p_id, bool p_required) => Lookup.Find<T>(Elements.Where(p_element => p_element.ElementID == p_id), p_required);
    }

    public class Databases : List<ScriptableObject>
    {
        public T GetElement<T>(bool p_required) => Lookup.Find<T>(this, p_required);

        public T GetDatabaseElement<T>(UintID p_id, bool p_required = false) where T : DatabaseElementSO
            => Lookup.Find<T>(this.OfType<DatabaseSO<T>>().Select(p_database => p_database.GetElementByID(p_id, false)), p_required);
    }

    public static class Lookup
    {
        public static T Find<T>(IEnumerable<object> p_elements, bool p_required)
        {
            T found = p_elements.OfType<T>().FirstOrDefault();
            return found != null || !p_required ? found : throw new InvalidOperationException($"No {typeof(T).Name} is registered");
        }
    }
}

namespace ElleLia.Core.Architecture.Logic
{
    public interface IInitializeElement
    {
        void InitializeElement();
    }

    public interface ITickElement
    {
        void TickElement();
    }

    public interface IDisposeElement
    {
        void DisposeElement();
    }

    public abstract class LogicManager<T> where T : IContainer
    {
        protected LogicManager(T p_container)
        {
            Container = p_container;
            Container.AddElement(this);
        }

        public T Container { get; }
    }

    public abstract class ObjectContainerInstaller : MonoBehaviour
    {
        public IObjectContainer Container { get; internal set; }

        public abstract void Install();
    }

    public class Container : MonoBehaviour, IContainer
    {
        protected readonly List<object> Elements = new();

        public void AddElement(object p_element) => Elements.Add(p_element);
        public T GetElement<T>(bool p_required) => Lookup.Find<T>(Elements, p_required);
    }

    public class SceneContainer : Container, ISceneContainer
    {
        public IProjectContainer Project { get; set; }
    }

    public class ProjectContainer : Container, IProjectContainer
    {
        public event Action OnSetPlayer;
        public IObjectContainer Player { get; private set; }
        public Databases Databases { get; } = new();

        public void SetPlayer(IObjectContainer p_player)
        {
            Player = p_player;
            OnSetPlayer?.Invoke();
        }
    }

    public class ObjectContainer : Container, IObjectContainer
    {
        public event Action OnInitializedElement;
        public bool IsInitialized { get; private set; }
        public GameObject GameObject => gameObject;
        public ISceneContainer Scene { get; private set; }

        public void Initialize(ISceneContainer p_scene)
        {
            Scene = p_scene;
            foreach (ObjectContainerInstaller installer in gameObject.GetComponents<ObjectContainerInstaller>())
            {
                installer.Container = this;
                installer.Install();
            }

            Elements.OfType<IInitializeElement>().ToList().ForEach(p_element => p_element.InitializeElement());

            IsInitialized = true;
            OnInitializedElement?.Invoke();
        }

        public void Tick() => Elements.OfType<ITickElement>().ToList().ForEach(p_element => p_element.TickElement());
    }
}
