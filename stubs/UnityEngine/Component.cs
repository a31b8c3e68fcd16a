// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and Transform, with only the
// members the game's scripts call. The Engine class sends the lifecycle messages.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; private set; }

        internal void Attach(GameObject owner)
        {
            gameObject = owner;
            if (this is MonoBehaviour behaviour)
            {
                behaviour.awoken = behaviour.live = behaviour.started = false;
            }
            owner.components.Add(this);
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                m_Enabled = value;
                if (this is MonoBehaviour behaviour)
                {
                    Engine.Refresh(behaviour);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // Awake sent; OnEnable sent and not yet undone by OnDisable; Start sent.
        internal bool awoken, live, started;

        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutine(routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal float resumeAt;
        internal int frame;
    }

    // Positions are world positions; moving a transform moves its descendants by the same offset.
    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 m_Position;
        Transform m_Parent;
        /// <summary>
        /// Rotation and localScale are plain fields. Changing them on a parent neither turns,
        /// scales nor moves its children, unlike Unity, where children follow their parent's
        /// rotation and scale.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return m_Position; }
            set { Move(value - m_Position); }
        }

        void Move(Vector3 offset)
        {
            m_Position = m_Position + offset;
            foreach (Transform child in children)
            {
                child.Move(offset);
            }
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { Reparent(value, true); }
        }

        internal void Reparent(Transform value, bool notify)
        {
            Transform old = m_Parent;
            if (ReferenceEquals(old, value))
            {
                return;
            }
            if (!ReferenceEquals(old, null))
            {
                old.children.Remove(this);
            }
            m_Parent = value;
            if (!ReferenceEquals(value, null))
            {
                value.children.Add(this);
            }
            if (notify)
            {
                if (!ReferenceEquals(old, null))
                {
                    Engine.SendAll(old.gameObject, "OnTransformChildrenChanged");
                }
                if (!ReferenceEquals(value, null))
                {
                    Engine.SendAll(value.gameObject, "OnTransformChildrenChanged");
                }
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }
}
