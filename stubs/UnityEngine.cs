// Stand-in for the Unity engine, the host: what the feature calls of it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        private readonly List<Component> _components = new();

        public GameObject()
        {
            transform = AddComponent<Transform>();
        }

        public string tag { get; set; }
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public void SetActive(bool p_value) => activeSelf = p_value;

        public T AddComponent<T>() where T : Component, new()
        {
            _components.Add(new T { gameObject = this });
            return (T)_components[^1];
        }

        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public bool CompareTag(string p_tag) => gameObject.tag == p_tag;
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Collider : Component
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;
    }

    public class ScriptableObject
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public record struct Vector3(float x, float y, float z)
    {
        public override string ToString() => $"({x}, {y}, {z})";
    }

    /// <summary>
    /// Unlike Unity's Quaternion, which holds x, y, z and w, this stub only keeps the Euler angles
    /// it was built from.
    /// </summary>
    public record struct Quaternion(Vector3 eulerAngles)
    {
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(new Vector3(x, y, z));
    }

    public struct RaycastHit
    {
    }

    public static class Time
    {
        /// <summary>
        /// In Unity, deltaTime is read-only and the engine sets it. This stub lets callers assign
        /// it.
        /// </summary>
        public static float deltaTime { get; set; }
    }

    public static class Debug
    {
        /// <summary>
        /// Unity's LogError writes to the Unity console. This stub writes to the standard error
        /// stream.
        /// </summary>
        public static void LogError(object p_message) => Console.Error.WriteLine(p_message);
    }

    public sealed class SerializeField : Attribute
    {
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }
}
