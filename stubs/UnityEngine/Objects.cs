// A plain stand-in for Unity's objects and components: no renderer and no physics step; not Unity's own code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }
}

/// <summary>Blank placeholder: a name and no pixels.</summary>
public class Texture2D : Object { }

/// <summary>Blank placeholder: a name and no glyphs.</summary>
public class Font : Object { }

/// <summary>Blank placeholder: a name and a length in seconds, no samples.</summary>
public class AudioClip : Object
{
    public float length;
}

public class GameObject : Object
{
    readonly List<Component> components = new List<Component>();
    public readonly Transform transform;

    /// <summary>A new object joins the loaded scene, as in Unity.</summary>
    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    /// <summary>Adding a MonoBehaviour calls its Awake.</summary>
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        (component as MonoBehaviour)?.Call("Awake");
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    internal IEnumerable<MonoBehaviour> behaviours => components.OfType<MonoBehaviour>();

    /// <summary>Calls the method, private too, on each of the object's MonoBehaviours that has it.</summary>
    public void SendMessage(string method, object argument)
    {
        foreach (var behaviour in behaviours.ToList()) behaviour.Call(method, argument);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    public AudioSource audio => GetComponent<AudioSource>();
    public Collider collider => GetComponent<Collider>();
    public Rigidbody rigidbody => GetComponent<Rigidbody>();
}

public class MonoBehaviour : Component
{
    internal bool started;

    public static void print(object message) => Debug.Log(message);

    /// <summary>Unity finds its messages by name, private ones too.</summary>
    internal void Call(string method, params object[] arguments) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, arguments);
}

/// <summary>Position only: the stand-in has no rotation, so forward is always +z.</summary>
public class Transform : Component
{
    public Vector3 position;
    public Vector3 forward => new Vector3(0, 0, 1);
}

/// <summary>Data only: there is no physics step; contacts come from the player's commands.</summary>
public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool useGravity = true;
}

/// <summary>A plain collider is hit by no ray.</summary>
public class Collider : Component
{
    public virtual bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
    {
        hit = new RaycastHit();
        return false;
    }
}

public class SphereCollider : Collider
{
    public float radius = 0.5f;

    /// <summary>The nearest point where the ray meets the sphere around the transform, within maxDistance.</summary>
    public override bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
    {
        hit = new RaycastHit();
        Vector3 fromCentre = ray.origin - transform.position;
        float half = Vector3.Dot(fromCentre, ray.direction);
        float disc = half * half - Vector3.Dot(fromCentre, fromCentre) + radius * radius;
        if (disc < 0) return false;
        float t = -half - Mathf.Sqrt(disc);
        if (t < 0) t = -half + Mathf.Sqrt(disc);
        if (t < 0 || t > maxDistance) return false;
        hit.point = ray.origin + ray.direction * t;
        hit.transform = transform;
        return true;
    }
}

public class Collision
{
    public GameObject gameObject;
}

/// <summary>A perspective camera with a 60 degree vertical field of view, looking along +z.</summary>
public class Camera : Component
{
    public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

    public Ray ScreenPointToRay(Vector3 pixel)
    {
        float perPixel = (float)Math.Tan(Math.PI / 6) / (Screen.height / 2f);
        return new Ray(transform.position, new Vector3((pixel.x - Screen.width / 2f) * perPixel, (pixel.y - Screen.height / 2f) * perPixel, 1));
    }
}

/// <summary>Plays nothing aloud: Play prints the clip and volume, and the clip plays for its length.</summary>
public class AudioSource : Component
{
    public AudioClip clip;
    public float volume = 1;
    float end = float.NegativeInfinity;

    public bool isPlaying => Time.time < end;

    public void Play()
    {
        if (clip == null) return;
        end = Time.time + clip.length;
        Debug.Log(FormattableString.Invariant($"audio {clip.name} {volume}"));
    }

    public void Stop() => end = float.NegativeInfinity;
}
